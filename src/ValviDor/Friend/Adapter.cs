using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ValviDor.Friend
{
    public partial class Adapter
    {
        #region Types
        /// <summary>
        /// Failure listeners receive null when the failure is not tied to one player, as with a
        /// preference timeout.
        /// </summary>
        public delegate void ActionWithOptionalUin(uint? uin = null);
        #endregion

        private FriendManager Manager;

        #region Events
        public static event Action<uint> OnAnyActionSuccess;

        public static event ActionWithOptionalUin OnAnyActionFailure;
        #endregion

        public Adapter(FriendManager _man)
        {
            Manager = _man;

            RegisterHandler();
        }

        #region Initiative methods, a.k.a the calling protocol
        /// <summary>
        /// 对某人执行指定的好友操作
        /// </summary>
        /// <param name="account">对方的账号类型，QQ 或者是微信。</param>
        public void DoAction(Action action, uint uin, TSDKPlatform account)
        {
            // Guest accounts are rejected before anything is sent, so no result callback or prompt
            // follows.
            if (account == TSDKPlatform.Guest) {
                Logger.Log(string.Format(
                    "Friend, Action: action to account type \"{0}\" is not supported",
                    account
                ));
                return;
            }

            RenviNor.U2TMsgFriendAction U2TMsg;
            U2TMsg.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendAction;
            U2TMsg.action = (int)action;
            U2TMsg.uin = uin;

            // Any platform other than WeChat or QQ is sent as account type 0.
            U2TMsg.accountType = 0;
            switch (account) {
            case TSDKPlatform.WeChat: U2TMsg.accountType = 1; break;
            case TSDKPlatform.QQ: U2TMsg.accountType = 2; break;
            }

            // Own nickname and avatar are sent as fixed 256-byte buffers.
            U2TMsg.myNickname = TSDKWrapper.GetBytes(LocalStorage.NickString,  256);
            U2TMsg.myAvatarUrl = TSDKWrapper.GetBytes(LocalStorage.AvatarUrl,  256);

            // The result handler must be registered before the message is sent so that a quick
            // reply is not missed; after 30 seconds without a reply, a network failure prompt is
            // shown.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UFriendAction>(RenviNor.TSDKToUnity.OnNotifyFriendAction, OnActionResult, () => {
                Manager.Prompt.ShowNetworkFailure();
            }, 30);

            GameManager.GetTsdkManager().OnRenviNor(U2TMsg);
            Logger.Log(string.Format(
                "Friend, Action: Action {0} to {1} ({2}) is invoking.",
                U2TMsg.action, U2TMsg.uin, U2TMsg.accountType
            ));
        }

        /// <summary>
        /// Only logs, so RefreshList never loads anything.
        /// </summary>
        public void GetList()
        {
            Logger.Log("Friend, List: Friend list requesting is not yet supported.");
        }
        public void GetRequestList()
        {
            RenviNor.U2TMsgCommon U2TMsg;
            U2TMsg.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendRequestReadList;

            GameManager.GetTsdkManager().OnRenviNor(U2TMsg);

            Logger.Log(string.Format("Friend, Request: Requesting request list."));
        }

        public void GetPreferenceReceiveRequest()
        {
            Logger.Log("Friend, Preference: Asking server whether I receive request.");

            RenviNor.U2TMsgCommon U2TMsg;
            U2TMsg.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendPreferenceGetReceiveRequest;

            GameManager.GetTsdkManager().OnRenviNor(U2TMsg);
        }

        public void SetPreferenceReceiveRequest(bool value)
        {
            Logger.Log(string.Format(
                "Friend, Preference: Asking server to {0} receive request.",
                value ? "DO" : "DON'T"
            ));
            RenviNor.U2TMsgFriendPreferenceSetReceiveRequest U2TMsg;
            U2TMsg.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendPreferenceSetReceiveRequest;
            U2TMsg.value = value ? 1 : 0;

            // On timeout, failure listeners are also told, with no uin, so any control waiting on
            // the change can reset.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgFriendPreferenceSetReceiveRequest>(RenviNor.TSDKToUnity.OnNotifyFriendPreferenceSetReceiveRequest, OnPreferenceSetReceiveRequest, () =>
            {
                Manager.Prompt.ShowNetworkFailure();

                OnAnyActionFailure?.Invoke(null);
            }, 30);

            GameManager.GetTsdkManager().OnRenviNor(U2TMsg);
        }
        #endregion

        /// <summary>
        /// 预先向TSDK注册一个广泛使用的好友相关事件的处理程序。
        /// 该程序是自动的，无需在文件中其他地方手动触发。
        /// </summary>
        private void RegisterGenericNotify()
        {
            RenviNor.U2TMsgCommon U2TMsg;
            U2TMsg.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendGenericNotifyRegister;

            GameManager.GetTsdkManager().OnRenviNor(U2TMsg);
            Logger.Log(string.Format(
                "Friend, notification: TSDK registration (23104)."
            ));
        }

        #region Callback
        /// <summary>
        /// Static so the handler carries no instance; the manager is always fetched from
        /// GameManager.
        /// </summary>
        private static void OnActionResult(int ILen, RenviNor.T2UFriendAction Msg)
        {
            int actualResult = Msg.result;
            // Result 22 on accept and result 20 on remove are treated as success, the same as 0.
            if(Msg.action == (int)Action.Accept && Msg.result == 22) actualResult = 0;
            if(Msg.action == (int)Action.Remove && Msg.result == 20) actualResult = 0;

            Logger.Log(string.Format(
                "Friend, Action: Action {0} to {1} ({2}) has been invoked. (Result: {3})",
                Msg.action, Msg.uin, Msg.accountType, Msg.result
            ));
            if (actualResult == 0) { // success
                switch((Action)Msg.action) {
                case Action.Add:
                    GameManager.GetFriendManager().Prompt.ShowRequestSuccess();
                    GameManager.GetFriendManager().Events.OnRequestSentInvoke(Msg.uin);
                    break;
                case Action.Accept:
                    // Find must run before Remove, or the prompt would get no request to show.
                    GameManager.GetFriendManager().Prompt.ShowAcceptSuccess(GameManager.GetFriendManager().Requests.Find(Msg.uin));
                    GameManager.GetFriendManager().Requests.Remove(Msg.uin);
                    GameManager.GetFriendManager().RefreshList();
                    break;
                case Action.Decline:
                    GameManager.GetFriendManager().Prompt.ShowDeclineSuccess();
                    GameManager.GetFriendManager().Requests.Remove(Msg.uin);
                    GameManager.GetFriendManager().RefreshList();
                    break;
                case Action.Remove:
                    GameManager.GetFriendManager().Prompt.ShowRemoveSuccess(Msg.uin);
                    GameManager.GetFriendManager().Events.OnRemoveFriendInvoke();
                    break;
                }
                OnAnyActionSuccess?.Invoke(Msg.uin);
                // 若成功，将个人信息面板关掉
                var obj = RankingPersonalInfoWrapper.FindExistingPanel(Msg.uin);
                if(obj != null)
                {
                    UIManager.GetInstance().HideWindow(WindowID.WindowID_PersonalInfo);
                }
            } else {
                // Codes the generic prompt does not handle fall back to an action-specific error
                // message.
                var handled = GameManager.GetFriendManager().Prompt.ShowGenericMessage(Msg.result);

                if (!handled) {
                    GameManager.GetFriendManager().Prompt.ShowFriendActionErrorCode(Msg.action, Msg.result);
                }
                OnAnyActionFailure?.Invoke(Msg.uin);
            }
        }

        private static void OnGetRequestList(FriendManager Manager, RenviNor.T2UFriendRequestList Msg) {
            if (Msg.result != 0) {
                global::Prompt.Show(string.Format(
                    "获取好友请求列表失败。（{0}）",
                    Msg.result
                ), global::Prompt.PromptPosition.CENTER);
                return;
            }

            Logger.Log(string.Format(
                "Friend, Request: request list has been loaded. {0} requests pending.",
                Msg.requestCount
            ));
            // The list is rebuilt from scratch; if the request fails, it returns early and the old
            // list stays as it was.
            Manager.Requests.Clear();
            for (int i = 0; i < Msg.requestCount; i++)
            {
                // 调换 requests 数组内的顺序，把倒数第 i 个放到正数第 i 个
                RenviNor.T2UFriendRequestItem requestItem = Msg.requests[Msg.requestCount - i - 1];
                uint uin = requestItem.uin;
                int accountType = requestItem.accountType;
                // Unknown type codes become NotSpecified, not an error.
                TSDKPlatform account = TSDKPlatform.NotSpecified;
                switch(accountType) {
                case 1: account = TSDKPlatform.WeChat; break;
                case 2: account = TSDKPlatform.QQ; break;
                case 5: account = TSDKPlatform.Guest; break;
                }
                string nickname = TSDKWrapper.GetString(requestItem.nickname);
                string avatarUrl = TSDKWrapper.GetString(requestItem.avatarUrl);
                // requestTime is Unix seconds in UTC, turned into local time; e.g. 86400 is
                // 1970-01-02 00:00 UTC.
                DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(requestItem.requestTime).ToLocalTime();
                Manager.Requests.Add(new ValviDor.Friend.Request(
                    uin, account, nickname, avatarUrl, time
                ));
            }
        }
        private static void OnGenericNotify(FriendManager Manager, RenviNor.T2UFriendGenericNotify Msg) {
            Manager.Events.OnNotificationInvoke();

            var nickname = TSDKWrapper.GetString(Msg.nickname);
            // An empty nickname falls back to a generic word so the prompt still reads as a
            // sentence.
            if(nickname == string.Empty) nickname = "对方";

            switch(Msg.notifyType) {
            case 1:
                Logger.Log("Friend, Notification: new friend request has just arrived.");
                Manager.Events.OnNotificationOfNewRequestArrivedInvoke(Msg.uin);
                // A new request triggers a full reload of the list, and the panel re-renders from
                // that reload.
                Manager.RefreshRequestList();
            break;
            case 2:
                Logger.Log(string.Format(
                    "Friend, Notification: {0}({1}) just accepted your friend request.",
                    Msg.uin, Msg.accountType
                ));
                Manager.Prompt.TopPrompt(string.Format("您和{0}已经是游戏好友啦！", nickname));
            break;
            case 3:
                Logger.Log(string.Format(
                    "Friend, Notification: {0}({1}) just declined your friend request.",
                    Msg.uin, Msg.accountType
                ));
                Manager.Prompt.TopPrompt(string.Format("申请加好友失败，{0}只想专心游戏，暂时不要打扰哈！", nickname));
            break;
            default:
                Logger.Log(string.Format(
                    "Friend, Notification: unknown notification with type {0} has just arrived.",
                    Msg.notifyType
                ));
            break;
            }
        }
        private static void OnPreferenceGetReceiveRequest(FriendManager Manager, RenviNor.T2UMsgFriendPreferenceGetReceiveRequest Msg)
        {
            // A failed query leaves the local value unchanged; any value other than 1 means off.
            if (Msg.actionResult == 0)
            {
                if(Msg.value == 1)
                {
                    Manager.EnableRequest.SetLocalValue(true);
                    Logger.Log("Friend, Preference: server reports you DO receive friend requests.");
                }
                else
                {
                    Manager.EnableRequest.SetLocalValue(false);
                    Logger.Log("Friend, Preference: server reports you DON'T receive friend requests.");
                }
            }
        }
        private static void OnPreferenceSetReceiveRequest(int ILen, RenviNor.T2UMsgFriendPreferenceSetReceiveRequest Msg)
        {
            if (Msg.actionResult == 0)
            {
                Logger.Log(string.Format("Friend, Preference: server has successfully received your setting value {0}.", Msg.value));
                // On success, the value is read back from the server instead of storing the sent
                // value, so the local state follows the server.
                GameManager.GetFriendManager().EnableRequest.FetchServerValue();
            }
        }
        #endregion

        #region Registry
        /// <summary>
        /// 向 TSDK 注册程序用到的一整套事件处理程序
        /// </summary>
        public void RegisterHandler()
        {
            GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UFriendList>(RenviNor.TSDKToUnity.OnNotifyFriendReadList, false, delegate(int T2UMsgLen, RenviNor.T2UFriendList T2UMsg) {
                OnGetList(Manager, T2UMsg);
            });
            GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UFriendRequestList>(RenviNor.TSDKToUnity.OnNotifyFriendRequestReadList, false, delegate(int T2UMsgLen, RenviNor.T2UFriendRequestList T2UMsg) {
                OnGetRequestList(Manager, T2UMsg);
            });

            // The notification subscription message is sent to the SDK before its handler is
            // registered.
            RegisterGenericNotify();
            GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UFriendGenericNotify>(RenviNor.TSDKToUnity.OnNotifyFriendGenericNotify, false, delegate(int T2UMsgLen, RenviNor.T2UFriendGenericNotify T2UMsg)
            {
                OnGenericNotify(Manager, T2UMsg);
            });

            GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgFriendPreferenceGetReceiveRequest>(RenviNor.TSDKToUnity.OnNotifyFriendPreferenceGetReceiveRequest, false, delegate (int T2UMsgLen, RenviNor.T2UMsgFriendPreferenceGetReceiveRequest T2UMsg)
            {
                OnPreferenceGetReceiveRequest(Manager, T2UMsg);
            });
        }
        /// <summary>
        /// Only the action and list handlers are removed; the notification and preference handlers
        /// stay registered.
        /// </summary>
        private void UnregisterHandler()
        {
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyFriendAction);
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyFriendReadList);
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyFriendRequestReadList);
        }
        #endregion

        public void Destroy() {
            if (GameManager.GetTsdkManager() != null) {
                UnregisterHandler();
            }
        }
    }
}
