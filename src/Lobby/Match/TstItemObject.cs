/*
 * Shows one match entry in the lobby list. SetMatchInfo copies a match config item into the name,
 * icon and reward labels, then fills the start time, minimum player count and joined count from
 * the volatile record looked up by the item's series id. UpdateTstVolatileInfo re-reads those
 * volatile fields and restarts a coroutine that drives the start-time display, switching from a
 * date-and-time box to a minute-and-second countdown in the last hour. SetMatchInfo must run
 * first, because every volatile lookup dereferences item. Joined counts also arrive through the
 * online-number event, filtered by this entry's ID.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Config;




namespace Lobby.Match
{
    public class TstItemObject : MonoBehaviour
    {
        #region Internals


        /// <summary>
        /// Widgets for the start time shown when the start is an hour or more away: a day label and
        /// an HH:mm time.
        /// </summary>
        [Serializable]
        public class ElementsForStartTimeNormal
        {
            [Header("容器")] public GameObject Container;
            [Header("描述")] public UILabel Description;
            [Header("时间")] public UILabel Time;
        }

        /// <summary>
        /// Widgets for the final-hour countdown; both labels are written as two digits.
        /// </summary>
        [Serializable]
        public class ElementsForStartTimeCountdown
        {
            [Header("容器")] public GameObject Container;
            [Header("分钟数")] public UILabel Minute;
            [Header("秒数")] public UILabel Second;
        }


        #endregion

        #region Constants

        /// <summary>
        /// Seconds between redraws of the normal start-time view, while the countdown view redraws
        /// every second; because of this interval, the switch to the countdown can come up to 30
        /// seconds after the one-hour mark.
        /// </summary>
        const int OLYMPIC_STARTTIME_REFRESH_INTERVAL = 30;
        /// <summary>
        /// Age in seconds after which, once the start time has passed, the countdown asks the
        /// provider to fetch volatile data again.
        /// </summary>
        const int OLYMPIC_VOLATILE_OBSOLETE_TIME = 20;

        #endregion

        #region Inspector


        public UILabel Name;
        public UILabel Online;

        public UISprite IconBuiltin;
        public UITexture IconCustom;

        public UILabel InfoBoxTop;
        public UILabel InfoBoxBottom;

        /// <summary>
        /// Filled by index from the item's awards, and only the first min(Reward.Length,
        /// Awards.Length) labels are written, so with 3 labels and 2 awards the third keeps its old
        /// text.
        /// </summary>
        public UILabel[] Reward;


        [Header("一般（信息框式）的开赛时间")]
        public ElementsForStartTimeNormal StartTimeNormal;


        [Header("即将开赛（倒计时牌式）的开赛时间")]
        public ElementsForStartTimeCountdown StartTimeCountdown;


        #endregion

        #region Types


        /// <summary>
        /// Stays null until SetMatchInfo runs; ShowDetails and the online-number handler both
        /// depend on it.
        /// </summary>
        [HideInInspector]
        public uint? ID
        {
            get;
            private set;
        }


        public MatchType type
        {
            get;
            private set;
        }


        public Config.Match.MatchItem item
        {
            get;
            private set;
        }


        public int minBean
        {
            get;
            private set;
        }


        public int maxBean
        {
            get;
            private set;
        }


        #endregion

        #region Logic


        /// <summary>
        /// Kept so a restart can stop the previous loop, leaving a single loop writing to the
        /// start-time widgets.
        /// </summary>
        Coroutine OlympicStartTimeCountdown_Refresh;


        /// <summary>
        /// Every volatile lookup, including the ones this method makes, reads item.SeriesId.Value,
        /// so a null SeriesId throws there.
        /// </summary>
        public void SetMatchInfo(Config.Match.MatchItem item)
        {
            ID = item.ID;
            type = item.Type;

            this.item = item;

            SetIcon(item.Icon);
            SetName(item.Name);

            SetMatchTime(item.Type);
            SetMinPlayerCount(item.Type);

            for (int i = 0; i < Reward.Length && i < item.Awards.Length; i++)
            {
                Reward[i].text = item.Awards[i].Name;
            }

            SetInitialOnlineNum();
        }


        /// <summary>
        /// Refreshes the time, minimum-player and joined-count labels, then starts a fresh
        /// countdown loop, because the loop reads the start time only once when it begins.
        /// </summary>
        public void UpdateTstVolatileInfo()
        {
            SetMatchTime(type);
            SetMinPlayerCount(type);
            SetInitialOnlineNum();

            // restart countdown
            if (OlympicStartTimeCountdown_Refresh != null)
            {
                StopCoroutine(OlympicStartTimeCountdown_Refresh);
            }
            OlympicStartTimeCountdown_Refresh = StartCoroutine(Coroutine_TstStartTimeCountdown_Refresh());
        }


        /// <summary>
        /// Opens the details window only after confirming that the match config is loaded and
        /// contains this ID, and otherwise logs and returns; a null ID throws. The window receives
        /// the ID and this entry, not the looked-up config item.
        /// </summary>
        public void ShowDetails()
        {
            if (ID == null) {
                throw new InvalidOperationException("id is null");
            }

            Config.Match.Root mc = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();

            if (mc == null || mc.Match == null) {
                Logger.Log("[ShowMatchDetails] Error mc.Match is null.");
                return;
            }
            
            Logger.Log("mc.Match.length:" + mc.Match.Length);

            Config.Match.MatchItem m = mc.GetMatch(ID.Value);

            if (m == null) {
                Logger.Log("ShowMatchDetails 未找到相关配置:  {0}", ID.Value);
                return;
            }

            UIManager.GetInstance().ShowWindow(WindowID.WIndowID_MatchDetailsPanel, ID.Value, this);
        }


        #endregion

        #region Event Handers


        void Awake()
        {
            // Removed again in OnDestroy, so a destroyed entry no longer receives updates.
            SceneOnlineNum.OnOnlineNumberUpdate += OnOnlineNumRefreshed;
        }


        void OnDestroy()
        {
            SceneOnlineNum.OnOnlineNumberUpdate -= OnOnlineNumRefreshed;
            Tst.VolatileProvider.OnUpdated -= UpdateTstVolatileInfo;

            StopAllCoroutines();
        }


        /// <summary>
        /// Ends at once when there is no volatile record; otherwise it loops until stopped, using
        /// the start time captured on entry.
        /// </summary>
        IEnumerator Coroutine_TstStartTimeCountdown_Refresh()
        {
            var v = Tst.VolatileProvider.Get(item.SeriesId.Value);
            if (v == null)
            {
                yield break;
            }

            var start = v.StartTime;

            while (true)
            {
                var now = DateTime.Now;
                var timespan = start - now;

                // Example: with a start at 20:00 and now 18:30 the span is 1.5 hours, so the
                // normal view shows 20:00.
                if (timespan.TotalHours >= 1)
                {
                    // normal
                    StartTimeNormal.Container.SetActive(true);
                    StartTimeCountdown.Container.SetActive(false);

                    StartTimeNormal.Time.text = start.ToString("HH:mm");

                    // Compares calendar date parts, so a start tomorrow at 00:30 shows its month
                    // and day even though it is less than a day away.
                    if (now.Day == start.Day && now.Month == start.Month && now.Year == start.Year)
                    {
                        StartTimeNormal.Description.text = "今天";
                    }
                    else
                    {
                        StartTimeNormal.Description.text = start.ToString("M月d日");
                    }

                    yield return new WaitForSeconds(OLYMPIC_STARTTIME_REFRESH_INTERVAL);
                }
                else
                {
                    // countdown
                    StartTimeNormal.Container.SetActive(false);
                    StartTimeCountdown.Container.SetActive(true);

                    // Once the start is reached or passed, both fields show 00 instead of negative
                    // parts.
                    var started = timespan.TotalMilliseconds <= 0;

                    // Uses the Minutes and Seconds components rather than totals; within the last
                    // hour these equal the time left, so 14 minutes 30 seconds shows 14 and 30.
                    int min = !started ? timespan.Minutes : 0;
                    int sec = !started ? timespan.Seconds : 0;

                    StartTimeCountdown.Minute.text = min.ToString("D2");
                    StartTimeCountdown.Second.text = sec.ToString("D2");

                    // if matches are in process, try to update status (offline)
                    if (started)
                    {
                        // Example: a last update 25 seconds ago exceeds the 20-second limit, so a
                        // fetch starts with an empty callback, and this loop does not redraw from
                        // its result.
                        var last_update_passed = now - Tst.VolatileProvider.LastUpdated;
                        if (last_update_passed.TotalSeconds >= OLYMPIC_VOLATILE_OBSOLETE_TIME)
                        {
                            Tst.VolatileProvider.FetchTstVolatile(() => { });
                        }
                    }

                    yield return new WaitForSeconds(1f);
                }
            }
        }


        /// <summary>
        /// Shows the joined count when it is positive; a missing record or a count of zero or less
        /// shows 0.
        /// </summary>
        void SetInitialOnlineNum()
        {
            int? online;

            var v = Tst.VolatileProvider.Get(item.SeriesId.Value);
            if (v != null)
            {
                online = v.CurrentJoinedCount > 0 ? v.CurrentJoinedCount : null;
            }
            else
            {
                online = null;
            }

            if (online != null && online.Value > 0)
            {
                SetOnline(online.Value);
            }
            else
            {
                Online.text = "0";
            }
        }


        /// <summary>
        /// Payloads for other matches are ignored by comparing ids; a matching value is shown as
        /// given.
        /// </summary>
        void OnOnlineNumRefreshed(uint id, int value)
        {
            if (ID != null && ID.Value == id)
            {
                SetOnline(value);
            }
        }


        #endregion

        #region Views


        /// <summary>
        /// A null icon config falls back to the built-in bean icon.
        /// </summary>
        void SetIcon(Config.Match.Icon icon)
        {
            if (icon != null)
                SetIcon(icon.Type, icon.Name);
            else
                SetIcon();
        }

        /// <summary>
        /// Both icon widgets are hidden first so only the chosen one ends up visible. The type is
        /// matched ignoring case, and an unknown type falls back to the default.
        /// </summary>
        void SetIcon(string type, string value)
        {
            NGUITools.SetActive(IconBuiltin.gameObject, false);
            NGUITools.SetActive(IconCustom.gameObject, false);

            switch (type.ToLower())
            {
                case "built-in":
                    SetBuiltinIcon(value);
                    break;
                case "url":
                    SetUrlIcon(value);
                    break;
                default:
                    SetIcon();
                    break;
            }
        }

        /// <summary>
        /// Unknown names fall back through SetIcon(), which calls back here with bean; the
        /// recursion ends because bean has its own case. Example: diamond shows list_icon_diamond,
        /// while star shows list_icon_bean.
        /// </summary>
        void SetBuiltinIcon(string spritename)
        {
            NGUITools.SetActive(IconBuiltin.gameObject, true);

            switch (spritename)
            {
                case "bean":
                    IconBuiltin.spriteName = "list_icon_bean";
                    break;
                case "diamond":
                    IconBuiltin.spriteName = "list_icon_diamond";
                    break;
                default:
                    SetIcon();
                    break;
            }
        }

        void SetUrlIcon(string url)
        {
            NGUITools.SetActive(IconCustom.gameObject, true);
            ImageProvider.Instance.SetRemoteImage(IconCustom, url, false, false);
        }

        void SetIcon()
        {
            SetIcon("built-in", "bean");
        }


        void SetName(string name)
        {
            Name.text = name;
        }


        void SetOnline(int online)
        {
            Online.text = online.ToString();
        }


        void SetMatchTime(MatchType type)
        {
            var v = Tst.VolatileProvider.Get(item.SeriesId.Value);
            // Formats the accurate start time as month, day and HH:mm, or writes an empty string
            // when there is no record.
            InfoBoxTop.text = v == null ? string.Empty : v.StartTime_Accurate.ToString("M月d日 HH:mm");
        }


        void SetMinPlayerCount(MatchType type)
        {
            var v = Tst.VolatileProvider.Get(item.SeriesId.Value);
            // Writes an empty string when there is no record.
            InfoBoxBottom.text = v == null ? string.Empty : string.Format("满 {0} 人开", v.MinPlayer);
        }


        #endregion
    }
}
