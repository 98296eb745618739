using System.Collections;
using System.Collections.Generic;
using Apollo;
using UnityEngine;
using ValviDor.Report;
using UserBehavior = ValviDor.Report.UserBehavior;

public class ScreenshotShare : MonoBehaviour
{
    private bool b_Tricking;
    private float f_CurTime;
    private float f_TriggerTime;
    private UIButton tuiChuButton;
    private UIButton shareSession;
    private UIButton snsButton;
    private bool lastRequestIsSession;
    private bool haveShare;

    private string mstrImagePath = string.Empty;

    private void Awake()
    {
        b_Tricking = true;
        f_CurTime = 0;
        f_TriggerTime = 5.0f;

        Logger.Log("[ScreenshotShare] Awake");

        shareSession = transform.Find("Share/ShareSession").GetComponent<UIButton>();

        snsButton = transform.Find("Share/ShareSns").GetComponent<UIButton>();
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            shareSession.transform.GetComponent<UISprite>().spriteName = "A3";
            shareSession.normalSprite = "A3";

            snsButton.transform.GetComponent<UISprite>().spriteName = "A5";
            snsButton.normalSprite = "A5";
        }
    }

    private void Start()
    {
        haveShare = false;
        StartCoroutine(WaitForClose(5));
    }

    private IEnumerator WaitForClose(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        OnClose();
    }

    public void OnEnable()
    {
        IApolloSnsService iService = IApollo.Instance.GetService(IService.SNS) as IApolloSnsService;
        iService.onShareEvent += OnShare;
    }

    public void OnDisable()
    {
        IApolloSnsService iService = IApollo.Instance.GetService(IService.SNS) as IApolloSnsService;
        iService.onShareEvent -= OnShare;
    }

    public void SetImagePath(string strImagePath)
    {
        mstrImagePath = strImagePath;
    }

    public static void ShowWindow(string strImagePath)
    {
        Logger.Log("ScreenshotShare ShowWindow CurrentPlatform:" + LoginManager.CurrentPlatform.ToString());
        if (LoginManager.CurrentPlatform != ApolloPlatform.Wechat && LoginManager.CurrentPlatform != ApolloPlatform.QQ)
        {
            return;
        }

        if (!IOSFunctionConfig.Enabled("share"))
        {
            return;
        }

        GameObject perfab = GameManager.GetResManager().LoadResource("Prefabs/ScreenshotSharePanel") as GameObject;
        if (perfab == null)
        {
            Logger.Log("ScreenshotShare Window not found !");
            return;
        }
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        GameObject obj = NGUITools.AddChild(uiRoot.gameObject, perfab);
        ScreenshotShare script = obj.GetComponent<ScreenshotShare>();
        if (script != null)
        {
            script.SetImagePath(strImagePath);
            Logger.Log("ScreenshotShare SetImagePath=" + strImagePath);
        }
        else
        {
            Logger.Log("ScreenshotShare script is none ");
        }
    }

    public void OnClose()
    {
        Logger.Log("[ScreenshotShare] OnClose");
        CancelInvoke("WaitForClose");
        Destroy(gameObject);
    }

    public void ShareSession()
    {
        Logger.Log("[ScreenshotShare] OnClick ShareSession");
        EnterShare(true);
    }

    public void ShareSNS()
    {
        Logger.Log("[ScreenshotShare] OnClick ShareSNS");
        EnterShare(false);
    }

    private void EnterShare(bool isSession)
    {
        Logger.Log("[ScreenshotShare] EnterShare isSession=" + isSession.ToString());
        IApolloAccountService accountService = IApollo.Instance.GetAccountService();
        if (!accountService.IsPlatformInstalled(LoginManager.CurrentPlatform))
        {
            Alert.ShowPlatformNotInstallAlert(LoginManager.CurrentPlatform);
            return;
        }

        if (mstrImagePath == string.Empty)
        {
            Logger.Log("Error:: EnterShare mstrImagePath == none");
            return;
        }

        StartCoroutine(ExecuteShare(isSession));
    }

    public IEnumerator ExecuteShare(bool isSession)
    {
        lastRequestIsSession = isSession;
        Logger.Log("[ScreenshotShare] ExecuteShare mstrImagePath=" + mstrImagePath);
        Logger.Log("[ScreenshotShare] Unity Application.persistentDataPath=" + Application.persistentDataPath);
#if UNITY_EDITOR
        yield return new WaitForEndOfFrame();
#else
        yield return new WaitForEndOfFrame();
#endif

        WWW www = new WWW("file://" + mstrImagePath);
        // Wait for www to complete
        yield return www;

        // Just consider it as invalid png image if the data length is not larger than 8 (magic number length).
        if (www.bytes.Length < 8)
        {
            Logger.Log("[ScreenshotShare] Directly load failed: image data is empty or too small");
            Logger.Log("[ScreenshotShare] WWW load failed Error=" + www.error);
            yield break;
        }

        IApolloSnsService service = IApollo.Instance.GetService(IService.SNS) as IApolloSnsService;

        if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
        {
            ApolloShareScene toScene = isSession ? ApolloShareScene.Qq : ApolloShareScene.Qzone;
            service.SendToQQWithPhoto(toScene, mstrImagePath);
        }
        else
        {
            ApolloShareScene toScene = isSession ? ApolloShareScene.Session : ApolloShareScene.Timeline;
            service.SendToWeixinWithPhoto(toScene, "MSG_SHARE_WIN", www.bytes, www.bytes.Length, string.Empty, "WECHAT_SNS_JUMP_APP");
        }
        haveShare = true;
    }

    private void OnShare(ApolloShareResult shareResponseInfo)
    {
        Logger.Log("ShareCommon OnShare lastRequestIsSession=" + lastRequestIsSession + " shareResponseInfo.result=" + shareResponseInfo.result);

        if (shareResponseInfo.result == ApolloShareResultCode.SUCCESS && haveShare)
        {
            haveShare = false;
            if (LocalStorage.shareActivityData.result == 3)
            {
                GameManager.GetTsdkManager().NotifyShareSucc();
            }
            {
                UserBehavior.ShareType shareType = UserBehavior.ShareType.QQScreenshot;
                if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
                {
                    shareType = UserBehavior.ShareType.WXScreenshot;
                }

                UserBehavior.Share(shareType);
                OnClose();
            }
        }
        else
        {
            OnClose();
        }
    }
}
