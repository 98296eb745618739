using UnityEngine;

/// <summary>
/// The user agreement (page 1) and the privacy terms (page 2). Opened with 0 at start while the
/// agreement is not accepted: page 1, which only Accept closes. Opened with 1 or 2 from the login
/// screen: that page, which Close or Accept closes. Accept keeps the acceptance on this device.
/// </summary>
public class UserAgreement : UIBaseWindow
{
    GameObject _page1;
    GameObject _page2;
    GameObject _btnAccept;
    GameObject _btnClose;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_UserAgreement;
        _page1 = transform.Find("Agreement1").gameObject;
        _page2 = transform.Find("Agreement2").gameObject;
        _btnAccept = transform.Find("AcceptButton").gameObject;
        _btnClose = transform.Find("CloseButton").gameObject;

        UIEventListener.Get(_btnAccept).onClick = b =>
            {
                LocalStorage.AcceptUserAgreement = 1;
                UIManager.GetInstance().HideWindow(windowID);
            };
        UIEventListener.Get(_btnClose).onClick = b =>
            {
                UIManager.GetInstance().HideWindow(windowID);
            };
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    public override void ShowWindow(object[] data)
    {
        int page = data.Length > 0 ? (int)data[0] : 0;
        _page1.SetActive(page != 2);
        _page2.SetActive(page == 2);
        _btnClose.SetActive(page != 0);
        base.ShowWindow(data);
    }
}
