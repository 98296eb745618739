/*
 * Runs the friends-play lobby panel, which has a private-room tab and a score-rank tab, each built
 * from a prefab on first use. On enable it subscribes to TSDK free-play info, requests that info
 * and the room-card gift info, and listens for the quick-enter event through EventCenter;
 * OnDisable reverses this. The create and join buttons check the network, then ask TSDK for lock
 * status, and a player still locked in a game is offered re-entry instead. JudgeCost checks a
 * scene's three pay counts before CreateFriendRoom.
 */
using UnityEngine;
using Ver;
using System;

namespace ValviDor.FriendsToPlay
{
    public class OnlineFriendUI : MonoBehaviour
    {
        GameObject   loadingSign;
        /// <summary>
        /// Room-list prefab instance under privateContent; it is null until FriendPrivateTap builds
        /// it, and again after OnDisable. QuickJoinRoom, OnQuickEnterFriendRoom and
        /// OnReFlashFriendList use it without a null check, so it must exist when they run.
        /// </summary>
        GameObject privateRoomUI;// 房间列表
        /// <summary>
        /// Score-rank prefab instance; it is null until the first FriendRankTap builds it.
        /// </summary>
        GameObject scoreRankUI;  //积分排行页面
        /// <summary>
        /// Free-play tip; its Lab child label shows the message text.
        /// </summary>
        GameObject limitFree;//限免
        GameObject rankContent;
        GameObject privateContent;

        /// <summary>
        /// Found by name once in EnterAnimation, then cached.
        /// </summary>
        TweenPosition tweenPosition;
        /// <summary>
        /// The child paths must exist in the prefab, since a failed Find returns null and
        /// .gameObject then throws. Awake runs before the first OnEnable, so the private tab built
        /// here lets OnEnable skip a second build.
        /// </summary>
        void Awake()
        {
            Logger.Log("OnlineFriendUI  Awake");
            rankContent = transform.Find("left/FriendToPlay/FriendRankContent").gameObject;
            privateContent = transform.Find("left/FriendToPlay/FriendPrivateContent").gameObject;
            limitFree = transform.Find("PlayWay/Entries/Tip_LimitFree").gameObject;
            OnAnimationEnd();
        }
        /// <summary>
        /// Opens the private tab through FriendPrivateTap with no toggle, which skips the
        /// toggle-off check.
        /// </summary>
        private void OnAnimationEnd(object[] arg1 = null)
        {
            Logger.Log("OnAnimationEnd  添加房间列表");
            FriendPrivateTap();
        }

        /// <summary>
        /// Each call restarts the tween from the beginning and plays it forward. EventDelegate.Set
        /// clears onFinished before adding, so only the latest onComplete runs.
        /// </summary>
        public void EnterAnimation(EventDelegate.Callback onComplete)
        {
            if (tweenPosition == null)
            {
                tweenPosition = GameObject.Find("manobj").GetComponent<TweenPosition>();
            }
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
            EventDelegate.Set(tweenPosition.onFinished,onComplete);
        }

        
        void Start()
        {
           
        }

        /// <summary>
        /// Reply to the free-play request sent in OnEnable. A nonzero nRet leaves the tip and the
        /// LocalStorage flags unchanged.
        /// </summary>
        private void SucceesReqFreeDateInfo(int ILen, RenviNor.T2UFriendFreeDateInfo message)
        {
            
            if( message.nRet == 0)
            {
                Logger.Log("Friend Free Date Info:服务器时间：{0},", message.dwServerTime);
                Logger.Log("Friend Free Date Info:限免显示的消息内容：{0},显示开始时间：{1}，结束时间：{2}", TSDKWrapper.GetString(message.stFreeMsgInfo.szFreeMsg, 0), message.stFreeMsgInfo.dwMsgStartTime, message.stFreeMsgInfo.dwMsgEndTime);
                Logger.Log("Friend Free Date Info:限免玩法个数：{0}", message.stFreeGameList.nFreeGameNum);
                // Both bounds are exclusive: with start 100 and end 200, a server time of 150
                // shows the tip, while 100 or 200 hides it. Storing the message and flag lets
                // RefreshFriendLimitFree restore the tip without a new request.
                if (message.dwServerTime > message.stFreeMsgInfo.dwMsgStartTime && message.dwServerTime < message.stFreeMsgInfo.dwMsgEndTime)
                {
                    limitFree.transform.Find("Lab").GetComponent<UILabel>().text = TSDKWrapper.GetString(message.stFreeMsgInfo.szFreeMsg, 0);
                    LocalStorage.FriendLimitFreeMsg = TSDKWrapper.GetString(message.stFreeMsgInfo.szFreeMsg, 0);
                    limitFree.SetActive(true);
                    LocalStorage.IsFriendLimitFree = true;
                }
                else
                {
                    limitFree.SetActive(false);
                    LocalStorage.IsFriendLimitFree = false;
                }
            }
            
        }

        /// <summary>
        /// Only RESULT_SUCCESS opens the gift window with the message; the other listed results and
        /// any unlisted value do nothing.
        /// </summary>
        private void SucceesReqRoomCard(int ILen, RenviNor.T2UFriendRoomCardInfo message)
        {
            Logger.Log("OnLineFriendUI:SucceesReqRoomCard:iResult:" + message.iResult);
            switch (message.iResult)
            {
                case (int)ENUM_RESULT.RESULT_SUCCESS:
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendRoomCardGiftInfo, message);
                    break;
                case (int)ENUM_RESULT.RESULT_TODAY_GET_GIFT_SCOND:
                    break;
                case (int)ENUM_RESULT.RESULT_TODAY_NOT_HAVE_ROOM_CARD:
                    break;
                case (int)ENUM_RESULT.RESULT_TODAY_GET_COUNT_OVER:
                    break;
            }
        }
        /// <summary>
        /// Without a network only a prompt shows; otherwise the create window opens only after
        /// CheckIsRock finds no locked game.
        /// </summary>
        public void CreatePrivateRoomButton()
        {
            Logger.Log("CreatePrivateRoomButton:");
            if (!GameManager.GetTsdkManager().IsConnectNetwork())
            {
                global::Prompt.Show("无网络连接，请检查您的网络。", global::Prompt.PromptPosition.CENTER, false, 2f);
            }
            else
            {
                CheckIsRock(() =>
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendCreatRoom); 
                });
            }
        }
        /// <summary>
        /// Sets IsQuickEnter and asks the room list to reload; OnQuickEnterFriendRoom clears the
        /// flag when it picks a room.
        /// </summary>
        public void QuickJoinRoom()
        {
            FriendPrivateRoom privateUI = privateRoomUI.GetComponent<FriendPrivateRoom>();
            privateUI.IsQuickEnter = true;
            privateUI.RequestResetRanking();
        }

        /// <summary>
        /// Handler for Event_QuickEnterFriendRoom; args is ignored. An empty room list shows a
        /// message and joins nothing.
        /// </summary>
        public void OnQuickEnterFriendRoom(object[] args)
        {
            FriendPrivateRoom privateUI = privateRoomUI.GetComponent<FriendPrivateRoom>();
            privateUI.IsQuickEnter = false;
            if (LocalStorage.FriendPrivateRoomList.Count < 1)
            {
                UIManager.GetInstance().ShowMessageBox("暂时没有空房间，稍后再试!", () => { });
                return;
            }
            FriendPrivateRoom.Item item;
            // Scans for the fewest RoomPeopleNum, starting from room 0. The strict < keeps the
            // earliest room on ties, so counts 3, 1, 1 pick index 1.
            int minPepoleCount = LocalStorage.FriendPrivateRoomList[0].RoomPeopleNum;  //房间人数排序
            int minIndex = 0;
            for (int i = 0; i < LocalStorage.FriendPrivateRoomList.Count; i++)
            {
                FriendPrivateRoom.Item itemSelect = LocalStorage.FriendPrivateRoomList[i];
                if (itemSelect.RoomPeopleNum < minPepoleCount)
                {
                    minPepoleCount = LocalStorage.FriendPrivateRoomList[i].RoomPeopleNum;  //房间人数排序
                    minIndex = i;
                }
            }
            item = LocalStorage.FriendPrivateRoomList[minIndex];
            privateUI.JoinRoom(item);
        }

        // 加入房间
        public void JoinPrivateRoomButton()
        {
            // Same network and lock checks as creating a room; the success path opens the join
            // window through JoinRoomClickCallBack.
            Logger.Log("JoinPrivateRoomButton:");
            if (!GameManager.GetTsdkManager().IsConnectNetwork())
            {
                global::Prompt.Show("无网络连接，请检查您的网络。", global::Prompt.PromptPosition.CENTER, false, 2f);
            }
            else
            {
                CheckIsRock(() =>
                {
                    JoinRoomClickCallBack();
                });
            }
        }

        public void JoinRoomClickCallBack()
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_JoinRoom);
        }
        /// <summary>
        /// Reapplies the free-play state stored by SucceesReqFreeDateInfo without contacting the
        /// server.
        /// </summary>
        public void RefreshFriendLimitFree()
        {
            if (LocalStorage.IsFriendLimitFree)
            {
                limitFree.transform.Find("Lab").GetComponent<UILabel>().text = LocalStorage.FriendLimitFreeMsg;
                limitFree.SetActive(true);
            }
            else
            {
                limitFree.SetActive(false);
            }
        }
        /// <summary>
        /// If all three pay counts are zero, it returns without asking or creating a room.
        /// Otherwise payCount1 is checked first; when it is nonzero, the player is asked about a
        /// ticket without any balance being compared. Confirming the message box calls
        /// CreateFriendRoom.
        /// </summary>
        private void JudgeCost(uint SenceID)
        {
            IOSPrivateConfig ips = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
            var info = ips.GetPlaySceneInfo(SenceID);
          
            if (info.payCount1 == 0 && info.payCount2 == 0 && info.payCount3 == 0)  //都为0则进入后不花钱
            {
                return;
            }
            else
            {
                //先看《房卡》是否大于0，
                if (info.payCount1 != 0 )
                {
                    UIManager.GetInstance().ShowMessageBox("创建好友同玩的房间，需要花费一张门票", () => { }, () => {
                        CreateFriendRoom(SenceID);
                    }, false, "quedingbutton");
                    return;
                }
                //否则看欢乐豆
                if (info.payCount2 != 0)
                {
                    // LocalStorage.Coin is nullable, and a missing value counts as too little.
                    // With payCount2 at 50 and Coin at 30, the shortfall message shows.
                    long? coin = LocalStorage.Coin;
                    //如果欢乐豆足够则允许进入
                    if (coin.HasValue && coin.Value >= info.payCount2)
                    {
                        UIManager.GetInstance().ShowMessageBox("创建好友同玩的房间，需要花费欢乐豆", () => { }, () => {
                            CreateFriendRoom(SenceID);
                        }, false, "quedingbutton");
                        return;
                    }
                    else
                    {
                        // There is no return here, so when payCount3 is also nonzero the diamond
                        // check runs after this message.
                        UIManager.GetInstance().ShowMessageBox("欢乐豆不足", () => { }, false);
                    }
                  
                }
                   
                    //否则看钻石
                if (info.payCount3 != 0)
                {
                    // Same rule as the coin check, comparing LocalStorage.Diamond with payCount3.
                    long? diamond = LocalStorage.Diamond;
                    //如果钻石足够则允许进入
                    if (diamond.HasValue && diamond.Value >= info.payCount3)
                    {
                        UIManager.GetInstance().ShowMessageBox("创建好友同玩的房间，需要花费钻石", () => { }, () => {
                            CreateFriendRoom(SenceID);
                        }, false, "quedingbutton");
                        return;
                    }
                    else
                    {
                        UIManager.GetInstance().ShowMessageBox("钻石不足", () => { }, false);
                    }
                }
             
            }
          
        }

        //好友同玩排行榜
        public void FriendRankTap(UIToggle tog)
        {
            // UIToggle reports both switching on and switching off; the off call returns here, and
            // a null toggle always passes.
            if (null != tog && tog.value == false)
            {
                return;
            }
            // The first tap adds the score-rank prefab under rankContent; if loading fails,
            // scoreRankUI stays null and the next tap tries again. Later taps make the existing
            // FriednScoreRanking reload and clear FriendPrivateRankingShouldFlush.
            if (scoreRankUI == null)
            {
                string assetPath = "Prefabs/FriendToPlayScoreRank";
                GameObject prefab = GameManager.GetResManager().LoadResource<GameObject>(assetPath);
                if (prefab)
                {
                    scoreRankUI = NGUITools.AddChild(rankContent, prefab);
                    scoreRankUI.name = prefab.name;
                }
            }
            else
            {
                FriednScoreRanking scoreUI = scoreRankUI.GetComponent<FriednScoreRanking>();
                scoreUI.RequestResetRanking();
                LocalStorage.FriendPrivateRankingShouldFlush = false;
            }
            Logger.Log("FriendRankTap:");
        }
        public void ShowFriendRoomRule()
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendRoomRule);
        }
        private void CreateFriendRoom(uint senceID)
        {
            // Uses the fixed arguments -1, -1, 0; the lock re-entry path in CallBack_IsLock passes
            // 2 with a server and room ID instead.
            CreatePrivateRoom.Enter(senceID, -1, -1, 0);
            Logger.Log(string.Format("CreateFriendRoom:===========>>{0}", senceID));
        }

        public void FriendPrivateTap(UIToggle tog = null)
        {
            if (null != tog && tog.value == false)
            {
                return;
            }
            // Same lazy build as the rank tab, but under privateContent. Later calls make the
            // existing FriendPrivateRoom reload and clear the flush flag that
            // FriendsToPlayManager.Remove sets.
            if (privateRoomUI == null)
            {
                string assetPath = "Prefabs/FriendToPlayRoom";
                GameObject prefab = GameManager.GetResManager().LoadResource<GameObject>(assetPath);
                if (prefab)
                {
                    privateRoomUI = NGUITools.AddChild(privateContent, prefab);
                }
            }
            else
            {
                FriendPrivateRoom privateUI = privateRoomUI.GetComponent<FriendPrivateRoom>();
                privateUI.RequestResetRanking();
                LocalStorage.FriendPrivateRankingShouldFlush = false;
            }
             Logger.Log("FriendPrivateTap:");          
        }

        /// <summary>
        /// Same reload as a repeat private tab, with no toggle check or build step.
        /// </summary>
        public void OnReFlashFriendList()
        {           
            FriendPrivateRoom privateUI = privateRoomUI.GetComponent<FriendPrivateRoom>();
            privateUI.RequestResetRanking();
            LocalStorage.FriendPrivateRankingShouldFlush = false;
            Logger.Log("OnReFlashFriendListOnReFlashFriendList:");
        }

        public void OnReceiveFriendRankingDataFailed()
        {
            Logger.Log("OnReceiveFriendRankingDataFailed:  OnReceiveFriendRankingDataFailed");
        }

        /// <summary>
        /// Runs success only after TSDK reports no locked game. The reply handler is registered
        /// before the request is sent, so the reply has a listener. If no reply arrives within the
        /// limit of 8 given to RegisterMessageHandlerWithTimeLimit, a connection-failure message
        /// shows and success never runs.
        /// </summary>
        private void CheckIsRock(Action success)
        {
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                 RenviNor.TSDKToUnity.RspQueryLockStatus, (x, y) =>
                 {
                     Logger.Log("OnlineFriendUI.cs RequestQueryLockStatus");
                     CallBack_IsLock(y, success);

                 }, () =>
                 {
                     UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => { });
                 }, 8);
            GameManager.GetTsdkManager().OnRenviNor(
                 new RenviNor.U2TMsgQueryLockStatus
                 {
                     cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus,
                     unSequenceID = 0
                 }
            );
        }

        /// <summary>
        /// When not locked, success runs if it is not null. When locked, the scene name comes from
        /// the Olympic match first and then from IOSPrivateConfig; a null name only switches the
        /// prompt to a generic one.
        /// </summary>
        private void CallBack_IsLock(RenviNor.T2UResponseQuickgame msg, Action success)
        {
            if (msg.bIsLocked)
            {
                string SceneName;
                Config.Match.MatchItem oMatch = Olympic.Scene.GetMatch((int)msg.dwSceneID);
                if (oMatch != null)
                {
                    SceneName = oMatch.Name;
                }
                else
                {
                    SceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName(msg.dwSceneID);
                    if (SceneName == null)
                    {
                        Logger.Log("QuickEnterGame ReEnter: SceneName not found in config!");
                    }
                }
                // With IsQuickGame set, it re-enters at once without a prompt, clearing the flag
                // first so this happens once.
                if (LocalStorage.IsQuickGame)
                {
                    LocalStorage.IsQuickGame = false;
                    CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID);
                }
                else
                {
                    string hint;
                    if (SceneName != null)
                    {
                        hint = string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", SceneName);
                    }
                    else
                    {
                        hint = "[834509]您有未完成的游戏，\n是否重回？[-]";
                    }
                    // Cancel kills EnterRoomLoading. Confirm re-enters an Olympic match through a
                    // new OlympicEnter under the UI root; for other scenes it queries the lock
                    // status again, since the game may have ended while the prompt was open.
                    UIManager.GetInstance().ShowMessageBox(hint, () =>
                    {
                        EnterRoomLoading.Kill();
                    }, () =>
                    {
                        if (oMatch != null)
                        {
                            Logger.Log("ShowMessageBox CreatePrivateRoom.Enter olympicMatch");
                            var root = UIManager.GetInstance().uiroot;
                            Lobby.Match.OlympicEnter enter = NGUITools.AddChild<Lobby.Match.OlympicEnter>(root.gameObject);
                            enter.InvokeReEnter((int)msg.dwSceneID, msg.nSvrID, msg.nRoomID, oMatch, ()=> {
                                EnterRoomLoading.Kill();
                            }); 
                            return;
                        }
                        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                            RenviNor.TSDKToUnity.RspQueryLockStatus, (x, y) =>
                {
                    Logger.Log("OnlineFriendUI.cs RspQueryLockStatus");
                    // Only y.bIsLocked is read from the second reply; re-entry uses the scene,
                    // server and room IDs from the first reply, msg.
                    if (y.bIsLocked)
                    {
                        CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID);
                    }
                    else
                    {
                        EnterRoomLoading.Kill();
                        UIManager.GetInstance().ShowMessageBox("对局已经结束！", () => { });
                    }
                }, () =>
                {
                    EnterRoomLoading.Kill();
                    UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => { });
                }, 8);
                        GameManager.GetTsdkManager().OnRenviNor(
                             new RenviNor.U2TMsgQueryLockStatus
                             {
                                 cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus,
                                 unSequenceID = 0
                             }
                        );
                    }, false, "quedingbutton", true);
                }
            }
            else
            {
                if (success != null)
                    success();
            }
        }

        /// <summary>
        /// Hides the panel through the UIEventManager singleton rather than deactivating it here.
        /// </summary>
        public void onClose()
        {
            Singleton<UIEventManager>.Instance.HideHaoYouTongWan();
        }
        #region 系统回调
        /// <summary>
        /// Skips all TSDK work when the manager is null. Both requests are sent after the free-play
        /// handler is registered, so its reply is not missed.
        /// </summary>
        void OnEnable()
        {
            if (GameManager.GetTsdkManager() != null)
            {
                //注册获取限免信息回调
                GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UFriendFreeDateInfo>(
                                RenviNor.TSDKToUnity.RspFriendFreeDateInfo, false, SucceesReqFreeDateInfo);
                GameManager.GetTsdkManager().GetFriendFreeDateInfo();
                GameManager.GetTsdkManager().GetRoomCardGiftInfo(ENUM_ROOMCARD_TICKET_GIVE_TPYE.GIVE_ROOMCARD);
            }
            // Rebuilds the private tab that OnDisable destroyed; on first activation Awake has
            // already built it.
            if (privateRoomUI == null)
            {
                OnAnimationEnd();
            }
            // EventCenter combines duplicate handlers, so without the matching removal each extra
            // enable would make OnQuickEnterFriendRoom run once more per event.
            EventCenter.AddEventHandler(EventID.Event_QuickEnterFriendRoom, OnQuickEnterFriendRoom);

        }
        void OnDisable()
        {
            if (GameManager.GetTsdkManager() != null)
            {
                // Only the free-play handler is unregistered; the free-play state stored in
                // LocalStorage stays available for RefreshFriendLimitFree.
                GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspFriendFreeDateInfo);
            }

            // Both tabs are destroyed here; the next enable rebuilds the private tab, and the rank
            // tab stays null until tapped.
            UnityEngine.Object.DestroyObject(scoreRankUI);
            UnityEngine.Object.DestroyObject(privateRoomUI);
            privateRoomUI = null;
            // Must match the AddEventHandler in OnEnable; otherwise a destroyed UI would still
            // receive quick-join events.
            EventCenter.RemoveEventHandler(EventID.Event_QuickEnterFriendRoom, OnQuickEnterFriendRoom);
        }
        void OnDestroy()
        {
        }
        #endregion
    }


}
