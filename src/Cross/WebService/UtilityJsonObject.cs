using System;

namespace Cross.WebService
{
    /// <summary>
    /// Base of the server's list replies.
    /// </summary>
    [Serializable]
    public class UtilityJsonObject
    {
    }
}
