/*
 * Keeps a per-series cache of live match data for the overall Olympic match and rebuilds it from a
 * series-list response. FetchOlympicVolatile registers a response handler and a failure handler,
 * queues the caller's callbacks in the shared Callbacks list, then sends the request. Whichever
 * handler fires rebuilds or keeps Value, raises OnUpdated on success, and drains the whole queue,
 * so one response settles every fetch still pending. Get reads the cache, and
 * GetAlertsFromAlertConfigList turns each series' alert string into a sorted int array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Config.Match;
using RenviNor;
using UnityEngine;

namespace Olympic
{
    public static class VolatileProvider
    {
        private const string LOG_PREFIX = "Olympic volatile provider: ";
        /// <summary>
        /// Seconds of unscaled time after queuing beyond which a success callback is dropped
        /// instead of run.
        /// </summary>
        private const float FETCH_TIMEOUT = 10f;

        /// <summary>
        /// One queued fetch: when it was queued (Time.unscaledTime) and what to call on success or
        /// on failure.
        /// </summary>
        private struct TimeCallbackPair
        {
            public int UniqueId;
            public float Time;
            public Action Callback;
            public Action OnFail;
        }

        /// <summary>
        /// Pending fetches shared by every call; each handler runs them and then clears all of
        /// them.
        /// </summary>
        private static List<TimeCallbackPair> Callbacks = new List<TimeCallbackPair> (32);

        /// <summary>
        /// Keyed by series id; rebuilt in full on each response, and left empty after a failed
        /// result.
        /// </summary>
        public static Dictionary<int, Volatile> Value = new Dictionary<int, Volatile> ();

        /// <summary>
        /// Starts with an empty handler so raising it never needs a null check.
        /// </summary>
        private static event Action onUpdated = () => {};
        public static event Action OnUpdated
        {
            add { onUpdated += value; }
            remove { onUpdated -= value; }
        }

        public static DateTime LastUpdated
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns null for a series that the last response did not include or whose match config
        /// was not found.
        /// </summary>
        public static Volatile Get(int seriesId)
        {
            return !Value.ContainsKey (seriesId) ? null : Value [seriesId];
        }

        /// <summary>
        /// Returns early, with neither callback called, when the match config or its overall match
        /// id is unavailable.
        /// </summary>
        public static void FetchOlympicVolatile (Action onSuccess, Action onFailure = null)
        {
            Logger.Log(LOG_PREFIX + "FetchOlympicVolatile");
            var root = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            if (root == null)
            {
                Logger.Log(LOG_PREFIX + "Match config root NOT FOUND.");
                return;
            }

            int id;
            // Reading the id can throw if a link in the chain is missing; that is logged and the
            // fetch is abandoned.
            try
            {
                id = root.OlympicSettings.OverallMatchId.Value;
            }
            catch (Exception e)
            {
                Logger.Log(LOG_PREFIX + "Improper or missing overall match id ({0}).", e.Message);
                return;
            }
            
            // The handler is keyed by the match id cast to the response type; the second lambda
            // handles failure, with 10 passed as the time limit.
            GameManager.GetTsdkManager ().RegisterMessageHandlerWithTimeLimit ((RenviNor.TSDKToUnity)id, (int iLen, RenviNor.RspFetchSeriesList message) => {
                LastUpdated = DateTime.Now;
                
                // If the config is gone by now, returns before touching Value and leaves the
                // queued callbacks uncalled and still queued.
                var matchConfigRoot = GameManager.GetConfigManager().GetConfig<Root>();
                if (matchConfigRoot == null)
                {
                    return;
                }

                // Cleared before the result check, so a failed result leaves the cache empty.
                Value.Clear ();
                if (message.nResultID == 0) {
                    for (var i = 0; i < message.nSeriesListLen; i++) {
                        var series = message.astSeriesList [i];

                        RenviNor.CTGameInfo curGame = series.stCurGame;
                        var matchConfig = matchConfigRoot.OlympicMatch == null ? null : matchConfigRoot.OlympicMatch.FirstOrDefault(t => t.SeriesId != null && t.SeriesId.Value == series.iId);
                        // Series the server sends without a matching OlympicMatch entry are
                        // skipped.
                        if (matchConfig == null) continue;

                        Volatile v = new Volatile ();

                        v.seriesId = matchConfig.SeriesId.Value;

                        for (var j = 0; j < series.nTicketLen; j++) {
                            var ticket = series.astTicket [j];
                            // Ticket types 0, 1 and 2 fill the diamond, ticket and bean costs;
                            // other types are ignored, and a repeated type overwrites the earlier
                            // one.
                            switch (ticket.iType) {
                            case 0:
                                //money
                                v.Fee.DiamondNum = ticket.iNum;
                                break;
                            case 1:
                                v.Fee.TicketNum = ticket.iNum;
                                v.Fee.TicketID = ticket.iId;
                                Logger.Log("VolatilePRovider:OnNotifyMatchSeries:v.Fee.TicketID:{0},seriesId:{1}", ticket.iId,v.seriesId);
                                break;
                            case 2:
                                v.Fee.BeanNum = ticket.iNum;
                                break;
                            }
                        }
                        // Turns the totals into a cost per ticket, e.g. 300 beans with a ticket
                        // count of 3 becomes 100; skipped when the count is zero so nothing is
                        // divided by it.
                        if (v.Fee.TicketNum > 0)
                        {
                            if (v.Fee.BeanNum > 0)
                                v.Fee.BeanNum /= v.Fee.TicketNum;
                            if (v.Fee.DiamondNum > 0)
                                v.Fee.DiamondNum /= v.Fee.TicketNum;
                        }

                        v.Joined = curGame.iIsAlreadyJoin == 1;
                        v.Status = (Status)curGame.iStatus;
                        v.SetStartTime (curGame.iStartTime, series.iServerTimeStamp);

                        v.GameID = curGame.iId;
                        v.MinPlayer = series.iMinPlayer;
                        v.EnterCountdown = series.iJoinCountdownTime;
                        v.StartSoonCountdown = series.iStartCountdownTime;
                        v.CurrentJoinedCount = curGame.iPlayerNum;

                        // The alert list is shared by the whole message; each series picks out its
                        // own entry.
                        v.StartSoonAlerts = GetAlertsFromAlertConfigList (message.astAlertConfigList,message.nAlertConfigListLen, v.seriesId);

                        // Add throws if two listed series resolve to the same id.
                        Value.Add (v.seriesId, v);
                    }
                    onUpdated ();

                    // Example: a fetch queued at 100s and answered at 111s is 11s old, over the
                    // 10s limit, so its callback is skipped but still cleared.
                    var now = Time.unscaledTime;
                    for(int i = 0; i < Callbacks.Count; i++) {
                        if (now - Callbacks[i].Time > FETCH_TIMEOUT)
                            continue;
                        var pair = Callbacks[i];
                        pair.Callback ();
                    }
                    Callbacks.Clear ();
                } else {
                    // Only callbacks that carry a failure action are told; all of them are
                    // cleared.
                    Logger.Log (LOG_PREFIX + "Series List Failure ({0})", message.nResultID);

                    for(int i = 0; i < Callbacks.Count; i++) {
                        var pair = Callbacks[i];
                        if (pair.OnFail != null)
                            Callbacks[i].OnFail ();
                    }
                    Callbacks.Clear ();
                }
            }, () => {
                // Failure path: same as a failed result, except that Value is left as it was.
                Logger.Log (LOG_PREFIX + "fetch series list failed.");

                for(int i = 0; i < Callbacks.Count; i++) {
                    var pair = Callbacks[i];
                    if (pair.OnFail != null)
                        Callbacks[i].OnFail ();
                }
                Callbacks.Clear ();
            }, 10);

            // Queued before sending; this timestamp is what the success path compares against
            // FETCH_TIMEOUT.
            Callbacks.Add (new TimeCallbackPair {
                UniqueId = TSDKWrapper.NextUniqueID,
                Time = Time.unscaledTime,
                Callback = onSuccess,
                OnFail = onFailure
            });
            
            RenviNor.ReqFetchSeriesList reqMessage = default(RenviNor.ReqFetchSeriesList);
            reqMessage.cmdId = (int)RenviNor.UnityToTSDK.GetMatchSeriesList2;
            reqMessage.iSeriesId = 0;
            reqMessage.nMatchId = id;
            
            GameManager.GetTsdkManager().OnRenviNor(reqMessage);
        }

        /// <summary>
        /// Finds the first alert config for seriesId, splits its decoded string on commas, drops
        /// parts that do not parse as ints and returns the rest largest first, e.g. "60,300,x,10"
        /// gives 300, 60, 10. With no matching entry it returns an empty array.
        /// </summary>
        private static int[] GetAlertsFromAlertConfigList(CTAlertConfigInfo[] alertConfigList, int listLength, int seriesId)
        {
            for (int i = 0; i < listLength; i++)
            {
                var alertConfig = alertConfigList[i];
                if (alertConfig.iSeries_id == seriesId)
                {
                    string alertConfigStr = TSDKWrapper.GetString(alertConfig.szAlertConfigStr, 0);
                    string[] alertConfigStrs = alertConfigStr.Split(',');
                    List<int> alertConfigNumbers = new List<int>();
                    for (int j = 0; j < alertConfigStrs.Length; j++)
                    {
                        int num;
                        bool isNumber = Int32.TryParse(alertConfigStrs[j], out num);
                        if (isNumber)
                        {
                            alertConfigNumbers.Add(num);
                        }
                    }
                    var result = alertConfigNumbers.ToArray();
                    // Negating the comparison sorts in descending order.
                    Array.Sort(result, (x, y) => -x.CompareTo(y));

                    return result;
                }
            }
            return new int[] { };
        }
    }
}
