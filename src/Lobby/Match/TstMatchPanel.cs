/*
 * Shows the Tst match list as one row per configured match that has live data, and keeps those
 * rows current. Start subscribes to config reloads and to Tst.VolatileProvider updates, then asks
 * the provider to fetch live series data and renders once it arrives. Rendering reads the TstMatch
 * list from the config Root and creates a row prefab for each match found in VolatileProvider. It
 * then refreshes every row's live fields and sends one online-number request per match. A reload
 * of the Root config file refetches, destroys the existing rows and renders again.
 */
using Config;
using Config.Match;
using Lobby.Match;
using Olympic;
using System;
using System.Collections;
using System.Collections.Generic;
using Tst;
using UnityEngine;

namespace Lobby.Match
{
    public class TstMatchPanel : MonoBehaviour
    {
        private const string LOG_PREFIX = "Tst Match Panel: ";
        /// <summary>
        /// Static, so it is shared by every panel; the reload path refetches only while it holds
        /// MatchType.Tst.
        /// </summary>
        public static MatchType Type = MatchType.Tst;

        public UIGrid ItemGrid;
        public UIScrollView Scroll;

        void Awake()
        {
        }

        void Start()
        {
            // Both subscriptions are to static events that outlive this component, so OnDestroy
            // must remove them with the same method references.
            ConfigProvider.OnConfigFileReloaded += OnConfigReload_Ex;
            Tst.VolatileProvider.OnUpdated += this.UpdateAllVolatile;
            // RenderMatches runs only after the provider's response arrives; no failure callback
            // is passed, so a failed fetch leaves the list unrendered.
            Tst.VolatileProvider.FetchTstVolatile(this.RenderMatches);
        }

        void OnDestroy()
        {
            ConfigProvider.OnConfigFileReloaded -= OnConfigReload_Ex;
            Tst.VolatileProvider.OnUpdated -= this.UpdateAllVolatile;
        }

        public void ShowMyBag()
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_MyBag);
        }

        public void CreateNoticeBoard()
        {
            GameObject prefabNotice = GameManager.GetResManager().LoadResource("Prefabs/TstNoticeBoardText") as GameObject;
            var uiRoot = UIManager.GetInstance().uiroot;

            GameObject noticePanel = NGUITools.AddChild(uiRoot.transform.gameObject, prefabNotice);
            noticePanel.name = "NoticeBoardPanel";
        }

        public void ReloadConfig()
        {
            if (GameManager.GetConfigManager() != null)
            {
                ConfigProvider.ConfigEntry entry = GameManager.GetConfigManager().GetEntry<Root>();

                GameManager.GetConfigManager().DownloadConfig(entry);
            }
        }

        private void OnConfigReload_Ex(string filename, ushort stuffID)
        {
            Logger.Log(LOG_PREFIX + "OnConfigReload Enter");

            ConfigProvider.ConfigEntry entry = GameManager.GetConfigManager().GetEntry<Root>();

            // Reloads of any other config file, or of a file with a different stuff id, are
            // ignored.
            if (filename == entry.FileName && stuffID == entry.StuffID)
            {
                Logger.Log(LOG_PREFIX + "INTERVAL, VALUE updated, stopping coroutine.");

                if (TstMatchPanel.Type == MatchType.Tst)
                {
                    Tst.VolatileProvider.FetchTstVolatile(() =>
                    {
                        // Unity's overloaded comparison makes a destroyed panel equal null, so a
                        // response that lands after the panel is gone does nothing.
                        if (this != null)
                        {
                            // Inactive rows are included so that none survive to be duplicated by
                            // the render that follows.
                            foreach (var row in ItemGrid.GetComponentsInChildren<TstItemObject>(true))
                            {
                                NGUITools.Destroy(row.gameObject);
                            }
                            this.RenderMatches();
                        }
                    });
                }
            }
        }

        public void RenderMatches()
        {
            // Any exception from the config lookup or from row creation is logged here and stops
            // the remaining steps, including the online-number requests.
            try
            {
                Root mcs = GameManager.GetConfigManager().GetConfig<Root>();
                Logger.Log(LOG_PREFIX + "RenderMatches.");
                RenderMatches(mcs.TstMatch);
                RefreshOnlineNumber();

            }
            catch (Exception ex)
            {
                Logger.Log("Match Lobby: error on rendering matches ({0})", ex.Message);
            }
        }

        private void RenderMatches(IEnumerable<MatchItem> matches)
        {
            // Removes only a MatchListZone child; TstItemObject rows are cleared by the reload
            // callback, not here.
            ClearPreviousMatchListZone();

            // An empty match list logs and creates nothing; a null list throws inside the check
            // and is caught in RenderMatches.
            if (!this.IsMatchesNull(matches))
            {
                this.Render(matches);
            }
            else
            {
                Logger.Log(LOG_PREFIX + "IsMatchesNull.");
            }
        }

        public void Render(IEnumerable<MatchItem> matches)
        {
            foreach (MatchItem match in matches)
            {
                this.AddNew(match);
            }

            // Fills the new rows' live fields at once instead of waiting for the next OnUpdated
            // event.
            this.UpdateAllVolatile();
            // NGUI lays the grid out on its next update, after all rows exist.
            ItemGrid.repositionNow = true;
        }


        private void AddNew(MatchItem match)
        {
            // A match with no live data in the latest fetch gets no row.
            Volatile v = Tst.VolatileProvider.Get(match.SeriesId.Value);
            if (v != null)
            {
                GameObject objTstItemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Match/TSTMatchItem") as GameObject;

                GameObject itemObj = NGUITools.AddChild(ItemGrid.gameObject, objTstItemPrefab);

                var script = itemObj.GetComponent<TstItemObject>();
                script.SetMatchInfo(match);
            }
        }

        private bool IsMatchesNull(IEnumerable<MatchItem> matches)
        {
            // Only the first MoveNext is needed, so a lazy sequence is not enumerated in full.
            var enumerator = matches.GetEnumerator();
            return !enumerator.MoveNext();
        }

        public void ClearPreviousMatchListZone()
        {
            var previousZone = ItemGrid.GetComponentInChildren<MatchListZone>();

            if (previousZone != null)
            {
                UnityEngine.Object.Destroy(previousZone.gameObject);
            }
        }

        public void UpdateAllVolatile()
        {
            // Inactive children are skipped because includeInactive is not passed.
            foreach (var button in GetComponentsInChildren<TstItemMajorButton>())
            {
                button.Refresh();
            }

            foreach (var obj in GetComponentsInChildren<TstItemObject>())
            {
                obj.UpdateTstVolatileInfo();
            }
        }

        private void RefreshOnlineNumber()
        {
            try
            {
                Root mcs = GameManager.GetConfigManager().GetConfig<Root>();
                RefreshOnlineNumber(mcs.TstMatch);
            }
            catch (Exception ex)
            {
                Logger.Log("Match Lobby: error on refreshing online number ({0})", ex.Message);
            }
        }

        private void RefreshOnlineNumber(IEnumerable<MatchItem> matches)
        {
            // Sends one request per match, with the match ID narrowed to short for the message
            // field.
            foreach (MatchItem match in matches)
            {
                RenviNor.U2TMsgOnlineNumber message;
                message.cmdId = (int)RenviNor.UnityToTSDK.OnlineNumber;
                message.shGameID = (short)match.ID;
                GameManager.GetTsdkManager().OnRenviNor(message);
            }
        }


        public void OnClickBack()
        {
            // Back navigation goes through the shared back-button handler.
            Singleton<UIBackButton>.Instance.OnUIBack();

        }
    }
}
