using System;

namespace Cross.WebService
{
    /// <summary>
    /// Per-stage history figures parsed from JSON: the callers read the nullable floats with .Value.
    /// </summary>
    [Serializable]
    public class LoadHistoryCommon : UtilityJsonObject
    {
        public Status[] list;

        public class Status
        {
            public float? avgScore;
            public float? failureRate;
        }
    }
}
