/*
 * Serializable ranking reply: a list of rows with player id, country, name, update time and
 * nullable score fields; readers take .Value on those fields, which throws
 * InvalidOperationException when a row leaves one empty.
 */
using System;

namespace Cross.WebService
{
    [Serializable]
    public class Ranking : UtilityJsonObject
    {
        public Status[] list;

        public class Status
        {
            public string generateId;
            public string countryCode;
            public string userName;
            public int? score;
            public int? daily;
            public int? total;
            public int? int01;
            public int? int02;
            public int? int03;
            public DateTime updateDatetime;
        }
    }
}
