/*
 * Shares a friend-room invitation through the Apollo SNS service. Invite checks that login info
 * exists and that the platform app is installed, then starts a coroutine for QQ or Wechat. Both
 * coroutines build the title and description from LocalStorage room and rank info and send the
 * share. They then tell TSDK which room was shared through SendNotifyInvitePlat and report the
 * invite. Two static helpers turn bytes into text of '0' and '1' characters.
 */
using Apollo;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class QGInviteFriends : MonoBehaviour
{
    /// <summary>
    /// Returns after an alert when account info is null or the platform app is missing; accounts on
    /// any other platform get no share.
    /// </summary>
    public void Invite(string sceneTips)
    {

        //调用微信/QQ分享
        IApolloSnsService service = IApollo.Instance.GetService(1) as IApolloSnsService;
        string iconPath = DirectoryTool.LocalPathToStreamingAssetsPath("icon.png");
        string iconName = "androidqq";

        IApolloAccountService acntService = IApollo.Instance.GetAccountService();
        var accountInfo = LoginManager.GetAccountInfo(false);
        if (accountInfo == null)
        {
            Alert.ShowLoginTokenExpiredAlert();
            return;
        }
        if (!acntService.IsPlatformInstalled(accountInfo.Platform))
        {
            Alert.ShowPlatformNotInstallAlert(accountInfo.Platform);
            return;
        }
        if (accountInfo.Platform == ApolloPlatform.QQ)
        {
            // The link carries the account OpenId, and the string form of
            // LocalStorage.FriendRoomInfo as the gamedata parameter.
            String url = string.Format("https://gamecenter.qq.com/gcjump?appid={0}&pf=invite&from={1}&plat=qq&originuin={2}&ADTAG=gameobj.msg_invite&gamedata={3}", "YOUR_QQ_APPID", iconName, accountInfo.OpenId, LocalStorage.FriendRoomInfo.ToString());
            Logger.Log("atr >> invite url = " + url);
            StartCoroutine(SendToQQ(service, "icon.png", iconPath, url, sceneTips));
        }
        else if (accountInfo.Platform == ApolloPlatform.Wechat)
        {        
            StartCoroutine(SendToWeixin(service, iconPath, LocalStorage.FriendRoomInfo.ToString(), sceneTips));
        }
    }
    /// <summary>
    /// The QQ call takes a file path, so the icon is copied from localIcon into persistentDataPath
    /// once and reused by later invites.
    /// </summary>
    IEnumerator SendToQQ(IApolloSnsService service, string iconName, string localIcon, string url, string sceneTips)
    {
        //检查本地文件夹中是否存在对应的icon，如果不存在，则下载到本地并分享
        string iconPath = Application.persistentDataPath + "/" + iconName;
        if (!File.Exists(iconPath))
        {
            WWW request = new WWW(localIcon);
            yield return request;
            File.WriteAllBytes(iconPath, request.bytes);
        }

        string title = "房主：" + LocalStorage.FriendRecordRankInfo.playMethod.ownerNickName + " 开房打升级速来";
        string describe = "房间号：" + LocalStorage.FriendRoomInfo.RoomId + "  " + LocalStorage.FriendRecordRankInfo.playMethod.modle +  
                          "  " +  LocalStorage.FriendRecordRankInfo.maxRound + "局  " + LocalStorage.FriendRecordRankInfo.playMethod.extraModele;
        service.SendToQQ(ApolloShareScene.QSession, title, describe, url, iconPath);

        // The room ID and key are sent with their stored lengths, taken from the same
        // FriendRoomInfo that the link and description use.
        GameManager.GetTsdkManager().SendNotifyInvitePlat(LocalStorage.FriendRoomInfo.RoomId, LocalStorage.FriendRoomInfo.RoomIdLength, LocalStorage.FriendRoomInfo.RoomKey, LocalStorage.FriendRoomInfo.RoomKeyLength);
        ValviDor.Report.UserBehavior.Invite();
        yield return null;
    }

    /// <summary>
    /// Unlike the QQ path, the icon is loaded from icon on every call and passed as bytes with
    /// their length. dateInfo, the room info string, is the last argument.
    /// </summary>
    IEnumerator SendToWeixin(IApolloSnsService service, string icon, string dateInfo, string sceneTips)
    {
        Logger.Log("atr >> start send to weixin dateInfo = " + dateInfo);
        WWW request = new WWW(icon);
        yield return request;
        string title = "房主：" + LocalStorage.FriendRecordRankInfo.playMethod.ownerNickName + " 开房打升级速来";
        string describe = "房间号：" + LocalStorage.FriendRoomInfo.RoomId + "  " + LocalStorage.FriendRecordRankInfo.playMethod.modle + 
                          "  " +  LocalStorage.FriendRecordRankInfo.maxRound + "局  " + LocalStorage.FriendRecordRankInfo.playMethod.extraModele;
        service.SendToWeixin(title, describe, "MSG_INVITE", request.bytes,
            request.bytes.Length, dateInfo);       
       
        GameManager.GetTsdkManager().SendNotifyInvitePlat(LocalStorage.FriendRoomInfo.RoomId, LocalStorage.FriendRoomInfo.RoomIdLength, LocalStorage.FriendRoomInfo.RoomKey, LocalStorage.FriendRoomInfo.RoomKeyLength);
        ValviDor.Report.UserBehavior.Invite();
        yield return null;
    }

    /// <summary>
    /// Example: {5, 255} gives "0000010111111111"; the builder is sized at eight characters per
    /// byte.
    /// </summary>
    private static string ByteArrayToBinaryString(byte[] byteArray)
    {
        int count = byteArray.Length * 8;//ByteArray Lenght*8(1byte 等于8 bits)
        StringBuilder content = new StringBuilder(count);
        for (int i = 0; i < byteArray.Length; i++)
        {
            content.Append(byte2BinString(byteArray[i]));//这里只是拼接字符串的办法，当然也可以将byte转化为char然后append
        }
        return content.ToString();
    }

    private static string byte2BinString(byte b)
    {
        // Convert.ToString(b, 2) drops leading zeros, so 5 gives "101", and PadLeft makes it
        // "00000101".
        return Convert.ToString(b, 2).PadLeft(8, '0');
    }
}
