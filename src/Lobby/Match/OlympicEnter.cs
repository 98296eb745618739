/*
 * Runs the steps that put the player into an Olympic or Tst match room and handles the result.
 * Invoke shows a loading overlay, looks up the match id and volatile data, then chains
 * Adapter.StartGame into Adapter.EnterRoom, handing the returned server info and ticket from one
 * request to the next. InvokeReEnter skips StartGame and enters directly with server ids it is
 * given and an empty ticket. Lookup failures and adapter failure callbacks go to OnFailure, which
 * shows a message box whose dismissal runs DoDestroy. Success stores the room details in
 * LocalStorage and loads the game scene.
 */
using System;
using UnityEngine;
using Config.Match;

namespace Lobby.Match
{
    public class OlympicEnter : MonoBehaviour
    {
        const string LOG_PREFIX = "Olympic, Enter: ";

        /// <summary>
        /// 进入房间所发生的错误的类型。
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// The numeric values appear in OnFailure's generic prompt, where NOT_FOUND through
            /// VOLATILE_MISSING count up from 2 to 6 by position, so inserting or reordering
            /// members changes the codes players see.
            /// </summary>
            NOT_SPECIFIED = 0,

            RSP_FAILURE = 1,

            /// <summary>
            /// 已收到请求的回应，但未发现相应的结果。
            /// </summary>
            NOT_FOUND,

            /// <summary>
            /// 请求超时。
            /// </summary>
            TIMEOUT,

            /// <summary>
            /// 无法获取 Match Config 的 Root。
            /// </summary>
            CONFIG_ROOT_MISSING,

            /// <summary>
            /// 请求回应报错。
            /// </summary>
            ENTER_ROOM_FAILED,

            /// <summary>
            /// 无法获取 Match Volatile。
            /// </summary>
            VOLATILE_MISSING
        }

        /// <summary>
        /// A null match only logs and returns, with no overlay and no prompt. Otherwise the overlay
        /// goes up before any lookup, and OnFailure takes it down. A non-null volatileSpecified
        /// replaces the provider lookup and skips its VOLATILE_MISSING check.
        /// </summary>
        public void Invoke(MatchItem match, Olympic.Volatile volatileSpecified = null)
        {
            if (match == null)
            {
                Logger.Log(LOG_PREFIX + "Match is not specified");
                return;
            }
            UI.ShowLoading();
            var config = GameManager.GetConfigManager ().GetConfig<Root>();
            if (config == null)
            {
                Logger.Log(LOG_PREFIX + "Match config root NOT FOUND.");
                this.OnFailure(Error.CONFIG_ROOT_MISSING);
                return;
            }
            // Type 0 picks the Olympic roll value and any other type picks Tst; the id is only
            // carried through to OnSuccess.
            int matchId = match.Type == 0? config.RollType.TypeOfRoll.Olympic.Value: config.RollType.TypeOfRoll.Tst.Value; 
            Olympic.Volatile volatiled;
            if (volatileSpecified == null)
            {
                // Same split as matchId: a non-zero Type reads the Tst provider and 0 reads the
                // Olympic one, both keyed by SeriesId.
                volatiled = match.Type != 0? Tst.VolatileProvider.Get(match.SeriesId.Value): Olympic.VolatileProvider.Get(match.SeriesId.Value);
                if (volatiled == null)
                {
                    Logger.Log(LOG_PREFIX + "Volatile for match {0} NOT FOUND.", match.SeriesId.Value);
                    this.OnFailure(Error.VOLATILE_MISSING);
                    return;
                }
            }
            else
            {
                volatiled = volatileSpecified;
            }
            Logger.Log(LOG_PREFIX + "Requesting starting game");
            // EnterRoom is sent only from StartGame's success callback, using the server info and
            // ticket that StartGame returned; a failure or timeout at either step ends in
            // OnFailure.
            Adapter.StartGame(match.SeriesId.Value, volatiled.GameID, (server, ticketArray, ticketLen) =>
            {
                Logger.Log("Olympic, Enter: Requesting entering room, ticketLen = " + ticketLen);
                Adapter.EnterRoom(server, ticketArray, ticketLen, (msg) =>
                {
                    OnSuccess(msg,server,matchId,match.Type);
                }, this.OnFailure);
            }, this.OnFailure);
        }

        /// <summary>
        /// 二次进入比赛（由网关通知）
        /// </summary>
        /// <param name="sceneId">Scene identifier.</param>
        /// <param name="serverId">Server identifier.</param>
        /// <param name="roomId">Room identifier.</param>
        public void InvokeReEnter(int sceneId, int serverId, int roomId, Config.Match.MatchItem match, Action onFinally)
        {
            // A missing config or volatile returns from here before onFinally is called; only the
            // EnterRoom reply runs it.
            var config = GameManager.GetConfigManager().GetConfig<Root>();
            if (config == null)
            {
                Logger.Log(LOG_PREFIX + "Match config root NOT FOUND.");
                this.OnFailure(Error.CONFIG_ROOT_MISSING);
                return;
            }
            // Same Type split as Invoke with the condition reversed, so Type 0 still yields the
            // Olympic value.
            int matchId = match.Type != 0 ? config.RollType.TypeOfRoll.Tst.Value : config.RollType.TypeOfRoll.Olympic.Value;
            int seriesId = match.SeriesId.Value;
            var volatiled = match.Type != 0? Tst.VolatileProvider.Get(seriesId): Olympic.VolatileProvider.Get(seriesId);
            if (volatiled == null)
            {
                Logger.Log(LOG_PREFIX + "Volatile for match {0} NOT FOUND.", seriesId);
                this.OnFailure(Error.VOLATILE_MISSING);
                return;
            }
            // No StartGame reply exists on this path, so the server info is assembled from the
            // given ids plus the series and game ids.
            RenviNor.CTSvrInfo server;
            server.iSceneId = sceneId;
            server.iServerId = serverId;
            server.iRoomId = roomId;
            server.iSeriesId = seriesId;
            server.iGameId = volatiled.GameID;
            // onFinally runs first in both callbacks, so the caller's cleanup happens before the
            // scene load or the message box.
            Adapter.EnterRoom(server, new byte[0], 0, (msg) =>
            {
                onFinally();
                OnSuccess(msg, server, matchId, match.Type);
            }, (err, errNo) =>
            {
                onFinally();
                OnFailure(err, errNo);
            });
        }

        /// <summary>
        /// Writes everything the game scene reads to LocalStorage before starting the async load.
        /// Type and matchId come from the caller, scene and series from server, and player, in-game
        /// flag, server and room from the reply.
        /// </summary>
        private void OnSuccess(RenviNor.T2UMsgEnterRoom message,RenviNor.CTSvrInfo server, int matchId, MatchType type)
        {
            Logger.Log("Callback_Success - Server: " + server + ", Msg result: " + message.dwResultID);
            LocalStorage.RoomType = type == 0? ROOM_TYPE.OLYMPIC: ROOM_TYPE.TST;
            LocalStorage.MatchID = matchId;
            LocalStorage.SeriesID = server.iSeriesId;
            LocalStorage.SceneId = (uint)server.iSceneId;
            LocalStorage.PlayerId = message.iPlayerID;
            LocalStorage.IsInGame = message.isInGame;
            LocalStorage.SvrId = message.shResultSvrID;
            LocalStorage.RoomId = message.nRoomID;
            ToolScene.LoadSceneAnsy(SceneNames.NewMainGame, true);
        }

        /// <summary>
        /// The server codes that have their own prompt are matched first, then TIMEOUT replaces any
        /// prompt. Anything still without a prompt gets the generic text plus a code: for example,
        /// ENTER_ROOM_FAILED with errNo 7 shows (5.7), and CONFIG_ROOT_MISSING without an errNo
        /// shows (4).
        /// </summary>
        private void OnFailure(Error err, int? errNo = null)
        {
            UI.ClearLoading();
            string prompt = null;
            if (errNo != null)
            {
                Logger.Log("OnFailure  errNo" + errNo.Value);
                switch (errNo.Value)
                {
                    case 16606: //已经开始无法买门票
                        prompt = "您报名的比赛已经开始了，请报名下一场吧！";
                        break;
                    case 16613: //流局
                        prompt = "您报名的比赛未能开赛，报名费退给你了，继续报名下一场吧！";
                        break;
                    case 10218: //房间不存在(由于游戏已经结束，服务器已经关闭，因此玩家无法进入比赛)
                    case 10219: //比赛结束，房间已关闭(常见于坐等比赛开始，比赛没开时极端上竞技比分，以至于中途停赛后进入比赛会收到这个错误)
                        prompt = "比赛结束，房间已关闭！";
                        break;
                    default:
                        break;
                }
            }
            // Checked after the switch, so a timeout replaces any code-specific prompt.
            if (err == Error.TIMEOUT)
            {
                prompt = "网络超时，请稍后再试。";
            }
            if (prompt == null)
            {
                prompt = "进入房间失败，请稍后再试。";
                if (errNo == null)
                {
                    prompt += string.Format("({0})", (int)err);
                }
                else
                {
                    prompt += string.Format("({0}.{1})", (int)err, (int)errNo);
                }
            }
            // Dismissing the box runs DoDestroy, so each failure shown here ends with this entry
            // being torn down.
            UIManager.GetInstance().ShowMessageBox(prompt, DoDestroy, false, false);
        }

        /// <summary>
        /// Removes the enter-room failure handler, which EnterRoom registers with a false flag
        /// unlike its success handler, along with the quick-game handler.
        /// </summary>
        private void OnFinally()
        {
            Logger.Log ("OlympicEnter OnFinally ");
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspEnterRoomFailed);
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQuickGame);
        }

        /// <summary>
        /// Order of teardown: handlers are unregistered, the OlympicEnter returned by
        /// FindObjectOfType (not necessarily this one) is destroyed with its GameObject, the room
        /// is left when a TSDK manager exists, and then XuanChang loads.
        /// </summary>
        private void DoDestroy()
        {
            OnFinally();
            var me = FindObjectOfType<OlympicEnter>();
            if (me != null)
            {
                Destroy(me.gameObject);
            }
            if (GameManager.GetTsdkManager())
            {
                GameManager.GetTsdkManager().LeaveRoom();
            }
            ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
        }

        /// <summary>
        /// UI.
        /// </summary>
        private static class UI
        {
            /// <summary>
            /// Repeated calls leave a single overlay; the mask is anchored to the UI root and the
            /// label gets the entering text.
            /// </summary>
            public static void ShowLoading()
            {
                var root = UIManager.GetInstance().uiroot;
                // 检查加载菊花是否存在，如果存在则终止执行。
                var comp = root.gameObject.GetComponentInChildren<EnterRoomLoading>();
                if (!comp)
                {
                    var res = GameManager.GetResManager().LoadResource("Prefabs/Prefabs_effects/EnterRoomLoading");
                    var go = (res as GameObject);
                    var resGo = NGUITools.AddChild(root.transform.gameObject, go);
                    var mask = resGo.transform.Find("Mask").gameObject.GetComponent<UISprite>();
                    mask.SetAnchor(root.gameObject);
                    var text = resGo.transform.Find("Content/Text").gameObject.GetComponent<UILabel>();
                    text.text = "正在进入比赛，请稍候…";
                }
            }

            /// <summary>
            /// Destroys the first overlay found and does nothing when there is none, which covers
            /// failures on the re-enter path where ShowLoading never ran.
            /// </summary>
            public static void ClearLoading()
            {
                var root = UIManager.GetInstance().uiroot;
                var comp = root.gameObject.GetComponentInChildren<EnterRoomLoading>();
                if (comp)
                {
                    Destroy(comp.gameObject);
                }
            }
        }

        /// <summary>
        /// 底层通讯适配器。
        /// </summary>
        private static class Adapter
        {
            /// <summary>
            /// 据matchId, seriesId查询出gameId。
            /// </summary>
            /// <param name="matchId">比赛赋予参与该赛制的“分组比赛”的识别码</param>
            /// <param name="seriesId">分组比赛的识别码</param>
            public static void GetGameId(int matchId, int seriesId, Action<int> success, Action<Error, int?> failure)
            {
                // The reply handler is keyed by matchId cast to the message enum and is registered
                // before the request is sent. A zero nResultID scans the first nSeriesListLen
                // entries and reports the current game id of the first entry whose iId equals
                // seriesId; no match gives NOT_FOUND. A non-zero result is passed on as errNo with
                // RSP_FAILURE.
                GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.RspFetchSeriesList>(
                    (RenviNor.TSDKToUnity)matchId, true, (ILen, message) =>
                    {
                        if (message.nResultID == 0)
                        {
                            int length = message.nSeriesListLen;
                            for (int i = 0; i < length; i++)
                            {
                                var item = message.astSeriesList[i];
                                if (item.iId == seriesId)
                                {
                                    var gameId = message.astSeriesList[i].stCurGame.iId;
                                    success(gameId);
                                    return;
                                }
                            }
                            failure(Error.NOT_FOUND, null);
                        }
                        else
                        {
                            Logger.Log(LOG_PREFIX + "Series List Failure ({0})", (int)message.nResultID);
                            failure(Error.RSP_FAILURE, message.nResultID);
                        }
                    });
                RenviNor.ReqFetchSeriesList req = default(RenviNor.ReqFetchSeriesList);
                req.cmdId = (int)RenviNor.UnityToTSDK.GetMatchSeriesList2;
                req.iSeriesId = 0;
                req.nMatchId = matchId;
                GameManager.GetTsdkManager().OnRenviNor(req);
            }

            /// <summary>
            /// 启动比赛游戏。
            /// </summary>
            /// <param name="seriesId">分组赛的唯一标识，由游戏创建时赋予各组。</param>
            /// <param name="gameId">游戏的唯一标识。</param>
            public static void StartGame(int seriesId, int gameId, Action<RenviNor.CTSvrInfo, byte[], int> success, Action<Error, int?> failure)
            {
                // A time-limited handler with a limit of 8 waits for the start notification, and
                // expiry reports TIMEOUT with no errNo. On success the callback gets the raw
                // ticket bytes and length; the ticket is decoded to a string only for the log.
                GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.RspStartGame>(
                    RenviNor.TSDKToUnity.OnNotifyStartMatchGame, (ILen, message) =>
                    {
                        if (message.nResultID == 0)
                        {
                            var serverInfo = message.stSvrInfo;
                            Logger.Log(LOG_PREFIX + "Start game {0} with ticket {1}", serverInfo, TSDKWrapper.GetString(message.szTicketKey, message.nTicketKeyLen, 0));
                            success(serverInfo, message.szTicketKey, message.nTicketKeyLen);
                        }
                        else
                        {
                            Logger.Log(LOG_PREFIX + "Start Game Failure ({0})", (int)message.nResultID);
                            failure(Error.RSP_FAILURE, message.nResultID);
                        }
                    }, () =>
                    {
                        failure(Error.TIMEOUT, null);
                    }, 8);
                RenviNor.ReqStartGame req = default(RenviNor.ReqStartGame);
                req.cmdId = (int)RenviNor.UnityToTSDK.ReqStartMatchGame;
                req.nSeriesId = seriesId;
                req.nGameId = gameId;
                GameManager.GetTsdkManager().OnRenviNor(req);
            }

            /// <summary>
            /// Sent as shLifeStyle on every enter-room request, including re-entry.
            /// </summary>
            const short LIFESTYLE_OLYMPIC_MATCH = 3;

            /// <summary>
            /// Success and failure handlers are registered before the request goes out. The failure
            /// reply passes iRetVA as errNo, except for the guest resultID, which triggers no
            /// callback here.
            /// </summary>
            public static void EnterRoom(RenviNor.CTSvrInfo server,byte[] ticketArray,int ticketLen, Action<RenviNor.T2UMsgEnterRoom> success, Action<Error, int?> failure)
            {
                Logger.Log ("OlympicEnter EnterRoom ");
                GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgEnterRoom>(
                    RenviNor.TSDKToUnity.RspEnterRoomSuccess, true, (ILen, message) =>
                    {
                        Logger.Log(LOG_PREFIX + "Enter Room Success");
                        success(message);
                    });
                GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UOnEnterRoomFailedResult>(
                    RenviNor.TSDKToUnity.RspEnterRoomFailed, false, (x, y) =>
                    {
                        Logger.Log(LOG_PREFIX + "Enter Room Failed iRetVA =" + y.iRetVA);
                        if (y.resultID != 123040018)//游客登录比赛进不去直接退出
                            failure(Error.ENTER_ROOM_FAILED, y.iRetVA);
                    });

                try
                {
                    RenviNor.U2TMsgEnterRoom req = default(RenviNor.U2TMsgEnterRoom);
                    req.cmdId = (int)RenviNor.UnityToTSDK.EnterRoom;
                    // Server and room ids are narrowed to short and the scene id to uint, so they
                    // must fit those ranges to arrive unchanged.
                    req.shSvrID = (short)server.iServerId;
                    req.shRoomID = (short)server.iRoomId;
                    req.unSceneID = (uint)server.iSceneId;
                    req.shLifeStyle = LIFESTYLE_OLYMPIC_MATCH;
                    // The key buffer is fixed at 128 bytes and the loop copies the whole
                    // ticketArray, so a longer ticket throws before the request is sent; the catch
                    // only logs it. nTicketKeyLen carries the meaningful length separately.
                    req.szTicketKey = new byte[128];
                    for (int i = 0; i < ticketArray.Length; i++)
                    {
                        req.szTicketKey[i] = ticketArray[i];
                    }
                    req.nTicketKeyLen = ticketLen;
                    GameManager.GetTsdkManager().OnRenviNor(req);
                }
                catch (Exception ex)
                {
                    Logger.Log(LOG_PREFIX + "Enter Room Failed Exception = " + ex.Message);
                }
                
            }
        }
    }
}
