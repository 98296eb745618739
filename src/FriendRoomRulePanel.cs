/*
 * Shows the friend room rules with a scale animation. The close button is found by name, and Close
 * hides the window through UIManager by its id.
 */
using UnityEngine;

public class FriendRoomRulePanel : UIBaseWindow 
{
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_FriendRoomRule;

        _btnClose = GameObject.Find("Btn_Close");

    
     
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }


    void Close()
    {
        UIManager.GetInstance().HideWindow(windowID);
    }

}
