/*
 * Fetches common history figures for the current player or for all players from a REST endpoint,
 * in two parallel sets of overloads. Each set funnels down to its last overload. The no-argument
 * form passes a null callback, and the typed-callback form wraps it in a JsonOperation handler.
 * The three-callback form adds a null id array. The last form builds the request from
 * Utility.GenerateId and BasketManager.StageNumber, read at call time, then starts the request and
 * returns it.
 */
using UnityEngine;
using System;

namespace Cross.WebService
{
    public class LoadHistoryCommonService
    {

        /// <summary>
        /// Public getters with private setters; the request methods below hand results to callbacks
        /// and do not assign these.
        /// </summary>
        public static LoadHistoryCommon LoadHistoryCommon { get; private set; }
        public static LoadHistoryCommonTable LoadHistoryCommonTable { get; private set; }
        public static bool IsConnect { get; set; }

        const bool UpdateLoadHistoryCommonTable = false;

        #region LoadLoadHistoryCommonUser

        public static JsonOperation LoadLoadHistoryCommonUser()
        {
            return LoadLoadHistoryCommonUser(null);
        }

        public static JsonOperation LoadLoadHistoryCommonUser(Action<LoadHistoryCommon> result)
        {
            // Deserializes the reply into LoadHistoryCommon and passes it on; a null operation
            // yields null data, and a null result callback makes the wrapper do nothing.
            Action<JsonOperation> success = jo =>
            {
                LoadHistoryCommon data = (jo == null) ? null : jo.GetJson<LoadHistoryCommon>();
                if (result != null) { result(data); }
            };

            // The wrapper goes in the @finally slot, with success and failure left null, so it
            // runs as the closing callback of the operation.
            return LoadLoadHistoryCommonUser(null, null, success);
        }

        public static JsonOperation LoadLoadHistoryCommonUser(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // A null id array leaves idString empty because of the null check below.
            return LoadLoadHistoryCommonUser(success, failure, @finally, null);
        }

        /// <summary>
        /// The ids are joined with underscores into idString, e.g. {3, 7, 9} gives "3_7_9"; idString is not
        /// sent, so the request depends only on generate_id and stageNum.
        /// </summary>
        public static JsonOperation LoadLoadHistoryCommonUser(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            string idString = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, max = id.Length; i < max; i++)
                {
                    if (string.IsNullOrEmpty(idString))
                    {
                        idString += id[i];
                    }
                    else
                    {
                        idString += "_" + id[i];
                    }
                }
            }

            // Posts the player's generated id and the current stage number as name/value pairs.
            var jo = JsonManager.Create("https://lb2.game-server.example/SmartBasketball3DWeb/rest/loadHistoryCommon/loadHistoryCommonUserData",
                success, failure, @finally,
                "generate_id", Utility.GenerateId,
                "stageNum", BasketManager.StageNumber
                );
            // The request is started before it is returned, so callers get an operation already in
            // flight and keep it only to follow it.
            jo.Start();
            return jo;
        }
        #endregion

        #region LoadLoadHistoryCommonAll

        public static JsonOperation LoadLoadHistoryCommonAll()
        {
            return LoadLoadHistoryCommonAll(null);
        }

        public static JsonOperation LoadLoadHistoryCommonAll(Action<LoadHistoryCommon> result)
        {
            // Same wrapping as the user request: the reply is read in the @finally slot.
            Action<JsonOperation> success = jo =>
            {
                LoadHistoryCommon data = (jo == null) ? null : jo.GetJson<LoadHistoryCommon>();
                if (result != null) { result(data); }
            };

            return LoadLoadHistoryCommonAll(null, null, success);
        }

        public static JsonOperation LoadLoadHistoryCommonAll(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            return LoadLoadHistoryCommonAll(success, failure, @finally, null);
        }

        /// <summary>
        /// Identical to the user request except for the endpoint; idString is built the same way and
        /// likewise not sent.
        /// </summary>
        public static JsonOperation LoadLoadHistoryCommonAll(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            string idString = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, max = id.Length; i < max; i++)
                {
                    if (string.IsNullOrEmpty(idString))
                    {
                        idString += id[i];
                    }
                    else
                    {
                        idString += "_" + id[i];
                    }
                }
            }

            // Same parameters as the user request, so both calls for a stage differ only in path.
            var jo = JsonManager.Create("https://lb2.game-server.example/SmartBasketball3DWeb/rest/loadHistoryCommon/loadHistoryCommonAllData",
                success, failure, @finally,
                "generate_id", Utility.GenerateId,
                "stageNum", BasketManager.StageNumber
                );
            jo.Start();
            return jo;
        }
        #endregion

    }
}
