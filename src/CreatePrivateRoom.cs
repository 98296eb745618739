/*
 * Runs the friend-room entry flow. Enter shows a loading overlay and registers TSDK handlers for
 * enter success or failure, punishment tips, lock-status replies, room-created replies and
 * appointment-key notices. It then sends one request chosen by requestSign: 0 creates a room, -1
 * queries the lock status, and 2 enters a given server and room. Replies go to Callback_Success,
 * Callback_Failure, Callback_LockRoom or Callback_Quickgame_Response. These save results in
 * LocalStorage, open the create-room window or a message box, or call Enter again with requestSign
 * 2 to rejoin a locked room.
 */
using System;
using System.Text;
using RenviNor;
using UnityEngine;
using Config.Match;

    /*!
@brief 创建好友房

@param unSceneId              [IN]  选定的房间场号
@param requestSign            [IN]  是否需要进行QuickGame查询并进行Reenter，0为新建，非0为需要执行Reenter
@param shServerID             [IN]  选定的房间服务器ID(仅requestSign非0时需要)
@param shRoomID               [IN]  选定的房间号(仅requestSign非0时需要)
@param durationNum            [IN]  比赛局数 (requestSign为非0时无效,可以传NULL)
@return 无

*/
public static class CreatePrivateRoom{

    /// <summary>
    /// Built on the first Enter call through the ?? assignment and reused afterwards, so every
    /// later Enter registers this same delegate instance instead of a new lambda.
    /// </summary>
    static TSDKWrapper.TSDKHandler<T2UMsgForcedVerifyShowTips> TSDKToUnity_OnRenviNorHandler_PunishInfo;

    /// <summary>
    /// Cached the same way as the punishment handler. Its lambda reads only the reply and static
    /// state, never Enter's parameters, so the instance built on the first call stays correct for
    /// later calls.
    /// </summary>
    static TSDKWrapper.TSDKHandler<T2UCreateRoomInfo> TSDKToUnity_OnNotifyCreateFriendRoomInfoHandler;

    /// <summary>
    /// Starts at 1 and is incremented once per room-created reply; it is only written to the log.
    /// </summary>
    static int nEnterFriendsRoomCount = 1;

    /// <summary>
    /// 好友同玩创建好友房
    /// </summary>
    public static void Enter(uint unSceneId, int requestSign = 0, short shServerID = -1, short shRoomID = 0, byte[] Reserve = null, int durationNum = 0)
    {
        // All handlers are registered before any request is sent. A requestSign other than 0, -1
        // or 2, or requestSign 0 with a null Reserve, registers the handlers and shows the overlay
        // but sends nothing.
        Logger.Log ("CreatePrivateRoom.Enter unSceneId=" + unSceneId + " requestSign=" + requestSign + " shServerID=" + shServerID);

        UIRoot uiRoot  = UIManager.GetInstance ().uiroot;
        // The loading prefab is added only when no EnterRoomLoading exists under the UI root, so
        // nested calls such as Enter with 2 reuse the overlay already shown.
        var loadingScript = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading> ();
        if (!loadingScript) {
            //add a gameObject
            var loadFile = GameManager.GetResManager ().LoadResource ("Prefabs/Prefabs_effects/EnterRoomLoading") as GameObject;
            var loadtool = NGUITools.AddChild (uiRoot.transform.gameObject, loadFile);
            var maskCompnent = loadtool.transform.Find ("Mask").gameObject.GetComponent<UISprite> ();
            // Zero offsets on all four sides stretch the Mask sprite over the whole UI root.
            maskCompnent.SetAnchor (uiRoot.gameObject, 0, 0, 0, 0);
        }

        //进入房间成功
        GameManager.GetTsdkManager ().RegisterMessageHandler<T2UMsgEnterRoom> (RenviNor.TSDKToUnity.RspEnterRoomSuccess, true, (x, y) => {

            Logger.Log ("CreatePrivateRoom RspEnterRoom Success");
            // The requestSign passed on is the one captured from this Enter call, which is how
            // Callback_Success tells a status query apart from a real entry.
            Callback_Success (unSceneId, y.iPlayerID, y.nRoomID, y.isInGame, requestSign, y.shResultSvrID);

        });   

        //进入房间失败
        GameManager.GetTsdkManager ().RegisterMessageHandler<T2UOnEnterRoomFailedResult> (RenviNor.TSDKToUnity.RspEnterRoomFailed, true, (x, y) => {

            Logger.Log ("CreatePrivateRoom RspEnterRoom Failed shLockSvrID=" + y.shLockSvrID);

            // A locked failure means the player still holds a room lock, so Callback_LockRoom
            // decides whether to rejoin it; any other failure goes to Callback_Failure.
            if (y.bIsLocked) {
                //该房间存在该玩家的房间锁
                //1.如果玩家确认重回，则直接进入.
                //2.如果玩家点击取消重回，清除该房间锁并重新进行拉去房间.

                Callback_LockRoom (y, unSceneId, requestSign);
                            
            } else {
                //Not in a game.

                Callback_Failure (unSceneId, requestSign);
            }
                  
        });

        GameManager.GetTsdkManager().RegisterMessageHandler<T2UMsgForcedVerifyShowTips>(RenviNor.TSDKToUnity.RspForcedVerifyShowTips,false, TSDKToUnity_OnRenviNorHandler_PunishInfo ?? (TSDKToUnity_OnRenviNorHandler_PunishInfo = (x, tips) => {
            Alert.ShowPunishAlert(tips);
        }));
        // Waits for the lock-status reply with a limit of 10. On a reply it saves the table
        // settings and then runs Callback_Quickgame_Response. On timeout it removes the overlay
        // and shows a network error.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UResponseQuickgame>(RenviNor.TSDKToUnity.RspQueryLockStatus, (x, y) => {
            Logger.Log("CreatePrivateRoom Callback_Quickgame_Response");
            //保存自定义桌子配置信息
            FriendPrivateRoomTabInfo privateInfo = new FriendPrivateRoomTabInfo();
            // The table has no password: the length is 0 and the 32-byte buffer stays zero-filled.
            // MaxBeiNum and IsCreaterFriend are also 0.
            privateInfo.TablePasswordLen = 0;
            privateInfo.TablePassword = new byte[32];
            privateInfo.ReqRoundNum = durationNum;
            privateInfo.MaxBeiNum = 0;
            privateInfo.IsCreaterFriend = 0;

            // The settings are stored in LocalStorage before the bytes are copied, and the copy
            // targets the array held there. For example, a 6-byte Reserve gives ReserveLen 6 and a
            // 6-byte copy, while an empty Reserve skips the copy.
            privateInfo.ReserveLen = (short)Reserve.Length;
            privateInfo.Reserve = new byte[Reserve.Length];
            LocalStorage.FriendPrivateRoomTableInfo = privateInfo;
            if (Reserve.Length > 0)
            {
                Array.Copy(Reserve, LocalStorage.FriendPrivateRoomTableInfo.Reserve, Reserve.Length);
            }

            // The unlocked -1 branch of Callback_Quickgame_Response reads back the ReqRoundNum and
            // Reserve just saved to create the room.
            Callback_Quickgame_Response(y, unSceneId, requestSign);
        }, () =>	{
            //入口状态查询超时
            var script = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading> ();
            if (script) {
                GameObject.Destroy (script.gameObject);
            }
                UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => {}, false);
        }, 10);
        // On a room-created reply the room details are stored and QuickEnterGame is sent right
        // away for the reported scene, server and room, so the creator joins the room just made.
        // The server and room ids are narrowed to short for that message.
        GameManager.GetTsdkManager().RegisterMessageHandler<T2UCreateRoomInfo>(RenviNor.TSDKToUnity.RspCreateGameSuccessExtend,true, TSDKToUnity_OnNotifyCreateFriendRoomInfoHandler ?? (TSDKToUnity_OnNotifyCreateFriendRoomInfoHandler = (x, y) => {
            nEnterFriendsRoomCount++;
            Logger.Log("TSDKToUnity.OnNotifyCreateFriendRoomInfo.nEnterFriendsRoomCount=" + nEnterFriendsRoomCount);
            //如果为这个标记则为好友房回包
            FriendRoomInfoT friendRoomInfo = new FriendRoomInfoT();
            friendRoomInfo.SceneId = y.uSceneId;
            friendRoomInfo.uRoomNo = y.uRoomId;
            friendRoomInfo.SvrId = (short)y.uSvrId;
            // The room id text is read from the reply buffer starting at offset 0, and its length
            // is stored separately.
            friendRoomInfo.RoomId = TSDKWrapper.GetString(y.RoomId, 0);
            friendRoomInfo.RoomIdLength = y.RoodIdLength;
            friendRoomInfo.RoomKeyLength = y.RoomKeyLength;
            friendRoomInfo.RoomKey = new byte[30];
            LocalStorage.FriendRoomInfo = friendRoomInfo;
            // Writes into whichever table-settings object LocalStorage holds at that moment,
            // normally the one saved by the lock-status reply.
            LocalStorage.FriendPrivateRoomTableInfo.RoomId = (int)y.uRoomId;

            Logger.Log(string.Format("RoomID = {0} RoomIdLength = {1}", LocalStorage.FriendRoomInfo.RoomId, LocalStorage.FriendRoomInfo.RoomIdLength));

            // Only RoomKeyLength bytes go into the 30-byte key buffer; the remaining bytes stay
            // zero.
            Array.Copy(y.RoomKey, LocalStorage.FriendRoomInfo.RoomKey, y.RoomKeyLength);

            U2TMsgQuickEnterGame message;
            message.cmdId = (int)RenviNor.UnityToTSDK.QuickEnterGame;
            message.unSceneID = y.uSceneId;
            message.shServerID = (short)y.uSvrId;
            message.shRoomID = (short)y.uRoomId;
            GameManager.GetTsdkManager().OnRenviNor(message);

            Logger.Log("TSDKToUnity.OnNotifyCreateFriendRoomInfo.SceneID=" + y.uSceneId + " shServerID=" + y.uSvrId + " RoomID=" + y.uRoomId + " RoomKeyLen=" + y.RoomKeyLength);
        }));

        // Unlike the room-created reply, this notice takes the scene and room number from this
        // Enter call's unSceneId and shRoomID and leaves SvrId unset. Its key buffer is attached
        // after storing and is filled through LocalStorage.
        GameManager.GetTsdkManager().RegisterMessageHandler<T2UAppointmentKey>(RenviNor.TSDKToUnity.NotifyAppointmentKey,true,(x,y) =>{
            FriendRoomInfoT friendRoomInfo = new FriendRoomInfoT();
            friendRoomInfo.SceneId = unSceneId;
            friendRoomInfo.uRoomNo = (uint)shRoomID;
            friendRoomInfo.RoomId = TSDKWrapper.GetString(y.roomId, 0);
            friendRoomInfo.RoomIdLength = y.roomIdLength;
            friendRoomInfo.RoomKeyLength = y.roomKeyLength;
            LocalStorage.FriendRoomInfo = friendRoomInfo;

            LocalStorage.FriendRoomInfo.RoomKey = new byte[30];

            Array.Copy(y.roomKey, LocalStorage.FriendRoomInfo.RoomKey, y.roomKeyLength);
            Logger.Log("TSDKToUnity.NotifyAppointmentKey.RoomId = " + LocalStorage.FriendRoomInfo.RoomId);
        });

        //=========================================================================================================================
        /// <summary>
        /// 创建好友房
        /// </summary>
        RenviNor.EnterPrivateGame msg = default(RenviNor.EnterPrivateGame);
        // Room creation needs a Reserve array. When Reserve is null the method returns here,
        // leaving the handlers registered and the overlay shown.
        if (requestSign == 0)
        {
            if (Reserve == null) { return; }

            msg.cmdId = (int)RenviNor.UnityToTSDK.EnterPrivateGame;
            msg.unSceneID = unSceneId;
            // Fixed request values: date mode 3, at most 4 friends, MaxBeiNum 0 and no password.
            msg.iDateMode = 3;
            msg.iDuration = durationNum;//比赛局数
            msg.iMaxFriendsNum = 4;
            byte[] nickBytes = System.Text.Encoding.UTF8.GetBytes(LocalStorage.NickString);
            msg.szNickName = new byte[232]; //因为UTF-8定义UCS-2所有字符为8bit到24bit不等，所以理论上我们用的32种本地化没有可能超过232,故采取判断逻辑删除
            // The nickname's UTF-8 bytes fill the start of the zero-filled 232-byte field, and the
            // unused tail stays zero.
            System.Buffer.BlockCopy(nickBytes, 0, msg.szNickName, 0, nickBytes.Length);

            msg.nMaxBeiNum = 0;
            msg.nPasswdLen = 0;
            msg.szRoomPasswd = new byte[33];

            msg.nReserveLen = (short) Reserve.Length;

            msg.szReserve = new byte[30];
            // The 30-byte buffer is replaced by the caller's own Reserve array, so szReserve holds
            // exactly nReserveLen bytes.
            msg.szReserve = Reserve;

            short[] nums = new short[msg.nReserveLen];
            // For logging only, this reads Reserve as little-endian 16-bit pairs, low byte first,
            // and skips an odd trailing byte. For example, bytes 05 00 02 01 log nums[0]=5 and
            // nums[1]=258.
            for(int i = 0; (i * 2 + 1) < msg.nReserveLen; ++i)
            {
                nums[i] = (short)((msg.szReserve[i * 2] & 0xff) | ((msg.szReserve[i * 2 + 1] & 0xff) << 8));
                Logger.Log("--CreatePrivateRoom.cs--开始房间的相关信息的透传----nums[{0}]={1}", i, nums[i]);
            }

            GameManager.GetTsdkManager().OnRenviNor(msg);
        }
        else if (requestSign == -1)
        {
            /// <summary>
            /// 点击回复状态,发送 查询自己的状态指令
            /// </summary>
            RenviNor.U2TMsgQueryLockStatus message;
            // The reply goes to the time-limited RspQueryLockStatus handler registered above.
            message.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
            message.unSequenceID = 0;

            GameManager.GetTsdkManager().OnRenviNor(message);
        }
        else if (requestSign == 2)
        {
            //直接进入房间
            RenviNor.U2TMsgQuickEnterGame message;
            // Success or failure of this direct entry comes back through the enter handlers
            // registered above.
            message.cmdId = (int)RenviNor.UnityToTSDK.QuickEnterGame;
            message.unSceneID = unSceneId;
            message.shServerID = shServerID;
            message.shRoomID = shRoomID;

            GameManager.GetTsdkManager().OnRenviNor(message);
        }
    }

    /// <summary>
    /// Removes the failure, quick-game and lock-status handlers. With -1 it only reopens the
    /// create-room window. Otherwise it saves the session in LocalStorage, derives RoomType from
    /// the scene and loads the main game scene.
    /// </summary>
    public static void Callback_Success(uint unSceneId, int playerID,short roomID, bool isInGame, int requestSign, short svrID){
        //移除消息监听
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomFailed);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQueryLockStatus);

        if (requestSign == -1)
        {
            //玩家点击的是取消重回,则回到创建好友房的界面
            Logger.Log("Callback_Success: (requestSign == -1) unSceneId ="+ unSceneId.ToString());
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendCreatRoom);
        }
        else
        {
            Logger.Log("Callback_Success: unSceneId = " + unSceneId.ToString());

            LocalStorage.SceneId = unSceneId;
            LocalStorage.PlayerId = playerID;
            LocalStorage.IsInGame = isInGame;
            LocalStorage.SvrId = svrID;
            LocalStorage.RoomId = roomID;

            LocalStorage.RoomType = SceneInfo.GetRoomType(unSceneId);

            //开始游戏
            ToolScene.LoadSceneAnsy(SceneNames.NewMainGame,true);
            // Set after the scene load starts, so the back button in the game leads back to this
            // flow's path.
            Singleton<UIBackButton>.Instance.CurrentPath = UIBackButton.BackPath.HaoYouTongWan;
        }        
    }

    /// <summary>
    /// Removes the success, quick-game and lock-status handlers. With -1 it reopens the create-room
    /// window; otherwise it removes the overlay and shows an error box.
    /// </summary>
    public static void Callback_Failure(uint unSceneId, int requestSign){
        
        Logger.Log("QuickEnterGame Callback_Failure!");

        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomSuccess);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQueryLockStatus);

        if (requestSign == -1) {
            UIManager.GetInstance ().ShowWindow (WindowID.WindowID_FriendCreatRoom);
        } else {
            
            UIRoot uiRoot  = UIManager.GetInstance ().uiroot;
            var loadingScript = uiRoot.gameObject.GetComponentInChildren<EnterRoomLoading> ();
            if (loadingScript) {
                GameObject.Destroy (loadingScript.gameObject);
            }

            Logger.Log ("CreatePrivateRoom: Failure captured. ");
            UIManager.GetInstance().ShowMessageBox("进入房间失败，请稍后再试。", ()=>{ 

            }, false);
        }
    }


    /// <summary>
    /// 查询自己的状态
    /// </summary>
    /// <param name="msg">T2U消息.</param>
    public static void Callback_Quickgame_Response(T2UResponseQuickgame msg, uint unSceneId, int requestSign)
    {
        // Three checks run in order: locked in another scene, locked in this scene, and not
        // locked. Their conditions exclude each other, so exactly one branch acts.
        Logger.Log("Callback_Quickgame_Response");

        Logger.Log("dwSceneID:" + msg.dwSceneID + " bIsLocked: " + msg.bIsLocked 
                    + " SvrId: " + msg.nSvrID + " RoomId: " + msg.nRoomID + " nOnline: "
                    + msg.nOnline + " iResultID: " + msg.iResultID);   //nRoomID、nSvrID不为0，则玩家处于某个服务器的某个房间
                                                                        //bIsLocked 为TRUE,则该玩家被强制锁死在某个服务器的房间里，必须重新进入该房间
        Logger.Log("ShowMessageBox CreatePrivateRoom.Enter unSceneId =" + unSceneId);

        // Locked elsewhere: the display name comes from a matching Olympic match or else the
        // config, and it may remain null.
        if (msg.bIsLocked && unSceneId != msg.dwSceneID) { //不是一个房间

            string message = null;

            //绘制出场名字.
            MatchItem olympic_match = Olympic.Scene.GetMatch((int)msg.dwSceneID);
           
            string sceneName = null;
            if (olympic_match != null)
            {
                sceneName = olympic_match.Name;
            }
            else
            {
                sceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName(msg.dwSceneID);
                if (sceneName == null)
                {
                    Logger.Log("QuickEnterGame ReEnter: SceneName not found in config!");
                }
            }

            //再次判断点击"快速开始"之后,以前游戏是否已经结束，如果LocalStorage.IsQuickGame==true,则直接开始游戏
            if (LocalStorage.IsQuickGame)
            {
                // The IsQuickGame flag is cleared before acting. Then -1 rejoins the locked room
                // through Enter with 2, and any other value opens the create-room window.
                LocalStorage.IsQuickGame = false;
                if (requestSign == -1)
                {
                    Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID);
                }
                else
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendCreatRoom);
                }
            }
            else
            {
                // The prompt includes the scene name when one was found and uses a generic text
                // otherwise.
                if (sceneName != null)
                {
                    message = string.Format("[834509]您在[-][E0731B]{0}[-][834509]有未完成的游戏，是否重回？[-]", sceneName);
                }
                else
                {
                    message = "[834509]您有未完成的游戏，\n是否重回？[-]";
                }

                // One button only removes the overlay. The other asks the server again with a
                // limit of 8 before acting, because the earlier game may have ended while the
                // prompt was open.
                UIManager.GetInstance().ShowMessageBox(message, () => { EnterRoomLoading.Kill(); }, () =>
                {


                    // If still locked, an Olympic match rejoins through OlympicEnter, -1 rejoins
                    // through Enter with 2, and other values open the window. If no longer locked,
                    // a game-over box is shown; on timeout, a network error.
                    GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UResponseQuickgame>(RenviNor.TSDKToUnity.RspQueryLockStatus, (x, y) =>
                    {
                        Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                        if (y.bIsLocked)
                        {
                            if (olympic_match != null)
                            {
                                Logger.Log("ShowMessageBox CreatePrivateRoom.Enter olympicMatch");
                                UIRoot uiRoot = UIManager.GetInstance().uiroot;
                                var enter = NGUITools.AddChild<Lobby.Match.OlympicEnter>(uiRoot.gameObject);
                                // Uses the scene, server and room from the first reply (msg), not
                                // from this new reply.
                                enter.InvokeReEnter((int)(msg.dwSceneID), msg.nSvrID,msg.nRoomID, olympic_match, () => { EnterRoomLoading.Kill(); });
                            }
                            else if (requestSign == -1)
                            {
                                Logger.Log("ShowMessageBox CreatePrivateRoom.Enter requestSign == -1");

                                //不是从线上赛进入，直接回到游戏

                                Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID);
                            }
                            else
                            {
                                Logger.Log("ShowMessageBox CreatePrivateRoom.Enter requestSign =" + requestSign);

                                //requestSign 为其他值的时候,无需Enter,直接回到创建好友房界面

                                UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendCreatRoom);
                            }

                        }
                        else
                        {
                            EnterRoomLoading.Kill();
                            UIManager.GetInstance().ShowMessageBox("对局已经结束！", () => { }, false);
                        }
                    }, () =>
                    {
                        EnterRoomLoading.Kill();
                        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () =>
                        {

                        }, false);

                    }, 8);

                    // Sent only after the handler is registered, so the reply has a receiver.
                    RenviNor.U2TMsgQueryLockStatus QueryLockStatusMsg;
                    QueryLockStatusMsg.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
                    QueryLockStatusMsg.unSequenceID = 0;
                    GameManager.GetTsdkManager().OnRenviNor(QueryLockStatusMsg);
                }, false, "quedingbutton", true);
            }
        }
        // Locked in this same scene: -1 rejoins directly. For any requestSign the quick-start
        // button is hidden and IsQuickGame is cleared.
        if (msg.bIsLocked && unSceneId == msg.dwSceneID)
        {
            if (requestSign == -1)
            {
                Enter(msg.dwSceneID, 2, msg.nSvrID, msg.nRoomID);
            }
           
            LocalStorage.CanShowQuickStatrtButton = false;
            if (LocalStorage.IsQuickGame)
            {
                LocalStorage.IsQuickGame = false;
            }
        }

        if (!msg.bIsLocked) //服务器未对玩家锁死或者玩家进入房间但还未开始比赛
        {
            if (requestSign == -1)  //点击快速开始
            {
                // Creates a room with the table settings saved by Enter's lock-status handler just
                // before this call.
                Enter(unSceneId, 0, -1, 0, LocalStorage.FriendPrivateRoomTableInfo.Reserve, LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum);
            }
        }
    }

    /// <summary>
    /// Mirrors Callback_Quickgame_Response for enter-failed replies, with two differences. When
    /// IsQuickGame is set, other requestSign values call Enter with 2 instead of opening the
    /// window. When unlocked, -1 opens the create-room window instead of creating a room.
    /// </summary>
    public static void Callback_LockRoom(T2UOnEnterRoomFailedResult msg, uint unSceneId, int requestSign)
    {
        // The server and room come from shLockSvrID and shLockRoomID in the failure reply.
        Logger.Log("QuickEnterGame Callback_LockRoom! unSceneId=" + unSceneId + " requestSign=" + requestSign);

        // The uint unSceneId and the int sceneId are compared as long values, so a negative
        // sceneId never matches.
        if (msg.bIsLocked && unSceneId != msg.sceneId) { //不是一个房间
            string message = null;
            //绘制出场名字.

			MatchItem olympic_match = Olympic.Scene.GetMatch(msg.sceneId);

            string sceneName = null;
            if (olympic_match != null)
            {
                sceneName = olympic_match.Name;
            }
            else
            {
                sceneName = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetSceneName((uint)msg.sceneId);
                if (sceneName == null)
                {
                    Logger.Log("QuickEnterGame ReEnter: SceneName not found in config!");
                }
            }
            //再次判断点击"快速开始"之后,以前游戏是否已经结束，如果LocalStorage.IsQuickGame==true,则直接开始游戏
            if (LocalStorage.IsQuickGame)
            {
                LocalStorage.IsQuickGame = false;
                if (requestSign == -1)
                {
                    // Both branches rejoin with Enter using 2.
                    Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID);
                }
                else
                {
                    // Re-enters the locked room directly, since no Reserve is available to create
                    // a new one.
                    Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID);
                }
            }
            else
            {
                if (sceneName != null)
                {
                    message = "[834509]您在[-][E0731B]" + sceneName + "[-][834509]有未完成的游戏，是否重回？[-]";
                }
                else
                {
                    message = "[834509]您有未完成的游戏，\n是否重回？[-]";
                }

                UIManager.GetInstance().ShowMessageBox(message, () => { EnterRoomLoading.Kill(); }, () =>
                {

                    // Same re-query as in Callback_Quickgame_Response. If the lock still holds,
                    // every requestSign without an Olympic match rejoins with Enter using 2.
                    GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UResponseQuickgame>(RenviNor.TSDKToUnity.RspQueryLockStatus, (x, y) =>
                    {
                        Logger.Log("EnterFriendPrivateRoom.cs RspQueryLockStatus");
                        if (y.bIsLocked)
                        {
                            if (olympic_match != null)
                            {
                                Logger.Log("ShowMessageBox CreatePrivateRoom.Enter olympicMatch");
                                UIRoot uiRoot = UIManager.GetInstance().uiroot;
                                var enter = NGUITools.AddChild<Lobby.Match.OlympicEnter>(uiRoot.gameObject);
                                // The int sceneId is passed to InvokeReEnter without a cast.
                                enter.InvokeReEnter(msg.sceneId, msg.shLockSvrID, msg.shLockRoomID, olympic_match, () => { EnterRoomLoading.Kill(); });
                            }
                            else if (requestSign == -1)
                            {
                                Logger.Log("ShowMessageBox CreatePrivateRoom.Enter requestSign == -1");

                                //不是从线上赛进入，直接回到游戏
                                Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID);
                            }
                            else
                            {
                                Logger.Log("ShowMessageBox CreatePrivateRoom.Enter requestSign =" + requestSign);

                                //requestSign 为其他值的时候
                                //不是从线上赛进入，直接回到游戏
                                Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID);
                            }

                        }
                        else
                        {
                            EnterRoomLoading.Kill();
                            UIManager.GetInstance().ShowMessageBox("对局已经结束！", () =>
                            {

                            }, false);
                        }

                    }, () =>
                    {
                        EnterRoomLoading.Kill();
                        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () =>
                        {

                        }, false);
                    }, 8);
                    RenviNor.U2TMsgQueryLockStatus msg_Temp;
                    msg_Temp.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryLockStatus;
                    msg_Temp.unSequenceID = 0;
                    GameManager.GetTsdkManager().OnRenviNor(msg_Temp);
                }, false, "quedingbutton", true);
            }
        }
        // For any requestSign the quick-start button is hidden and IsQuickGame is cleared, as in
        // the same-scene case of Callback_Quickgame_Response.
        if (msg.bIsLocked && unSceneId == msg.sceneId)
        {
            if (requestSign == -1)
            {
                Enter((uint)msg.sceneId, 2, msg.shLockSvrID, msg.shLockRoomID);
            }
            LocalStorage.CanShowQuickStatrtButton = false;
            if (LocalStorage.IsQuickGame)
            {
                LocalStorage.IsQuickGame = false;
            }
        }

        if (!msg.bIsLocked) //服务器未对玩家锁死或者玩家进入房间但还未开始比赛
        {
            if (requestSign == -1)  //点击快速开始
            {
				//scene：不显示等待对战锁定的窗口时，一定创建好友房
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendCreatRoom);
            }
        }
    }
}
