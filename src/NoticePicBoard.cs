/// <summary>
/// NoticePic Board : copy from NoticeBoard.cs, 
/// </summary>

using UnityEngine;

using Apollo;

using ValviDor;

/// <summary>
/// Image notice popup. ShowNotice creates it under the UI root, and SetData parses the notice's
/// MsgUrl into a jump link and lays out the buttons. GotoCertainUrl or CloseNotice then reports the
/// player's choice and destroys the board.
/// </summary>
public class NoticePicBoard : MonoBehaviour
{
    // UI Components
    public Transform _confirmButton;
    public UILabel _confirmButtonLabel;
    public GameObject _gotoButton;
    public UILabel _gotoButtonLabel;
    public UITexture _noticePic;
    public UISprite _bg;

    private ApolloNoticeData _data;
    private ValviDor.Link _link = new ValviDor.Link();
    private string _imageUrl = string.Empty;

    #region PreFab Related functions
    /// <summary>
    /// Uses the first PicDataList entry as the picture, so a notice reaching here needs at least
    /// one picture. With no link, only the confirm button shows, centred. With a link, the shared
    /// NoticeGotoController is initialised with it, so both ButtonName here and a later Show act on
    /// this link, and the two buttons sit side by side.
    /// </summary>
    void Init()
    {
        Logger.Log(LOGPREFIX + "Panel Init triggered.");

        // Init image UI 
        ImageProvider.Instance.SetRemoteImage(_noticePic, _data.PicDataList[0].PicPath, false);
       
        if (_link.url == null || _link.url.Equals(string.Empty))
        {
            _gotoButton.SetActive(false);
            if (_confirmButtonLabel != null) _confirmButtonLabel.GetComponent<UILabel>().text = "确  定";
            _confirmButton.localPosition = Vector3.zero;
        }
        else
        {
            NoticeGotoController.Instance.Init( _link.url);
            _gotoButton.SetActive(true);
            _gotoButton.transform.localPosition = new Vector3(81, 0, 0);
            if (_gotoButtonLabel != null)
            {
                _gotoButtonLabel.GetComponent<UILabel>().text = NoticeGotoController.Instance.ButtonName;
            }
            if (_confirmButtonLabel != null) _confirmButtonLabel.GetComponent<UILabel>().text = "知道了";
            _confirmButton.localPosition = new Vector3(-213, 0, 0);
        }
        Logger.Log(LOGPREFIX + "Panel Init ended.");
    }
    #endregion

    #region Package Function
    // 完成 NoticeBoard的弹出
    public static bool ShowNotice(ApolloNoticeData item, out GameObject objNoticeBoard)
    {
        Logger.Log("Notice  Pic Board: Application.loadedLevelName:" + Application.loadedLevelName
            + " Application.isLoadingLevel:" + Application.isLoadingLevel);
        // Outside the "XuanChang" scene, or while a level is loading, nothing is created and false
        // is returned; PopupController treats that as a failed notice and moves on.
        if (Application.loadedLevelName != "XuanChang" || Application.isLoadingLevel)
        {
            Logger.Log("Notice Pic Board: disable ShowNotice");
            // Nothing would happen if the notice controller then invoke the Destroy action to destroy itself, for the purpose is to destroy Notice Board.
            objNoticeBoard = null;
            return false;
        }
        UIRoot doc = UIManager.GetInstance().uiroot;

        GameObject tmpNoticePic = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/NoticePicBoard");

        GameObject instantiatedNoticePic = NGUITools.AddChild(doc.transform.gameObject, tmpNoticePic);

        // SetData runs synchronously here, so the board is laid out before the caller subscribes
        // to its destroy event.
        instantiatedNoticePic.GetComponent<NoticePicBoard>().SetData(item);

        ValviDor.Report.UserBehavior.NoticeBoardReport(ValviDor.Report.UserBehavior.NoticBoardType.NBT_Exposure);

        // When is fully initialized.
        objNoticeBoard = instantiatedNoticePic;
        return true;
    }

    public void CloseNotice()
    {
        ValviDor.Report.UserBehavior.NoticeBoardReport(ValviDor.Report.UserBehavior.NoticBoardType.NBT_Cancel);
        Destroy(this.gameObject);
    }

    private void SetData(ApolloNoticeData item)
    {
        _data = item;

        // Must come before Init, which reads _link.
        ValviDor.JumpLinkController.AnalysisJumpDescribe(_data.MsgUrl, out _imageUrl, out _link);
        Init();
    }

    /// <summary>
    /// Jump types 1 and 3 go to ActivityCenter. Any other type falls back to
    /// NoticeGotoController.Show, which acts on the link given to Init and then clears the popup
    /// queue. The board is destroyed in all of these cases, but not when the link is empty.
    /// </summary>
    public void GotoCertainUrl()
    {
        if (string.IsNullOrEmpty(_link.url)) { return; }

        ValviDor.Report.UserBehavior.NoticeBoardReport(ValviDor.Report.UserBehavior.NoticBoardType.NBT_OK);
        if (_link.jumpType == 1)
        {
            ActivityCenter.ShowActivityCenterUrl(_link.url);
        }
        else if (_link.jumpType == 3)
        {
            ActivityCenter.SendShareUrl(_link.url);
        }
        else
        {
            NoticeGotoController.Instance.Show();
        }
        Destroy(this.gameObject);
    }
    #endregion

    private const string LOGPREFIX = "Notice Pic Board: ";
}
