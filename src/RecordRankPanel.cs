/*
 * Shows a friend-room record window with three tabs: per-round results, a cumulative score
 * ranking, and the room's play rules. ShowWindow picks a display state from the loaded scene and
 * the data arguments. Out of game, it first rebuilds LocalStorage.FriendRecordRankInfo and the
 * shared player-info map from a stored room record through SaveFriendRecordRankData.
 * InitScrollViewItem and CreateScrollViewItems then sort that shared info, add one row per round
 * and per player to two NGUI grids, pad them with blank rows and fill the rule labels. Created
 * rows are tracked in items so ClearItems can destroy them on the next showing or on hide, and
 * DrawOtherBtn picks the footer buttons from the same state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviNor;
using ValviDor.Model;

using Apollo;

public class RecordRankPanel : UIBaseWindow
{
    private GameObject shareRankBtn;
    private GameObject playAgainAndShareBtn;
    private GameObject playAgainBtn;
    private GameObject catObj;
    private GameObject recordItemPrefab;
    private GameObject recordItemGrid;
    /// <summary>
    /// Most recently created round row; CreateFillObj copies its widget height for the blank
    /// padding rows in both grids.
    /// </summary>
    private GameObject recordItem;
    private GameObject allScoreItemPrefab;
    private GameObject allScoreItemPrefabNew;
    private GameObject allScoreItemGrid;
    private GameObject allScoreItem;  
    private UIToggle tabObj0;
    private UIToggle tabObj1;
    private UIToggle tabObj2;
    private UIScrollView recentRecordScrollView;
    private UIScrollView totalScoreScrollView;
    private GameObject roomPlayRuleTab;
    private GameObject recordCat;
    private GameObject scoreCat;
    private SpringPanel recentRecordSp;
    private SpringPanel totalScoreSp;
    private TweenPosition tweenPosition;
    /// <summary>
    /// Set in ShowWindow: InGame or Settle in the NewMainGame scene, OutOfGame in XuanChang; it
    /// decides the footer buttons, the expiration label and what HideWindow does.
    /// </summary>
    private StateToShowRank stateToShowRank;
    /// <summary>
    /// Room type and option definitions read at awake; SaveFriendRecordRankData matches a room's
    /// stored settings against them to produce the rule text.
    /// </summary>
    private IOSPrivateConfig.FriendCreateOption friendCreatOp;
    private UILabel expirationTime;

    /// <summary>
    /// Looked up from the UI root only in the NewMainGame scene; its GameStatus decides whether the
    /// expiration time is shown.
    /// </summary>
    private PlaySceneData psd;
    MainGameViewController mgc;

    /// <summary>
    /// Passed to the share window by the share-only button, reset to false on each ShowWindow and
    /// set true after a click, so only the first share of a showing passes false.
    /// </summary>
    private bool hasShowSharePanel = false;

    //战绩次数上限
    static int FILL_OBJ_MAX_COUNT = 4;

    /// <summary>
    /// In the XuanChang path this holds the whole stored record list; SaveFriendRecordRankData
    /// reads its astPlayerExtInfo to resolve names and avatars, so it must be set before that call.
    /// </summary>
    private T2UMsgScoreRankingListExtended scoreRankList = new T2UMsgScoreRankingListExtended();
    private FriendPlayRecordRoomInfo outGameRoomInfo = new FriendPlayRecordRoomInfo();

    /// <summary>
    /// Every row and padding object instantiated into either grid; ClearItems destroys each one and
    /// empties the list.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();

    /// <summary>
    /// Rule labels in the order base, extend, game, win/lose, matching rules[0] to rules[3] built
    /// in SaveFriendRecordRankData.
    /// </summary>
    private UILabel[] ruleLabels = new UILabel[4];

    /// <summary>
    /// Per-player accumulator keyed by uin; it is cleared at the start of each save that has
    /// rounds, so totals do not carry over between rooms.
    /// </summary>
    readonly Dictionary<uint, FriendRecordRankInfo.AllScoreRankItem> _allScoreDic = new Dictionary<uint, FriendRecordRankInfo.AllScoreRankItem>();

    /// <summary>
    /// Resolves child widgets by fixed hierarchy paths and loads the three row prefabs; a renamed
    /// child makes Find return null and the following call throws. Button handlers are attached
    /// here, once per window instance, because SetBtnOnClick appends delegates and would stack
    /// duplicates if it ran on every show.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        gameObject.name = "RecordRankPanel";
        this.windowID = WindowID.WindowID_RecordRank;
        this._btnClose = transform.Find("Content/Close").gameObject;
        this.shareRankBtn = transform.Find("Content/Btn_RankShare").gameObject;
        this.playAgainAndShareBtn = transform.Find("Content/Btn_PlayAgain_Share").gameObject;
        this.playAgainBtn = transform.Find("Content/Btn_PlayAgain").gameObject;
        this.expirationTime = transform.Find("Content/ExpirationTime").GetComponent<UILabel>();
        this.tabObj0 = transform.Find("Content/Tags/Tag_RecentRecord").GetComponent<UIToggle>();
        this.tabObj1 = transform.Find("Content/Tags/Tag_TotalScore").GetComponent<UIToggle>();
        this.tabObj2 = transform.Find("Content/Tags/Tag_PlayMod").GetComponent<UIToggle>();
        this.recentRecordScrollView = transform.Find("Content/Item/Item1/Scroll View").GetComponent<UIScrollView>();
        this.totalScoreScrollView = transform.Find("Content/Item/Item2/Scroll View").GetComponent<UIScrollView>();
        this.recordItemGrid = recentRecordScrollView.transform.Find("Grid").gameObject;
        this.allScoreItemGrid = totalScoreScrollView.transform.Find("Grid").gameObject;
        this.roomPlayRuleTab = transform.Find("Content/Item/Item3").gameObject;
        this.ruleLabels[0] = roomPlayRuleTab.transform.Find("BaseRule/Label").GetComponent<UILabel>();
        this.ruleLabels[1] = roomPlayRuleTab.transform.Find("ExtendRule/Label").GetComponent<UILabel>();
        this.ruleLabels[2] = roomPlayRuleTab.transform.Find("GameRule/Label").GetComponent<UILabel>();
        this.ruleLabels[3] = roomPlayRuleTab.transform.Find("WinAndLoseRule/Label").GetComponent<UILabel>();
        this.friendCreatOp = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendCreateOption;
        this.recordItemPrefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/RecordItem");
        this.allScoreItemPrefab = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/AllScoreRankItem");
        this.allScoreItemPrefabNew = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/AllScoreRankItemNew");
        
        SetBtnOnClick();
    }
	
    public override void InitWindowData()
    {
        this.windowData.AniType = UIWindowAnimationType.TwScale;
    }

    /// <summary>
    /// Clears old rows first and hides the expiration label until the in-game branch reveals it. In
    /// NewMainGame, a first data element means in-game and selects the tab, while no data means the
    /// settlement screen on the all-score tab. In XuanChang, data[0] indexes the stored room list
    /// and the rank info is rebuilt from that room. Any other case keeps the previous state and
    /// uses whatever LocalStorage already holds.
    /// </summary>
    public override void ShowWindow(object[] data)
    {
        Logger.Log("RecordRankPanel ShowWindow()");
        ClearItems();
        expirationTime.gameObject.SetActive(false);
        if (Application.loadedLevelName == "NewMainGame")
        {
            UIRoot myTran = UIManager.GetInstance().uiroot;
            this.psd = myTran.transform.GetComponent<PlaySceneData>();
            this.mgc = myTran.transform.GetComponent<MainGameViewController>();
            if (data.Length > 0)
            {
                stateToShowRank = StateToShowRank.InGame;
                // The expiration time appears only once the game has moved past the not-started
                // status.
                if (psd.GameStatus > ZalnoMex.GAME_STATUS.GS_NOSTART)
                {
                    expirationTime.gameObject.SetActive(true);
                }
                // data[0] is unboxed as int and cast to the tab enum, so the caller must pass an
                // int that matches a ShowRecordRankTab value.
                SetTabToggle((ShowRecordRankTab)((int)data[0]));
            }
            else
            {
                stateToShowRank = StateToShowRank.Settle;
                SetTabToggle(ShowRecordRankTab.AllScore);
            }
        }
        else if (Application.loadedLevelName == "XuanChang" && data.Length > 0)
        {
            stateToShowRank = StateToShowRank.OutOfGame;
            // recordRoomIndex must lie within astRoomInfo; the chosen room becomes the source for
            // all three tabs.
            int recordRoomIndex = (int)data[0];

            // The whole list is kept in scoreRankList because SaveFriendRecordRankData looks up
            // player names in it, not only in the chosen room.
            scoreRankList = LocalStorage.FriendPlayRecordList.Value;
            outGameRoomInfo = scoreRankList.astRoomList.astRoomInfo[recordRoomIndex];
            SaveFriendRecordRankData(outGameRoomInfo);

            SetTabToggle(ShowRecordRankTab.AllScore);
        }

        // Runs for every branch, so in-game and settlement views display the rank info already in
        // LocalStorage without rebuilding it here.
        InitScrollViewItem();
        base.ShowWindow(data);
        // Reset after the base show so the first share click of this showing passes false.
        hasShowSharePanel = false;
    }

    /// <summary>
    /// Destroys the previous rows and clears each grid's cached child list so a reposition does not
    /// include destroyed objects. Both scroll views and their clip offsets go back to origin, so a
    /// new list starts at the top.
    /// </summary>
    public void ClearItems()
    {
        if (items != null && items.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                UnityEngine.Object.Destroy(items[i].gameObject);
            }
        }
        recordItemGrid.GetComponent<UIGrid>().GetChildList().Clear();
        allScoreItemGrid.GetComponent<UIGrid>().GetChildList().Clear();

        recentRecordScrollView.transform.localPosition = Vector3.zero;
        recentRecordScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        totalScoreScrollView.transform.localPosition = Vector3.zero;
        totalScoreScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;

        recentRecordScrollView.ResetPosition();
        totalScoreScrollView.ResetPosition();
        items.Clear();
    }

    /// <summary>
    /// Converts one stored room record into LocalStorage.FriendRecordRankInfo and
    /// LocalStorage.FriendRecordPlayerInfoList. A first pass resolves a name and avatar once per
    /// unique uin. A second pass builds the per-round score maps and per-player totals, and a final
    /// pass turns the room's settings into up to four rule strings. Every round is read as exactly
    /// four seats.
    /// </summary>
    public void SaveFriendRecordRankData(FriendPlayRecordRoomInfo recordRoomInfo)
    {
        // With no rounds the method returns before touching LocalStorage, so the previous rank
        // info stays in place.
        if (recordRoomInfo.chRoundNum <= 0)
        {
            return;
        }

        _allScoreDic.Clear();

        FriendRecordRankInfo recordInfo = new FriendRecordRankInfo();
        recordInfo.maxRound = recordRoomInfo.chMaxRound;
        recordInfo.roundNum = recordRoomInfo.chRoundNum;
        // Sized to chRoundNum; each slot is filled by the second loop below.
        recordInfo.recordItemInfo = new FriendRecordRankInfo.RecordItem[recordRoomInfo.chRoundNum];
        recordInfo.playerNum = 0;
        recordInfo.playMethod = new FriendRecordRankInfo.PlayMethod();
        LocalStorage.FriendRecordRankInfo = recordInfo;
        
        // The map is reused between calls, so the previous room's players are removed before
        // filling.
        if (LocalStorage.FriendRecordPlayerInfoList == null)
        {
            LocalStorage.FriendRecordPlayerInfoList = new Dictionary<uint, FriendRecordRankInfo.PlayerInfo>();
        }
        else
        {
            LocalStorage.FriendRecordPlayerInfoList.Clear();
        }

        string szName = string.Empty;
        string szAvatarUrl = string.Empty;
        for (int i = 0; i < recordRoomInfo.chRoundNum; i++)
        {
            var ResFriendPlayRecordRoundList = recordRoomInfo.astRspRoundRecord[i];
            for (uint j = 0; j < 4; j++)
            {
                uint playerUin = ResFriendPlayRecordRoundList.Uin[j];
                // A uin seen in an earlier seat or round is already resolved; only its first
                // appearance adds an entry, which keeps Add below from throwing on a repeat.
                if (LocalStorage.FriendRecordPlayerInfoList.ContainsKey(playerUin))
                {
                    continue;
                }

                szName = string.Empty;
                szAvatarUrl = string.Empty;
                short playerAccountType = ResFriendPlayRecordRoundList.szAccountType[j];
                // Guest accounts get a name made of V plus their uin and no avatar; other accounts
                // are looked up in the stored extended player info.
                if (playerAccountType == (int)EAccountType.E_ACCOUNT_YK)
                {
                    szName = "V" + ResFriendPlayRecordRoundList.Uin[j].ToString();
                }
                else
                { 
                    // If no entry matches the uin, the name and avatar stay empty but the player
                    // is still added to the map.
                    for (int h = 0; h < scoreRankList.nTotalPlayerNum; h++)
                    {
                        var playerExt = scoreRankList.astPlayerExtInfo[h];
                        if (playerUin == playerExt.dwGameUin)
                        {
                            // A zero length leaves the empty default instead of decoding the byte
                            // field.
                            if (playerExt.nNickLen > 0)
                            {
                                szName = TSDKWrapper.GetString(playerExt.szNick, playerExt.nNickLen, 0);
                            }
                            if (playerExt.nAlblumLen > 0)
                            {
                                szAvatarUrl = TSDKWrapper.GetString(playerExt.szAlblum, playerExt.nAlblumLen, 0);
                            }
                            break;
                        }
                    } 
                }

                Logger.Log("playerUin={0},szName={1},accountType={2},Url={3}", playerUin, szName, playerAccountType, szAvatarUrl);

                FriendRecordRankInfo.PlayerInfo temp = new FriendRecordRankInfo.PlayerInfo
                    { uin = playerUin, accountType = playerAccountType, name = szName, avatarURL = szAvatarUrl };
                LocalStorage.FriendRecordPlayerInfoList.Add(temp.uin, temp);
            }
        }
        
        Logger.Log("LocalStorage.FriendRecordPlayerInfoList.Count" + LocalStorage.FriendRecordPlayerInfoList.Count);
        Logger.Log("recordRoomInfo.chRoundNum=" + recordRoomInfo.chRoundNum);
        for (int i = 0; i < recordRoomInfo.chRoundNum; i++)
        {
            // dwEndTime is read as Unix seconds: the UTC epoch is converted to local time and the
            // seconds are added, e.g. dwEndTime 86400 gives the local time one day after the
            // epoch.
            var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            var dateTime = startTime.AddSeconds(recordRoomInfo.astRspRoundRecord[i].dwEndTime);
            Logger.Log("time = " + dateTime.ToString("yyyy/MM/dd HH:mm:ss"));

            LocalStorage.FriendRecordRankInfo.recordItemInfo[i] = new FriendRecordRankInfo.RecordItem();
            LocalStorage.FriendRecordRankInfo.recordItemInfo[i].endTime = dateTime;
            LocalStorage.FriendRecordRankInfo.recordItemInfo[i].playerScore = new Dictionary<uint, int>();
            for (int j = 0; j < 4; j++)
            {
                uint playerUin = recordRoomInfo.astRspRoundRecord[i].Uin[j];
                int playerScore = recordRoomInfo.astRspRoundRecord[i].Score[j];
                // Each round must list four distinct uins; a repeated uin within one round makes
                // this Add throw.
                LocalStorage.FriendRecordRankInfo.recordItemInfo[i].playerScore.Add(playerUin, playerScore);
                if (_allScoreDic.ContainsKey(playerUin) == false)
                {
                    // playerNum counts distinct uins across all rounds and later sets how many
                    // ranking rows are built.
                    LocalStorage.FriendRecordRankInfo.playerNum += 1;
                    _allScoreDic.Add(playerUin, new FriendRecordRankInfo.AllScoreRankItem());
                    _allScoreDic[playerUin].uin = playerUin;
                    _allScoreDic[playerUin].accountType = 0;
                    _allScoreDic[playerUin].name = string.Empty;        
                    _allScoreDic[playerUin].avatarURL = string.Empty;
                    _allScoreDic[playerUin].round = 0;
                    _allScoreDic[playerUin].isOwner = false;
                    _allScoreDic[playerUin].winRoundCount = 0;
                    _allScoreDic[playerUin].allScore = 0;
                    
                    // The first pass visited the same seats, so every uin is present here and its
                    // name, avatar and account type are copied over.
                    if (LocalStorage.FriendRecordPlayerInfoList.ContainsKey(playerUin))
                    {
                        var temp = LocalStorage.FriendRecordPlayerInfoList[playerUin];
                        _allScoreDic[playerUin].accountType = temp.accountType;
                        _allScoreDic[playerUin].name = temp.name;
                        _allScoreDic[playerUin].avatarURL = temp.avatarURL;
                    }
                }
                // Ownership comes only from the last round's owner uin, so exactly the players
                // matching that one uin are flagged.
                if (playerUin == recordRoomInfo.astRspRoundRecord[recordRoomInfo.chRoundNum - 1].dwOwnerUin)
                {
                    _allScoreDic[playerUin].isOwner = true;
                }
                // Example: scores +5, -2 and +3 over three rounds give round 3, winRoundCount 2
                // and allScore 6; a zero score does not count as a win.
                _allScoreDic[playerUin].round += 1;
                if (playerScore > 0)
                {
                    _allScoreDic[playerUin].winRoundCount += 1;
                }
                _allScoreDic[playerUin].allScore += playerScore;
            }
        }

        LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo = new FriendRecordRankInfo.AllScoreRankItem[_allScoreDic.Count];
        int count = 0;
        // Copies in dictionary enumeration order; CreateScrollViewItems sorts the array by
        // allScore later.
        foreach (var item in _allScoreDic)
        {
            LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[count++] = item.Value;
        }

        // Stored room settings consumed in order by the matching below; lenArr is the index of the
        // next value to match.
        int[] configArray = new int[]
        {
            recordRoomInfo.chPlayMode,      
            recordRoomInfo.chIsCross,
            recordRoomInfo.chRandomStart,
            recordRoomInfo.nMaxScore
        };

        // Slot 0 takes the room type name and slots 1 to 3 take the labels of options 0 to 2; any
        // slot left unmatched stays empty.
        string[] rules = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
        
        int lenArr = 0;
        int configor = 0;
        for (int i = 0; friendCreatOp != null && friendCreatOp.friendCreateRoomType != null && i < friendCreatOp.friendCreateRoomType.Length; i++)
        {
            // A room type matches when its RoomTypeID equals the current config value, which for
            // the first match is chPlayMode.
            if (lenArr < configArray.Length && configArray[lenArr] == System.Convert.ToInt16(friendCreatOp.friendCreateRoomType[i].RoomTypeID))
            {
                lenArr++;
                if (!string.IsNullOrEmpty(friendCreatOp.friendCreateRoomType[i].RoomTypeName))
                {
                    rules[0] = friendCreatOp.friendCreateRoomType[i].RoomTypeName;
                }
                // OptionLimit lists option indices separated by commas. configor walks this list
                // while j walks the options, so indices are consumed only in ascending order, e.g.
                // 0,2 matches at j 0 and then at j 2.
                string[] optionLimit = friendCreatOp.friendCreateRoomType[i].OptionLimit.Split(new char[]{ ','});

                for (int j = 0; friendCreatOp.friendCreateRoomOptions != null && configor < optionLimit.Length && j < friendCreatOp.friendCreateRoomOptions.Length; j++)
                {
                    int k = int.Parse(optionLimit[configor]);
                    // Only options 0 to 2 are used, which keeps k + 1 inside the four rule slots.
                    if ( k == j && k < 3)
                    {
                        // An option with a single entry acts as an on/off switch: the next config
                        // value is consumed, and the label is used only when that value equals 1.
                        if (friendCreatOp.friendCreateRoomOptions[k].optionsInfo != null &&
                            friendCreatOp.friendCreateRoomOptions[k].optionsInfo.Length == 1)
                        {
                            if (configArray[lenArr++] == 1)
                            {
                                rules[k + 1] = friendCreatOp.friendCreateRoomOptions[k].optionsInfo[0].OptionsInfoLab;
                            }

                        }
                        else
                        {
                            // A multi-entry option picks the entry whose parsed OptionsInfoArg
                            // equals the current config value, and each match advances to the next
                            // config value.
                            for (int m = 0; friendCreatOp.friendCreateRoomOptions[k].optionsInfo !=null &&  m < friendCreatOp.friendCreateRoomOptions[k].optionsInfo.Length; m++)
                            {
                                if (lenArr < configArray.Length && configArray[lenArr] ==
                                    int.Parse(friendCreatOp.friendCreateRoomOptions[k].optionsInfo[m].OptionsInfoArg))
                                {
                                    rules[k + 1] = friendCreatOp.friendCreateRoomOptions[k].optionsInfo[m].OptionsInfoLab;
                                    lenArr++;
                                } 
                            }
                        }
                        configor++;
                    }
                }
            }
        }

        // An empty string here leaves the placeholder text that InitScrollViewItem puts on the
        // label.
        LocalStorage.FriendRecordRankInfo.playMethod.modle = rules[0];
        LocalStorage.FriendRecordRankInfo.playMethod.extraModele = rules[1];
        LocalStorage.FriendRecordRankInfo.playMethod.mainCardRule = rules[2];
        LocalStorage.FriendRecordRankInfo.playMethod.maxScore = rules[3];
    }

    /// <summary>
    /// Turns every tab off before turning one on, so at most one is active; a value matching none
    /// of the three leaves all of them off.
    /// </summary>
    public void SetTabToggle(ShowRecordRankTab tab)
    {
        tabObj0.Set(false);
        tabObj1.Set(false);
        tabObj2.Set(false);
        if (tab == ShowRecordRankTab.RecentRecord)
        {
            tabObj0.Set(true);
        }
        else if (tab == ShowRecordRankTab.AllScore)
        {
            tabObj1.Set(true);
        }
        else if (tab == ShowRecordRankTab.PlayMethod)
        {
            tabObj2.Set(true);
        }
    }

    /// <summary>
    /// Finds the empty-state markers under each scroll view's parent. All rule labels are reset to
    /// the placeholder text before CreateScrollViewItems replaces those that have non-empty rules.
    /// </summary>
    public void InitScrollViewItem()
    {
        this.recordCat = recentRecordScrollView.transform.parent.Find("Cat").gameObject;
        this.scoreCat = totalScoreScrollView.transform.parent.Find("Cat").gameObject;

        for (int i = 0; i < ruleLabels.Length; i++)
        {
            ruleLabels[i].text = "无";
        }
        if (recentRecordScrollView != null && totalScoreScrollView != null)
        {
            CreateScrollViewItems();
        }
    }

    /// <summary>
    /// Both share buttons hide this window before opening the share window; the share-only button
    /// passes hasShowSharePanel and the combined button's share half passes nothing. Both
    /// play-again buttons leave the room and load XuanChang.
    /// </summary>
    public void SetBtnOnClick()
    {
        this.shareRankBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            this.gameObject.SetActive(false);
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendShareRank, hasShowSharePanel);
            hasShowSharePanel = true;
        }));
        this.playAgainAndShareBtn.transform.Find("Btn_PlayAgain").GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            LoadScanceHaoYouTongWan();
        }));
        this.playAgainAndShareBtn.transform.Find("Btn_RankShare").GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            this.gameObject.SetActive(false);
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendShareRank);
        }));
        this.playAgainBtn.transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate
        {
            LoadScanceHaoYouTongWan();
        }));
    }

    /// <summary>
    /// Leaves the room only when the manager object casts to true, then loads the XuanChang scene
    /// asynchronously.
    /// </summary>
    public void LoadScanceHaoYouTongWan()
    {
        // 离开房间
        if ((bool)GameManager.GetTsdkManager())
            GameManager.GetTsdkManager().LeaveRoom();
        ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false);
    }

    /// <summary>
    /// Sorts the shared rank info in place, newest round first and highest total first, then builds
    /// the round grid and the ranking grid. When one list is empty its marker is shown instead, and
    /// with no rank info at all both markers show. The footer buttons are redrawn in every case.
    /// </summary>
    public void CreateScrollViewItems()
    {
        if (LocalStorage.FriendRecordRankInfo != null)
        {
            //按照排序规则进行排序
            try
            {
                LocalStorage.FriendRecordRankInfo.recordItemInfo =
                    LocalStorage.FriendRecordRankInfo.recordItemInfo.OrderByDescending(info => info.endTime).ToArray();

                LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo =
                    LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo.OrderByDescending(info => info.allScore).ToArray();
            }
            catch (System.ArgumentNullException ex)
            {
                Logger.Log("CreateScrollViewItems Exception:" + ex.Message);
            }

            FriendRecordRankInfo rankInfo = LocalStorage.FriendRecordRankInfo;

            if (rankInfo.roundNum > 0)
            {
                ShowCat(recordCat, false);
                for (int i = 0; i < rankInfo.roundNum; i++)
                {
                    // Rows are numbered roundNum - i, so after the sort the newest round gets the
                    // highest number; e.g. three rounds show 3, 2, 1 from top to bottom.
                    recordItem = NGUITools.AddChild(recordItemGrid, recordItemPrefab);
                    items.Add(recordItem);
                    FriendRecordRankInfo.RecordItem record = rankInfo.recordItemInfo[i];

                    int playerIndex = 0;
                    // Fills slots Player0 to Player3 in the score map's enumeration order, at most
                    // four. A uin missing from the player map still uses up its slot, which keeps
                    // the prefab defaults.
                    foreach (KeyValuePair<uint, int> score in record.playerScore)
                    {
                        if (playerIndex >= 4)
                        {
                            break;
                        }
                        string playerPath = "Player" + playerIndex;
                        playerIndex++;

                        UITexture face = recordItem.transform.Find(playerPath + "/Face/Img_Face").GetComponent<UITexture>();
                        uint playerUin = score.Key;
                        if (!LocalStorage.FriendRecordPlayerInfoList.ContainsKey(playerUin))
                        {
                            continue;
                        }

                        FriendRecordRankInfo.PlayerInfo playerInfo = LocalStorage.FriendRecordPlayerInfoList[playerUin];
                        string avatarUrl = playerInfo.avatarURL;
                        short accountType = playerInfo.accountType;
                        if (!string.IsNullOrEmpty(avatarUrl))
                        {
                            // An avatar URL without a size suffix gets one: a trailing slash, then
                            // 96 for account type 1 or 100 for account type 2; e.g. type 2 with a
                            // URL ending abc becomes abc/100. Other types get only the slash.
                            if (!avatarUrl.EndsWith("/100") && !avatarUrl.EndsWith("/96"))
                            {
                                if (!avatarUrl.EndsWith("/"))
                                {
                                    avatarUrl += "/";
                                }
                                if (accountType == 1)
                                {
                                    avatarUrl += "96";
                                }
                                else if (accountType == 2)
                                {
                                    avatarUrl += "100";
                                }
                            }
                            ImageProvider.Instance.SetRemoteImage(face, avatarUrl, false, false);
                        }

                        recordItem.transform.Find(playerPath + "/Lab_NickName").GetComponent<UILabel>().text = playerInfo.name;
                        // Guests override both the avatar and the name, even when a remote image
                        // was requested above.
                        if (accountType == (int)EAccountType.E_ACCOUNT_YK)
                        {
                            ImageProvider.Instance.SetLocalImage(face, "guest_avatar.png");
                            recordItem.transform.Find(playerPath + "/Lab_NickName").GetComponent<UILabel>().text = "V" + playerUin;
                        }

                        UILabel scoreLabel = recordItem.transform.Find(playerPath + "/Lab_Score").GetComponent<UILabel>();
                        scoreLabel.text = score.Value + "分";
                        // Positive scores get one color; zero and negative scores share the other.
                        scoreLabel.color = score.Value > 0
                            ? new Color(0.9254902f, 0.42745098f, 0.3019608f)
                            : new Color(0.70980394f, 0.49803922f, 0.36078432f);
                    }

                    recordItem.transform.Find("RecordNum").GetComponent<UILabel>().text = (rankInfo.roundNum - i).ToString();
                }
                // Pads the list to at least four rows; e.g. two rounds add two blank rows.
                if (rankInfo.roundNum < FILL_OBJ_MAX_COUNT)
                {
                    CreateFillObj(recordItemGrid, FILL_OBJ_MAX_COUNT - rankInfo.roundNum);
                }
                // Asks the grid to lay out its children on its next update, which includes the
                // padding rows.
                recordItemGrid.GetComponent<UIGrid>().repositionNow = true;
            }
            else
            {
                ShowCat(recordCat, true);
            }

            if (rankInfo.playerNum > 0)
            {
                ShowCat(scoreCat, false);
                for (int i = 0; i < rankInfo.playerNum; i++)
                {
                    // The first two ranking rows use one prefab and every later row uses the
                    // other.
                    if (i < 2)
                    {
                        allScoreItem = NGUITools.AddChild(allScoreItemGrid, allScoreItemPrefab);
                        items.Add(allScoreItem);
                    }
                    else
                    {
                        allScoreItem = NGUITools.AddChild(allScoreItemGrid, allScoreItemPrefabNew);
                        items.Add(allScoreItem);
                    }

                    FriendRecordRankInfo.AllScoreRankItem rankItem = rankInfo.allScoreRankItemInfo[i];
                    UITexture face = allScoreItem.transform.Find("PersonInfo/Face/Img_Face").GetComponent<UITexture>();
                    string avatarUrl = rankItem.avatarURL;
                    short accountType = rankItem.accountType;
                    if (!string.IsNullOrEmpty(avatarUrl))
                    {
                        if (!avatarUrl.EndsWith("/100") && !avatarUrl.EndsWith("/96"))
                        {
                            if (!avatarUrl.EndsWith("/"))
                            {
                                avatarUrl += "/";
                            }
                            if (accountType == 1)
                            {
                                avatarUrl += "96";
                            }
                            else if (accountType == 2)
                            {
                                avatarUrl += "100";
                            }
                        }
                        ImageProvider.Instance.SetRemoteImage(face, avatarUrl, false, false);
                    }

                    allScoreItem.transform.Find("PersonInfo/name").GetComponent<UILabel>().text = rankItem.name;
                    if (accountType == (int)EAccountType.E_ACCOUNT_YK)
                    {
                        ImageProvider.Instance.SetLocalImage(face, "guest_avatar.png");
                        allScoreItem.transform.Find("PersonInfo/name").GetComponent<UILabel>().text = "V" + rankItem.uin;
                    }

                    allScoreItem.transform.Find("PersonInfo/PKLabel/num").GetComponent<UILabel>().text = rankItem.round.ToString();
                    allScoreItem.transform.Find("WinLabel/num").GetComponent<UILabel>().text = rankItem.winRoundCount.ToString();
                    UILabel allScoreLabel = allScoreItem.transform.Find("AllLabel/num").GetComponent<UILabel>();
                    allScoreLabel.text = rankItem.allScore.ToString();
                    allScoreItem.transform.Find("Householder").gameObject.SetActive(rankItem.isOwner);

                    GameObject rankIcon = allScoreItem.transform.Find("rankIcon").gameObject;
                    GameObject rankNum = allScoreItem.transform.Find("rankNum").gameObject;
                    // The top three rows get the icon sprites iconlobby1 to iconlobby3; from the
                    // fourth row on a plain number is shown, e.g. i 3 shows 4.
                    if (i < 3)
                    {
                        rankIcon.transform.GetComponent<UISprite>().spriteName = "iconlobby" + (i + 1);
                        rankIcon.SetActive(true);
                        rankNum.SetActive(false);
                    }
                    else
                    {
                        rankIcon.SetActive(false);
                        rankNum.transform.GetComponent<UILabel>().text = (i + 1).ToString();
                        rankNum.SetActive(true);
                    }
                }
                if (rankInfo.playerNum < FILL_OBJ_MAX_COUNT)
                {
                    // The ranking grid gets the same padding, and its blank rows take the round
                    // row's height.
                    CreateFillObj(allScoreItemGrid, FILL_OBJ_MAX_COUNT - rankInfo.playerNum);
                }
                allScoreItemGrid.GetComponent<UIGrid>().repositionNow = true;
            }
            else
            {
                ShowCat(scoreCat, true);
            }

            // Only non-empty rule strings replace the placeholder text.
            if (!string.IsNullOrEmpty(rankInfo.playMethod.modle))
            {
                ruleLabels[0].text = rankInfo.playMethod.modle;
            }
            if (!string.IsNullOrEmpty(rankInfo.playMethod.extraModele))
            {
                ruleLabels[1].text = rankInfo.playMethod.extraModele;
            }
            if (!string.IsNullOrEmpty(rankInfo.playMethod.mainCardRule))
            {
                ruleLabels[2].text = rankInfo.playMethod.mainCardRule;
            }
            if (!string.IsNullOrEmpty(rankInfo.playMethod.maxScore))
            {
                ruleLabels[3].text = rankInfo.playMethod.maxScore;
            }

            // Uses the same condition under which ShowWindow revealed the label, so the text is
            // set only when it is visible.
            if (stateToShowRank == StateToShowRank.InGame && psd.GameStatus > ZalnoMex.GAME_STATUS.GS_NOSTART)
            {
                expirationTime.text = rankInfo.expirationTime.ToString("yyyy/MM/dd HH:mm") + " 结束";
            }
        }
        else
        {
            ShowCat(recordCat, true);
            ShowCat(scoreCat, true);
        }

        DrawOtherBtn();
    }
    
    public void ShowCat(GameObject itemTra, bool isShow)
    {
        itemTra.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Plain play-again is hidden unless the settlement branch shows it. When sharing is off, the
    /// user is a guest or the platform is PC login, both share buttons hide and only the settlement
    /// screen shows plain play-again. Otherwise out-of-game shows the share-only button and
    /// settlement shows the combined button, while in game no footer button is shown.
    /// </summary>
    public void DrawOtherBtn()
    {
        playAgainBtn.SetActive(false);
        if (stateToShowRank == StateToShowRank.OutOfGame || stateToShowRank == StateToShowRank.Settle)
        {
            if (!IOSFunctionConfig.Enabled("share") || LoginManager.IsGuest  || LoginManager.CurrentPlatform == ApolloPlatform.PCLogin)
            {
                shareRankBtn.SetActive(false);
                playAgainAndShareBtn.SetActive(false);
                playAgainBtn.SetActive(stateToShowRank == StateToShowRank.Settle);
            }
            else
            {
                shareRankBtn.SetActive(stateToShowRank == StateToShowRank.OutOfGame);
                playAgainAndShareBtn.SetActive(stateToShowRank == StateToShowRank.Settle);
            }
        }
        else if (stateToShowRank == StateToShowRank.InGame)
        {
            shareRankBtn.SetActive(false);
            playAgainAndShareBtn.SetActive(false); 
        }
    }

    /// <summary>
    /// Adds blank widgets with the height of recordItem, the most recently created round row, so a
    /// grid keeps a minimum length. They go into items so ClearItems removes them with the real
    /// rows.
    /// </summary>
    public void CreateFillObj(GameObject parent, int itemsCount)
    {
        for (int i=0; i< itemsCount; i++)
        {
            GameObject fillItem = NGUITools.AddChild(parent);
            UIWidget ui = NGUITools.AddMissingComponent<UIWidget>(fillItem);
            ui.height = recordItem.GetComponent<UIWidget>().height;
            items.Add(fillItem);
        }
    }

	/// <summary>
	/// On the settlement screen, hiding leaves the room and loads XuanChang instead of closing, and
	/// the base hide is skipped. In other states the rows are cleared before the base hide runs.
	/// </summary>
	public override void HideWindow(System.Action action=null)
	{
		Logger.Log ("RecordRankPanel.cs HideWindow(), stateToShowRank = " + stateToShowRank);
		if(stateToShowRank == StateToShowRank.Settle)
		{
			LoadScanceHaoYouTongWan();
			return;
		}

		ClearItems();
		base.HideWindow (action);
	}
}
