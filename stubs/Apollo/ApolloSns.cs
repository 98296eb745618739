// Stand-in for the Apollo sign-in SDK's sharing service (vendor code, not available). Nothing is
// sent anywhere: each call logs what it would share and reports success to onShareEvent.
using UnityEngine;

namespace Apollo
{
    public enum ApolloShareScene
    {
        Timeline = 0,
        WX_TIMELINE = 0,
        Session = 1,
        WX_FRIEND = 1,
        Qzone = 1,
        QQ_ZONE = 1,
        Qq = 2,
        QSession = 2,
        QQ_FRIEND_SESSION = 2,
    }

    // The share result's codes are the SDK's common results.
    public static class ApolloShareResultCode
    {
        public const ApolloResult SUCCESS = ApolloResult.Success;
    }

    public class ApolloShareResult
    {
        public ApolloPlatform platform;
        public ApolloResult result;
        public string drescription;
    }

    public delegate void ApolloShareHandle(ApolloShareResult shareResponseInfo);

    public interface IApolloSnsService : IApolloService
    {
        event ApolloShareHandle onShareEvent;

        void SendToQQ(ApolloShareScene scene, string title, string summary, string targetUrl, string imgUrl);
        void SendToQQWithPhoto(ApolloShareScene scene, string imgFilePath);
        void SendToQQGameFriend(int act, string friendOpenId, string title, string summary, string targetUrl, string imgUrl, string previewText, string gameTag, string msdkExtInfo);
        void SendToWeixin(string title, string desc, string mediaTagName, byte[] thumbImgData, int thumbDataLen, string messageExt);
        void SendToWeixinWithUrl(ApolloShareScene scene, string title, string desc, string url, string mediaTagName, byte[] thumbImgData, int thumbDataLen, string messageExt);
        void SendToWeixinWithPhoto(ApolloShareScene scene, string mediaTagName, byte[] imgData, int dataLen, string messageExt, string messageAction);
        void SendToWXGameFriend(string friendOpenId, string title, string desc, string mediaId, string messageExt, string mediaTagName, string msdkExtInfo);
    }

    internal class ApolloSnsService : IApolloSnsService
    {
        public event ApolloShareHandle onShareEvent;

        public void SendToQQ(ApolloShareScene scene, string title, string summary, string targetUrl, string imgUrl)
        {
            Shared(ApolloPlatform.QQ, scene + " \"" + title + "\" " + summary + " " + targetUrl);
        }

        public void SendToQQWithPhoto(ApolloShareScene scene, string imgFilePath)
        {
            Shared(ApolloPlatform.QQ, scene + " photo " + imgFilePath);
        }

        public void SendToQQGameFriend(int act, string friendOpenId, string title, string summary, string targetUrl, string imgUrl, string previewText, string gameTag, string msdkExtInfo)
        {
            Shared(ApolloPlatform.QQ, "to " + friendOpenId + " \"" + title + "\" " + summary + " " + targetUrl);
        }

        public void SendToWeixin(string title, string desc, string mediaTagName, byte[] thumbImgData, int thumbDataLen, string messageExt)
        {
            Shared(ApolloPlatform.Wechat, "\"" + title + "\" " + desc + " " + messageExt);
        }

        public void SendToWeixinWithUrl(ApolloShareScene scene, string title, string desc, string url, string mediaTagName, byte[] thumbImgData, int thumbDataLen, string messageExt)
        {
            Shared(ApolloPlatform.Wechat, scene + " \"" + title + "\" " + desc + " " + url);
        }

        public void SendToWeixinWithPhoto(ApolloShareScene scene, string mediaTagName, byte[] imgData, int dataLen, string messageExt, string messageAction)
        {
            Shared(ApolloPlatform.Wechat, scene + " photo of " + dataLen + " bytes");
        }

        public void SendToWXGameFriend(string friendOpenId, string title, string desc, string mediaId, string messageExt, string mediaTagName, string msdkExtInfo)
        {
            Shared(ApolloPlatform.Wechat, "to " + friendOpenId + " \"" + title + "\" " + desc);
        }

        private void Shared(ApolloPlatform platform, string what)
        {
            Debug.Log("Apollo stand-in: share to " + platform + ": " + what);
            ApolloObjectManager.Post(() =>
            {
                if (onShareEvent != null)
                {
                    onShareEvent(new ApolloShareResult { platform = platform, result = ApolloResult.Success, drescription = string.Empty });
                }
            });
        }
    }
}
