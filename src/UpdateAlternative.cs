/*
 * Shows an optional-update popup with a title, text and download URL, at most once per user until
 * LocalStorage.CanAlternativeUpdateDisplay is set true again. ShowUpdateNotice instantiates the
 * prefab under the UI root and hands the data to SetData, and Start later copies it into the
 * labels. CloseBoard closes the popup and quits for forced update types, while UpdateGameAssets
 * closes it and starts the update with the stored URL.
 */
#region 命名空间引用
using UnityEngine;
#endregion
/// <summary>
/// 不强制更新对象
/// </summary>
public class UpdateAlternative : MonoBehaviour
{
    public UILabel ContentLabel;
    public UILabel TitleLabel;
    public Transform ConfirmButton;
    public Transform CancelButton;
    public UISprite background;
    private string content = string.Empty;
    private string title = "新版本发布啦";
    private string url = string.Empty;
    private static uint userID = 0;

    private void Start()
    {
        ContentLabel.text = content;
        UpdateNotice.LabelAutoSpacing moveToAnchor = ContentLabel.GetComponent<UpdateNotice.LabelAutoSpacing>();
        moveToAnchor.AdjustSpacing();
        TitleLabel.text = title;
    }

    #region 外部接口
    public static void ShowUpdateNotice(string notice_content, string notice_title, string url, out GameObject popupObj)
    {
        // A change of LocalStorage.Uin re-enables the popup, so a newly signed-in user sees it
        // once even if an earlier user already had it shown.
        if (userID != LocalStorage.Uin)
        {
            userID = LocalStorage.Uin;
            LocalStorage.CanAlternativeUpdateDisplay = true;
        }

        if (!LocalStorage.CanAlternativeUpdateDisplay)
        {
            popupObj = null;
            return;
        }
        Logger.Log("ShowUpdateNotice URL:" + url);
        UIRoot root = UIManager.GetInstance().uiroot;
        GameObject uiRes = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/Update_Alternative");
        GameObject obj = NGUITools.AddChild(root.transform.gameObject, uiRes);

        UISprite mask = obj.transform.Find("Mask").gameObject.GetComponent<UISprite>();


        // Zero offsets on every side stretch the Mask to cover the whole UI root.
        mask.SetAnchor(root.gameObject, 0, 0, 0, 0);
        obj.GetComponent<UpdateAlternative>().SetData(notice_content, notice_title, url);
        LocalStorage.CanAlternativeUpdateDisplay = false;
        popupObj = obj;
    }
    /// <summary>
    /// Runs right after instantiation and before Start, so the values are in content and title when
    /// Start fills the labels; empty strings keep the defaults, and null arguments throw on
    /// .Equals.
    /// </summary>
    private void SetData(string notice_content, string notice_title, string apk_url)
    {
        if (!notice_content.Equals(string.Empty))
        {
            content = notice_content;
        }

        if (!notice_title.Equals(string.Empty))
        {
            title = notice_title;
        }

        url = apk_url;
    }

    public void CloseBoard()
    {
        Destroy(gameObject);

        Logger.Log("Orion call PopupScheduler.PrepareDailyMission");

        // For either forced update type, closing the popup quits the game instead of letting play
        // continue.
        UpdateVersionInfo.VersionType value = (UpdateVersionInfo.VersionType)UpdateVersionInfo.GetSigle().pUpdateType;
        if (value == UpdateVersionInfo.VersionType.eUpDate_ForceFul
            || value == UpdateVersionInfo.VersionType.eUpDate_ForceInr)
        {
            GameTools.Quit();
        }
    }

    public void UpdateGameAssets()
    {
        Destroy(gameObject);
        Lobby.PopupsController consoleCtrl = Lobby.PopupsController.Find();
        if (consoleCtrl)
        {
            consoleCtrl.Terminate();
        }
        UpdateApp.StartUpdateProcess(url, false);
    }
    #endregion

}
