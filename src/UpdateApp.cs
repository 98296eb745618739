/*
 * Drives a download-progress popup for an app package. StartUpdateProcess asks the SDK manager to
 * start the download, adds the DownloadProgress prefab under the UI root and passes the package
 * URL to Prepare. Start finds the labels and slider and registers two SDK message handlers.
 * Progress messages store byte counts, which Update turns into slider and megabyte text each
 * frame. The completion message either requests installation or retries once, and a repeated
 * failure shows a message box that quits. isDoable gates the per-frame refresh, and the handlers
 * are removed again in OnDisable.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class UpdateApp : MonoBehaviour
{
    public float magic = 100;//default  100

    private UILabel download_status;

    private UILabel tips;

    private UISlider progress_slider;

    private Int64 totalSize;

    private Int64 curSize;

    private bool isSmartUpdate;

    private bool isSuccess; // update app is successful

    private string fileCache;

    private bool isCompelled;

    private string errorDesp = string.Empty;

    private bool isDoable = true;

    private string apkPath = string.Empty;

    /// <summary>
    /// Counts failed downloads reported by OnDownloadOver; it chooses between an automatic retry
    /// and the quit dialog, and sets the install request's paramId.
    /// </summary>
    private int m_DownloadCnt;

    // Use this for initialization
    void Start()
    {
        // The child paths are fixed; if the prefab lacks one of them, Find returns null and
        // GetComponent throws here.
        download_status = transform.Find("Background/Speed").GetComponent<UILabel>();
        tips = transform.Find("Background/Tips").GetComponent<UILabel>();
        progress_slider = transform.Find("Background/Progress Bar").GetComponent<UISlider>();

        progress_slider.value = 0;
        download_status.text = string.Empty;
        tips.text = "正在下载资源，待会儿记得点安装哟！";
        m_DownloadCnt = 0;

        Logger.Log("UpdateApp Start");

        // Registration pairs with OnUnRegisterMessage in OnDisable, which removes both handlers by
        // their response IDs.
        OnRegisterMessage();
    }

    void OnDisable()
    {
        OnUnRegisterMessage();
    }

    void OnRegisterMessage()
    {
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UDownloadProcess>(RenviNor.TSDKToUnity.RspServerUpdateProcess, false, OnDownloadProcess);
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UDownloadOverInfo>(RenviNor.TSDKToUnity.RspServerDownloadOver, false, OnDownloadOver);
    }

    void OnUnRegisterMessage()
    {
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspServerUpdateProcess);
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspServerDownloadOver);
    }

    /// <summary>
    /// Only stores the raw counts; the slider and text are redrawn from them in Update, not here.
    /// </summary>
    void OnDownloadProcess(int ILen, RenviNor.T2UDownloadProcess message)
    {
        Logger.Log("UpdateApp OnDownloadProcess + dNowDownLoaded:" + message.dNowDownLoaded + " dTotalToDownLoad:" + message.dTotalToDownLoad);

        tips.text = "正在下载资源，待会儿记得点安装哟！";
        curSize = message.dNowDownLoaded;
        totalSize = message.dTotalToDownLoad;
    }

    void OnDownloadOver(int ILen, RenviNor.T2UDownloadOverInfo message)
    {
        Logger.Log("UpdateApp success:" + message.success);

        // Stops Update from redrawing while the result is handled; the retry branch sets it back
        // to true so progress shows again.
        isDoable = false;

        if (message.success == 1)
        {
            tips.text = "游戏正在解压，待会儿记得点安装哟！";
            isSuccess = true;
            Install_apk();
        }
        else
        {
            tips.text = "下载资源失败，请重新登录游戏";
            isSuccess = false;
            errorDesp = "下载失败,请重新下载游戏";
            // Worked: a first failure makes the count 1, so a new download is requested with
            // paramId 1 and the bar resumes; a second failure makes it 2, the text switches to the
            // re-login message and the box's close callback destroys the popup and quits.
            ++m_DownloadCnt;
            if (m_DownloadCnt > 1)
            {
                errorDesp = "下载失败,请重新登录游戏";
            }

            if (m_DownloadCnt > 1)
            {
                UIManager.GetInstance().ShowMessageBox(errorDesp, onClose, false, false);
            }
            else
            {
                RenviNor.U2TMsgRequestParam t2uMessage2;
                t2uMessage2.cmdId = (int)RenviNor.UnityToTSDK.ReqConfirmDownloadAPK;
                t2uMessage2.paramId = 1;
                GameManager.GetTsdkManager().OnRenviNor(t2uMessage2);
                isDoable = true;
            }
        }
    }

    void Install_apk()
    {
        RenviNor.U2TMsgRequestParam t2uMessage;

        t2uMessage.cmdId = (int)RenviNor.UnityToTSDK.ReqConfirmInstallAPK;
        t2uMessage.paramId = 0;

        // paramId is 0 when the first download succeeded and 1 when it succeeded only after a
        // retry, matching the paramId 1 sent with the retry request.
        if (m_DownloadCnt >= 1)
        {
            t2uMessage.paramId = 1;
        }

        GameManager.GetTsdkManager().OnRenviNor(t2uMessage);
    }

    void InstallAPK_Java()
    {
        Logger.Log("InstallAPK_Java apkPath=" + apkPath);

        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The Java install method receives "smart" or "ordinary" depending on
                    // isSmartUpdate.
                    string way = isSmartUpdate ? "smart" : "ordinary";

                    // install new version.
                    if (DirectoryTool.ValviDorPath != null)
                    {
                        // Only the file name after the last '/' is kept, so "a/b/c.apk" gives
                        // "c.apk"; the file is read from ValviDorInstall, not from apkPath.
                        string apkName = apkPath.Substring(apkPath.LastIndexOf("/") + 1);
                        string apkPath2 = DirectoryTool.ValviDorPath + "/ValviDorInstall/" + apkName;
                        Logger.Log("Kestrel Install_apk" + apkPath2);
                        // When ValviDorPath is null, nothing is installed and nothing is
                        // reported.
                        jo.CallStatic("install", apkPath2, way);
                    }
                }
            }
        }
        catch (UnityException e)
        {
            Logger.Log("Kestrel UnityException" + e.ToString());
            // The exception is logged and then rethrown, so the caller still sees it.
            throw e;
        }
        catch (NullReferenceException e)
        {
            Logger.Log("KestrelException" + e.ToString());
            throw e;
        }
    }


    void onClose()
    {
        // Used as the message box's close callback after a repeated download failure.
        Destroy(gameObject);

        GameTools.Quit();
    }



    /// <summary>
    /// Sends the download request with paramId 0 before building the popup; the popup's UpdateApp
    /// gets the URL through Prepare, which stores it as apkPath.
    /// </summary>
    public static void StartUpdateProcess(string url, bool isForced)
    {
        Logger.Log("UpdateApp StartUpdateProcess");

        RenviNor.U2TMsgRequestParam t2uMessage;
        t2uMessage.cmdId = (int)RenviNor.UnityToTSDK.ReqConfirmDownloadAPK;
        t2uMessage.paramId = 0;
        GameManager.GetTsdkManager().OnRenviNor(t2uMessage);

        UIRoot root = UIManager.GetInstance().uiroot;

        GameObject popup = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/DownloadProgress");
        GameObject popupObj = NGUITools.AddChild(root.transform.gameObject, popup);

        UITexture texture = popupObj.transform.Find("Mask").gameObject.GetComponent<UITexture>();

        texture.SetAnchor(root.gameObject, 0, 0, 0, -570);

        popupObj.GetComponent<UpdateApp>().Prepare(url);
    }


    /// <summary>
    /// isCompelled becomes true when the shared version info reports either of the two forced
    /// update types, and false for any other type.
    /// </summary>
    public void Prepare(string url)
    {
        apkPath = url;

        isCompelled = false;

        UpdateVersionInfo.VersionType versionType = (UpdateVersionInfo.VersionType)UpdateVersionInfo.GetSigle().pUpdateType;
        if (UpdateVersionInfo.VersionType.eUpDate_ForceFul == versionType || UpdateVersionInfo.VersionType.eUpDate_ForceInr == versionType)
        {
            isCompelled = true;
        }
    }

    /// <summary>
    /// Worked: curSize 25,000,000 of totalSize 100,000,000 gives 0.25 on the slider and
    /// "25.0M/100.0M". While totalSize is 0 the percent stays 0, so the bar is empty. A ratio
    /// outside 0 to 1 pins the slider at 1.
    /// </summary>
    void Update()
    {
        float Percent = 0;

        if (!isDoable)
            return;

        if (totalSize > 0)
        {
            Percent = curSize / (float)totalSize;
        }

        if (Percent < 0 || Percent > 1)
        {
            download_status.text = string.Format("{0}M/{1}M", (totalSize / 1000000.0F).ToString("F1"), (totalSize / 1000000.0F).ToString("F1"));
            progress_slider.value = 1f;
        }
        else
        {
            progress_slider.value = Percent;
            download_status.text = string.Format("{0}M/{1}M", (curSize / 1000000.0F).ToString("F1"), (totalSize / 1000000.0F).ToString("F1"));
        }
    }
}
