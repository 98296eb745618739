/// <summary>
/// The settings menu opened from the table's menu (WindowID_InGameSetting); its close button hides
/// it.
/// </summary>
public class InGameSetting : UIBaseWindow
{
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_InGameSetting;
        _btnClose = transform.Find("Close").gameObject;
    }
}
