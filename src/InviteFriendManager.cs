/*
 * While the component is enabled, it listens for three TSDK messages. Connect and disconnect
 * notices set LocalStorage.isSerConnect, and a connect also sends LocalStorage.queryDateInfo when
 * isQueryDateWait is set. A friend-invite message is copied into a FriendInvitedDataInfo, with its
 * strings decoded, its account type mapped and a size suffix added to the avatar URL. The copy is
 * then appended to LocalStorage.FriendInvaiteList and announced to any UIEventManager in the
 * scene. OnDisable unregisters the same three message IDs.
 */
using LitJson;
using System;
using System.Text;
using UnityEngine;
using Ver;
public class InviteFriendManager : MonoBehaviour
{
      void OnDisable()
    {
        // Skips unregistering when the TSDK manager is already gone.
        if (GameManager.GetTsdkManager() != null)
        {
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyFriendInvitedData);
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyFriendRoomSvrSucc);
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyFriendRoomSvrFaild);
            Logger.Log("GetQueryDateInfo: LocalStorage.OnDisableOnDisa======bleOnDisableOnDisable");
        }
    }
    void OnEnable()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.FriendInvitedDataDef>(
                RenviNor.TSDKToUnity.OnNotifyFriendInvitedData, false, OnreceiveFriendInvitedMsg);

        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.CRspQueryDate>(
                RenviNor.TSDKToUnity.OnNotifyFriendRoomSvrSucc, false, OnReceiveSerConnect);

        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.CRspQueryDate>(
                RenviNor.TSDKToUnity.OnNotifyFriendRoomSvrFaild, false, OnReceiveSerDisConnect);
    }

    private void OnReceiveSerConnect(int ILen, RenviNor.CRspQueryDate message)
    {
        LocalStorage.isSerConnect = true;
        Logger.Log("GetQueryDateInfo: LocalStorage.OnReceiveSerConnect=>{0}", LocalStorage.isSerConnect);
        // Clearing the flag after sending means a waiting query goes out once, not again on every
        // later connect notice.
        if (LocalStorage.isQueryDateWait == true)
        {
            GameManager.GetTsdkManager().OnRenviNor(LocalStorage.queryDateInfo);
            LocalStorage.isQueryDateWait = false;
        }
    }
    private void OnReceiveSerDisConnect(int ILen, RenviNor.CRspQueryDate message)
    {
        LocalStorage.isSerConnect = false;
        Logger.Log("GetQueryDateInfo: LocalStorage.OnReceiveSerDisConnect=>{0}", LocalStorage.isSerConnect);
    }

    //收到好友邀请同玩的消息
    void OnreceiveFriendInvitedMsg(int ILen, RenviNor.FriendInvitedDataDef message) 
    {
        Logger.Log("OnreceiveFriendInvitedMsg ===dwSceneID== >>{0}===={1}===={2}==={3}==={4}==={5}=={6}=={7}==={8}",
            message.dwSceneID, message.m_shNickLen, message.m_shAlbumURLLen, TSDKWrapper.GetString(message.m_abNick,0), TSDKWrapper.GetString(message.m_abAlbumURL,message.m_shAlbumURLLen,0),
            message.nDateIDLen,TSDKWrapper.GetString(message.szDateID,0),message.nDateStrLen,TSDKWrapper.GetString(message.szDateStr,message.nDateStrLen,0));
        // iAccountType starts as NotSpecified and is set by the switch below. szDateID is copied
        // unchanged, while the nick, avatar URL and szDateStr are decoded with
        // TSDKWrapper.GetString.
        RenviNor.FriendInvitedDataInfo friendInvite = new RenviNor.FriendInvitedDataInfo();
        friendInvite.dwUin = message.dwUin;
        friendInvite.iAccountType = TSDKPlatform.NotSpecified;
        friendInvite.dwSceneID = message.dwSceneID;
        friendInvite.m_shNickLen = message.m_shNickLen;
        friendInvite.m_shAlbumURLLen = message.m_shAlbumURLLen;
        friendInvite.m_abNick = TSDKWrapper.GetString(message.m_abNick, 0);
        friendInvite.m_abAlbumURL = TSDKWrapper.GetString(message.m_abAlbumURL, message.m_shAlbumURLLen, 0);
        friendInvite.nDateIDLen = message.nDateIDLen;
        friendInvite.szDateID = message.szDateID;
        friendInvite.nDateStrLen = message.nDateStrLen;
        friendInvite.szDateStr = TSDKWrapper.GetString(message.szDateStr, message.nDateStrLen, 0);
        // Raw type 1 maps to WeChat, 2 to QQ, and 3 and 5 to Guest; any other value keeps
        // NotSpecified.
        switch (message.iAccountType)
        {
            case 1:
                friendInvite.iAccountType = TSDKPlatform.WeChat;
                break;
            case 2:
                friendInvite.iAccountType = TSDKPlatform.QQ;
                break;
            case 3: //mobile
            case 5: //official
                friendInvite.iAccountType = TSDKPlatform.Guest;
                break;
        }
        
        Logger.Log("Before dispose friendInvite.m_abAlbumURL=" + friendInvite.m_abAlbumURL);
        /// <remarks>
        /// 已知：
        ///     地址返回的大小，QQ只有100*100，微信只有96*96
        /// </remarks>
        if( !friendInvite.m_abAlbumURL.EndsWith("/"))
        {
            // Ensures exactly one slash before the size suffix; a URL already ending in '/' is
            // left as it is.
            friendInvite.m_abAlbumURL += '/';
        }
        // Example: a QQ URL ending in "/a" becomes "/a/100" and a WeChat one becomes "/a/96".
        // Guest and NotSpecified URLs only get the trailing slash.
        if(friendInvite.iAccountType == TSDKPlatform.QQ)
        {
            friendInvite.m_abAlbumURL += "100";
        }
        else if( friendInvite.iAccountType == TSDKPlatform.WeChat)
        {
            friendInvite.m_abAlbumURL += "96"; ;
        }
        Logger.Log("After dispose friendInvite.m_abAlbumURL=" + friendInvite.m_abAlbumURL);
        // The entry is appended without a duplicate check. The UI is told only if a UIEventManager
        // exists; otherwise the entry just waits in the list.
        LocalStorage.FriendInvaiteList.Add(friendInvite);
        UIEventManager ui = FindObjectOfType<UIEventManager>();
        if (ui)
        {
            ui.OnreceiveFriendInvitedMsg();
        }
    }
}
