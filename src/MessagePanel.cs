/*
 * A modal message window with a text label and up to three buttons. ResetWindow hides all three
 * buttons, and each Set…BtnCallBack call shows one button and binds it to hide the window and then
 * run the given callback. As a result, only the buttons set up for the current message appear. The
 * static OnBeforeShowWindow hook runs before every show.
 */
using UnityEngine;
using System;

public class MessagePanel : UIBaseWindow
{

    UnityEngine.GameObject _btnCancel;
    UnityEngine.GameObject _btnSure;
    UnityEngine.GameObject _btnCenter;
    UnityEngine.GameObject _btnCloseC;

    UILabel        _lbMsg;

    /// <summary>
    /// Label color used when SetMsg is called without useCustomColor.
    /// </summary>
    private readonly UnityEngine.Color _defaultColor = new UnityEngine.Color(0.5137f, 0.2706f, 0.0353f);

    /// <summary>
    /// Starts as an empty action, so ShowWindow can call it without a null check until someone
    /// assigns it.
    /// </summary>
    public static Action OnBeforeShowWindow = () => {};

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_Message;
        _lbMsg = base.transform.Find("AlertBox/TitleAndInfo").GetComponent<UILabel>();

        _btnCancel = base.transform.Find("AlertBox/CancelButton").gameObject;
        _btnSure = base.transform.Find("AlertBox/ConfirmButton").gameObject;
        _btnCenter = base.transform.Find("AlertBox/CenterButton").gameObject;
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }

	public override void ResetWindow ()
	{
		base.ResetWindow ();
		_btnCancel.SetActive (false);
		_btnSure.SetActive (false);
		_btnCenter.SetActive (false);
	}

    public void SetMsg(string msg, bool useCustomColor = false)
    {
        // A custom color here always means white.
        _lbMsg.color = useCustomColor ? UnityEngine.Color.white : _defaultColor;
        _lbMsg.floatSpacingY = 15;
        _lbMsg.text = msg;
    }

    public void SetCenterBtnCallBack(Action callBack)
    {
        NGUITools.SetActive(_btnCenter, true);
        // Assigning onClick replaces any earlier handler, so each call leaves exactly one callback
        // on the button. The window hides before the callback runs.
        UIEventListener.Get(_btnCenter).onClick = b =>
            {
                Close();
                callBack();
            };
    }

    public void SetCancelBtnCallBack(Action callBack)
    {
        NGUITools.SetActive(_btnCancel, true);
        UIEventListener.Get(_btnCancel).onClick = b =>
            {
                Close();
                callBack();
            };
    }

    public void SetSureBtnCallBack(Action callBack, string spriteName)
    {
        NGUITools.SetActive(_btnSure, true);
        UIEventListener.Get(_btnSure).onClick = b =>
            {
                Close();
                callBack();
            };
    }

    private void Close()
    {
        UIManager.GetInstance().HideWindow(windowID);
    }

    public override void ShowWindow(object[] data)
    {
        OnBeforeShowWindow();
        base.ShowWindow(data);
    }
    public void SetButtonName(string leftstr, string rightstr)
    {
        var _cancelbnutn = _btnCancel.transform.GetComponent<UILabel>();
        var _surebnutn = _btnSure.transform.GetComponent<UILabel>();
        // A null string or a missing label leaves that button's text unchanged.
        if (leftstr != null && _cancelbnutn != null)
        {
            _cancelbnutn.text = leftstr;
        }
        if(_surebnutn != null && rightstr != null)
        {
            _surebnutn.text = rightstr;
        }
    }
}
