using System;

namespace Cross.WebService
{
    /// <summary>
    /// The player's record as the server answers it.
    /// </summary>
    [Serializable]
    public class User
    {
        public string generateId;
    }
}
