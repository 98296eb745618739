/*
 * Shows the player's friend-room play record as a scrollable list of rows, and refreshes it from a
 * ranking request. Start draws any cached record, then always asks for a fresh one.
 * RequestFlushRanking registers OnReceiveRankingData; a successful reply is stored in
 * LocalStorage.FriendPlayRecordList and redrawn by ReloadRanking, which rebuilds the whole scroll
 * view. While the list is dragged, Update and CalculateFlushOffset fade in an up or down label,
 * and a release past the threshold in OnDragFinished locks the scroll view and requests the
 * neighbouring page. A failed reply either shows the fail sign, whose button retries, or
 * re-enables dragging after two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriednScoreRanking: MonoBehaviour
{
    private const float AUTO_FLUSH_PERIOD = 60 * 30;    // 30 min

    /// <summary>
    /// Pull distance past the rest position before a flush label starts to show.
    /// </summary>
    private const float FLUSH_START_OFFSET = 30f;
    /// <summary>
    /// Extra distance over which the label fades from 0 to full alpha; beyond it Update pushes the
    /// scroll back by the excess.
    /// </summary>
    private const float MAX_OFFSET_DELTA = 10f;
    
    private UILabel upFlush;
    private UILabel downFlush;
    private Transform failSign;
    private Transform NoFriendPrivateRoom;
    
    /// <summary>
    /// Scroll panel y right after ReloadRanking places it; CalculateFlushOffset measures the pull
    /// against it.
    /// </summary>
    private float rankingOriginY;
    /// <summary>
    /// Set by the scroll view's drag-start and stopped-moving events; Update tracks the pull only
    /// while it is true.
    /// </summary>
    private bool rankingMoving;

    private enum FlushType
    {
        RESET = 0, UP = 1, DOWN = 2
    }

    public struct MetaData
    {
        public int nNodeNum;
        public int nMyRank;
        public int nRankingStart;
        public int nRankingEnd;
    }

    public struct Item
    {
        public uint Uin;
        public string Name;
        public int Rank;
        public int Value;
        public string AvatarURL;
        public PlayerType Type;
        public TSDKPlatform Account;
        public string OpenID;
        public byte[] szabyIndent;
    }

    private Transform rankingScroll;
    private Transform uiGrid;

    /// <summary>
    /// Pull beyond FLUSH_START_OFFSET in the current direction, together with the label for that
    /// direction; CalculateFlushOffset rewrites both on each moving frame and OnDragFinished reads
    /// them.
    /// </summary>
    private float currentFlushOffset;
    private UILabel currentFlush;

    private float gridCellHeight;
    private float rankingVolume;

    private int nextRankInMiddle;

    public GameObject loadingPrefab;
    private GameObject loadingSign;

    private Transform myselfRank;
    

    private Dictionary<uint, Transform> beanButtons = new Dictionary<uint, Transform>();

    private readonly Vector3 Icon_avatar_pos = new Vector3(55, 19, 0);
    private readonly Vector3 NickName_pos = new Vector3(-47, 17, 0);


    /// <summary>
    /// Row objects created by ReloadRanking, kept so that the next reload can destroy them before
    /// the scroll view.
    /// </summary>
    private List<GameObject> rankingRowList = new List<GameObject>();

    static class Hotfix
    {
        /// <summary>
        /// For each item of type InGameFriend, collects the indexes of every other item with the
        /// same Uin, then removes them. The indexes are sorted and removed from the highest down,
        /// so each RemoveAt leaves the lower, still-pending indexes pointing at the same items.
        /// </summary>
        public static void RemoveDuplicate(ref List<Item> List)
        {
            List<int> removeList = new List<int>(List.Count);

            for (int i = 0; i < List.Count; ++i)
            {
                Item virity = List[i];

                if (virity.Type != PlayerType.InGameFriend)
                {
                    continue;
                }

                for (int k = 0; k < List.Count; ++k)
                {
                    Item item = List[k];

                    if (item.Uin == List[i].Uin && i != k)
                    {
                        removeList.Add(k);
                    }
                }
            }

            if (removeList.Count > 0)
            {
                Logger.Log(String.Format("Ranking, hotfix: removing {0} duplicate items.", removeList.Count));

                removeList.Sort();

                for (int i = removeList.Count - 1; i >= 0; --i)
                {
                    Logger.Log(String.Format("Ranking, hotfix: removing No.{0}.", removeList[i]));
                    List.RemoveAt(removeList[i]);
                }
            }
        }
    }


    // Use this for initialization
    public void Start () 
    {
        // Child names must match the prefab; Find returns null for a renamed child and the
        // GetComponent call on it would throw.
        upFlush = transform.Find("UpFlush").GetComponent<UILabel>();
        downFlush = transform.Find("DownFlush").GetComponent<UILabel>();
        failSign = transform.Find("Fail Sign");
        NoFriendPrivateRoom = this.transform.Find("NoPrivateFriendRoom");

        ResetStateDisplay();

        // A cached record with at least one room is drawn at once, so the list is not empty while
        // the fresh request runs.
        if (LocalStorage.FriendPlayRecordList != null
            && LocalStorage.FriendPlayRecordList.Value.astRoomList.chRoomNum > 0)
        {
            Logger.Log(String.Format("Ranking, should flush: RELOAD RANKING triggered."));
            ReloadRanking();
        }

        Logger.Log(String.Format("Ranking, should flush: {0}", LocalStorage.FriendScoreRankingShouldFlush));
        // Requested every time regardless of the flag; the flag is only logged and then cleared.
        RequestResetRanking();

        LocalStorage.FriendScoreRankingShouldFlush = false;

        UIButton failButton = failSign.GetComponent<UIButton>();
        // Retrying hides the fail sign first; OnReceiveRankingDataFailed shows it again if the
        // retry also fails with no cached rooms.
        failButton.onClick.Add(new EventDelegate(() =>
        {
            failButton.gameObject.SetActive(false);
            RequestResetRanking();
        }));
        
        // Removing a friend refreshes the list; OnDestroy detaches the same method group, so the
        // handler does not outlive this component.
        GameManager.GetFriendManager().Events.OnRemoveFriend += RequestResetRanking;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        GameManager.GetFriendManager().Events.OnRemoveFriend -= RequestResetRanking;
    }

    /// <summary>
    /// Puts the super-VIP badge, or else the VIP badge, on the own row's VIPMark when privileges
    /// are shown, with the super badge taking precedence; otherwise hides the mark. Does nothing
    /// while myselfRank is unset.
    /// </summary>
    private void FlushMYQQVipStatus()
    {
        var isVip = LocalStorage.VipStatus.Value.isQQVip;
        var isSuperVip = LocalStorage.VipStatus.Value.isSuperVip;
        if (myselfRank != null)
        {
            Logger.Log("QQVIP Flush myself,V " + isVip + ",SV " + isSuperVip);
            
            Transform currImageTransform = myselfRank.Find("Background/Face/VIPMark");
            if(isSuperVip && LocalStorage.ShowPrivilege)
            {
                Logger.Log("QQVIP Flush rank SVIP" );
                if (currImageTransform != null)
                {
                    PrivillageAvatar.Attach(currImageTransform.gameObject,
                                        "QQSVIPIcon_rank",
                                        new Vector3(24.8f, -18.9f, 0),
                                        10);
                }
            }
            else if (isVip && LocalStorage.ShowPrivilege)
            {
                Logger.Log("QQVIP Flush rank VIP" );
                if (currImageTransform != null)
                {
                    PrivillageAvatar.Attach(currImageTransform.gameObject,
                                            "QQVIPIcon_rank",
                                            new Vector3(25, -21.7f, 0),
                                            10);
                }
            }
            else
            {
		currImageTransform.gameObject.SetActive(false);		
                Logger.Log("QQVIP Flush rank NADA");
            }
        }
    }

    /// <summary>
    /// Attaches the member icon only when the status is not 1, the VIP setting is enabled and
    /// privileges are shown; otherwise hides VIPMark.
    /// </summary>
    private void FlushMYWXMemberIcon()
    {
        var WXMemberConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled;
        if (myselfRank != null)
        {
            Transform currImageTransform = myselfRank.Find("Background/Face/VIPMark");
            if ( LocalStorage.WXMemberStatus != 1 && WXMemberConfig != false && LocalStorage.ShowPrivilege)
            {
                PrivillageAvatar.Attach(currImageTransform.gameObject,
                                    "WX_avatar",
                                    new Vector3(29f, -24),
                                    10);
            }
            else
            {
                currImageTransform.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same pattern as FlushMYWXMemberIcon, but keyed on the boolean SQ member status and with its
    /// own rank icon.
    /// </summary>
    private void FlushMYSQMemberIcon()
    {
        Logger.Log("SQMember Flush my avatar in Rank");

        var SQMemberConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled;
        if (myselfRank != null)
        { 
            Transform currImageTransform = myselfRank.Find("Background/Face/VIPMark");
            if ( LocalStorage.SQMemberStatus && SQMemberConfig != false && LocalStorage.ShowPrivilege)
            {
                PrivillageAvatar.Attach(currImageTransform.gameObject,
                                    "SQ_avatar_rank",
                                    new Vector3(29f, -24),
                                    10);
            }
            else
            {
                currImageTransform.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Returns the view to idle: both flush labels are hidden and reset to their prompt text, any
    /// loading spinner is destroyed and the fail sign is hidden. Called before every redraw and by
    /// EnableDraggingScroll.
    /// </summary>
    public void ResetStateDisplay()
    {
        upFlush.alpha = 0f;
        downFlush.alpha = 0f;
        upFlush.text = "下拉获取更多";
        downFlush.text = "上拉获取更多";

        if (loadingSign != null)
        {
            Destroy(loadingSign);
            loadingSign = null;
        }

        if (failSign)
        {
            failSign.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the list from LocalStorage.FriendPlayRecordList, which must be non-null because
    /// .Value is read right away.
    /// </summary>
    public void ReloadRanking()
    {
        Logger.Log(String.Format("Ranking, list: start rendering {0} items.", LocalStorage.FriendPlayRecordList.Value.astRoomList.chRoomNum));

        rankingScroll = transform.Find("Ranking Scroll");
        // The old rows and scroll view are destroyed immediately rather than at frame end, so the
        // new child named "Ranking Scroll" is the only one Find sees on the next reload.
        if (rankingScroll != null)
        {
            beanButtons.Clear();

            for (int i = 0; i < rankingRowList.Count; ++i)
            {
                DestroyImmediate(rankingRowList[i]);
            }

            rankingRowList.Clear();

            DestroyImmediate(rankingScroll.gameObject);
        }

        GameObject rankingScrollPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Ranking Scroll_friend");
        rankingScroll = NGUITools.AddChild(gameObject, rankingScrollPrefab).transform;
        rankingScroll.name = "Ranking Scroll";
        uiGrid = rankingScroll.transform.Find("ViewUIGrid");

        rankingScroll.localPosition = new Vector3(0, 0);
        // Captured after the reset to zero, so the pull offset starts from 0.
        rankingOriginY = rankingScroll.localPosition.y;
        

        gridCellHeight = uiGrid.GetComponent<UIGrid>().cellHeight;
        // Number of rows that fit in the clip region, e.g. 800 / 100 = 8.
        rankingVolume = rankingScroll.GetComponent<UIPanel>().baseClipRegion.w / gridCellHeight;

        UIScrollView sv = rankingScroll.GetComponent<UIScrollView>();
        // Handlers are attached to each fresh scroll view; the old ones go with the destroyed
        // object.
        sv.onDragStarted += () => rankingMoving = true;
        sv.onStoppedMoving += () => rankingMoving = false;
        sv.onDragFinished += OnDragFinished;

        GameObject rankingRowPrefab =
            (GameObject)GameManager.GetResManager().LoadResource("Prefabs/FriendToRankingRow");

        UIFont rankingWhiteFont = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Ranking White").GetComponent<UIFont>();

        bool vipSettingEnabled = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled;

        IOSPrivateConfig.FriendCreateRoomType[] friendCreateRoomTypes =
            GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendCreateOption.friendCreateRoomType;

        // This fragment will load ranking list
        int LEN = LocalStorage.FriendPlayRecordList.Value.astRoomList.chRoomNum;
        if (NoFriendPrivateRoom != null)
        {
            // The empty-state panel shows only when there are no rooms.
            NoFriendPrivateRoom.gameObject.SetActive(LEN <= 0);
        }
        
        var userMapLength = LocalStorage.FriendPlayRecordList.Value.nTotalPlayerNum;

        Dictionary<uint, RenviNor.FriendPlayRecordPlayerExtInfo> currFriuuids = new Dictionary<uint, RenviNor.FriendPlayRecordPlayerExtInfo>();

        // Indexes the extra player info by game uin so each seat below can look up its avatar
        // address; seats without an entry get the default avatar.
        for (int i = 0; i < userMapLength; i++)
        {
            RenviNor.FriendPlayRecordPlayerExtInfo TempRankScoreStatic = LocalStorage.FriendPlayRecordList.Value.astPlayerExtInfo[i];

            uint TempPlayerUin = TempRankScoreStatic.dwGameUin;
            currFriuuids.Add(TempPlayerUin, TempRankScoreStatic);
        }
        for (int i = 0; i < LEN; ++i)
        {
            Logger.Log(String.Format("---------------Ranking, list: rendering entry #{0}.", i));
            Transform rankingRow = NGUITools.AddChild(uiGrid.gameObject, rankingRowPrefab).transform;

            // The row index i reaches itemClick as param[0].
            UIBtnListener.Get(rankingRow.gameObject).SetClickListener(itemClick, i);
            RenviNor.FriendPlayRecordRoomInfo homesinfo = LocalStorage.FriendPlayRecordList.Value.astRoomList.astRoomInfo[i];

            rankingRowList.Add(rankingRow.gameObject);

            //加载头像.
            int chRoundNum = homesinfo.chRoundNum;

            // Avatars and owner come from the last round; with no rounds the avatars are skipped.
            RenviNor.FriendPlayRecordRoundListInfo friendPlayRecordsInfo = chRoundNum > 0
                ? homesinfo.astRspRoundRecord[chRoundNum - 1]
                : default(RenviNor.FriendPlayRecordRoundListInfo);

            // Four seats per round; the chRoundNum check skips the loop entirely for a room with
            // no rounds, leaving the face objects as the prefab has them.
            for (int j = 0; chRoundNum > 0 && j < 4; j++)
            {
                uint uid = friendPlayRecordsInfo.Uin[j];

                GameObject facesImgs =  rankingRow.Find("Faces/Face" + j).gameObject;
                facesImgs.SetActive(true);

                // The owner marker shows only on the seat whose uin equals the round's owner uin.
                facesImgs.transform.Find("Spr_roomOwer").gameObject.SetActive(friendPlayRecordsInfo.dwOwnerUin == friendPlayRecordsInfo.Uin[j]);

                string avatarUrl = String.Empty;

                if (currFriuuids.ContainsKey(uid))
                {
                    avatarUrl = TSDKWrapper.GetString(currFriuuids[uid].szAlblum, 0);
                }
                TSDKPlatform TempAccountType = TSDKPlatform.Guest;
                // Codes 4, 5 and any unlisted value keep the Guest default, so those seats get the
                // default avatar.
                switch (friendPlayRecordsInfo.szAccountType[j])
                {
                case 0:
                    TempAccountType = TSDKPlatform.NotSpecified;
                    break;
                case 1:
                    TempAccountType = TSDKPlatform.WeChat;
                    break;
                case 2:
                    TempAccountType = TSDKPlatform.QQ;
                    break;
                case 3:
                    TempAccountType = TSDKPlatform.Guest;
                    break;
                case 4:
                    break;
                case 5:
                    break;
                }


                if (TempAccountType == TSDKPlatform.Guest || TempAccountType == 0 || avatarUrl.Equals(String.Empty))
                {
                    ImageProvider.Instance.SetLocalImage(facesImgs.GetComponent<UITexture>(), "default_avatar2.png");
                }
                else
                {
                    // The size suffix follows a slash, e.g. ".../abc" becomes ".../abc/100" for
                    // TSDKPlatform.QQ and ".../abc/96" for TSDKPlatform.WeChat; other types get
                    // only the slash.
                    if (!avatarUrl.EndsWith("/"))
                    {
                        avatarUrl = avatarUrl + "/";
                    }


                    if (TempAccountType == TSDKPlatform.QQ)
                    {
                        avatarUrl = avatarUrl + "100";
                    }
                    else if (TempAccountType == TSDKPlatform.WeChat)
                    {
                        avatarUrl = avatarUrl + "96";
                    }
                    ImageProvider.Instance.SetRemoteImage(facesImgs.GetComponent<UITexture>(), avatarUrl);
                }
            }

            //胡牌方式
            GameObject roundNum = rankingRow.Find("PlayMod/Lab").gameObject;
            int roundnum = Convert.ToInt32(homesinfo.chPlayMode);
            String str = String.Empty;
            // Looks up the configured name for the room's play mode; if several entries match, the
            // last one wins, and no match leaves the label empty.
            for (int k = 0; k < friendCreateRoomTypes.Length; k++)
            {
                int roomTypeID = int.Parse(friendCreateRoomTypes[k].RoomTypeID);
                if (roomTypeID == roundnum)
                {
                    str = friendCreateRoomTypes[k].RoomTypeName;
                }
            }

            roundNum.GetComponent<UILabel>().text = str;

            //时间显示
            GameObject LabTime = rankingRow.Find("Lab_Time").gameObject;
            // dwCreateTime counts seconds since the Unix epoch and is shown in local time; e.g.
            // 86400 is 1970/01/02 00:00 UTC, shifted by the device's offset.
            System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc));
            System.DateTime MyDataTime = dtStart.AddSeconds(homesinfo.dwCreateTime);

            LabTime.GetComponent<UILabel>().text = MyDataTime.ToString("yyyy/MM/dd  HH:mm");


            //显示分数

            GameObject LabScore = rankingRow.Find("Lab_Score").gameObject;
            int tempRoundNum = Convert.ToInt32(homesinfo.chRoundNum);
            int myScore1 = 0;
            // Sums this player's score over every round of the room by matching LocalStorage.Uin
            // against each seat; rounds scoring +5 and -2 show 3, and a room where the player
            // never sat shows 0.
            for (int j = 0; j < tempRoundNum; j++)
            {
                RenviNor.FriendPlayRecordRoundListInfo tempFriendPlayRecordsInfo = homesinfo.astRspRoundRecord[j];
                for (int jj = 0; jj < 4; jj++)
                {
                    if (LocalStorage.Uin == tempFriendPlayRecordsInfo.Uin[jj])
                    {
                        int tempScore = tempFriendPlayRecordsInfo.Score[jj];
                        myScore1 += tempScore;
                    }
                }
            }

            LabScore.GetComponent<UILabel>().text = string.Empty + myScore1;
        }
    }

    public void itemClick(GameObject go, object[] param)
    {
        // param[0] is the row index registered in ReloadRanking.
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_RecordRank, param[0]);
    }

    public void Update()
    {
        // ReloadRanking must have run first, since the scroll-view handlers that set this flag are
        // attached there.
        if (rankingMoving)
        {
            CalculateFlushOffset();

            if (currentFlushOffset > 0)
            {
                // Alpha grows linearly with the pull, e.g. an offset of 5 gives 0.5.
                currentFlush.alpha = currentFlushOffset / MAX_OFFSET_DELTA;
                if (currentFlushOffset > MAX_OFFSET_DELTA)
                {
                    // Undoes the pull past MAX_OFFSET_DELTA: an up offset of 15 moves the list 5
                    // back, and a down offset of 20 moves it by -10.
                    float delta = (currentFlush == upFlush) ?
                        currentFlushOffset - MAX_OFFSET_DELTA : MAX_OFFSET_DELTA - currentFlushOffset;
                    rankingScroll.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, delta));
                }
            }
            else
            {
                currentFlush.alpha = 0;
            }
        }
    }

    private void CalculateFlushOffset()
    {
        // Up flush or down flush. Down flush is default.
        float currentOffset = rankingScroll.localPosition.y - rankingOriginY;
        // A negative offset means the list was pulled down past its top, which selects the up
        // label.
        if (currentOffset < 0)
        {
            currentFlush = upFlush;
            // E.g. a position 45 below the origin gives 45 - 30 = 15.
            currentFlushOffset = -currentOffset - FLUSH_START_OFFSET;
        }
        else
        {
            currentFlush = downFlush;
            UIGrid grid = uiGrid.GetComponent<UIGrid>();
            float gridHeight = grid.GetChildList().Count * grid.cellHeight;
            float viewHeight = rankingScroll.GetComponent<UIPanel>().baseClipRegion.w;
            // When all rows fit, the upward pull counts from the rest position; otherwise the
            // grid's overflow has to be scrolled through first. E.g. 20 rows of 100 in an 800
            // view, pulled 1250, give 1250 - 30 + 800 - 2000 = 20.
            if (gridHeight <= viewHeight)
            {
                currentFlushOffset = currentOffset - FLUSH_START_OFFSET;
            }
            else
            {
                currentFlushOffset = currentOffset - FLUSH_START_OFFSET + viewHeight - gridHeight;
            }
        }
    }

    public void OnDragFinished()
    {
        // Released past the threshold: the spring and the scroll view are switched off so the list
        // stays put while loading. A successful reply replaces the whole scroll view, and a
        // failure re-enables it through EnableDraggingScroll.
        if (currentFlushOffset > 0)
        {
            // Start loading label
            UIScrollView sv = rankingScroll.GetComponent<UIScrollView>();
            sv.DisableSpring();
            sv.enabled = false;
            currentFlush.text = "正在加载中，请稍后...";

            RequestFlushRanking((currentFlush == upFlush) ? FlushType.UP : FlushType.DOWN);
        }
    }

    public void EnableDraggingScroll()
    {
        ResetStateDisplay();
        if (rankingScroll)
        {
            rankingScroll.GetComponent<UIScrollView>().enabled = true;
        }

        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
    }

    public void OpenPersonInfoPanel(uint uin, string nick, string avatar, bool vip, bool svip)
    {
        RankingPersonalInfoWrapper.Instantiate(uin, nick, avatar, vip, svip);
    }

    public void RequestResetRanking()
    {
        CoroutineManager.StartCoroutine(FlushRanking());
    }

    /// <summary>
    /// Adds the loading spinner unless one already exists, then issues a RESET request; the
    /// coroutine finishes in the same frame.
    /// </summary>
    private IEnumerator FlushRanking()
    {
        if (gameObject != null)
        {
            if (loadingSign == null)
            {
                loadingSign = NGUITools.AddChild(gameObject, loadingPrefab);
                loadingSign.transform.localPosition = new Vector3(258, 4, 0);
            }

            RequestFlushRanking(FlushType.RESET);
        }

        yield break;
    }

    private void RequestFlushRanking(FlushType type)
    {
        Logger.Log(String.Format("Ranking, should flush: REQUEST FLUSH RANKING ({0}) triggered.",
            Enum.GetName(typeof(FlushType), type)));

        // RESET asks from -1, while UP and DOWN move 15 from the current page start. E.g. a start
        // of 10 gives -5 for UP, raised to 1, and 25 for DOWN.
        int startIndex = (type != FlushType.RESET) ? LocalStorage.FriendScoreRankingMeta.nRankingStart : -1;

        if (type == FlushType.RESET)
        {
            nextRankInMiddle = 0;
        }

        if (type == FlushType.UP)
        {
            nextRankInMiddle = LocalStorage.FriendScoreRankingMeta.nRankingStart;
            startIndex -= 15;
            if (startIndex <= 0)
            {
                startIndex = 1;
            }
        }
        if (type == FlushType.DOWN)
        {
            nextRankInMiddle = LocalStorage.FriendScoreRankingMeta.nRankingEnd;
            startIndex += 15;
        }

        Logger.Log(String.Format("Ranking, should flush: REQUEST FLUSH RANKING tsdk request, startIndex={0}.",
            startIndex));

        // Registered before the request goes out, with OnReceiveRankingDataFailed as the failure
        // callback and a limit of 15.
        GameManager.GetTsdkManager().
            RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgScoreRankingListExtended>
            (RenviNor.TSDKToUnity.OnNotifyRankCompetitionInfo, OnReceiveRankingData, OnReceiveRankingDataFailed, 15);

        RenviNor.RankCompetitionInfoReq rankReqMessage = new RenviNor.RankCompetitionInfoReq()
        {
            cmdId = (int)RenviNor.UnityToTSDK.RankCompetitionInfoReq,
            rankId = 24301,
            startIndex = startIndex,
            itemNumber = 30,
        };

        GameManager.GetTsdkManager().GetRankCompetitionInfoList(rankReqMessage);

        Logger.Log(String.Format("Ranking, should flush: REQUEST FLUSH RANKING ended.", startIndex));
    }

    private void OnReceiveRankingData(int ILen, RenviNor.T2UMsgScoreRankingListExtended message)
    {
        // A non-zero iResult takes the same path as a failed request.
        if (message.iResult == 0)
        {
            CoroutineManager.StartCoroutine(ReceiveSucceed(message));
        }
        else
        {
            OnReceiveRankingDataFailed();
        }
    }

    private IEnumerator ReceiveSucceed(RenviNor.T2UMsgScoreRankingListExtended message)
    {
        ResetStateDisplay();

        // The reply replaces the cached record, so the next Start draws it immediately.
        LocalStorage.FriendPlayRecordList = message;
        ReloadRanking();

        yield break;
    }

    private void OnReceiveRankingDataFailed()
    {
        Logger.Log("OnReceiveRankingDataFailed");
        // With nothing to show, the fail sign and its retry button appear. With a cached list, the
        // active label shows a failure text and dragging is re-enabled after 2 seconds.
        if (LocalStorage.FriendPlayRecordList == null || LocalStorage.FriendPlayRecordList.Value.astRoomList.chRoomNum == 0)
        {
            ResetStateDisplay();
            if (failSign != null)
            {
                failSign.gameObject.SetActive(true);
            }

            return;
        }
        if (currentFlush != null)
        {
            currentFlush.text = "拉取失败";
        }
        Invoke("EnableDraggingScroll", 2);
    }

}
