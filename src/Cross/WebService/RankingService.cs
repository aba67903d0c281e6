using System;

namespace Cross.WebService
{
    /// <summary>
    /// Static wrappers that post the player's generate_id to the ranking endpoints and return the
    /// running JsonOperation.
    /// </summary>
    public class RankingService
    {
        const string HOST = "https://lb2.game-server.example/rest/ranking/";

        /// <summary>
        /// Players by best score.
        /// </summary>
        public static JsonOperation LoadRankingScore(Action<Ranking> result)
        {
            return LoadRanking("loadRankingScore", result);
        }

        public static JsonOperation LoadRankingTotal(Action<Ranking> result)
        {
            return LoadRanking("loadRankingTotal", result);
        }

        /// <summary>
        /// Players by combo (int01).
        /// </summary>
        public static JsonOperation LoadRankingInt01(Action<Ranking> result)
        {
            return LoadRanking("loadRankingInt01", result);
        }

        /// <summary>
        /// Players by score-mode score (int02).
        /// </summary>
        public static JsonOperation LoadRankingInt02(Action<Ranking> result)
        {
            return LoadRanking("loadRankingInt02", result);
        }

        public static JsonOperation UpdateName(string name)
        {
            return Service.UpdateUserName(name, null);
        }

        /// <summary>
        /// As in LoadHistoryCommonService, the parse runs in the finally slot, so result is called
        /// with null when the request failed.
        /// </summary>
        static JsonOperation LoadRanking(string path, Action<Ranking> result)
        {
            Action<JsonOperation> success = jo =>
            {
                Ranking data = (jo == null) ? null : jo.GetJson<Ranking>();
                if (result != null) { result(data); }
            };

            var operation = JsonManager.Create(HOST + path, null, null, success, "generate_id", Utility.GenerateId);
            operation.Start();
            return operation;
        }
    }
}
