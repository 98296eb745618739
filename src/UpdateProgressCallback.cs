/*
 * Receives download and update status messages as strings, parses them, and keeps the results in
 * public fields that other code can poll. Awake registers the component as the static instance
 * that GetInstance returns. Messages take the form key:value: a downloadfail key records the
 * failure reason, a localsavepath key records the file path, and progress values go to an
 * updateFromYYB component found under the UI root and, in one handler, into DownloadProgress.
 * ClearDownloadState resets the progress and failure fields but leaves LocalSavePath.
 * installYYBurl closes any open popups before handing the URL to UpdateApp.StartUpdateProcess.
 */
using UnityEngine;
using System.IO;

public class UpdateProgressCallback : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so GetInstance returns null until a component has woken, and the last one
    /// to wake replaces any earlier one.
    /// </summary>
    private static UpdateProgressCallback _UpdateProgressCallback;
    public static UpdateProgressCallback GetInstance()
    {
        return _UpdateProgressCallback;
    }

    /// <summary>
    /// Save获取的应用宝版本update结果信息
    /// </summary>
    public static string SaveUpdateInfo = string.Empty;

    /// <summary>
    /// Non-serialized, so Unity neither shows nor saves these per-download values, and they start
    /// at their declared defaults.
    /// </summary>
    [System.NonSerialized]
    public int DownloadProgress = 0;

    [System.NonSerialized]
    public bool DownloadFailed = false;

    /// <summary>
    /// Holds the integer sent after downloadfail; it becomes 0 when that text is not a number,
    /// because TryParse writes 0 on failure.
    /// </summary>
    [System.NonSerialized]
    public int DownloadFailedReason = 0;

    //用于记录下载的APK的存储的本地地址
    [System.NonSerialized]
    public string LocalSavePath = string.Empty;

    void Awake()
    {
        _UpdateProgressCallback = this;

        // Runs the number formatting check on every Awake, so its log line appears each time the
        // component wakes.
        Test();
    }

    public void Test()
    {
        int num = 51230;
        int num1 = 512300;

        int num2 = (num / 1000);



        float num3 = 0f;



        string numStr = string.Empty;
        // Values above 10000 are shown in units of ten thousand with a W suffix. An exact multiple
        // such as 50000 gives 50000/1000/10f = 5, so "5W". Otherwise integer division truncates,
        // so 51230 also gives "5W".
        if (num > 10000)
        {
            if (num % 10000 == 0)
            {
                float reNum = (float)num / 1000 / 10f;
                numStr = reNum.ToString() + "W";
            }
            else
            {
                numStr = (num / 10000).ToString() + "W";
            }
        }
        else
        {
            numStr = num + string.Empty;
        }

        // Replaces the earlier result, so the logged text comes from num1: 512300/1000 is 512 in
        // integer division, and 512/10f is 51.2, giving "51.2W".
        numStr = ((float)(num1 / 1000 / 10f)).ToString() + "W";

        Logger.Log("test numStr:" + numStr);
    }

    public void ClearDownloadState()
    {
        DownloadProgress = 0;
        DownloadFailed = false;
        DownloadFailedReason = 0;
    }
    /// <summary>
    /// 对于应用宝的获取安装包下载url的查询
    /// </summary>
    /// <param name="saveUpdateInfo"></param>
    public void OnNotifySaveUpdateInfo(string saveUpdateInfo)
    {

        Logger.Log("Morgan Add For YYB Update!!!!!!!!!!!!!");
        Logger.Log("Morgan 查询成功->OnNotifySaveUpdateInfo, saveUpdateInfo is:" + saveUpdateInfo);
        SaveUpdateInfo = saveUpdateInfo;
    }
    public void helloTest()
    {
        Logger.Log("Morgan Add For helloTest!!!!!!!!!!!!!");
    }
    /// <summary>
    /// 传入的应用宝的apk下载url路径，调用更新
    /// </summary>
    /// <param name="url"></param>
    public void installYYBurl(string url)
    {
        // Any open popup controller is terminated before the update starts; when none is found,
        // the update still proceeds.
        Lobby.PopupsController popupCon = Lobby.PopupsController.Find();
        if(popupCon)
        {
            popupCon.Terminate();
        }


        Logger.Log("Morgan Add For installYYBurl!!!!!!!!!!!!!");
        UpdateApp.StartUpdateProcess(url, false);
    }
    public void OnNotifyDownloadProgress(string progressMsg)
    {
        // Expects exactly one colon, as in key:value; any other shape, including a value that
        // itself contains a colon, is only logged and then dropped.
        string[] splits = progressMsg.Split(':');
        if (splits.Length != 2)
        {
            Logger.Log("hldnDownload From unity, we get rawMessage from downloader:{0}", progressMsg);
            return;
        }
        if (splits[0] == "downloadfail")
        {
            Logger.Log("hldnDownload From unity, we get download failed, reason is:{0}", splits[1]);
            // DownloadFailed is set whether or not the reason parses as a number.
            int.TryParse(splits[1], out DownloadFailedReason);
            DownloadFailed = true;
            return;
        }
        else if (splits[0] == "localsavepath")
        {
            Logger.Log("hldnDownload From unity, we get local save path is:{0}", splits[1]);
            LocalSavePath = splits[1];                                                                                                                               
            // The existence check only logs; LocalSavePath is stored either way.
            if (File.Exists(LocalSavePath))
            {
                Logger.Log("hldnDownload From unity, hldnDownload local save path  exist:{0}", LocalSavePath);
            }
            else
            {
                Logger.Log("hldnDownload From unity, hldnDownload local save path  not exist:{0}", LocalSavePath);
            }

            
            return;
        }

        // Any key other than the three handled ones, or an unparsable progress value, leaves
        // progress at 0, and that 0 is still pushed to the UI and to DownloadProgress.
        int progress = 0;

        if (splits[0] == "progress")
            int.TryParse(splits[1], out progress);
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        // Looks only for a direct child named DownloadFromYYB under the UI root. When that child
        // or its updateFromYYB component is missing, the UI step is skipped, but DownloadProgress
        // is still updated.
        Transform tmpTrans = uiRoot.transform.Find("DownloadFromYYB");
        GameObject tmpObj = tmpTrans != null ? tmpTrans.gameObject : null;
        if(tmpObj!=null)
        {
            updateFromYYB tmpUpd = tmpObj.GetComponent<updateFromYYB>();
            if (tmpUpd!=null)
            {
                tmpUpd.updateProcess(progress);
            }
        }


        DownloadProgress = progress;
        string progressInf = string.Format("Progress parsed is:{0}", progress);
        Logger.Log("UniWebViewDialog hldnDownload From unity, we get progress:{0}", progressInf);

        // Reaching 100 only logs here; no install step follows in this method.
        if (progress == 100)
        {
            Logger.Log("hldnDownload From unity, we get progress 100~");
        }
    }
    public void OnNotifyAPPDownloadProgress(string progressMsg)
    {
        // Handles the same keys as OnNotifyDownloadProgress, but progress goes only to the UI
        // component, is never stored in DownloadProgress, and reaching 100 is not logged.
        string[] splits = progressMsg.Split(':');
        int progress = 0;
        if (splits[0] == "downloadfail")
        {
            Logger.Log("hldnDownload From unity, we get download failed, reason is:{0}", splits[1]);
            int.TryParse(splits[1], out DownloadFailedReason);
            DownloadFailed = true;
            return;
        }
        else if (splits[0] == "localsavepath")
        {
            Logger.Log("hldnDownload From unity, we get local save path is:{0}", splits[1]);
            LocalSavePath = splits[1];
            if (File.Exists(LocalSavePath))
            {
                Logger.Log("hldnDownload From unity, hldnDownload local save path  exist:{0}", LocalSavePath);
            }
            else
            {
                Logger.Log("hldnDownload From unity, hldnDownload local save path  not exist:{0}", LocalSavePath);
            }
            return;
        }
        if (splits[0] == "progress")
            int.TryParse(splits[1], out progress);
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        Transform tmpTrans = uiRoot.transform.Find("DownloadFromYYB");
        GameObject tmpObj = tmpTrans != null ? tmpTrans.gameObject : null;
        if (tmpObj != null)
        {
            updateFromYYB tmpUpd = tmpObj.GetComponent<updateFromYYB>();
            if (tmpUpd != null)
            {
                tmpUpd.updateProcess(progress);
            }
        }

    }
}
