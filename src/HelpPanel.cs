/*
 * A help window whose close can lead back to settings. ShowWindow resets the flag to false and
 * then reads it from the first data element. OnClose hides the window, passing the optional action
 * on, and shows settings only when the flag is set.
 */
using System;
using UnityEngine;
using ValviDor.Effect;

public class HelpPanel : UIBaseWindow
{
    private bool needShowSetPanel = false;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_Help;
    }

    public override void ShowWindow( object[] data )
    {
        base.ShowWindow(data);

        needShowSetPanel = false;
        if( data.Length > 0 )
        {
            needShowSetPanel = (bool)data[0];
        }
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    public void OnClose(Action action = null)
    {
        UIManager.GetInstance().HideWindow(windowID, action);

        if (needShowSetPanel)
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Set, new object[] { SettingPanel.ShowAnimationSwitch.OFF });
        }
    }
}
