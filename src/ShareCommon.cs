using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Apollo;
using ValviDor.Report;
using UnityEngine;

public class ShareCommon : MonoBehaviour
{
    public UITexture Image;
    public UIButton SnsButton;
    private bool lastRequestIsSession;
    private bool haveShare;

    public static bool HasSharedToSns { get; private set; }

    public static bool HasShowShareOnce
    {
        set
        {
            // 当有弹出一次的时候，微信分享才无法分享
            if (value == false)
            {
                HasSharedToSns = false;
            }
        }
    }

    public void OnEnable()
    {
        haveShare = false;
        IApolloSnsService iService = IApollo.Instance.GetService(IService.SNS) as IApolloSnsService;
        iService.onShareEvent += OnShare;
    }

    public void OnDisable()
    {
        IApolloSnsService iService = IApollo.Instance.GetService(IService.SNS) as IApolloSnsService;
        iService.onShareEvent -= OnShare;
    }

    public void CheckShare(bool isSession, Action captureBegan = null, Action captureEnd = null)
    {
        IApolloAccountService accountService = IApollo.Instance.GetAccountService();
        if (!accountService.IsPlatformInstalled(LoginManager.CurrentPlatform))
        {
            Alert.ShowPlatformNotInstallAlert(LoginManager.CurrentPlatform);
            return;
        }

        StartCoroutine(ExecuteShare(isSession, captureBegan, captureEnd));
    }

    public IEnumerator ExecuteShare(bool isSession, Action captureBegan, Action captureEnd)
    {
        if (captureBegan != null)
        {
            captureBegan();
        }
        Logger.Log("MATCH [Share] ExecuteShare");
#if UNITY_EDITOR
        yield return new WaitForEndOfFrame();
#else
        yield return new WaitForEndOfFrame();
#endif
        byte[] buffer = null;

        int width = Image.width;
        int height = Image.height;
        Vector3 position = Image.transform.localPosition;
        Camera camera = FindObjectOfType<Camera>();

        int CAPTURE_SPACING = 5;
        
        var capturePositionLD = camera.WorldToScreenPoint(Image.transform.parent.TransformPoint(new Vector3(position.x - width / 2 + CAPTURE_SPACING, position.y - height / 2 + CAPTURE_SPACING, position.z)));
        var capturePositionRU = camera.WorldToScreenPoint(Image.transform.parent.TransformPoint(new Vector3(position.x + width / 2 - CAPTURE_SPACING, position.y + height / 2 - CAPTURE_SPACING, position.z)));
        int captureWidth = (int)(capturePositionRU.x - capturePositionLD.x);
        int captureHeight = (int)(capturePositionRU.y - capturePositionLD.y);

        // Create a texture the size of the capture area, RGB24 format
        Texture2D tex = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(capturePositionLD.x, capturePositionLD.y, captureWidth, captureHeight), 0, 0);
        tex.Apply();

        // 结束截图
        if (captureEnd != null)
        {
            captureEnd();
        }
        Logger.Log("MATCH [Share] captureEnd");

        buffer = tex.EncodeToPNG();
        Destroy(tex);
        tex = null;

        lastRequestIsSession = isSession;

        IApolloSnsService service = IApollo.Instance.GetService(IService.SNS) as IApolloSnsService;
        if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
        {
            var scene = isSession ? ApolloShareScene.Qq : ApolloShareScene.Qzone;
            string imagePath = string.Format("{0}/share{1}.png", Application.persistentDataPath, DateTime.Now.Ticks);
            File.WriteAllBytes(imagePath, buffer);
            service.SendToQQWithPhoto(scene, imagePath);
        }
        else
        {
            var scene = isSession ? ApolloShareScene.Session : ApolloShareScene.Timeline;
            service.SendToWeixinWithPhoto(scene, "MSG_SHARE_WIN", buffer, buffer.Length, string.Empty, "WECHAT_SNS_JUMP_APP");
        }
        // 发送红包结果要用
        haveShare = true;
    }

    private void OnShare(ApolloShareResult shareResponseInfo)
    {
        Logger.Log("ShareCommon OnShare lastRequestIsSession=" + lastRequestIsSession + " shareResponseInfo.result=" + shareResponseInfo.result);
        if (!lastRequestIsSession && shareResponseInfo.result == ApolloShareResultCode.SUCCESS)
        {
            SnsButton.isEnabled = false;
            HasSharedToSns = true;
        }

        if (shareResponseInfo.result == ApolloShareResultCode.SUCCESS && haveShare)
        {
            haveShare = false;

            if (LocalStorage.shareActivityData.result == 3)
            {
                GameManager.GetTsdkManager().NotifyShareSucc();
            }

            UserBehavior.ShareType shareType;
            if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
            {
                if (lastRequestIsSession)
                {
                    shareType = UserBehavior.ShareType.QQpointtopoint;
                }
                else
                {
                    shareType = UserBehavior.ShareType.Qzone;
                }
            }
            else
            {
                if (lastRequestIsSession)
                {
                    shareType = UserBehavior.ShareType.WCpointtopoint;
                }
                else
                {
                    shareType = UserBehavior.ShareType.WCtimeline;
                }
            }

            if (ValviDor.Model.PlaySceneData.Instance.isFriendRoom)
            {
                UserBehavior.FriendRoomReport(UserBehavior.FriendReportType.FRT_ShareResult);
            }
            UserBehavior.Share(shareType);
        }
    }
}
