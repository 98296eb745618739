/*
 * Shows in-game update popups and starts the chosen download. The static AysncUpdateInfo checks an
 * update-info dictionary, creates the Update_YYB_Save prefab under the UI root and fills that
 * instance's private fields; Unity then calls Start, which copies them into the labels. The
 * popup's buttons either pass urlNormal to UpdateApp, or open an InstallYYB prefab whose
 * installYYB component calls a static Android Java method and opens a DownloadFromYYB progress
 * panel driven by updateFromYYB. Several handlers stop the PopupsController first, and the cancel
 * path restarts it with Begin. A static user ID and LocalStorage.CanAlternativeUpdateDisplay
 * together limit how often the popup reappears.
 */
using UnityEngine;
using System.Collections.Generic;
using UpdateNotice;
using Lobby;

public class UpdateYYBSave : MonoBehaviour {
    public UILabel ContentLabel;
    public UILabel TitleLabel;
    public UILabel UpdateNormalSize;
    public UILabel UpdateSaveSize;
    public UIButton UpdateYYBSaveButton;
    public UIButton UpdateNormalButton;
    public UIButton UpdateFull;
    public UIButton CloseButton;
    /// <summary>
    /// Set by UpdateInfoOfDialog and passed on to the InstallYYB dialog, so cancelling there can
    /// call FilterAndShow with the same update type.
    /// </summary>
    public UpdateCritieria.UpdateWay typeYYB = UpdateCritieria.UpdateWay.None;
    public UISprite background;
    /// <summary>
    /// Shared by every instance. It starts at 0, so the first call with a nonzero LocalStorage.Uin
    /// counts as a user change and re-enables the popup.
    /// </summary>
    static uint userID = 0;
    bool isMustUpdate = false;
    string content = string.Empty;
    string title = "发现新版本";
    string url = string.Empty;
    string normalSize = string.Empty;
    string saveSize = string.Empty;
    string urlNormal = string.Empty;

    /// <summary>
    /// AysncUpdateInfo assigns content, title and the size strings right after instantiating the
    /// prefab. Start runs later, before the first frame update, so it sees those values.
    /// </summary>
    void Start()
    {
        ContentLabel.text = content;

        // Spacing is adjusted only after the text is assigned. The content label must carry a
        // LabelAutoSpacing component, or c1 is null here.
        LabelAutoSpacing c1 = ContentLabel.GetComponent<LabelAutoSpacing>();
        c1.AdjustSpacing();

        TitleLabel.text = title;
        UpdateNormalSize.text = normalSize;
        UpdateSaveSize.text = saveSize;
    }

    public void CloseBoard()
    {
        Destroy(gameObject);
        Logger.Log("Kestrel call PopupScheduler.PrepareDailyMission");
    }

    public void UpdateGameAssets()
    {
        Logger.Log("Morgan updateFromYYB.showUpdateProcess");
        GameObject gameRoot = UIManager.GetInstance().uiroot.gameObject;

        //停止底下按钮相关port
        PopupsController obj = PopupsController.Find();
        if (obj)
            obj.Terminate();

        // Destroy only marks the panel for removal at the end of the frame, so the lines below
        // still run and read urlNormal. An empty urlNormal skips the download and only logs.
        Logger.Log("Morgan Text Url  11111= " + urlNormal);
        //销毁相关的面板
        Destroy(gameObject);

        //相关正常流程的升级访问，下载特定apk包。

        if (urlNormal.Length > 0)
        {
            Logger.Log("Morgan Text Url  22222= " + urlNormal);
            UpdateApp.StartUpdateProcess(urlNormal, isMustUpdate);
        }
        else
        {
            Logger.Log("Morgan showUpdateProcess22222");
        }
    }

    //sakeupdateYYB。
    public void UpdateSave()
    {
        // The Java call is made only when the map holds "ifYYBinstall" equal to "0". Either branch
        // stops the PopupsController.
        if (UpdateCritieria.m_saveUpdateInfoMap.ContainsKey("ifYYBinstall")
            && "0" == UpdateCritieria.m_saveUpdateInfoMap["ifYYBinstall"])
        {
            PopupsController obj = PopupsController.Find();
            if (obj)
                obj.Terminate();

            //下载相应的yybsave更新包。
            Logger.Log("SaveUpdate checkneed update.");

            //启动下载应用宝的apk
            AndroidJavaClass javaClass = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
            bool isFinish;
            isFinish = true;
            javaClass.CallStatic("WGStartSaveUpdate", isFinish);
        }
        else
        {
            PopupsController obj = PopupsController.Find();
            if (obj)
                obj.Terminate();
        }
    }

    //显示应用宝资源下载，提示。
    public void ShowInstallYYBDialog()
    {
        GameObject gameRoot = UIManager.GetInstance().uiroot.gameObject;

        // Any InstallYYB child left from an earlier call is removed first, so only one such dialog
        // exists under the root.
        if (gameRoot.transform.Find("InstallYYB") != null)
        {
            Destroy(gameRoot.transform.Find("InstallYYB").gameObject);
        }

        GameObject nTmp;
        GameObject n1;
        nTmp = GameManager.GetResManager().LoadResource("Prefabs/InstallYYB") as GameObject;
        n1 = NGUITools.AddChild(gameRoot, nTmp);
        n1.name = "InstallYYB";

        installYYB tmp = n1.gameObject.GetComponent<installYYB>();
        Logger.Log("Morgan ShowInstallYYBDialog before");
        if (tmp)
        {
            Logger.Log("Morgan ShowInstallYYBDialog");
            // The stored update type is handed over before this popup is closed, because
            // CloseBoard destroys this component.
            tmp.setTypeOfUpdate(typeYYB);
        }

        CloseBoard();
    
    }

    /// <summary>
    /// Uses decimal units with integer division, so values truncate. For example, 2,500,000 gives
    /// "2MB", exactly 1,000,000 is not greater than the threshold and gives "1000KB", and 999 gives
    /// "0KB".
    /// </summary>
    string GetFormatedBytesString(int bytesLength)
    {
        string str = string.Empty;
        //每1000等于1
        if (bytesLength > 1000000)
        {
            str = string.Format("{0}MB", bytesLength / 1000000);
        }
        else
        {
            str = string.Format("{0}KB", bytesLength / 1000);
        }

        return str;
    }

    /// <summary>
    /// The per-user gate is skipped when ifFromYYBInstall is true, so the cancel path from the
    /// InstallYYB dialog can show the popup again. On every early return popupObj stays null, and
    /// callers can test it to see whether a popup was created.
    /// </summary>
    public static void AysncUpdateInfo(Dictionary<string, string> m_saveUpdateInfoMap,bool ifFromYYBInstall,UpdateCritieria.UpdateWay type,string Url,out GameObject popupObj)
    {
		Logger.Log("Morgan Text Url  11111= " + Url);
        popupObj = null;
        if (!ifFromYYBInstall)
        {
            // When the signed-in user differs from the last one seen, the display flag is reset,
            // so each new user gets the popup once.
            if (userID != LocalStorage.Uin)
            {
                userID = LocalStorage.Uin;
                LocalStorage.CanAlternativeUpdateDisplay = true;
                Logger.Log("AysncUpdateInfo:888888");
            }

            if (!LocalStorage.CanAlternativeUpdateDisplay)
            {
                Logger.Log("AysncUpdateInfo:999999");
                popupObj = null;
                return;
            }
        }

        //解析更新信息
        if (!m_saveUpdateInfoMap.ContainsKey("updateMethod") || string.IsNullOrEmpty(m_saveUpdateInfoMap["updateMethod"]))
        {
            Logger.Log("AysncUpdateInfo:11111111");
            popupObj = null;
            return;
        }

        if (!m_saveUpdateInfoMap.ContainsKey("newApkSize") || string.IsNullOrEmpty(m_saveUpdateInfoMap["newApkSize"]))
        {
            Logger.Log("AysncUpdateInfo:22222222");
            popupObj = null;
            return;
        }

        if (!m_saveUpdateInfoMap.ContainsKey("patchSize") || string.IsNullOrEmpty(m_saveUpdateInfoMap["patchSize"]))
        {
            Logger.Log("AysncUpdateInfo:3333333");
            popupObj = null;
            return;
        }

        // Validation requires updateMethod, newApkSize and patchSize to be present and non-empty,
        // and updateMethod must be exactly "1" or "2". Otherwise no popup is created.
        if ("1" != m_saveUpdateInfoMap["updateMethod"] && "2" != m_saveUpdateInfoMap["updateMethod"])
        {
            Logger.Log("AysncUpdateInfo:4444444");
            popupObj = null;
            return;
        }

        string newFeature = string.Empty;
        if (m_saveUpdateInfoMap.ContainsKey("newFeature") && !string.IsNullOrEmpty(m_saveUpdateInfoMap["newFeature"]))
        {
            newFeature = m_saveUpdateInfoMap["newFeature"];
        }

        string updateDownloadUrl = string.Empty;
        if (m_saveUpdateInfoMap.ContainsKey("updateDownloadUrl") && !string.IsNullOrEmpty(m_saveUpdateInfoMap["updateDownloadUrl"]))
        {
            updateDownloadUrl = m_saveUpdateInfoMap["updateDownloadUrl"];
        }

        int newApkSize = 0;
        int patchSize = 0;
        // A TryParse that fails leaves the size at 0, which later formats as "0KB" instead of
        // stopping the popup.
        int.TryParse(m_saveUpdateInfoMap["patchSize"], out patchSize);
        int.TryParse(m_saveUpdateInfoMap["newApkSize"], out newApkSize);
		Logger.Log ("URL:" + updateDownloadUrl);

        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        GameObject popupPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Update_YYB_Save");
        GameObject popup = NGUITools.AddChild(uiRoot.transform.gameObject, popupPrefab);
        // The prefab must contain a child named Mask with a UISprite. Anchoring it to the UI root
        // with zero offsets stretches it over the whole screen.
        UISprite uiSprite = popup.transform.Find("Mask").gameObject.GetComponent<UISprite>();
        uiSprite.SetAnchor(uiRoot.gameObject, 0, 0, 0, 0);
        Logger.Log("AysncUpdateInfo:55555555");
        // These fields are private, but they are reachable here because this static method belongs
        // to the same class. They are set before Start copies them into the labels.
        popup.GetComponent<UpdateYYBSave>().content = newFeature;
        popup.GetComponent<UpdateYYBSave>().url = updateDownloadUrl;
		popup.GetComponent<UpdateYYBSave>().urlNormal = Url;
        popup.GetComponent<UpdateYYBSave>().normalSize = popup.GetComponent<UpdateYYBSave>().GetFormatedBytesString(newApkSize);
        popup.GetComponent<UpdateYYBSave>().saveSize = popup.GetComponent<UpdateYYBSave>().GetFormatedBytesString(patchSize);

        Logger.Log("AysncUpdateInfo:66666666");
        popup.GetComponent<UpdateYYBSave>().UpdateInfoOfDialog(m_saveUpdateInfoMap, type);

        Logger.Log("AysncUpdateInfo:7777777");
        // Clearing the flag stops the popup from showing again for this user until the Uin
        // changes.
        LocalStorage.CanAlternativeUpdateDisplay = false;
        popupObj = popup;
    }

    //根据升级状态，进行相应升级内容的点击处理
    void UpdateInfoOfDialog(Dictionary<string, string> m_saveUpdateInfoMap, UpdateCritieria.UpdateWay type)
    {
        typeYYB = type;

        // A Compelled update hides the close button and marks the later UpdateApp call as
        // mandatory. Alternative keeps isMustUpdate false. Any other type leaves both as they are.
        if (type == UpdateCritieria.UpdateWay.Compelled)
        {
            Logger.Log("Morgan UpdateCompelled");
            CloseButton.gameObject.SetActive(false);
            isMustUpdate = true;
        }
        if (type == UpdateCritieria.UpdateWay.Alternative)
        {
            Logger.Log("Morgan UpdateAlternative");
            isMustUpdate = false;
        }

        // The dialog ends with only the UpdateFull button visible. The two size labels computed
        // earlier stay hidden.
        UpdateYYBSaveButton.gameObject.SetActive(false);
        UpdateNormalButton.gameObject.SetActive(false);
        UpdateNormalSize.gameObject.SetActive(false);
        UpdateSaveSize.gameObject.SetActive(false);
        UpdateFull.gameObject.SetActive(true);
    }




}

/// <summary>
/// Handles the confirm and cancel buttons of the InstallYYB prefab. typeTmp must be set through
/// setTypeOfUpdate before cancel, or it stays None.
/// </summary>
public class installYYB: MonoBehaviour {
    
    void Awake() { 
    
    }
    UpdateCritieria.UpdateWay typeTmp = UpdateCritieria.UpdateWay.None;
    public void InstallYYB()
    {
        //停止底下按钮相关port
        PopupsController obj = PopupsController.Find();
        // Popup scheduling is stopped before the Java call and the new download panel, and it is
        // not restarted on this path.
        if (obj)
            obj.Terminate();
        
        Logger.Log("SaveUpdate checkneed update.");
        //启动下载应用宝的apk

        AndroidJavaClass javaClass = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform");
        bool isFinish;
        isFinish = true;
        // Calls a static method on the named Android Java class with true. AndroidJavaClass goes
        // through JNI, so this works only in an Android player.
        javaClass.CallStatic("WGStartSaveUpdate", isFinish);

        Logger.Log("Morgan updateFromYYB.showUpdateProcess");
        GameObject gameRoot = UIManager.GetInstance().uiroot.gameObject;
        Logger.Log("Morgan showUpdateProcess22222");

        GameObject nTmp;
        GameObject n1;
        // The new panel is given the same name that updateFromYYB.showUpdateProcess searches for,
        // so a later call to that method finds and removes it.
        nTmp = GameManager.GetResManager().LoadResource("Prefabs/DownloadFromYYB") as GameObject;
        n1 = NGUITools.AddChild(gameRoot, nTmp);
        n1.name = "DownloadFromYYB";

        updateFromYYB tmp = n1.gameObject.GetComponent<updateFromYYB>();
        Logger.Log("Morgan Tmp.setTextOfTip11111");
        if (tmp)
        {
            Logger.Log("Morgan Tmp.setTextOfTip22222");
            string sTip = string.Format("正在下载应用宝，待会儿记得点安装哟！");
            tmp.setTextOfTip(sTip);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Reopens the update flow with the stored type, restarts the PopupsController that the earlier
    /// handlers stopped, then removes this dialog.
    /// </summary>
    public void cancelInstallYYB()
    {
        Logger.Log("Morgan cancelInstallYYB.Quit");
        GameObject popupObj = null;
        UpdateCritieria.FilterAndShow(typeTmp,out popupObj);

        PopupsController obj = PopupsController.Find();
        if (obj)
            obj.Begin();
        
        Destroy(gameObject);
    }

    public void setTypeOfUpdate(UpdateCritieria.UpdateWay type)
    {
        typeTmp = type;
    }
}

/// <summary>
/// Drives the DownloadFromYYB panel: a tip label, a percent label and a progress bar. It caches its
/// child widgets in Awake.
/// </summary>
public class updateFromYYB: MonoBehaviour {
    private UILabel download_status;
    private UILabel tips;
    private UISlider progress_slider;

    /// <summary>
    /// The paths must match the prefab's hierarchy, or GetComponent is called on null. Because
    /// Awake runs during AddChild, setTextOfTip can be called right after instantiation.
    /// </summary>
    void Awake()
    {
        download_status = transform.Find("Background/Speed").GetComponent<UILabel>();
        tips = transform.Find("Background/Tips").GetComponent<UILabel>();
        progress_slider = transform.Find("Background/Progress Bar").GetComponent<UISlider>();
        progress_slider.value = 0.0f;
        download_status.text = string.Empty;
        tips.text = "正在下载资源，待会儿记得点安装哟！";
    }

    public void setTextOfTip(string text)
    {
        Logger.Log("Morgan setTextOfTip33333" + text);
        tips.text = text;
    }

    /// <summary>
    /// Toggles the panel: if a DownloadFromYYB child exists it is destroyed, otherwise a new one is
    /// created.
    /// </summary>
    public static void showUpdateProcess()
    {
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        Logger.Log("Morgan showUpdateProcess");
        Transform existing = uiRoot.transform.Find("DownloadFromYYB");
        GameObject hMask = existing != null ? existing.gameObject : null;

        //DownloadFromYYB
        if (hMask)
        {
            Logger.Log("Morgan showUpdateProcess11111");
            Destroy(hMask);
        }
        else
        {
            Logger.Log("Morgan showUpdateProcess22222");
            GameObject popupPrefab = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/DownloadFromYYB");
            GameObject popup = NGUITools.AddChild(uiRoot.transform.gameObject, popupPrefab);
            popup.name = "DownloadFromYYB";
        }
    }

    /// <summary>
    /// Process is expected on a 0–100 scale. For example, 45.7 gives a slider value of 0.457 and
    /// the text "45%", since the floor drops the fraction.
    /// </summary>
    public void updateProcess(float Process) {
        float TotalLength = (float)(100.0);
        progress_slider.value = (float)(Process / TotalLength);

        download_status.text = string.Format("{0}%", Mathf.Floor(Process / 1.0f));
        // Any slider value above 0.99 counts as finished. For example, 99.5 shows "100.00%", fills
        // the bar and switches to the install tip.
        if (progress_slider.value > 0.99)
        {
            download_status.text = string.Format("100.00%");
            progress_slider.value = 1.0f;
            tips.text = string.Format("下载已经完成，请点击安装!");
        }
    }
}
