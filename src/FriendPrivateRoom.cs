/*
 * Lists friends' private rooms in a scrollable view, pages them in from the TSDK manager, and
 * turns a tap on a row into a room-entry sequence. RequestResetRanking and RequestFlushRanking
 * register OnReceiveRankingData with a time limit and request a page. The reply is parsed by
 * Adapter.ParseTSDKRankingExtended into the shared LocalStorage.FriendPrivateRoomList and
 * FriendPrivateRoomMeta, cleaned by Hotfix.RemoveDuplicate, and then ReloadRanking rebuilds every
 * row from that list. Dragging past either edge (Update, CalculateFlushOffset, OnDragFinished)
 * triggers an UP or DOWN page, and DOWN appends instead of replacing. JoinRoom first runs
 * RequestQueryLockStatus for an unfinished match, then queries the room by ID, and
 * OnReceiveQueryDateInfoByID reports a closed or full room or calls EnterFriendPrivateRoom.Enter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

using Random = UnityEngine.Random;

/// <summary>
/// Start looks up the children "UpFlush", "DownFlush", "Fail Sign" and "NoPrivateFriendRoom" by
/// name, so they must exist under this object. The list data itself lives in LocalStorage, so it
/// survives this component and is rendered again on the next Start.
/// </summary>
public class FriendPrivateRoom : MonoBehaviour {
    /// <summary>
    /// One room row, built in ParseTSDKRankingExtended and rendered by ReloadRanking. It is a
    /// struct, so list entries are copies and are replaced whole when merged.
    /// </summary>
    public struct Item
    {
        public uint Uin;
        public string Name;
        public string RoomID;
        public int RoomPeopleNum;
        public int FriendNum;
        /// <summary>
        /// ReloadRanking shows RoomFullBtn when this is 1 and a clickable EnterBtn for any other
        /// value.
        /// </summary>
        public int EnterBtnState;

        /// <summary>
        /// AvatarURL and RoomPlayerUin are parallel, with one slot per player, so index m in both
        /// describes the same player; ReloadRanking matches RoomPlayerUin against dwOwnerUin to
        /// pick the owner's avatar.
        /// </summary>
        public string[] AvatarURL;

        public uint[] RoomPlayerUin;

        public string OpenID;
        /// <summary>
        /// Passed to EnterFriendPrivateRoom.Enter together with privateKeyLen when the player
        /// joins.
        /// </summary>
        public Byte[] szPrivateKey;
        /// <summary>
        /// Set to PlayerType.Myself when the local player is in the room; Hotfix.RemoveDuplicate
        /// keeps InGameFriend entries and drops the others that share their RoomID.
        /// </summary>
        public PlayerType Type;
        /// <summary>
        /// Used only while building avatar URLs during parsing; it is reset to NotSpecified before
        /// the item is stored.
        /// </summary>
        public TSDKPlatform Account;

        //新增暴露参数 ，临时做为TSDK查询使用
        public short roomNumLen;
        public short privateKeyLen;
        /// <summary>
        /// Checked by EnterFriendPrivateRoom.CheckVersion and passed to Enter when joining.
        /// </summary>
        public int dwSceneID;
        public int dwSvrID;
        public int dwRoomID;

        public uint dwOwnerUin;
        /// <summary>
        /// A value of 1 shows the Spr_CreatByFriend badge on the row.
        /// </summary>
        public short isOpenByFriend;

        /// <summary>
        /// Bytes 2 and 3 are read as an Int16 rule type by ReloadRanking, the same slot
        /// ResolveRoomConfig decodes as playMethod, so the array must hold at least four bytes.
        /// </summary>
        public byte[] szConfig;
    }
    /// <summary>
    /// Describes the paging window over the room list; ReloadRanking uses nNodeNum, nRankingStart
    /// and nRankingEnd to decide how far to scroll.
    /// </summary>
    public struct MetaData
    {
        public int nNodeNum;
        public int nMyRank;

        public int nRankingStart;
        public int nRankingEnd;

    }

    /// <summary>
    /// Result of ResolveRoomConfig. Each field is decoded from a 16-bit pair with BitConverter, so
    /// it is read in the machine's byte order.
    /// </summary>
    public struct RoomConfig
    {
        public short totalLen;
        public short playMethod;
        public short[] playOption;
    }

    private static class Hotfix
    {
        /// <summary>
        /// Collects, for each InGameFriend entry, the indices of every other entry with the same
        /// RoomID, then removes them. Example: [A friend room 5, B room 5, C room 7] collects [1]
        /// and removes B.
        /// </summary>
        public static void RemoveDuplicate(ref List<FriendPrivateRoom.Item> List)
        {
            List<int> indices = new List<int>(List.Count);
            for (int i = 0; i < List.Count; ++i)
            {
                var item = List[i];
                if (item.Type == PlayerType.InGameFriend)
                {
                    for (int j = 0; j < List.Count; ++j)
                    {
                        var target = List[j];
                        if (target.RoomID == List[i].RoomID && i != j)
                        {
                            indices.Add(j);
                        }
                    }
                }
            }
            if (indices.Count > 0)
            {
                Logger.Log(string.Format("Ranking, hotfix: removing {0} duplicate items.", indices.Count));
                // Indices are sorted and removed from the highest down, so that each RemoveAt does
                // not shift the positions of indices still waiting to be removed.
                indices.Sort();
                for (int i = indices.Count - 1; i >= 0; --i)
                {
                    Logger.Log(string.Format("Ranking, hotfix: removing No.{0}.", indices[i]));
                    List.RemoveAt(indices[i]);
                }
            }
        }
    }

    private static class Adapter
    {
        //extended version, message 13001
        public static void ParseTSDKRankingExtended(RenviNor.CRspFetchDateList Msg, ref List<Item> List, ref MetaData Meta, bool isAdd)
        {
            // 这条消息发回关注的其他人对战信息
            Meta.nRankingEnd = Msg.nDateListTotal;//当前所有关注的对战数量
            Meta.nNodeNum = Msg.nDateListTotal;

            Logger.Log("CRspFetchDateList, parsing:nDateListTotal======>>" + Msg.shResultID + "-" + Msg.nDateListTotal + "-" + Msg.nDateNumThisTime + "<<");

            // Replace mode: the old rows are dropped before the page is copied in.
            if (!isAdd)
            {
                List.Clear();
            }

            // DateInfoEx and OtherDateInfoEx are read at the same index, so entry i of each
            // describes the same room; only nDateNumThisTime entries are read, not the total.
            for (int i = 0; i < Msg.nDateNumThisTime; i++)
            {
                RenviNor.PrivateRoomInfo checkItem = Msg.DateInfoEx[i];
                RenviNor.PrivateRoomOtherInfo otherInfo = Msg.OtherDateInfoEx[i];
                Item item = new Item();
                item.RoomID = TSDKWrapper.GetString(checkItem.szRoomNumber, 0);
                item.RoomPeopleNum = checkItem.nPlayerNum;
                item.FriendNum = checkItem.nFriendNum;
                item.roomNumLen = checkItem.roomNumLen;
                item.privateKeyLen = checkItem.privateKeyLen;
                item.dwSceneID = checkItem.dwSceneID;
                item.dwSvrID = checkItem.dwSvrID;
                item.dwRoomID = checkItem.dwRoomID;

                item.EnterBtnState = 0;     //默认为0显示正常状态，
                // A count of 4 counts as full here, matching the "/4" shown in ReloadRanking and
                // the iPlayerNum == 4 check in OnReceiveQueryDateInfoByID.
                if (item.RoomPeopleNum == 4)
                {
                    item.EnterBtnState = 1; //人数为4显示满员状态，
                }

                Logger.Log("CRspFetchDateList, parsing:RoomID = " + item.RoomID + " FriendNum = " + item.FriendNum
                       + "   RoomPeopleNum =" + item.RoomPeopleNum + "    roomNumLen = " + item.roomNumLen + "    privateKeyLen = " + item.privateKeyLen + "  dwSceneID = " + item.dwSceneID + "<<");

                // Both arrays are sized from nPlayerNum, so PlayerExData must hold at least that
                // many entries.
                item.AvatarURL = new string[item.RoomPeopleNum];
                item.RoomPlayerUin = new uint[item.RoomPeopleNum];
                for (int j = 0; j < item.AvatarURL.Length; j++)
                {
                    item.AvatarURL[j] = TSDKWrapper.GetString(checkItem.PlayerExData[j].m_abAlbumURL, 0);
                    item.RoomPlayerUin[j] = checkItem.PlayerExData[j].dwUin;

                    // Codes 3 and 5 both map to Guest. Any other code leaves Account as it was, so
                    // that player's URL gets the suffix chosen for the previous player in the same
                    // room.
                    switch (checkItem.PlayerExData[j].AccountType)
                    {
                        case 1://WX 
                            item.Account = TSDKPlatform.WeChat;
                            break;
                        case 2://QQ
                            item.Account = TSDKPlatform.QQ;
                            break;
                        case 3://GUEST
                        case 5://HPWANFAALL  处理四验证过程中hpwanfaall的账号内容，这些账号是过渡阶段与下线账号
                            item.Account = TSDKPlatform.Guest;
                            break;
                    }
                    // Only non-empty URLs are changed: a trailing slash is ensured, then account
                    // type 2 appends "100" and type 1 appends "96". Example: "abc" from a type 2
                    // account becomes "abc/100"; a guest gets only "abc/".
                    if (!item.AvatarURL[j].Equals(""))
                    {
                        if (!item.AvatarURL[j].EndsWith("/"))
                        {
                            item.AvatarURL[j] += '/';
                        }
                        if (item.Account == TSDKPlatform.QQ)
                        {
                            item.AvatarURL[j] += "100";
                        }
                        else if (item.Account == TSDKPlatform.WeChat)
                        {
                            item.AvatarURL[j] += "96";
                        }
                    }

                    Logger.Log("CRspFetchDateList, parsing:AvatarURL======>>" + item.AvatarURL[j] + "<<");
                    // If the local player is in the room, the row is marked Myself and the button
                    // goes back to the normal state, so even a full room still offers EnterBtn.
                    if (checkItem.PlayerExData[j].dwUin == LocalStorage.Uin)
                    {
                        item.Type = PlayerType.Myself;
                        item.EnterBtnState = 0;     //点击的是自己以常规状态显示，
                    }
                }
                // Account applied only to avatar suffixes, so it is cleared once every player has
                // been handled.
                item.Account = TSDKPlatform.NotSpecified;

                item.szPrivateKey = checkItem.szPrivateKey;
                item.dwOwnerUin = otherInfo.dwOwnerUin;
                item.isOpenByFriend = otherInfo.nOpenByFriend;
                item.szConfig = otherInfo.szConfig;
                // 在往列表填写的时候，在这里对房间编号进行一次检查，如果已经在列表里面，就不要填充进去了！（仅防止拉取成功出现数据复制，额外消息创建新房间的情况不受限制）
                if (!isAdd)
                {
                    List.Add(item);
                }
                else
                {
                    // Every entry whose RoomID matches is overwritten with the fresh item, and the
                    // item is appended only when none matched.
                    bool isExisit = false;
                    for (int m = 0; m < List.Count; m++)
                    {
                        Item m_item = List[m];
                        if (item.RoomID == m_item.RoomID)
                        {
                            isExisit = true;
                            List[m] = item;
                        }
                    }
                    if (!isExisit)
                    {
                        List.Add(item);
                    }
                }
                
            }

            // In add mode both fields are set to List.Count, so paging follows what is actually
            // held. Example: 10 rows already held plus 10 new rooms gives 20.
            if (isAdd)
            {
                Meta.nRankingEnd = !isAdd ? Msg.nDateListTotal : List.Count;//当前所有好友的对战数量
                Meta.nNodeNum = !isAdd ? Msg.nDateListTotal : List.Count;
            }
        }
    }

    /// <summary>
    /// Caps DOWN requests: the start index is clamped so that start plus the 10-row page stays
    /// within 64. Example: with 60 rows held, the request starts at 54.
    /// </summary>
    const int MAX_COUNT = 64; // one time flushing may not exceed this count
    /// <summary>
    /// RequestFlushRanking cancels and reschedules this, so the automatic reset fires 1800 seconds
    /// after the latest flush of any kind.
    /// </summary>
    const float AUTO_FLUSH_PERIOD = 1800.0f; // auto flush period in seconds (0 to disable)
    /// <summary>
    /// Drag distance past the list edge before the pull label starts to appear;
    /// CalculateFlushOffset subtracts it.
    /// </summary>
    const float FLUSH_START_OFFSET = 30.0f;
    /// <summary>
    /// Offset at which the pull label reaches full alpha; Update pushes the list back once the drag
    /// goes beyond it.
    /// </summary>
    const float MAX_OFFSET_DELTA = 10.0f;
    /// <summary>
    /// RESET restarts from index 0 and replaces the list, UP replaces it from nRankingStart, and
    /// DOWN appends after the rows already held.
    /// </summary>
    private enum FlushType : int
    { RESET = 0, UP, DOWN }

    UILabel upFlush;
    UILabel downFlush;
    Transform failSign;
    Transform NoFriendPrivateRoom;
    float rankingOriginY;
    bool rankingMoving = false;
    Transform rankingScroll;
    Transform uiGrid;
    /// <summary>
    /// Distance past FLUSH_START_OFFSET for the current drag; releasing while it is positive starts
    /// a flush in OnDragFinished.
    /// </summary>
    float currentFlushOffset;
    /// <summary>
    /// Points at upFlush or downFlush, chosen by CalculateFlushOffset from the drag direction.
    /// </summary>
    UILabel currentFlush;
    /// <summary>
    /// Set by RequestFlushRanking and read when the reply arrives in OnReceiveRankingData, so it
    /// describes the most recent request.
    /// </summary>
    bool isAddList = false;
    Transform currentClickItem;

    float gridCellHeight;
    /// <summary>
    /// Number of rows the clip region shows. Example: a clip height of 400 with 80-unit cells gives
    /// 5.
    /// </summary>
    float rankingVolume;

    /// <summary>
    /// Row index ReloadRanking tries to center after a reload; it is set to 0 by UP and RESET and
    /// near the end by a DOWN reply.
    /// </summary>
    int nextRankInMiddle = 0;

    public GameObject loadingPrefab;
    GameObject loadingSign;

    /// <summary>
    /// The room last passed to JoinRoom; the asynchronous reply handlers read it later to decide
    /// what to enter or remove.
    /// </summary>
    Item clickItem = new Item();
    /// <summary>
    /// Keyed by RoomID. Dictionary.Add throws ArgumentException on a repeated key, so the list that
    /// ReloadRanking renders must hold unique room IDs.
    /// </summary>
    Dictionary<string, Transform> enterRoomButtons = new Dictionary<string, Transform>();
    /// <summary>
    /// When true, each successful list fetch raises Event_QuickEnterFriendRoom after the rows are
    /// rebuilt.
    /// </summary>
    public bool IsQuickEnter = false;   //验证后快速加入游戏
    /// <summary>
    /// The labels must be found before ResetStateDisplay runs, since it writes to them. Start sends
    /// no request itself: it renders any cached list, wires the fail button, schedules the periodic
    /// reset and subscribes to friend removal, which OnDestroy undoes.
    /// </summary>
    public void Start()
    {
        upFlush = transform.Find("UpFlush").GetComponent<UILabel>();
        downFlush = transform.Find("DownFlush").GetComponent<UILabel>();
        failSign = transform.Find("Fail Sign");
        NoFriendPrivateRoom = transform.Find("NoPrivateFriendRoom");

        UIRoot root = UIManager.GetInstance().uiroot;

        ResetStateDisplay();

        Logger.Log(string.Format("Friend Room Ranking, should flush: list count = {0}", LocalStorage.FriendPrivateRoomList.Count));
        // Shows the list kept in LocalStorage from an earlier visit straight away, without waiting
        // for the network.
        if (LocalStorage.FriendPrivateRoomList != null && LocalStorage.FriendPrivateRoomList.Count > 0)
        {
            Logger.Log(string.Format("Friend Room Ranking, should flush: RELOAD RANKING triggered."));
            ReloadRanking();
        }

        UIButton failButton = failSign.GetComponent<UIButton>();
        // The retry button hides itself and asks for a full reset, which shows the loading sign.
        failButton.onClick.Add(new EventDelegate(delegate
        {
            failButton.gameObject.SetActive(false);
            RequestResetRanking();
        }));

        Invoke("RequestResetRanking", AUTO_FLUSH_PERIOD);
        GameManager.GetFriendManager().Events.OnRemoveFriend += RequestResetRanking;
        NoFriendPrivateRoom.gameObject.SetActive(false);
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        // The friend manager may already be gone at teardown, so unsubscribing is skipped in that
        // case.
        if (GameManager.GetFriendManager() != null)
        {
            GameManager.GetFriendManager().Events.OnRemoveFriend -= RequestResetRanking;
        }
    }

    /// <summary>
    /// Hides both pull labels and restores their prompts, destroys the loading sign, and hides the
    /// fail sign. Runs before each re-render and after a failure with an empty list.
    /// </summary>
    public void ResetStateDisplay()
    {
        upFlush.alpha = 0;
        downFlush.alpha = 0;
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
    /// Rebuilds the whole view: the old scroll object is destroyed and a fresh prefab is filled
    /// with one row per list entry. Nothing is updated in place.
    /// </summary>
    public void ReloadRanking()
    {
        Logger.Log(string.Format("Friend Room Ranking, list: start rendering {0} items.", LocalStorage.FriendPrivateRoomList.Count));
        rankingScroll = transform.Find("Ranking Scroll");
        if (rankingScroll != null)
        {
            enterRoomButtons.Clear();
            // DestroyImmediate removes the old object at once, so later transform.Find calls for
            // "Ranking Scroll" reach the new instance and not the one being replaced.
            DestroyImmediate(rankingScroll.gameObject);
        }
        object resource = GameManager.GetResManager().LoadResource("Prefabs/Ranking Scroll_friend");
        rankingScroll = NGUITools.AddChild(gameObject, resource as GameObject).transform;
        rankingScroll.name = "Ranking Scroll";

        uiGrid = rankingScroll.transform.Find("ViewUIGrid");

        rankingScroll.localPosition = new Vector3(0, 0);

        // The origin is taken after the reset to 0, so CalculateFlushOffset measures each drag
        // from this resting position.
        rankingOriginY = rankingScroll.localPosition.y;

        gridCellHeight = uiGrid.GetComponent<UIGrid>().cellHeight;
        rankingVolume = rankingScroll.GetComponent<UIPanel>().baseClipRegion.w / gridCellHeight;

        UIScrollView view = rankingScroll.GetComponent<UIScrollView>();
        // rankingMoving limits Update's pull-label work to the time the list is being dragged or
        // is still moving.
        view.onDragStarted += delegate { rankingMoving = true; };
        view.onStoppedMoving += delegate { rankingMoving = false; };
        view.onDragFinished += OnDragFinished;

        object rowResource = GameManager.GetResManager().LoadResource("Prefabs/FriendToPlayRoomRow");

        IOSPrivateConfig.FriendCreateRoomType[] roomType = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendCreateOption.friendCreateRoomType;
        for (int i = 0; i < LocalStorage.FriendPrivateRoomList.Count; ++i)
        {
            Item item = LocalStorage.FriendPrivateRoomList[i];

            Transform rankingRow = NGUITools.AddChild(uiGrid.gameObject, rowResource as GameObject).transform;
            UILabel roomId = rankingRow.Find("Background/Lab_RoomID").GetComponent<UILabel>();
            roomId.text = "房间号 " + item.RoomID;

            string num = item.RoomPeopleNum + "/4";
            rankingRow.Find("Background/PlayerNum/Lab_Num").GetComponent<UILabel>().text = num.ToString();

            Transform own = rankingRow.transform.Find("Background/Faces/FaceOwner");
            own.gameObject.SetActive(true);
            // The first player whose uin equals dwOwnerUin supplies the owner avatar; if none
            // matches, FaceOwner is shown without a remote image.
            for (int m = 0; m < item.AvatarURL.Length; m++)
            {
                if (item.RoomPlayerUin[m] == item.dwOwnerUin)
                {
                    if (item.AvatarURL[m] != null)
                    {
                        ImageProvider.Instance.SetRemoteImage(own.GetComponent<UITexture>(), item.AvatarURL[m], false, false);
                    }
                    break;
                }
            }
            // Reads bytes 2 and 3 of szConfig, the playMethod slot in ResolveRoomConfig's layout,
            // as the rule type.
            Byte[] t_bytes = new Byte[2];
            t_bytes[0] = item.szConfig[2];
            t_bytes[1] = item.szConfig[3];
            Int16 t_ruleType = BitConverter.ToInt16(t_bytes, 0);
            // The mode label is set only when the rule type is below the number of configured
            // types. The loop has no break, so the last entry with a matching RoomTypeID wins, and
            // the label is blank if none match; int.Parse throws on an ID that is not numeric.
            if (t_ruleType < roomType.Length)
            {
                string t_useRuleName = string.Empty;
                for (int j = 0; j < roomType.Length; j++)
                {
                    int t_ruleId = int.Parse(roomType[j].RoomTypeID);
                    if (t_ruleId == t_ruleType)
                    {
                        t_useRuleName = roomType[j].RoomTypeName;
                    }
                }
                ((rankingRow.transform.Find("Background/PlayMod/Lab")).GetComponent<UILabel>()).text = t_useRuleName; 
            }

            GameObject tempSlog = rankingRow.Find("Spr_CreatByFriend").gameObject;
            tempSlog.SetActive(item.isOpenByFriend == 1);

            Transform enter;
            // Full rooms get RoomFullBtn with no click handler, so they cannot be joined from the
            // row.
            if (item.EnterBtnState == 1)
            {
                enter = rankingRow.Find("Background/RoomFullBtn");
                
            }
            else
            {
                enter = rankingRow.Find("Background/EnterBtn");
                // item is declared inside the loop body, so each delegate captures its own copy
                // and joins its own room; assigning JoinRoom's result changes only that captured
                // copy.
                enter.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate()
                {
                    currentClickItem = rankingRow;
                    item = JoinRoom(item);
                }));
            }
            enter.gameObject.SetActive(true);
            enterRoomButtons.Add(item.RoomID, enter);
        }

        // move to appropriate position
        MetaData data = LocalStorage.FriendPrivateRoomMeta;
        // When every row fits in the view, no scrolling is needed.
        if (data.nNodeNum <= rankingVolume)
        {
            return;
        }
        float moveDistance = 0.0f;
        // Example with 5 visible rows, start 0, end 20 and 20 nodes: a middle row of 18 leaves 2
        // rows below, at most 2.5, so the list moves 15 cells to the bottom; a middle row of 10
        // moves (10 + 0.5 - 0 - 2.5) = 8 cells, which centers row 10.
        if (nextRankInMiddle - data.nRankingStart <= rankingVolume / 2.0f)
        {
            // don't move if author stands within the first page after flushing
        }
        else if (data.nRankingEnd - nextRankInMiddle <= rankingVolume / 2.0f)
        {
            moveDistance = (data.nNodeNum - rankingVolume) * gridCellHeight;
        }
        else
        {
            moveDistance = (nextRankInMiddle + 0.5f - data.nRankingStart - rankingVolume / 2.0f) * gridCellHeight;
        }
        rankingScroll.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, moveDistance));
    }
    

    /// <summary>
    /// Stores the room in clickItem, reports the click and shows a full-screen loading overlay. The
    /// room query runs only inside the lock-status callback, that is, only when the player has no
    /// unfinished match. The method returns the item it received unchanged.
    /// </summary>
    public Item JoinRoom(Item item)
    {
        clickItem = item;

        ValviDor.Report.UserBehavior.FriendRoomReport(ValviDor.Report.UserBehavior.FriendReportType.FRT_ClickJoinRoom);
        object resource = GameManager.GetResManager().LoadResource("Prefabs/Popup/FullScreenLoading");
        
        // This overlay is destroyed by RequestQueryLockStatus's reply or timeout handler.
        var fullScreenLoading = NGUITools.AddChild((UIManager.GetInstance().uiroot).gameObject, resource as GameObject);
        UIRoot root = UIManager.GetInstance().uiroot;
        EnterRoomLoading loadingScript = root.gameObject.GetComponentInChildren<EnterRoomLoading>();

        // 1. 查询是否有对局，有则重入
        RequestQueryLockStatus(fullScreenLoading, delegate ()
        {
            // A failed version check ends the flow here, before any room query is sent.
            if (!EnterFriendPrivateRoom.CheckVersion((uint)(clickItem.dwSceneID))) return;

            //加载等待动画
            if(!loadingScript)
            {
                object loadingEffect = GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/EnterRoomLoading");
                var loadingEffectObj = NGUITools.AddChild(root.transform.gameObject, loadingEffect as GameObject);

                UISprite mask = loadingEffectObj.transform.Find("Mask").gameObject.GetComponent<UISprite>();
                mask.SetAnchor(root.gameObject, 0, 0, 0, 0);
            }



            // The handler is registered before the request is sent so the reply cannot arrive
            // unhandled; after 10 seconds without a reply the loading effect is killed and a
            // network error box is shown.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.CRspQueryDateByID>
            (
                RenviNor.TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID,
                (int x, RenviNor.CRspQueryDateByID y) =>
                {
                    OnReceiveQueryDateInfoByID(y);
                },
                () =>
                {
                    EnterRoomLoading.Kill();
                    UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate () { });
                },
                10
            );
            RenviNor.ReqQueryDateInfoByID msg = new RenviNor.ReqQueryDateInfoByID();
            msg.cmdId = (int)RenviNor.U2TCommand.ReqQueryPrivateRoomInfoById;
            // The length is the character count of RoomID, while the bytes are produced by
            // TSDKWrapper.GetBytes with a size of 16.
            msg.nDateStrLen = (short)(item.RoomID.Length);
            msg.szDateStr = TSDKWrapper.GetBytes(item.RoomID, 16);
            GameManager.GetTsdkManager().OnRenviNor(msg);
        });

        return item;
    }

    /// <summary>
    /// A nonzero result shows a closed-room box. With result 0, 0 players shows the closed box and,
    /// once confirmed, removes the room and re-renders; 4 players shows the full box and, once
    /// confirmed, switches the clicked row to full; any other count enters the room with
    /// clickItem's fields.
    /// </summary>
    public void OnReceiveQueryDateInfoByID(RenviNor.CRspQueryDateByID message)
    {
        Logger.Log("OnReceiveQueryDateInfoByID+++++++++++++++ = " + message.nResultID);
        if (message.nResultID == 0)
        {
            UIRoot root = UIManager.GetInstance().uiroot;
            EnterRoomLoading loadingScript = root.gameObject.GetComponentInChildren<EnterRoomLoading>();
            Logger.Log("message.nResultID=" + message.nResultID + ",message.dwRoomID="+ message.dwRoomID
               + ",message.iPlayerNum=" +message.iPlayerNum);
            if (message.iPlayerNum == 0)
            {
                if (loadingScript)
                {
                    Destroy(loadingScript.gameObject);
                }
                UIManager.GetInstance().ShowMessageBox("该房间已经关闭，再找找其他房间吧！", delegate ()
                {
                    RemoveRoomItem(ref LocalStorage.FriendPrivateRoomList, clickItem.RoomID);
                }, false);
                return;
            }
            else if (message.iPlayerNum == 4)
            {
                if (loadingScript)
                {
                    Destroy(loadingScript.gameObject);
                }

                UIManager.GetInstance().ShowMessageBox("该房间已经人满啦，再找找其他房间吧！", delegate ()
                {
                    // Unity's overloaded null check is also true for a destroyed object, so a row
                    // torn down by a reload while the box was open is skipped.
                    if (currentClickItem != null)
                    {
                        currentClickItem.Find("Background/EnterBtn").gameObject.SetActive(false);
                        currentClickItem.Find("Background/RoomFullBtn").gameObject.SetActive(true);
                        currentClickItem.Find("Background/PlayerNum/Lab_Num").GetComponent<UILabel>().text = "4/4";
                    }
                }, false);
                return;
            }
            else
            {
                //在EnterFriendPrivateRoomByRoomID方法内会再发一条查询比赛可见性
                EnterFriendPrivateRoom.Enter((uint)clickItem.dwSceneID, clickItem.RoomID, clickItem.roomNumLen, clickItem.szPrivateKey, clickItem.privateKeyLen, 0);
            }
            return;
        }
        else
        {
            EnterRoomLoading.Kill();
            UIManager.GetInstance().ShowMessageBox("该房间已经关闭，再找找其他房间吧！", delegate ()
            {
                return;
            }, false);
        }
    }

    /// <summary>
    /// Example: pulled 35 units down from the origin gives an offset of 5 and alpha 0.5; at 45
    /// units the offset is 15, so the list is moved back by 5, which holds the pull at 40 units.
    /// </summary>
    public void Update()
    {
        if (rankingMoving)
        {
            CalculateFlushOffset();
            if (currentFlushOffset > 0.0f)
            {
                currentFlush.alpha = currentFlushOffset / MAX_OFFSET_DELTA;
                if (currentFlushOffset > MAX_OFFSET_DELTA)
                {
                    // For upFlush the correction is positive and for downFlush negative, so the
                    // list is always pushed back toward its resting position.
                    float offset = currentFlush == upFlush ? currentFlushOffset - MAX_OFFSET_DELTA : MAX_OFFSET_DELTA - currentFlushOffset;
                    rankingScroll.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, offset));
                }
            }
            else
            {
                currentFlush.alpha = 0.0f;
            }
        }
    }

    /// <summary>
    /// Dragging the list down from the origin (negative offsetY) selects upFlush. Dragging up
    /// selects downFlush, and the hidden part of taller content is subtracted, so the offset counts
    /// only what goes past the bottom. Example: 20 rows of 80 in a 400-high view need an offsetY
    /// above 1230 before the offset turns positive.
    /// </summary>
    private void CalculateFlushOffset()
    {
        float offsetY = rankingScroll.localPosition.y - rankingOriginY;

        if (offsetY < 0.0f)
        {
            currentFlush = upFlush;
            currentFlushOffset = -offsetY - FLUSH_START_OFFSET;
        }
        else
        {
            currentFlush = downFlush;
            UIGrid grid = uiGrid.GetComponent<UIGrid>();
            float range = grid.GetChildList().Count * grid.cellHeight;
            float baseY = rankingScroll.GetComponent<UIPanel>().baseClipRegion.w;
            if (range <= baseY)
            {
                currentFlushOffset = offsetY - FLUSH_START_OFFSET;
            }
            else
            {
                currentFlushOffset = offsetY - FLUSH_START_OFFSET + (baseY - range);
            }
        }
    }

    /// <summary>
    /// Disabling the spring and the scroll view freezes the list while the request runs. A
    /// successful reply rebuilds the scroll object anyway; a failure re-enables dragging through
    /// EnableDraggingScroll two seconds later.
    /// </summary>
    public void OnDragFinished()//实现拖动完成后调用
    {
        //实现向上或下拖动的事件
        if (currentFlushOffset > 0.0f)
        {
            UIScrollView view = rankingScroll.GetComponent<UIScrollView>();
            view.DisableSpring();
            view.enabled = false;
            currentFlush.text = "正在加载中，请稍后...";
            RequestFlushRanking(currentFlush == upFlush ? FlushType.UP : FlushType.DOWN);
        }
    }

    /// <summary>
    /// Restores the idle labels and dragging after a failed fetch, and turns off any SpringPanel so
    /// the list does not bounce back on its own.
    /// </summary>
    public void EnableDraggingScroll()
    {
        ResetStateDisplay();
        if (rankingScroll)
        {
            rankingScroll.GetComponent<UIScrollView>().enabled = true;
        }
        SpringPanel spring = rankingScroll.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
    }

    // 专用于查看房间内玩家信息
    public void OpenPersonInfoPanel(uint uin, string nick, string avatar, bool vip, bool svip)
    {
        RankingPersonalInfoWrapper.Instantiate(uin, nick, avatar, vip, svip, false, PlayerType.NotSpecified);
    }

    /// <summary>
    /// The loading sign is created once and kept until ResetStateDisplay destroys it, so repeated
    /// resets do not stack spinners.
    /// </summary>
    public void RequestResetRanking()
    {
        if (loadingSign == null)
        {
            loadingSign = NGUITools.AddChild(gameObject, loadingPrefab);
            loadingSign.transform.localPosition = new Vector3(258.0f, 4.0f, 0.0f);
        }
        if (NoFriendPrivateRoom != null)
        {
            NoFriendPrivateRoom.gameObject.SetActive(false);
        }
        RequestFlushRanking(FlushType.RESET);
    }

    /// <summary>
    /// CancelInvoke with no argument cancels every pending Invoke on this component, including a
    /// queued EnableDraggingScroll, before the reset timer is rescheduled.
    /// </summary>
    void RequestFlushRanking(FlushType type, int assignIndex = 0)
    {
        isAddList = false;
        Logger.Log(string.Format("Ranking, should flush: REQUEST FLUSH RANKING ({0}) triggered.", System.Enum.GetName(typeof(FlushType), type)));

        CancelInvoke();
        Invoke("RequestResetRanking", AUTO_FLUSH_PERIOD);

        const int PARTIAL_FLUSH_VOLUME = 10;

        int requestCount = PARTIAL_FLUSH_VOLUME;

        // RESET starts at 0 and UP at the stored window start; DOWN overrides this below.
        int rankingStart = (type == FlushType.RESET ? 0 : LocalStorage.FriendPrivateRoomMeta.nRankingStart);

        if (type == FlushType.UP || type == FlushType.RESET)
        {
            nextRankInMiddle = 0;
        }
        if (type == FlushType.DOWN)
        {
            isAddList = true;
            // Example: holding 30 rows, 30 + 10 is below 64, so the DOWN page starts at 30;
            // holding 58 rows, it starts at 54.
            if (LocalStorage.FriendPrivateRoomList.Count + requestCount < MAX_COUNT)
                rankingStart = LocalStorage.FriendPrivateRoomList.Count;
            else
                rankingStart = MAX_COUNT - requestCount;
        }

        Logger.Log(string.Format("Ranking, should flush: REQUEST FLUSH RANKING tsdk request, startIndex={0}.", rankingStart));
        // After 15 seconds without a reply, OnReceiveRankingDataFailed runs just as it does for a
        // nonzero result.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.CRspFetchDateList>
        (
            RenviNor.TSDKToUnity.OnNotifyFriendTogetherList,
            OnReceiveRankingData,
            OnReceiveRankingDataFailed,
            15
        );
        GameManager.GetTsdkManager().GetFriendTogetherList(rankingStart, requestCount);
    }



    /// <summary>
    /// On success: labels are reset, the page is parsed into LocalStorage, duplicates are removed,
    /// the center row is chosen, the empty notice is updated and the view is rebuilt, in that
    /// order.
    /// </summary>
    private void OnReceiveRankingData(int ILen, RenviNor.CRspFetchDateList message)
    {
        if (message.shResultID == 0)
        {
            Logger.Log(string.Format("CRspFetchDateList, callback: received ranking list with {0} entries.", message.nDateListTotal));
            ResetStateDisplay();
            Adapter.ParseTSDKRankingExtended(message, ref LocalStorage.FriendPrivateRoomList, ref LocalStorage.FriendPrivateRoomMeta, isAddList);
            Hotfix.RemoveDuplicate(ref LocalStorage.FriendPrivateRoomList);
            
            // After an appended page the view centers near the end. Example: an end of 20 with 5
            // visible rows gives 20 - 2.5 = 17.5, which the cast truncates to 17.
            if (isAddList && LocalStorage.FriendPrivateRoomMeta.nRankingEnd > rankingVolume)
            {
                nextRankInMiddle = (int)(LocalStorage.FriendPrivateRoomMeta.nRankingEnd - rankingVolume / 2);
            }

            // The empty notice is shown when a replacing fetch reports a total of 0 or when no
            // rows remain after parsing.
            if (((!isAddList && message.nDateListTotal == 0) || LocalStorage.FriendPrivateRoomList.Count == 0) )
            {
                if (NoFriendPrivateRoom != null)
                {
                    NoFriendPrivateRoom.gameObject.SetActive(true);
                }
            }

            ReloadRanking();

            if (IsQuickEnter)
            {
                EventCenter.RaiseEvent(EventID.Event_QuickEnterFriendRoom);
            }
        }
        else
        {
            OnReceiveRankingDataFailed();
        }
    }

    /// <summary>
    /// With no rows held, the full fail sign is shown; otherwise the pull label shows the failure
    /// text and dragging comes back after 2 seconds.
    /// </summary>
    void OnReceiveRankingDataFailed()
    {
        if (LocalStorage.FriendPrivateRoomList == null || LocalStorage.FriendPrivateRoomList.Count == 0)
        {
            ResetStateDisplay();
            if (failSign != null)
            {
                failSign.gameObject.SetActive(true);
            }
        }
        else
        {
            if (currentFlush != null)
            {
                currentFlush.text = "拉取失败";
            }
            Invoke("EnableDraggingScroll", 2.0f);
        }
    }

    private void OnReceiveQueryDateInfo(int ILen, RenviNor.CRspQueryDate message)
    {
        if (message.nResultID == 0)
        {
            Logger.Log("OnReceiveQueryDateInfo,=========>> ");
        }
        else
        {
            OnReceiveQueryDateInfoFailed();
        }
    }

    void OnReceiveQueryDateInfoFailed()
    {}

    private void ResetEnterRoomBtn()
    {}

    /// <summary>
    /// Unregisters the failure and quick-game handlers, stores the scene ID, a player ID of 0 and
    /// the room type derived from the scene in LocalStorage, then loads the main game scene and
    /// calls ChangeTable(0).
    /// </summary>
    private void Callback_Success(uint unSceneId)
    {
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomFailed);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);
        Logger.Log("FriendPrivateRoom Callback_Success: unSceneId = " + unSceneId);

        LocalStorage.SceneId = unSceneId;
        LocalStorage.PlayerId = 0;
        LocalStorage.RoomType = SceneInfo.GetRoomType(unSceneId);
        ToolScene.LoadSceneAnsy(SceneNames.NewMainGame, true, 0);
        GameManager.GetTsdkManager().ChangeTable(0);

    }

    /// <summary>
    /// Unregisters the success and quick-game handlers, removes any loading effect and shows an
    /// entry-failed box.
    /// </summary>
    private void Callback_Failure()//获取匹配房间回调失败
    {
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomSuccess);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);

        UIRoot root = UIManager.GetInstance().uiroot;
        EnterRoomLoading loadingScript = root.gameObject.GetComponentInChildren<EnterRoomLoading>();
        if (loadingScript)
        {
            Destroy(loadingScript.gameObject);
        }
        Logger.Log("FriendPrivateRoom CreatePrivateRoom: Failure captured. ");
        UIManager.GetInstance().ShowMessageBox("进入房间失败，请稍后再试。", delegate ()
        {
            return;
        }, false);
    }

    /// <summary>
    /// Builds a new list without any entry whose RoomID matches, so every duplicate is removed too.
    /// Because List is passed by ref, the caller's field, here LocalStorage.FriendPrivateRoomList,
    /// is replaced; the view is then rebuilt.
    /// </summary>
    public void RemoveRoomItem(ref List<Item> List, string roomID)
    {
        List<Item> newList = new List<Item>();
        for (int i = 0; i < List.Count; i++)
        {
            if (!(List[i].RoomID).Equals(roomID))
            {
                newList.Add(List[i]);
            }
        }

        List = newList;
        if (List.Count == 0 && NoFriendPrivateRoom != null)
        {
            NoFriendPrivateRoom.gameObject.SetActive(true);
        }
        ReloadRanking();
    }

    /// <summary>
    /// Reads 16-bit pairs: pair 0 is totalLen, pair 1 is playMethod, and later pairs fill
    /// playOption, which is sized to totalLen. An odd trailing byte is ignored, and playOption
    /// stays null when totalLen is not positive.
    /// </summary>
    public static RoomConfig ResolveRoomConfig(byte[] message)
    {
        byte[] a = new byte[2];
        RoomConfig config = new RoomConfig();
        config.totalLen = 0;
        config.playOption = null;
        int jx = 0;
        for (int i = 0; i < message.Length / 2; i++)
        {
            a[0] = message[i * 2];
            a[1] = message[i * 2 + 1];
            if (i == 0)
            {
                Int16 strRet = BitConverter.ToInt16(a, 0);
                config.totalLen = strRet;
            }
            else if (i == 1)
            {
                Int16 strRet = BitConverter.ToInt16(a, 0);
                config.playMethod = strRet;
            }
            else
            {
                if (config.totalLen > 0)
                {
                    if (config.playOption == null)
                    {
                        config.playOption = new Int16[config.totalLen];
                    }
                    Int16 strRet = BitConverter.ToInt16(a, 0);
                    config.playOption[jx] = strRet;
                    jx++;
                }
            }
            // Stops at pair totalLen/2 - 3, but never before playMethod at pair 1. Example: a
            // totalLen of 10 stops at pair 2, after one option.
            if (i >= 1 && i >= (config.totalLen / 2) - 3)
            {
                break;
            }

        }
        return config;
    }

    /// <summary>
    /// 查询对局是否在进行中
    /// </summary>
    public static void RequestQueryLockStatus(GameObject fullScreenLoading, Action action)
    {
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>
         (
             RenviNor.TSDKToUnity.RspQueryLockStatus,
             (int x, RenviNor.T2UResponseQuickgame y) =>
             {
                 if (fullScreenLoading != null) Destroy(fullScreenLoading.gameObject);
                 Logger.Log("EnterFriendPrivateRoom.cs RequestQueryLockStatus");
                 OnQueryLockStatusResult(y, action);
             },
             () =>
             {
                 if (fullScreenLoading != null) Destroy(fullScreenLoading.gameObject);
                 UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate () { });
             },
             10
         );
        RenviNor.U2TMsgQueryLockStatus msg;
        msg.cmdId = (int)RenviNor.U2TCommand.QueryLockStatus;
        msg.unSequenceID = 0;
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }

    /// <summary>
    /// 查询对局回复
    /// </summary>
    public static void OnQueryLockStatusResult(RenviNor.T2UResponseQuickgame msg, Action action)
    {
        Logger.Log("EnterFriendPrivateRoom.cs OnQueryLockStatusResult()");
        Logger.Log("dwSceneID:" + msg.dwSceneID + " bIsLocked: " + msg.bIsLocked
            + " SvrId: " + msg.nSvrID + " RoomId: " + msg.nRoomID + " nOnline: " + msg.nOnline + " iResultID: " + msg.iResultID);
        if (msg.bIsLocked)
        {
            string sceneName;
            // A running match from Olympic.Scene takes precedence; otherwise the name comes from
            // IOSPrivateConfig and may be null.
            Config.Match.MatchItem olympicMatch = Olympic.Scene.GetMatch((int)msg.dwSceneID);
            if (olympicMatch != null) // 正在进行中的赛事
            {
                sceneName = olympicMatch.Name;
            }
            else
            {
                sceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName(msg.dwSceneID);
                if (sceneName == null)
                {
                    Logger.Log("QuickEnterGame ReEnter: SceneName not found in config!");
                }
            }

            if (LocalStorage.IsQuickGame)
            {
                // The flag is cleared before entering, so the direct re-entry happens only once
                // per quick game.
                LocalStorage.IsQuickGame = false;
                CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
            }
            else
            {
                // Uses NGUI color tags in brackets and falls back to a message without the scene
                // name when none was found.
                string content = sceneName != null ? "[834509]您在[-][E0731B]" + sceneName + "[-][834509]有未完成的游戏，是否重回？[-]" : "[834509]您有未完成的游戏，\n是否重回？[-]";
                UIManager.GetInstance().ShowMessageBox(content, delegate ()
                {
                    EnterRoomLoading.Kill();
                }, delegate
                {
                    // The lock is queried again because the match may have ended while the box was
                    // open; this time the handler has an 8-second limit.
                    GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                    RenviNor.TSDKToUnity.RspQueryLockStatus,
                    (int x, RenviNor.T2UResponseQuickgame y) =>
                    {
                        Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                        if (y.bIsLocked)
                        {
                            // Re-entry uses the scene, server and room IDs and the match found in
                            // the first reply, not those of this second reply.
                            if (olympicMatch != null)
                            {
                                Logger.Log("ShowMessageBox CRspQueryDateByID olympicMatch");
                                UIRoot uiRoot = UIManager.GetInstance().uiroot;
                                Lobby.Match.OlympicEnter olympicEnter = uiRoot.gameObject.AddChild<Lobby.Match.OlympicEnter>();
                                olympicEnter.InvokeReEnter((int)msg.dwSceneID, msg.nSvrID, msg.nRoomID, olympicMatch, () => { EnterRoomLoading.Kill(); }); //服上面进会调用EnterRoomLoading
                            }
                            else
                            {
                                CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
                                LocalStorage.CanShowQuickStatrtButton = false;
                            }
                        }
                        else
                        {
                            EnterRoomLoading.Kill();
                            UIManager.GetInstance().ShowMessageBox("对局已经结束！", delegate ()
                            {
                                return;
                            }, false);
                        }
                    },
                    () =>
                    {
                        EnterRoomLoading.Kill();
                        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate () { });
                    },
                    8
                );
                    RenviNor.U2TMsgQueryLockStatus m;
                    m.cmdId = (int)RenviNor.U2TCommand.QueryLockStatus;
                    m.unSequenceID = 0;
                    GameManager.GetTsdkManager().OnRenviNor(m);
                }, false, "quedingbutton");
            }
        }
        else if (action != null)
        {
            action();
        }
    }
}
