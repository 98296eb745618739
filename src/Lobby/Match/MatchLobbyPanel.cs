/*
 * Drives the match lobby screen. It decides which of the three match tabs (Tst, Olympic,
 * Challenge) are shown, based on the match config and the client version, and keeps the static
 * Type pointing at a visible tab. It then renders that tab's matches into a MatchListZone, or
 * shows a no-match tip instead. Olympic and Tst lists are drawn only after their volatile data is
 * fetched, while the Challenge tab merges three config arrays at once. A coroutine refetches
 * volatile data at the configured interval; it starts in Start, stops on pause and destroy, and
 * restarts on resume or on a match-config reload. Awake and Start also send TSDK requests whose
 * replies are stored in LocalStorage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Config;
using Config.Match;
using RenviNor;
using System;
namespace Lobby.Match
{
    public class MatchLobbyPanel : MonoBehaviour
    {
        const string LOG_PREFIX = "Match Lobby Panel: ";
        /// <summary>
        /// Width of one tab button. Each hidden tab shrinks Background by this much from its base
        /// width of 692.
        /// </summary>
        const int MatchBtnWidth = 228;
        /// <summary>
        /// The selected tab. It is static, so MatchTypeTab reads and writes it and it survives
        /// across panel instances; ChechTabIsShow may replace it when its tab is hidden.
        /// </summary>
        public static MatchType Type;
        /// <summary>
        /// Seconds between volatile refreshes. It is null when the config gives no value, or a
        /// value of zero or less, and a null value ends the refresh coroutine.
        /// </summary>
        int? olympicListRefreshInterval;
        /// <summary>
        /// Handle of the running refresh coroutine, kept so it can be stopped; every restart stores
        /// a fresh enumerator here.
        /// </summary>
        IEnumerator olympicListRefreshCoroutine;

        public GameObject ListScrollContainer;
        public UILabel ReloadTipLabel;
        public UIGrid TabGrid;
        public UISprite Background;
        public GameObject TstBtn;
        public GameObject ChallengeBtn;
        public GameObject OlymPicBtn;
        public UIToggle OlympicUIT;
        public UIToggle ChallengeUIT;
        public UIToggle TstUIT;

        /// <summary>
        /// Object holding the MatchListZone that renders and clears the match list.
        /// </summary>
        public GameObject MatchLobbyListScrollObj;

        /// <summary>
        /// Set only in createRollText; RenderMatches calls it on every render.
        /// </summary>
        RollControl _rollCon;
        /// <summary>
        /// Reads the refresh interval before Start launches the coroutine, and requests best
        /// records. It subscribes handlers that OnDestroy removes; each bag refresh triggers both a
        /// volatile update and a full render.
        /// </summary>
        void Awake()
        {
            SetOlympicListRefreshInterval();
            GetMatchBestRecordInfo();
			ConfigProvider.OnConfigFileReloaded += OnConfigReload_Ex;
            MyBag.Data.onRefresh += ReRenderOlympicVolatileOnly;
            MyBag.Data.onRefresh += RenderMatches;
        }
        // Use this for initialization
        void Start()
        {
            // Launched even when the interval is null, in which case the coroutine ends at once.
            Logger.Log(LOG_PREFIX + "INTERVAL, starting coroutine.");
            olympicListRefreshCoroutine = UpdateOlympicVolatile();
            StartCoroutine(olympicListRefreshCoroutine);
			// Tab visibility is settled before ReloadConfig or any render, because it may rewrite
			// Type to a tab that is shown.
			this.ChechTabIsShow();
			this.ReloadConfig();
			// Creates the roll text child whose RollControl RenderMatches uses.
			this.createRollText();
        }

		/// <summary>
		/// Shows a tab only when its config block exists, the current Ver0 is at least minVersion
		/// and below maxVersion, and MatchListOpen is 1. Background narrows by MatchBtnWidth for
		/// each hidden tab. Example: with only Olympic hidden the width is 692 - 228 = 464; with
		/// all three hidden it is 8. Returns with nothing changed when the match config is not
		/// loaded.
		/// </summary>
		private void ChechTabIsShow()
		{
            var matchConfig = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            if (matchConfig == null)
            {
                return;
            }
			// Reset to the full width first, so repeated calls subtract from the same base.
			this.Background.width = 692;

			bool TstButtonIsShow = false;
			bool OlymPicButtonIsShow = false;
			bool ChallengeButtonIsShow = false;

	        if(matchConfig.MatchConfig.Tst != null)
	        {
                // maxVersion is exclusive: a client whose version equals maxVersion does not see
                // the tab.
                TstButtonIsShow = Ver0.Current >= new Ver0(matchConfig.MatchConfig.Tst.minVersion) && Ver0.Current < new Ver0(matchConfig.MatchConfig.Tst.maxVersion) && matchConfig.MatchConfig.Tst.MatchListOpen == 1;
				this.TstBtn.SetActive (TstButtonIsShow);

				this.Background.width = !TstButtonIsShow ? this.Background.width - MatchBtnWidth : this.Background.width;
			} else
			{
				this.TstBtn.SetActive (false);
				this.Background.width = this.Background.width - MatchBtnWidth;
			}
			
            if(matchConfig.MatchConfig.OlymPic != null)
            {
                OlymPicButtonIsShow = Ver0.Current >= new Ver0(matchConfig.MatchConfig.OlymPic.minVersion) && Ver0.Current < new Ver0(matchConfig.MatchConfig.OlymPic.maxVersion) && matchConfig.MatchConfig.OlymPic.MatchListOpen == 1;
				this.OlymPicBtn.SetActive (OlymPicButtonIsShow);

				this.Background.width = !OlymPicButtonIsShow ? this.Background.width - MatchBtnWidth : this.Background.width;
			} else
			{
				this.OlymPicBtn.SetActive (false);
				this.Background.width = this.Background.width - MatchBtnWidth;
			}

            if(matchConfig.MatchConfig.Challenge != null)
            {
                ChallengeButtonIsShow = Ver0.Current >= new Ver0(matchConfig.MatchConfig.Challenge.minVersion) && Ver0.Current < new Ver0(matchConfig.MatchConfig.Challenge.maxVersion) && matchConfig.MatchConfig.Challenge.MatchListOpen == 1;
				this.ChallengeBtn.SetActive (ChallengeButtonIsShow);

				this.Background.width = !ChallengeButtonIsShow ? this.Background.width - MatchBtnWidth : this.Background.width;
			} else
			{
				this.ChallengeBtn.SetActive (false);
				this.Background.width = this.Background.width - MatchBtnWidth;
			}

			// If the stored Type names a hidden tab, it is replaced with a numeric enum value
			// chosen from which other tabs are visible; the second branch compares Type with 0 and
			// tests the Olympic flag.
			if(Type == MatchType.Tst && !TstButtonIsShow)
            {
                Type = (MatchType)(OlymPicButtonIsShow ? 0 : 1);
            }
            else if(Type == 0 && !OlymPicButtonIsShow)
            {
                Type = (MatchType)(TstButtonIsShow ? 2 : 1);
            }
            else if(Type == MatchType.Challenge && !ChallengeButtonIsShow)
            {
                Type = (MatchType)(TstButtonIsShow ? 2 : 0);
            }

            // Re-lays out the grid after the button activation changed above.
            this.TabGrid.Reposition();

            // The highlight follows which buttons are active, not the value of Type.
            this.InitBtnHighLight();

		}
        /// <summary>
        /// Unsubscribes from the static config event and the bag event so they stop calling into a
        /// destroyed panel, then stops the refresh coroutine.
        /// </summary>
        void OnDestroy()
        {
            Logger.Log(LOG_PREFIX + "INTERVAL, stopping coroutine. Begin");
			ConfigProvider.OnConfigFileReloaded -= OnConfigReload_Ex;
            MyBag.Data.onRefresh -= ReRenderOlympicVolatileOnly;
            MyBag.Data.onRefresh -= RenderMatches;
            Logger.Log(LOG_PREFIX + "INTERVAL, stopping coroutine.");
            if (olympicListRefreshCoroutine != null)
            {
                StopCoroutine(olympicListRefreshCoroutine);
            }
        }
        /// <summary>
        /// Pausing stops the refresh. Resuming starts a fresh enumerator, so the first fetch after
        /// resume waits a full interval.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                Logger.Log(LOG_PREFIX + "PAUSED, stopping coroutine.");
                if (olympicListRefreshCoroutine != null)
                {
                    StopCoroutine(olympicListRefreshCoroutine);
                }
            }
            else
            {
                Logger.Log(LOG_PREFIX + "RESTORED, restarting coroutine.");
                olympicListRefreshCoroutine = UpdateOlympicVolatile();
                StartCoroutine(olympicListRefreshCoroutine);
            }
        }

        /// <summary>
        /// Loops forever and waits the interval before each fetch, so the first fetch comes one
        /// interval after start. The interval is reread on every pass, and the loop ends once it is
        /// null. Only the Olympic and Tst tabs fetch; after a fetch, the child MatchListZone
        /// updates its volatile data in place without rebuilding the list.
        /// </summary>
        private IEnumerator UpdateOlympicVolatile()
        {
            while (true)
            {
                if (olympicListRefreshInterval.HasValue)
                {
                    yield return new WaitForSeconds(olympicListRefreshInterval.Value);
                }
                else
                {
                    yield break;
                }

                if (Type == MatchType.Olympic)
                {
                    Logger.Log(LOG_PREFIX + "INTERVAL, refreshing olympic volatile.");
                    Olympic.VolatileProvider.FetchOlympicVolatile(
                        () =>
                        {
                            var listZone = this.GetComponentInChildren<MatchListZone>();
                            if (listZone != null)
                            {
                                listZone.UpdateAllVolatile();
                            }
                        });
                }
                else if (Type == MatchType.Tst)
                {
                    Logger.Log(LOG_PREFIX + "INTERVAL, refreshing Tst volatile.");
                    Tst.VolatileProvider.FetchTstVolatile(() =>
                    {
                        var listZone = this.GetComponentInChildren<MatchListZone>();
                        if (listZone != null)
                        {
                            listZone.UpdateAllVolatile();
                        }
                    });
                }
            }
        }
        public void ShowMyBag()
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_MyBag, MyBag.MyBagPopup.TabType.Ticket);
        }

        /// <summary>
        /// Requests breakthrough player info and a download of the match config entry.
        /// OnConfigReload_Ex re-renders when a file matching this entry reloads.
        /// </summary>
        public void ReloadConfig()
        {
            this.FetchBreakthroughMatchInfo();
            if (GameManager.GetConfigManager() != null)
            {
                var entry = GameManager.GetConfigManager().GetEntry<Config.Match.Root>();
                GameManager.GetConfigManager().DownloadConfig(entry);
            }
        }

        /// <summary>
        /// Acts only when both the file name and the stuff ID match the match config entry; other
        /// reloads are ignored. It rereads the interval, stops the old coroutine, restarts it only
        /// if the interval is valid, and re-renders the current tab.
        /// </summary>
        private void OnConfigReload_Ex(string filename, ushort stuffID)
        {
            Logger.Log(LOG_PREFIX + "OnConfigReload Enter");
            var entry = GameManager.GetConfigManager().GetEntry<Config.Match.Root>();
            if (filename == entry.FileName && stuffID == entry.StuffID)
            {
                Logger.Log(LOG_PREFIX + "INTERVAL, VALUE updated, stopping coroutine.  Type = {0}", Type.ToString());
                SetOlympicListRefreshInterval();
                if (olympicListRefreshCoroutine != null)
                {
                    StopCoroutine(olympicListRefreshCoroutine);
                }
                if (olympicListRefreshInterval.HasValue)
                {
                    Logger.Log(LOG_PREFIX + "INTERVAL, VALUE valid, restarting coroutine.");
                    olympicListRefreshCoroutine = UpdateOlympicVolatile();
                    StartCoroutine(olympicListRefreshCoroutine);
                }
                RenderMatches();
            }
        }

        /// <summary>
        /// Renders the tab named by the static Type. Olympic and Tst draw only in their fetch
        /// callback, which returns if the panel was destroyed (destroyed Unity objects compare
        /// equal to null) and skips drawing if Type or the tab's button changed meanwhile; an
        /// Olympic fetch failure empties the list. Challenge, Breakthrough and Speed draw at once,
        /// and only while the Challenge button is active. Online counts are requested right after
        /// the switch, before any async list arrives, and any exception thrown here is logged.
        /// </summary>
        public void RenderMatches()
        {
            try
            {
                var mcs = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
                if (mcs == null)
                {
                    Logger.Log("============== Match Lobby: RenderMatches mcs == null   ==============");
                    return;
                }

                Logger.Log("============== Match Lobby: RenderMatches Type = {0}", Type.ToString());
                // The roll text is requested for the current Type before the list is drawn.
                _rollCon.requestRollText(Type);

                switch (Type)
                {
                    case MatchType.Olympic:
                        Olympic.VolatileProvider.FetchOlympicVolatile(
                            () =>
                            {
                                if (this == null)
                                {
                                    return;
                                }

                                if (Type == MatchType.Olympic && this.OlymPicBtn.activeSelf == true)
                                {
                                    Logger.Log(LOG_PREFIX + "FetchOlympicVolatile  RenderMatches ===================");
                                    // mcs was captured before the fetch, so this callback draws
                                    // from the config object read at call time.
                                    this.RenderMatches(mcs.OlympicMatch);
                                }

                            },
                        () =>
                        {
                            MatchListZone mlz = MatchLobbyListScrollObj.GetComponent<MatchListZone>();
                            mlz.RemoveAllItems();
                            Logger.Log(LOG_PREFIX + "FetchOlympicVolatile  onFailure ===================");
                        });
                        break;
                    case MatchType.Challenge:
                    case MatchType.Breakthrough:
                    case MatchType.Speed:
                        if (this.ChallengeBtn.activeSelf == false) break;
                        GameManager.GetTsdkManager().GetRoomCardGiftInfo(ENUM_ROOMCARD_TICKET_GIVE_TPYE.GIVE_TICKET);
                        // The order is Breakthrough, then Challenge, then Speed. Null or empty
                        // arrays are skipped, and an empty result leads to the no-match tip.
                        var merge = new List<MatchItem>();
                        if (mcs.BreakthroughMatch != null && mcs.BreakthroughMatch.Length > 0)
                        {
                            merge.AddRange(mcs.BreakthroughMatch);
                        }
                        if (mcs.ChallengeMatch != null && mcs.ChallengeMatch.Length > 0)
                        {
                            merge.AddRange(mcs.ChallengeMatch);
                        }
                        if (mcs.SpeedMatch != null && mcs.SpeedMatch.Length > 0)
                        {
                            merge.AddRange(mcs.SpeedMatch);
                        }

                        var target = merge.ToArray();
                        this.RenderMatches(target);
                        break;
                    case MatchType.Tst:
                        Tst.VolatileProvider.FetchTstVolatile(
                            () =>
                            {
                                if (this == null)
                                {
                                    return;
                                }
                                if (Type == MatchType.Tst && this.TstBtn.activeSelf == true)
                                {
                                    this.RenderMatches(mcs.TstMatch);
                                }
                            }
                            );
                        break;
                }

                RefreshOnlineNumber();
            }
            catch (Exception ex)
            {
                Logger.Log("Match Lobby: error on rendering matches ({0})", ex.Message);
            }
        }

        /// <summary>
        /// Removes any old no-match tip, then either hands the matches to the list zone or empties
        /// the list and adds a new tip. A null sequence throws in IsMatchesNull.
        /// </summary>
        private void RenderMatches(IEnumerable<MatchItem> matches)
        {
            ClearPreviousMatchListZone();

            if (!this.IsMatchesNull(matches))
            {
                Logger.Log("Match Lobby: CreateAndRenderMatchListScroll Count = {0}", matches.Count());
                this.CreateAndRenderMatchListScroll(matches);
            }
            else
            {
                MatchListZone mlz = MatchLobbyListScrollObj.GetComponent<MatchListZone>();
                mlz.RemoveAllItems();
                this.CreateAndRenderNoMatchTip();
            }
        }

        /// <summary>
        /// Builds one array sized to the summed lengths of the non-null arrays and copies
        /// Breakthrough, then Challenge, then Speed into it; i runs across all three loops while
        /// iCopy restarts for each. Example: lengths 2, null and 3 give a five-slot array with
        /// Breakthrough at 0 and 1 and Speed at 2 to 4.
        /// </summary>
        private MatchItem[] GetChallengeAndBreakthroughMatches(Config.Match.Root mcs)
        {
            int total = 0;
            if (mcs.BreakthroughMatch != null)
            {
                total += mcs.BreakthroughMatch.Length;
            }
            if (mcs.ChallengeMatch != null)
            {
                total += mcs.ChallengeMatch.Length;
            }
            if (mcs.SpeedMatch != null)
            {
                total += mcs.SpeedMatch.Length;
            }

            var merged = new MatchItem[total];

            int i = 0;
            int iCopy = 0;
            for (; mcs.BreakthroughMatch != null && iCopy < mcs.BreakthroughMatch.Length; ++iCopy, ++i)
            {
                merged[i] = mcs.BreakthroughMatch[iCopy];
            }
            for (iCopy = 0; mcs.ChallengeMatch != null && iCopy < mcs.ChallengeMatch.Length; ++iCopy, ++i)
            {
                merged[i] = mcs.ChallengeMatch[iCopy];
            }
            for (iCopy = 0; mcs.SpeedMatch != null && iCopy < mcs.SpeedMatch.Length; ++iCopy, ++i)
            {
                merged[i] = mcs.SpeedMatch[iCopy];
            }

            return merged;
        }

        /// <summary>
        /// True when the sequence yields no element. Only the first element is pulled, so the
        /// sequence is never counted.
        /// </summary>
        private bool IsMatchesNull(IEnumerable<MatchItem> matches)
        {
            return matches.GetEnumerator().MoveNext() == false;
        }

        /// <summary>
        /// Destroys only the first MatchListNoMatchTip found under the container; Unity defers
        /// Destroy until the end of the frame.
        /// </summary>
        public void ClearPreviousMatchListZone()
        {
            MatchListNoMatchTip mtz = ListScrollContainer.GetComponentInChildren<MatchListNoMatchTip>();
            if (mtz != null)
            {
                Destroy(mtz.gameObject);
            }
        }

        /// <summary>
        /// Bag refresh handler that updates Olympic volatile data in place. Other tabs are handled
        /// by RenderMatches, which is subscribed to the same event.
        /// </summary>
        void ReRenderOlympicVolatileOnly()
        {
            if (Type == MatchType.Olympic)
            {
                var listZone = this.GetComponentInChildren<MatchListZone>();
                if (listZone != null)
                {
                    listZone.UpdateAllVolatile();
                }
            }

        }
        /// <summary>
        /// The list zone gets a back reference to this panel before it renders.
        /// </summary>
        void CreateAndRenderMatchListScroll(IEnumerable<MatchItem> matches)
        {
            MatchListZone mlz = MatchLobbyListScrollObj.GetComponent<MatchListZone>();
            mlz.Panel = this;
            mlz.Render(matches);
        }

        /// <summary>
        /// Adds the tip under ListScrollContainer, where ClearPreviousMatchListZone finds it on the
        /// next render.
        /// </summary>
        void CreateAndRenderNoMatchTip()
        {
            var itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Match/MatchLobbyNoMatchTip") as GameObject;
            var item = NGUITools.AddChild(ListScrollContainer.gameObject, itemPrefab);
        }

        /// <summary>
        /// Sends online-count requests for every entry in the config's Match array. A missing
        /// config or array throws inside the try and is only logged.
        /// </summary>
        void RefreshOnlineNumber()
        {
            try
            {
                var mcs = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
                RefreshOnlineNumber(mcs.Match);
            }
            catch (Exception ex)
            {
                Logger.Log("Match Lobby: error on refreshing online number ({0})", ex.Message);
            }
        }

        /// <summary>
        /// Sends one OnlineNumber message per match, with the ID narrowed to short.
        /// </summary>
        void RefreshOnlineNumber(IEnumerable<Config.Match.MatchItem> matches)
        {
            foreach (var item in matches)
            {
                RenviNor.U2TMsgOnlineNumber msg2Tsdk;
                msg2Tsdk.cmdId = (int)UnityToTSDK.OnlineNumber;
                msg2Tsdk.shGameID = (short)item.ID;
                GameManager.GetTsdkManager().OnRenviNor(msg2Tsdk);
            }
        }

        /// <summary>
        /// Names the child Roll, which MatchTypeTab looks up as MatchLobbyPanel/Roll under the UI
        /// root, and places it 160 units above the panel's center.
        /// </summary>
        void createRollText()
        {
            var itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/MatchRoll") as GameObject;
            var item = NGUITools.AddChild(this.gameObject, itemPrefab);
            item.name = "Roll";
            _rollCon = item.AddComponent<RollControl>();
            _rollCon.SetParent(this);
            item.transform.localPosition = new Vector3(0f, 0 + 160f, 0f);
        }

        /// <summary>
        /// Closes any open popups, then opens the notice board under the UI root. Tst is set right
        /// after AddChild, before MatchNotice.Start runs, so the board picks the Tst or the general
        /// notice text.
        /// </summary>
        public void createNoticeBoard()
        {
            PopupsController pc = PopupsController.Find();
            if (pc)
            {
                pc.Terminate();
            }
            
            var itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/MatchNoticeBoardText") as GameObject;
            UIRoot ui = UIManager.GetInstance().uiroot;
            var item = NGUITools.AddChild(ui.transform.gameObject, itemPrefab);
            item.name = "NoticeBoardPanel";
            item.GetComponent<MatchNotice>().Tst = Type == MatchType.Tst ? 1 : 0;
        }

        /// <summary>
        /// Sets the interval only for a present value above zero; for example, 30 gives a 30 second
        /// wait between fetches. A missing config, settings block or value, or a value of zero or
        /// less, sets it to null.
        /// </summary>
        void SetOlympicListRefreshInterval()
        {
            var configOlympic = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            if (configOlympic != null
                && configOlympic.OlympicSettings != null
                && configOlympic.OlympicSettings.SeriesListRefreshInterval != null
                && configOlympic.OlympicSettings.SeriesListRefreshInterval.Value > 0)
            {
                olympicListRefreshInterval = configOlympic.OlympicSettings.SeriesListRefreshInterval.Value;
            }
            else
            {
                this.olympicListRefreshInterval = null;
            }
        }

        public void OnClickBack()
        {
            Singleton<UIBackButton>.Instance.OnUIBack();
        }

        public void ShowTstMatchRank()
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_TstRankPanel);
        }


        /// <summary>
        /// Skips the request when the config has no breakthrough matches. The reply handler is
        /// registered before the request is sent, with a time limit of 10 and a failure action that
        /// only logs. On result 0 it stores card level and life star in LocalStorage and updates
        /// the list's volatile data, which needs a MatchListZone child to exist.
        /// </summary>
        public void FetchBreakthroughMatchInfo()
        {
            var matchCfgs = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();

            if (matchCfgs == null || matchCfgs.BreakthroughMatch == null || matchCfgs.BreakthroughMatch.Length == 0)
            {
                return;
            }

            var tsdkManager = GameManager.GetTsdkManager();
            var command0X1A3 = 0x1A3;
            var handler0X1A3 = new TSDKWrapper.TSDKHandler<RspBreakthroughMatchInfo>(
                (ILen, message) =>
                {
                    Logger.Log("[FetchBreakthroughMatchInfo] result={0}", message.iResult);
                    if (message.iResult == 0)
                    {
                        Logger.Log("[FetchBreakthroughMatchInfo] nCardLevel={0}, nLifeStar={1}", message.nCardLevel, message.nLifeStar);
                        LocalStorage.chuangGuanPlayerInfo.myCardLevel = message.nCardLevel;
                        LocalStorage.chuangGuanPlayerInfo.myLifeStar = message.nLifeStar;

                        var matchListZone = this.GetComponentInChildren<MatchListZone>();
                        if (matchListZone != null)
                        {
                            matchListZone.UpdateAllVolatile();
                        }
                        else
                        {
                            Logger.Log("[FetchBreakthroughMatchInfo] matchListZone is null.");
                        }
                    }
                }

            );
            var onFail = new Action(() => { Logger.Log("[FetchBreakthroughMatchInfo] Failed!"); });
            tsdkManager.RegisterMessageHandlerWithTimeLimit((TSDKToUnity)command0X1A3, handler0X1A3, onFail, 10);

            ReqBreakthroughMatchInfo msgBreakthroughMatchInfoReq = new ReqBreakthroughMatchInfo();
            msgBreakthroughMatchInfoReq.cmdId = command0X1A3;
            msgBreakthroughMatchInfoReq.dwGameUin = LocalStorage.Uin;
            msgBreakthroughMatchInfoReq.iGameId = ValviDorPublicDefine.GAMEID;
            msgBreakthroughMatchInfoReq.iAccountType = (int)LoginManager.CurrentPlatform.ToTSDKPlatform();

            msgBreakthroughMatchInfoReq.iClientType = 0x20; // ANDROID
            msgBreakthroughMatchInfoReq.iClientType = 0x40; // IOS

            GameManager.GetTsdkManager().OnRenviNor(msgBreakthroughMatchInfoReq);
        }

        /// <summary>
        /// Registers the record reply handler, then sends the request. On result 0 each record is
        /// logged and the whole reply is kept in LocalStorage.MatchBestRecord; other results and
        /// timeouts leave the stored record unchanged.
        /// </summary>
        public void GetMatchBestRecordInfo()
        {
            var tsdkManager = GameManager.GetTsdkManager();
            var command_0x1C8 = 0x1C8;
            var handle_0x1C8 = new TSDKWrapper.TSDKHandler<T2UNotifyMatchRecord>(
                (ILen, message) =>
                {
                    if (message.result == 0)
                    {
                        Logger.Log("MatchLobbyPanel:GetMatchBestRecordInfo:recordCount:" + message.recordCount);
                        // Loops up to recordCount, so info must hold at least that many entries.
                        for (int i = 0; i < message.recordCount; i++)
                        {
                            Logger.Log("MatchLobbyPanel:GetMatchBestRecordInfo:matchID:{0},bestRank:{1},RankCount:{2}.", message.info[i].matchID,
                                message.info[i].recordResult, message.info[i].recordCount);
                        }
                        LocalStorage.MatchBestRecord = message;
                    }
                }
            );
            var onFail = new Action(() =>
            {
                Logger.Log("GetMatchBestRecordInfo fail!");
            });

            tsdkManager.RegisterMessageHandlerWithTimeLimit((TSDKToUnity)command_0x1C8, handle_0x1C8, onFail, 10);

            U2TMsgRequestMatchRecord request = new U2TMsgRequestMatchRecord();
            request.cmdID = command_0x1C8;
            GameManager.GetTsdkManager().OnRenviNor(request);

        }

        /// <summary>
        /// Lights one toggle, chosen from the active buttons in priority order Tst, then Challenge,
        /// then Olympic. With no button active, all three toggles are off.
        /// </summary>
        void InitBtnHighLight()
        {
            if (this.TstBtn.activeSelf)
            {
                this.TstUIT.value = true;
                this.OlympicUIT.value = false;
                this.ChallengeUIT.value = false;
            }
            else if (this.ChallengeBtn.activeSelf)
            {
                this.TstUIT.value = false;
                this.OlympicUIT.value = false;
                this.ChallengeUIT.value = true;
            }
            else if (this.OlymPicBtn.activeSelf)
            {
                this.TstUIT.value = false;
                this.OlympicUIT.value = true;
                this.ChallengeUIT.value = false;
            }
            else
            {
                this.TstUIT.value = false;
                this.OlympicUIT.value = false;
                this.ChallengeUIT.value = false;
            }
            
        }
    }
}
