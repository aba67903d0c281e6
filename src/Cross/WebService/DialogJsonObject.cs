using System;

namespace Cross.WebService
{
    /// <summary>
    /// LoadDialog's reply.
    /// </summary>
    [Serializable]
    public class DialogJsonObject
    {
    }
}
