/*
 * Runs the friend-invite flow. Guests are sent to the account-change screen, and other players see
 * a confirmation box whose callback is Invite. Invite checks for a logged-in account and an
 * installed platform app, builds an invite URL carrying the player's OpenId, and starts a
 * coroutine that shares to QQ or Wechat depending on the account platform. Both coroutines record
 * the invite through UserBehavior after sending.
 */
using ValviDor;
using ValviDor.Report;
using UnityEngine;
using System.Collections;
using System.IO;
using Apollo;

public class AddQQorWXFriend : MonoBehaviour
{
    public static void CheckInvite()
    {
        if (LoginManager.IsGuest)
        {
            // FindObjectOfType returns the first active UIEventManager in the scene.
            UIEventManager eventManager = FindObjectOfType<UIEventManager>();
            eventManager.showGuestChangeAccount();
        }
        else
        {
            UIManager.GetInstance().ShowMessageBox("邀请好友一起玩，独乐乐不如众乐乐！", () => { }, Invite, false, "quedingbutton");
        }
    }

    static void Invite()
    {
        IApolloSnsService service = IApollo.Instance.GetService(1) as IApolloSnsService;

        // The icon is read from StreamingAssets, which the coroutines load through WWW rather than
        // direct file access.
        string icon = DirectoryTool.LocalPathToStreamingAssetsPath("icon.png");

        string androidqq = "androidqq";


        IApolloAccountService accout = IApollo.Instance.GetAccountService();
        var serverInfo = LoginManager.GetAccountInfo();
        // A missing account shows the token-expired alert, and no invite is sent.
        if (serverInfo == null)
        {
            Alert.ShowLoginTokenExpiredAlert();
            return;
        }
        if (!accout.IsPlatformInstalled(serverInfo.Platform))
        {
            Alert.ShowPlatformNotInstallAlert(serverInfo.Platform);
            return;
        }
        string url = string.Format("https://gamecenter.qq.com/gcjump?appid={0}" +
            "&pf=invite&from={1}&plat=qq&originuin={2}&ADTAG=gameobj.msg_invite", "YOUR_QQ_APP_ID", androidqq, serverInfo.OpenId);

        // Platforms other than QQ and Wechat match neither branch, so nothing is sent.
        if (serverInfo.Platform == Apollo.ApolloPlatform.QQ)
        {
            CoroutineManager.StartCoroutine(SendToQQ(service, "icon.png", icon, url));
        }
        else if (serverInfo.Platform == ApolloPlatform.Wechat)
        {
            CoroutineManager.StartCoroutine(SendToWeixin(service, icon));
        }
    }


    /// <summary>
    /// The QQ share takes a file path, so the icon is copied once into persistentDataPath. Later
    /// invites reuse the cached file and skip the WWW load.
    /// </summary>
    static IEnumerator SendToQQ(IApolloSnsService service, string iconName, string localIcon,string url)
    {
        string path = Application.persistentDataPath + "/" + iconName;
        if (!System.IO.File.Exists(path))
        {
            WWW request = new WWW(localIcon);
            yield return request;
            File.WriteAllBytes(path, request.bytes);
        }
        service.SendToQQ(ApolloShareScene.QSession, "[邀请]欢乐升级", "Hi，我在玩欢乐升级，快来一起玩吧！", url, path);
        UserBehavior.Invite();
        yield return null;
    }

    /// <summary>
    /// Loads the icon bytes on every call and passes them to the share with their length.
    /// </summary>
    static IEnumerator SendToWeixin(IApolloSnsService service, string icon)
    {
        WWW request = new WWW(icon);
        yield return request;
        service.SendToWeixin("[邀请]欢乐升级", "Hi，我在玩欢乐升级，快来一起玩吧！",
        "MSG_INVITE", request.bytes, request.bytes.Length, string.Empty);
        UserBehavior.Invite();
        yield return null;
    }
}
