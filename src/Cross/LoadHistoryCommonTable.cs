/*
 * Plain data holder for a list of Status entries, each an average score and a failure rate, along
 * with a success flag and an end-of-records flag; the params constructor keeps the passed array as
 * list.
 */
using UnityEngine;

namespace Cross
{
    public class LoadHistoryCommonTable
    {
        /// <summary>
        /// 一覧
        /// </summary>
        public Status[] list;

        /// <summary>
        /// 成功フラグ
        /// </summary>
        public bool status;
        /// <summary>
        /// 最終レコードフラグ
        /// </summary>
        public bool eof;

        public LoadHistoryCommonTable() { }

        public LoadHistoryCommonTable(params Status[] status)
        {
            this.list = status;
        }

        public class Status
        {
            public float avgScore;

            public float failureRate;

            public Status() { }

            /// <summary>
            /// Integer inputs widen to the float fields, e.g. 7 becomes 7.0f.
            /// </summary>
            public Status(int avgScore, int failureRate)
            {
                this.avgScore = avgScore;
                this.failureRate = failureRate;
            }
        }
    }
}
