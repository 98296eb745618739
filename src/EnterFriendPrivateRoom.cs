/*
 * Joins a friend's private room from a scene id, room id and room key. After a version check, it
 * stores the room info and registers TSDK reply handlers for enter success, enter failure,
 * quick-game, forced-verify tips and appointment-key. It then shows a loading overlay and asks
 * whether the player is locked in an unfinished game. Only when not locked does it query the room
 * by id; that reply either sends a quick-enter request or reports the room as closed. Replies fan
 * out to the Callback_ methods, whose locked-game paths prompt, recheck lock status, then call
 * CreatePrivateRoom.Enter. Two static invite flags, set at each Enter, steer later dialog
 * callbacks.
 */
using UnityEngine;
using ValviDor.Report;
using Config.Match;

public static class EnterFriendPrivateRoom {
    
    /// <summary>
    /// Overwritten by every Enter call and read later, inside dialog callbacks and
    /// Callback_Success, so a newer Enter changes what dialogs still open from an earlier one do:
    /// when true and the loaded level is "XuanChang", closing them restarts the lobby
    /// PopupsController.
    /// </summary>
    private static bool _inviteLoginEnter=false;
    /// <summary>
    /// Read only by Callback_Success, to send the online-invite success report.
    /// </summary>
    private static bool _onlineInviteEnter=false;

    /// <summary>
    /// uin, inviteEnter and onlineInvite default to 0/false, so callers that are not invite flows
    /// leave both static flags cleared.
    /// </summary>
    public static void Enter(uint unSceneId, string roomID, short roomIDLen, byte[] roomKey, short roomKeyLen,uint uin=0 ,bool inviteEnter=false , bool onlineInvite= false) {
        // The flags are assigned before CheckVersion, so even a call rejected by the version check
        // replaces the previous values.
        _inviteLoginEnter = inviteEnter;
        _onlineInviteEnter = onlineInvite;

        // CheckVersion shows its own message box on every false result, so returning silently here
        // still informs the player.
        if( !CheckVersion(unSceneId) ) {
            return;
        }

        // Replaces LocalStorage.FriendRoomInfo with this call's values before any request goes
        // out; the NotifyAppointmentKey handler below may replace it again, and
        // OnReceiveQueryDateInfoByID later writes uRoomNo into it.
        FriendRoomInfoT friendRoomInfo= new FriendRoomInfoT();
        friendRoomInfo.Uin=uin;
        friendRoomInfo.SceneId = unSceneId;
        friendRoomInfo.RoomId = roomID;
        friendRoomInfo.RoomIdLength = roomIDLen;
        friendRoomInfo.RoomKey = roomKey;
        friendRoomInfo.RoomKeyLength = roomKeyLen;
        LocalStorage.FriendRoomInfo = friendRoomInfo;
        Logger.Log("EnterFriendPrivateRoom.Enter");
        // Each lambda captures this call's unSceneId, so replies are judged against the scene the
        // player asked for, not whatever LocalStorage holds at reply time.
        GameManager
            .GetTsdkManager()
            .RegisterMessageHandler<RenviNor.T2UMsgEnterRoom>(
                RenviNor.TSDKToUnity.RspEnterRoomSuccess,
                true,
                (x, y) => {
                    Logger.Log("EnterFriendPrivateRoom RspEnterRoomSuccess");
                    // Callback_Success unregisters the failure, quick-game and lock-status
                    // handlers registered by this flow.
                    Callback_Success(unSceneId, y.iPlayerID, y.nRoomID, y.isInGame, y.shResultSvrID);
                });

        GameManager
            .GetTsdkManager()
            .RegisterMessageHandler<RenviNor.T2UOnEnterRoomFailedResult>(
                RenviNor.TSDKToUnity.RspEnterRoomFailed,
                true,
                (x, y) => {
                    Logger.Log("RspEnterRoomFailed");
                    // A locked failure means the player is held in another game and is routed to
                    // the re-enter logic; any other failure is classified by resultID.
                    if(y.bIsLocked)
                        Callback_LockRoom(y, unSceneId);
                    else
                        Callback_Failure(y.resultID,(uint)y.sceneId);
                });

        GameManager
            .GetTsdkManager()
            .RegisterMessageHandler<RenviNor.T2UMsgForcedVerifyShowTips>(
                RenviNor.TSDKToUnity.PushForcedVerifyTipsInfo,
                false,
                ( x, msg ) => {
                    // The forced-verify push just forwards the whole message to the punishment
                    // alert; it does not touch the enter flow.
                    Alert.ShowPunishAlert( msg );
                });

        GameManager
            .GetTsdkManager()
            .RegisterMessageHandler<RenviNor.T2UResponseQuickgame>(
                RenviNor.TSDKToUnity.RspQuickGame,
                true,
                (x, y) => {
                    // The captured unSceneId lets Callback_Quickgame_Response tell a lock in this
                    // same scene (enter directly) from a lock in another scene (ask first).
                    Callback_Quickgame_Response(y, unSceneId);
                });

        GameManager
            .GetTsdkManager()
            .RegisterMessageHandler<RenviNor.T2UAppointmentKey>(
                RenviNor.TSDKToUnity.NotifyAppointmentKey,
                true,
                (x, y) => {
                    // A fresh object is built instead of editing the stored one, so Uin from the
                    // Enter call is not carried over; only scene id and the server-sent room id
                    // and key are set.
                    FriendRoomInfoT friendRoomInfo1 = new FriendRoomInfoT();
                    friendRoomInfo1.SceneId = unSceneId;
                    friendRoomInfo1.RoomId = TSDKWrapper.GetString(y.roomId,0);
                    friendRoomInfo1.RoomIdLength = y.roomIdLength;
                    friendRoomInfo1.RoomKey = y.roomKey;
                    friendRoomInfo1.RoomKeyLength = y.roomKeyLength;
                    LocalStorage.FriendRoomInfo = friendRoomInfo1;
                    Logger.Log("TSDKToUnity.NotifyAppointmentKey.RoomId = " + LocalStorage.FriendRoomInfo.RoomId);
                });



        // Stays null when an EnterRoomLoading already exists, and RequestQueryLockStatus checks
        // for null before destroying it.
        GameObject fullScreenLoading = null;
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        EnterRoomLoading loadingScript = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading>();
        if (!loadingScript) {
            GameObject uiResource = GameManager.GetResManager().LoadResource("Prefabs/Popup/FullScreenLoading") as GameObject;
            fullScreenLoading = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, uiResource);
        }


        // The lock-status query runs first, and the room-by-id query is only set up inside the
        // callback, which OnQueryLockStatusResult invokes only when the player is not locked.
        RequestQueryLockStatus(fullScreenLoading, () =>
        {
            if (!loadingScript) {
                GameObject uiResource = GameManager.GetResManager().LoadResource(@"Prefabs/Prefabs_effects/EnterRoomLoading") as GameObject;
                GameObject go = NGUITools.AddChild(uiRoot.transform.gameObject, uiResource);

                // The Mask sprite is anchored to the UI root with all four offsets 0, so it covers
                // the whole root area behind the loading effect.
                var sprite = go.transform.Find("Mask").gameObject.GetComponent<UISprite>();
                sprite.SetAnchor(uiRoot.gameObject, 0, 0, 0, 0);
            }
            // The reply runs SavePrivateRoomTableInfo before OnReceiveQueryDateInfoByID. On the
            // time limit (argument 10), a network-failure box appears, and closing it destroys any
            // EnterRoomLoading.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.CRspQueryDateByID>(
                RenviNor.TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID,
                (x, y) =>
                {
                    SavePrivateRoomTableInfo(y);
                    OnReceiveQueryDateInfoByID(y);
                },
                () =>
                {
                    UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () =>
                    {
                        loadingScript = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading>();
                        if (loadingScript)
                        {
                            Object.Destroy(loadingScript.gameObject);
                        }

                    }, false, false);
                }, 10);
            // Sent only after the time-limited handler is registered, so a fast reply is not
            // missed.
            ReqQueryDateInfoByID(roomID, roomIDLen, roomKey, roomKeyLen);
        });
    }

    /// <summary>
    /// Registers a time-limited handler for the lock-status reply and then sends the query; on
    /// reply it hands off to OnQueryLockStatusResult with the continuation, and on time limit it
    /// shows a network-failure box and never calls action.
    /// </summary>
    public static void RequestQueryLockStatus(GameObject fullScreenLoading, System.Action action) {

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
            RenviNor.TSDKToUnity.RspQueryLockStatus,
            (x, y) => {
                // Both the reply path and the timeout path remove the full-screen overlay first,
                // so it never outlives the query.
                if (fullScreenLoading != null)
                    UnityEngine.Object.Destroy(fullScreenLoading.gameObject);
                Logger.Log("EnterFriendPrivateRoom.cs RequestQueryLockStatus");
                OnQueryLockStatusResult(y, action);
            },
            () => {
                if (fullScreenLoading != null)
                    UnityEngine.Object.Destroy(fullScreenLoading.gameObject);
                UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => { }, false, false);
            }, 10);

        // A struct local assigned field by field: C# requires every instance field to be set
        // before it is passed, so cmdId and unSequenceID are all it holds.
        RenviNor.U2TMsgQueryLockStatus msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
        msg.unSequenceID = 0;
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }

    /// <summary>
    /// When not locked, runs the continuation. When locked, it resolves a display name from the
    /// Olympic match table or the scene config. A pending quick-game flag enters the locked game at
    /// once; otherwise the player is asked whether to return.
    /// </summary>
    public static void OnQueryLockStatusResult(RenviNor.T2UResponseQuickgame msg, System.Action action) {
        Logger.Log("EnterFriendPrivateRoom.cs OnQueryLockStatusResult()");
        Logger.Log("dwSceneID:" + msg.dwSceneID + " bIsLocked: " + msg.bIsLocked + " SvrId: " + msg.nSvrID + " RoomId: " + msg.nRoomID + " nOnline: " + msg.nOnline + " iResultID: " + msg.iResultID);
        if (msg.bIsLocked) {
            string SceneName = null;

            // Kept in a local because the confirm callback below reuses it to choose between the
            // Olympic re-enter path and CreatePrivateRoom.Enter.
            var olympicMatch = Olympic.Scene.GetMatch((int)msg.dwSceneID);
            if (olympicMatch != null) {
                SceneName = olympicMatch.Name;
            } else {
                SceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName(msg.dwSceneID);
                if (SceneName == null) {
                    // A missing name is only logged; the prompt below falls back to the generic
                    // wording without a scene name.
                    Logger.Log("QuickEnterGame ReEnter: SceneName not found in config!");
                }
            }

            // The quick-game flag is cleared before entering, so it is consumed by a single locked
            // result.
            if (LocalStorage.IsQuickGame) {
                LocalStorage.IsQuickGame = false;
                CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
            } else {
                // The bracketed hex codes and [-] are NGUI color tags; the scene name is wrapped
                // in its own color between two segments of prompt text.
                string name = SceneName != null ? string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", SceneName) : "[834509]您有未完成的游戏，\n是否重回？[-]";
                UIManager
                    .GetInstance()
                    .ShowMessageBox(
                    name, () => { 
                        // Declining only removes the loading effect; the player stays where they
                        // are and the friend room is not entered.
                        EnterRoomLoading.Kill();
                    },
                () => {
                    // On confirm the lock is queried again with a time limit of 8 instead of
                    // reusing msg, so a game that ended while the box was open leads to the
                    // game-over message rather than a re-enter.
                    GameManager
                        .GetTsdkManager()
                        .RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                        RenviNor.TSDKToUnity.RspQueryLockStatus,
                        (x, y) => {
                            Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                            if (y.bIsLocked) {
                                if (olympicMatch != null) {
                                    Logger.Log("ShowMessageBox CRspQueryDateByID olympicMatch");
                                    var uiRoot = UIManager.GetInstance().uiroot;
                                    // The Olympic re-enter goes through a new OlympicEnter
                                    // component under the UI root, using ids from the first reply
                                    // (msg), not the re-query (y); its callback removes the
                                    // loading effect.
                                    var go = NGUITools.AddChild<Lobby.Match.OlympicEnter>(uiRoot.gameObject);
                                    go.InvokeReEnter((int)msg.dwSceneID, msg.nSvrID, msg.nRoomID, olympicMatch, () => {
                                        EnterRoomLoading.Kill();
                                    });
                                } else {
                                    CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
                                    // Cleared after a non-Olympic re-enter; the Olympic branch
                                    // leaves this flag as it is.
                                    LocalStorage.CanShowQuickStatrtButton = false;
                                }
                            } else {
                                EnterRoomLoading.Kill();
                                UIManager
                                    .GetInstance()
                                    .ShowMessageBox("对局已经结束！", () => { }, false, false);
                            }
                        },
                        () =>
                        {
                            EnterRoomLoading.Kill();
                            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => { }, false, false);
                        }, 8);

                    RenviNor.U2TMsgQueryLockStatus msg2;
                    msg2.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
                    msg2.unSequenceID = 0;
                    GameManager.GetTsdkManager().OnRenviNor(msg2);
                }, false,"quedingbutton");
            }
        } else {
            // A null continuation is allowed; an unlocked result then simply ends the flow.
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// When the server link is up, it sends the query immediately. Otherwise it copies the request
    /// into LocalStorage.queryDateInfo, sets isQueryDateWait, and returns without sending anything.
    /// </summary>
    private static void ReqQueryDateInfoByID(string roomID, short roomIDLen, byte[] roomKey, short roomKeyLen) {
        Logger.Log("[ReqQueryDateInfoByID]: roomID=" + roomID);
        RenviNor.ReqQueryDateInfoByID ReqQueryDateInfoByID = new RenviNor.ReqQueryDateInfoByID();

        ReqQueryDateInfoByID.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryDateInfoByID;
        // The sent length is the string's character count, while the deferred copy below keeps the
        // caller's roomIDLen and uses a size argument of 30 instead of 16.
        ReqQueryDateInfoByID.nDateStrLen = (short)roomID.Length;
        ReqQueryDateInfoByID.szDateStr = TSDKWrapper.GetBytes(roomID, 16);
        if (LocalStorage.isSerConnect) {
            Logger.Log("[ReqQueryDateInfoByID]: LocalStorage.isSerConnect=>{0}", LocalStorage.isSerConnect);
            GameManager
                .GetTsdkManager()
                .OnRenviNor(ReqQueryDateInfoByID);
        } else {
            Logger.Log("[ReqQueryDateInfoByID]: LocalStorage.disConnect==>{0}", LocalStorage.isSerConnect);
            LocalStorage.queryDateInfo.cmdId = ReqQueryDateInfoByID.cmdId;
            // Only the deferred copy carries the room key; the message sent directly holds just
            // the room id string.
            LocalStorage.queryDateInfo.szDateID = roomKey;
            LocalStorage.queryDateInfo.szDateIDLen = roomKeyLen;
            LocalStorage.queryDateInfo.szDateStr = TSDKWrapper.GetBytes(roomID, 30);
            LocalStorage.queryDateInfo.szDateStrLen = roomIDLen;
            LocalStorage.isQueryDateWait = true;
        }
    }


    /// <summary>
    /// Stores the table settings only when nResultID is 0 and iPlayerNum is at most 4. Zero and
    /// negative counts pass this check, although OnReceiveQueryDateInfoByID rejects 0 and 4.
    /// </summary>
    private static void SavePrivateRoomTableInfo(RenviNor.CRspQueryDateByID message) {
        Logger.Log("[SavePrivateRoomTableInfo]: nResultID=" + message.nResultID);
        if (message.nResultID == 0) {
            Logger.Log("[SavePrivateRoomTableInfo]: message.dwRoomID=" + message.dwRoomID + ",message.iPlayerNum=" + message.iPlayerNum);
            if (message.iPlayerNum <= 4) {
                FriendPrivateRoomTabInfo FriendRoomTabInfo = new FriendPrivateRoomTabInfo();
                FriendRoomTabInfo.TablePasswordLen = message.nPasswdLen;
                // A fixed 32-byte buffer: nPasswdLen must not exceed 32, and szRoomPasswd must
                // hold that many bytes, or the Array.Copy below throws.
                FriendRoomTabInfo.TablePassword = new byte[32];
                FriendRoomTabInfo.ReqRoundNum = message.iReqRoundNum;
                FriendRoomTabInfo.RoomId = (int)(message.dwRoomID);
                FriendRoomTabInfo.MaxBeiNum = message.nMaxBeiNum;
                // Set to 0 because this path joins someone else's room rather than creating one.
                FriendRoomTabInfo.IsCreaterFriend = 0;
                FriendRoomTabInfo.ReserveLen = message.nReserveLen;
                // Sized exactly to nReserveLen, so the copy below fits as long as szReserve holds
                // that many bytes.
                FriendRoomTabInfo.Reserve = new byte[message.nReserveLen];
                FriendRoomTabInfo.PlayerNum = message.iPlayerNum;
                // Stored before the copies: the arrays are reference objects, so copying through
                // LocalStorage fills the same buffers just stored.
                LocalStorage.FriendPrivateRoomTableInfo = FriendRoomTabInfo;
                if (message.nPasswdLen > 0) {
                    System.Array.Copy(message.szRoomPasswd, LocalStorage.FriendPrivateRoomTableInfo.TablePassword, message.nPasswdLen);
                }
                if (message.nReserveLen > 0) {
                    System.Array.Copy(message.szReserve, LocalStorage.FriendPrivateRoomTableInfo.Reserve, message.nReserveLen);
                }
            }
        }
    }

    /// <summary>
    /// Sends a quick-enter request only when nResultID is 0 and iPlayerNum is neither 0 nor 4; for
    /// example 3 players proceeds, while 4 players or a nonzero result removes the loader and shows
    /// the room-closed box.
    /// </summary>
    private static void OnReceiveQueryDateInfoByID(RenviNor.CRspQueryDateByID message) {
        Logger.Log("[OnReceiveQueryDateInfoByID]: message.nResultID=" + message.nResultID
            + ",message.dwRoomID=" + message.dwRoomID + ",message.iPlayerNum=" + message.iPlayerNum);
        if (message.nResultID == 0 && message.iPlayerNum != 0 && message.iPlayerNum != 4) {

            // The server's room number is written into the FriendRoomInfo stored by Enter or the
            // appointment-key handler.
            LocalStorage.FriendRoomInfo.uRoomNo = message.dwRoomID;
            RenviNor.U2TMsgQuickEnterGame msg;
            msg.cmdId = (int)RenviNor.UnityToTSDK.QuickEnterGame;
            msg.unSceneID = message.dwSceneID;
            // dwSvrID and dwRoomID are narrowed to short; in an unchecked context a room id of
            // 70000 becomes 4464, since 70000 - 65536 = 4464.
            msg.shServerID = (short)message.dwSvrID;
            msg.shRoomID = (short)message.dwRoomID;
            GameManager.GetTsdkManager().OnRenviNor(msg);
        } else {
            UIRoot uiRoot = UIManager.GetInstance().uiroot;
            EnterRoomLoading loadingScript = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading>();
            if (loadingScript) {
                Object.Destroy(loadingScript.gameObject);
            }
            // Closing the box restarts lobby popups only for invite entries in "XuanChang"; the
            // other button opens the friend-play screen through UIEventManager.
            UIManager.GetInstance().ShowMessageBox("哎呀，这个房间已经关闭啦，\n您也可以开设自己的私人房邀请好友来玩哦！", () => {
                if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
                    var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                    if(uiPopups) {
                        uiPopups.Begin();
                    }
                }
            }, () => {
               
                Singleton<UIEventManager>.Instance.ShowHaoYouTongWan();
            }, false, "quedingbutton", false);
        }
    }

    /// <summary>
    /// On success it first unregisters the other three reply handlers, then sends the invite
    /// reports the static flags ask for. It records scene, player, server, room and in-game state
    /// in LocalStorage and loads the main game scene asynchronously.
    /// </summary>
    public static void Callback_Success(uint unSceneId, int playerID, short roomID, bool isInGame, short svrID) {
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomFailed);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQueryLockStatus);
        if(_inviteLoginEnter) {
            UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_InviteEnterSucceed);
        }
        if(_onlineInviteEnter) {
			UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_OnlineInviteSucceed);
		}
        Logger.Log("Callback_Success: unSceneId = " + unSceneId.ToString());
        LocalStorage.SceneId = unSceneId;
        LocalStorage.PlayerId = playerID;
        LocalStorage.IsInGame = isInGame;
        LocalStorage.SvrId = svrID;
        LocalStorage.RoomId = roomID;
        Logger.Log("Callback_Success: roomID = " + roomID.ToString());
        // The room type is derived from the scene id, not taken from the reply.
        LocalStorage.RoomType = SceneInfo.GetRoomType(unSceneId);
        ToolScene.LoadSceneAnsy(SceneNames.NewMainGame);
        // The back-button path is set right after the async load starts, so leaving the game
        // returns to the friend-play screen.
        Singleton<UIBackButton>.Instance.CurrentPath = UIBackButton.BackPath.HaoYouTongWan;
    }

    /// <summary>
    /// Both parameters default to 0, so the argument-free call from Callback_Quickgame_Response
    /// lands in the final generic-failure branch. Like success, it unregisters the competing
    /// handlers and removes any loading effect before choosing a message.
    /// </summary>
    public static void Callback_Failure(uint resultID = 0, uint sceneId = 0) {
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomSuccess);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQueryLockStatus);
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        EnterRoomLoading loadingScript = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading>();
        if (loadingScript) {
            Object.Destroy(loadingScript.gameObject);
        }
        // resultID 2 shows the same room-closed box and buttons as OnReceiveQueryDateInfoByID.
        if (resultID == 2) {
            UIManager.GetInstance().ShowMessageBox("哎呀，这个房间已经关闭啦，\n您也可以开设自己的私人房邀请好友来玩哦！", () => {
                if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
                    var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                    if(uiPopups) {
                        uiPopups.Begin();
                    }
                } 
            },() => {
                Singleton<UIEventManager>.Instance.ShowHaoYouTongWan();
            }, false, "quedingbutton", false);
        }
        else if (resultID == 10509) {
            string SceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName(sceneId);
            if (SceneName == null) {
                Logger.Log("Bad Scene Configuration!!!!!!!No SceneName Found");
            }
            // As in OnQueryLockStatusResult, a pending quick-game flag is consumed and the game
            // entered without asking.
            if (LocalStorage.IsQuickGame) {
                LocalStorage.IsQuickGame = false;
                CreatePrivateRoom.Enter(sceneId, 2, -1, 0, null);
            } else {
                string name = SceneName == null ? "[834509]您有未完成的游戏，\n是否重回？[-]" : string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", SceneName);

                // Declining kills the loader and, for invite entries in "XuanChang", restarts
                // lobby popups so the invite flow can continue.
                UIManager.GetInstance().ShowMessageBox(name, () => {
                    EnterRoomLoading.Kill();
                    if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
						var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                        if(uiPopups)
						    uiPopups.Begin();
					} 
                }
                , () => {
                    // On confirm the lock status is queried again with a time limit of 8; a locked
                    // reply re-enters this sceneId, while an unlocked reply or the time limit
                    // shows a message and restarts popups for invite entries.
                    GameManager
                        .GetTsdkManager()
                        .RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                    RenviNor.TSDKToUnity.RspQueryLockStatus,
                        (x, y) => {
                            Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                            if (y.bIsLocked) {
                                CreatePrivateRoom.Enter(sceneId, 2, -1, 0, null);
                            } else {
                                EnterRoomLoading.Kill();
                                UIManager
                                    .GetInstance()
                                    .ShowMessageBox("对局已经结束！", () => {
                                        if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
											var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                            if(uiPopups)
											    uiPopups.Begin();
                                        }
                                    }, false, false);
                            }
                        },
                        () => {
                            EnterRoomLoading.Kill();
                            UIManager
                                .GetInstance()
                                .ShowMessageBox("连接失败，请检查您的网络。", () => {
                                    if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
										var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                        if(uiPopups)
										uiPopups.Begin();
                                    } 
                                }, false, false);
                        }, 8);

                    RenviNor.U2TMsgQueryLockStatus msg2;
                    msg2.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
                    msg2.unSequenceID = 0;
                    // Sent after the handler registration above so the reply finds a handler.
                    GameManager.GetTsdkManager().OnRenviNor(msg2);
                }, false,"quedingbutton");
            }
        }
        else {
            // Any other resultID, including the default 0, ends with a generic try-later message.
            Logger.Log("EnterFriendPrivateRoom: Failure captured. ");
            UIManager.GetInstance().ShowMessageBox("进入房间失败，请稍后再试。", () => { }, false, false);
        }
    }

    /// <summary>
    /// For result 0, a lock in another scene triggers the prompt and recheck, and a lock in this
    /// scene enters directly; an unlocked result does nothing here. Result 2 shows the room-closed
    /// box, and any other result falls through to Callback_Failure with its defaults.
    /// </summary>
    public static void Callback_Quickgame_Response(RenviNor.T2UResponseQuickgame msg, uint unSceneId) {
        Logger.Log("Callback_Quickgame_Response");
        Logger.Log("dwSceneID:" + msg.dwSceneID + " bIsLocked: " + msg.bIsLocked + " SvrId: " + msg.nSvrID + " RoomId: " + msg.nRoomID + " nOnline: " + msg.nOnline + " iResultID: " + msg.iResultID);
        if (msg.iResultID == 0) {
            // Example: asked for scene 5 but locked in scene 7, so this branch prompts; locked in
            // scene 5 skips it and the check below enters.
            if (msg.bIsLocked && unSceneId != msg.dwSceneID) {
                string SceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName(msg.dwSceneID);
                if (SceneName == null) {
                    Logger.Log("Bad Scene Configuration!!!!!!!No SceneName Found");
                }

                if (LocalStorage.IsQuickGame) {
                    LocalStorage.IsQuickGame = false;
                    // The server and room ids come from the quick-game reply, so the player
                    // re-enters the exact locked table.
                    CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
                } else {
                    string name = SceneName == null ? "[834509]您有未完成的游戏，\n是否重回？[-]" : string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", SceneName);

                    UIManager
                        .GetInstance()
                        .ShowMessageBox(
                        name, () => { 
                            EnterRoomLoading.Kill();
                            if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
								var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                if(uiPopups)
									uiPopups.Begin();
                            } 
                        },
                    () => {
                        // The confirm callback rechecks the lock with a time limit of 8 and, if
                        // still locked, enters with the ids from the original msg rather than the
                        // re-query.
                        GameManager
                        .GetTsdkManager()
                        .RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                            RenviNor.TSDKToUnity.RspQueryLockStatus,
                            (x, y) => {
                                Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                                if (y.bIsLocked) {
                                    CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
                                } else {
                                    EnterRoomLoading.Kill();
                                    UIManager
                                        .GetInstance()
                                        .ShowMessageBox("对局已经结束！", () => {
                                            if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
												var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                                if(uiPopups)
												    uiPopups.Begin();
                                            }
                                        }, false, false);
                                }
                            },
                            () => {
                                EnterRoomLoading.Kill();
                                UIManager
                                    .GetInstance()
                                    .ShowMessageBox("连接失败，请检查您的网络。", () => { 
                                        if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
											var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                            if(uiPopups)
											    uiPopups.Begin();
                                        } 
                                    }, false, false);
                            }
                            ,8);

                        RenviNor.U2TMsgQueryLockStatus msg2;
                        msg2.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
                        msg2.unSequenceID = 0;
                        GameManager.GetTsdkManager().OnRenviNor(msg2);
                    }, false,"quedingbutton");
                }
            }
            // The two conditions are exclusive on the scene comparison, so at most one of the two
            // blocks runs for a given reply.
            if (msg.bIsLocked && unSceneId == msg.dwSceneID) {
                CreatePrivateRoom.Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID, null, 0);
                // Like the Olympic-less path in OnQueryLockStatusResult, a direct re-enter hides
                // the quick-start button afterwards.
                LocalStorage.CanShowQuickStatrtButton = false;
            }
        } else if (msg.iResultID == 2) {
            UIManager.GetInstance().ShowMessageBox(
                "哎呀，这个房间已经关闭啦，\n您也可以开设自己的私人房邀请好友来玩哦！",
                () => {
                    if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
						var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                        if(uiPopups)
							uiPopups.Begin();
                    }
                },
                () => {
                    Singleton<UIEventManager>.Instance.ShowHaoYouTongWan();
                }, false, "quedingbutton", false);
        } else {
            // No arguments are passed, so resultID is 0 and the generic failure message is shown
            // after the handlers are unregistered.
            Callback_Failure();
        }
    }

    /// <summary>
    /// Handles an enter failure that reports a lock. It mirrors Callback_Quickgame_Response but
    /// takes the location from shLockSvrID and shLockRoomID, comparing the locked scene with the
    /// requested one to decide between asking first and entering directly.
    /// </summary>
    public static void Callback_LockRoom(RenviNor.T2UOnEnterRoomFailedResult msg, uint unSceneId) {
        if (msg.bIsLocked && unSceneId != msg.sceneId) {
            string SceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName((uint)msg.sceneId);
            if (SceneName == null) {
                Logger.Log("Bad Scene Configuration!!!!!!!No SceneName Found");
            }

            if (LocalStorage.IsQuickGame) {
                LocalStorage.IsQuickGame = false;
                // A pending quick-game flag skips the prompt and enters the locked table straight
                // away.
                CreatePrivateRoom.Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID, null, 0);
            } else {
                string name = SceneName == null ? "[834509]您有未完成的游戏，\n是否重回？[-]" : string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", SceneName);

                UIManager
                    .GetInstance()
                    .ShowMessageBox(
                    name, () => { 
                        EnterRoomLoading.Kill();
                        if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
							var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                            if(uiPopups)
							    uiPopups.Begin();
                        } 
                    },
                () => {
                    // Rechecks the lock on confirm with a time limit of 8; only a still-locked
                    // reply enters, using the lock location from the original failure message.
                    GameManager
                    .GetTsdkManager()
                    .RegisterMessageHandlerWithTimeLimit<RenviNor.T2UResponseQuickgame>(
                        RenviNor.TSDKToUnity.RspQueryLockStatus,
                        (x, y) => {
                            Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                            if (y.bIsLocked) {
                                CreatePrivateRoom.Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID, null, 0);
                            } else {
                                EnterRoomLoading.Kill();
                                UIManager
                                    .GetInstance()
                                    .ShowMessageBox("对局已经结束！", () => {
                                        if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
											var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                            if(uiPopups)
											    uiPopups.Begin();
                                        }
                                    }, false, false);
                            }
                        },
                        () => {
                            EnterRoomLoading.Kill();
                            UIManager
                                .GetInstance()
                                .ShowMessageBox("连接失败，请检查您的网络。", () => {
                                    if (_inviteLoginEnter && Application.loadedLevelName == "XuanChang") {
										var uiPopups=Object.FindObjectOfType<Lobby.PopupsController>();
                                        if(uiPopups)
										uiPopups.Begin();
                                    }
                                }, false, false);
                        }
                        , 8);

                    RenviNor.U2TMsgQueryLockStatus msg2;
                    msg2.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
                    msg2.unSequenceID = 0;
                    GameManager.GetTsdkManager().OnRenviNor(msg2);
                }, false,"quedingbutton");
            }
        }
        // A lock in the very scene the player asked for enters it without a prompt and hides the
        // quick-start button.
        if (msg.bIsLocked && unSceneId == msg.sceneId) {
            CreatePrivateRoom.Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID, null, 0);
            LocalStorage.CanShowQuickStatrtButton = false;
        }
    }

    /// <summary>
    /// Looks up the scene's config entry and allows entry only when the current version lies within
    /// [minVersion, maxVersion]; both bounds are inclusive, so a client exactly at either bound
    /// passes. A missing entry or an out-of-range version shows a specific message box and returns
    /// false.
    /// </summary>
    public static bool CheckVersion(uint unSceneId) {
        var sceneInfo = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetPlaySceneInfo(unSceneId);
        if (sceneInfo ==null) {
            UIManager.GetInstance().ShowMessageBox("获取好友房配置信息失败！", () => { }, false, false);
            return false;
        }
        Logger.Log("CheckVersion  unSceneId={0}  Ver0.Current={1}", unSceneId,Ver0.Current);
        // 如果当前版本低于配置最低版本，那么无法进入该房间
        if (Ver0.Current < new Ver0(sceneInfo.minVersion)) {
            UIManager.GetInstance().ShowMessageBox("您版本过低，无法一起愉快玩耍，快升级到最新版本，与好友一起比拼。", () => { }, false, false);
            return false;
        }
        // 如果当前版本高于配置的最高版本，那么无法进入该房间 
        if (Ver0.Current > new Ver0(sceneInfo.maxVersion)) {
            UIManager.GetInstance().ShowMessageBox("您好友的版本过低，无法一起愉快玩耍，快让好友升级到最新版本。", () => { }, false, false);
            return false;
        }
        return true;
    }
}
