/*
 * Keeps the live state of every configured Tst match series in the static Value map, keyed by
 * series id. FetchTstVolatile registers a response handler, queues the caller's callbacks in the
 * shared Callbacks list and sends the series-list request. A successful response rebuilds Value
 * from scratch, raises OnUpdated, runs each queued success callback not older than FETCH_TIMEOUT,
 * and empties the queue. An error result or a failed request runs the queued failure callbacks
 * instead. One response settles every fetch queued before it.
 */
using Olympic;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Tst
{

    using Config.Match;


    public static class VolatileProvider
    {
        private const string LOG_PREFIX = "Tst volatile provider: ";
        /// <summary>
        /// Measured in seconds of unscaled time; also passed, truncated to int, as the handler's
        /// time limit.
        /// </summary>
        private const float FETCH_TIMEOUT = 5f;
        /// <summary>
        /// Pending callbacks from every fetch not yet answered; one response consumes them all.
        /// </summary>
        private static List<TimeCallbackPair> Callbacks
            = new List<TimeCallbackPair>(32);

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
        public static event Action OnUpdated = () => { };
        public static DateTime LastUpdated { get; private set; }


        public static Dictionary<int, Volatile> Value
            = new Dictionary<int, Volatile>();


        public static Volatile Get(int seriesId)
        {
            // Returns null for a series missing from the latest response.
            return !Value.ContainsKey(seriesId) ? null : Value[seriesId];
        }

        public static void FetchTstVolatile(Action onSuccess, Action onFailure = null)
        {
            Logger.Log(LOG_PREFIX + "FetchTstVolatile");

            Root mcs = GameManager.GetConfigManager().GetConfig<Root>();
            // Without config, neither callback is ever called.
            if (mcs == null)
            {
                Logger.Log(LOG_PREFIX + "Match config root NOT FOUND.");
                return;
            }

            int overallMatchId;

            try
            {
                // Any exception while reading the configured match id aborts the fetch, again
                // without calling back.
                overallMatchId = mcs.RollType.TypeOfRoll.Tst.Value;
            }
            catch (Exception ex)
            {
                Logger.Log(LOG_PREFIX + "Improper or missing overall match id ({0}).", ex.Message);
                return;
            }

            //注册接收TSDK相关消息的监听
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.RspFetchSeriesList>((RenviNor.TSDKToUnity)overallMatchId, (int ILen, RenviNor.RspFetchSeriesList message) =>
            {
                // Set on every response, successful or not.
                LastUpdated = DateTime.Now;

                Root mcs2 = GameManager.GetConfigManager().GetConfig<Root>();
                // Returning here leaves Callbacks queued until a later response or failure drains
                // them.
                if (mcs2 == null)
                {
                    return;
                }

                // Cleared before the result check, so an error result leaves Value empty.
                Value.Clear();
                if (message.nResultID == (int)TERetType.TE_SUCC)
                {
                    for (int i = 0; i < message.nSeriesListLen; i++)
                    {
                        RenviNor.CTSeriesInfo series = message.astSeriesList[i];
                        RenviNor.CTGameInfo curGame = series.stCurGame;

                        // Series that the config does not list are dropped.
                        MatchItem cfg = mcs2.TstMatch.FirstOrDefault(t => t.SeriesId.Value == series.iId);
                        if (cfg == null)
                        {
                            continue;
                        }

                        Logger.Log(LOG_PREFIX + " OnNotifyMatchSeries:seriesId:{0}", cfg.SeriesId.Value);

                        Volatile v = new Volatile();
                        v.seriesId = cfg.SeriesId.Value;

                        // 报名费
                        for (int j = 0; j < series.nTicketLen; j++)
                        {
                            RenviNor.CTTicketInfo ticket = series.astTicket[j];
                            switch (ticket.iType)
                            {
                                case (int)TEMatch.TE_MATCH_TICKET_TYPE_ZUAN: v.Fee.DiamondNum = ticket.iNum; break;
                                case (int)TEMatch.TE_MATCH_TICKET_TYPE_TICKET:
                                    v.Fee.TicketNum = ticket.iNum;
                                    v.Fee.TicketID = ticket.iId;
                                    Logger.Log(LOG_PREFIX + "OnNotifyMatchSeries:v.Fee.TicketID:{0},seriesId:{1}", ticket.iId, v.seriesId);
                                    break;
                                case (int)TEMatch.TE_MATCH_TICKET_TYPE_YUANBAO: v.Fee.BeanNum = ticket.iNum; break;
                                default: break;
                            }
                        }

                        // TSDK上报的是总费用
                        if (v.Fee.TicketNum > 0)
                        {
                            // Example: a TicketNum of 4 and a bean total of 100 give 25 per
                            // ticket; integer division drops any remainder.
                            if (v.Fee.BeanNum > 0)
                            {
                                v.Fee.BeanNum /= v.Fee.TicketNum;
                            }

                            if (v.Fee.DiamondNum > 0)
                            {
                                v.Fee.DiamondNum /= v.Fee.TicketNum;
                            }
                        }

                        // Only the value 1 counts as joined.
                        v.Joined = curGame.iIsAlreadyJoin == 1;
                        v.Status = (Status)curGame.iStatus;
                        v.SetStartTime(curGame.iStartTime, series.iServerTimeStamp);
                        v.GameID = curGame.iId;
                        v.MinPlayer = series.iMinPlayer;
                        v.EnterCountdown = series.iJoinCountdownTime;
                        v.StartSoonCountdown = series.iStartCountdownTime;
                        v.CurrentJoinedCount = curGame.iPlayerNum;
                        // Each series picks its own alert list out of the list shared by the whole
                        // message.
                        v.StartSoonAlerts = GetAlertsFromAlertConfigList(
                            message.astAlertConfigList,
                            message.nAlertConfigListLen,
                            v.seriesId);

                        // Add throws if a series id appears twice in one response.
                        Value.Add(v.seriesId, v);
                    }

                    OnUpdated();

                    float now = Time.unscaledTime;
                    for (int i = 0; i < Callbacks.Count; i++)
                    {
                        // Callbacks queued more than FETCH_TIMEOUT seconds before the response are
                        // dropped without a call to either callback.
                        if (now - Callbacks[i].Time <= FETCH_TIMEOUT)
                        {
                            var callback = Callbacks[i];
                            callback.Callback();
                        }
                    }

                    Callbacks.Clear();
                }
                else
                {
                    // An error result calls only the failure callbacks that were supplied.
                    Logger.Log(LOG_PREFIX + "Series List Failure ({0})", message.nResultID);
                    for (int i = 0; i < Callbacks.Count; i++)
                    {
                        var callback = Callbacks[i];
                        if (callback.OnFail != null)
                        {
                            Callbacks[i].OnFail();
                        }
                    }
                    Callbacks.Clear();
                }
            }, () =>
            {
                // This is the registered handler's failure lambda; it drains the queue the same
                // way an error result does.
                Logger.Log(LOG_PREFIX + "fetch series list failed.");
                for (int i = 0; i < Callbacks.Count; i++)
                {
                    var callback = Callbacks[i];
                    if (callback.OnFail != null)
                    {
                        Callbacks[i].OnFail();
                    }
                }
                Callbacks.Clear();
            }
            , (int)FETCH_TIMEOUT);

            // Queued after the handler is registered and before the request goes out; Time is
            // compared with the response time above.
            Callbacks.Add(new TimeCallbackPair
            {
                UniqueId = TSDKWrapper.NextUniqueID,
                Time = Time.unscaledTime,
                Callback = onSuccess,
                OnFail = onFailure
            });

            RenviNor.ReqFetchSeriesList req = new RenviNor.ReqFetchSeriesList();

            req.cmdId = (int)RenviNor.UnityToTSDK.GetMatchSeriesList2;
            req.iSeriesId = 0;
            // The configured overall match id is sent here and is also the message id the handler
            // above was registered under.
            req.nMatchId = overallMatchId;

            GameManager.GetTsdkManager().OnRenviNor(req);

            Logger.Log(LOG_PREFIX + " FetchTstVolatile.****************************");
        }

        private static int[] GetAlertsFromAlertConfigList(
            RenviNor.CTAlertConfigInfo[] alertConfigList,
            int listLength,
            int seriesId)
        {
            // Only the first entry for the series is used. Example: "30,x,300,60" yields [300, 60,
            // 30], since unparsable parts are skipped and the rest is sorted from largest to
            // smallest.
            for (int i = 0; i < listLength; i++)
            {
                RenviNor.CTAlertConfigInfo alert = alertConfigList[i];
                if (alert.iSeries_id == seriesId)
                {
                    string alertConfigStr = TSDKWrapper.GetString(alert.szAlertConfigStr, 0);
                    string[] splits = alertConfigStr.Split(',');
                    List<int> alertsList = new List<int>();
                    int alertSec;
                    for (int j = 0; j < splits.Length; j++)
                    {
                        bool ret = int.TryParse(splits[j], out alertSec);
                        if (ret)
                        {
                            alertsList.Add(alertSec);
                        }
                    }

                    int[] alerts = alertsList.ToArray();

                    Array.Sort(alerts, (int x, int y) => -x.CompareTo(y));

                    return alerts;
                }
            }
            // A series with no alert entry gets an empty array, never null.
            return new int[0];
        }

        /// <summary>
        /// One queued fetch: when it was queued and which callbacks to run.
        /// </summary>
        private struct TimeCallbackPair
        {
            public int UniqueId;
            public float Time;
            public Action Callback;
            public Action OnFail;
        }
    }
}
