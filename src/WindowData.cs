/// <summary>
/// Holds display options for a window, which InitWindowData overrides such as SettingPanel's can
/// change, for example AniType.
/// </summary>
public class WindowData
{
    public UIWindowShowMode ShowMode;
    public UIWindowType WindowType = UIWindowType.PopUp;
    //碰撞检测
    public UIWindowColliderMode ColliderMode = UIWindowColliderMode.WithBg;
    //窗体动画
    public UIWindowAnimationType AniType = UIWindowAnimationType.TwScale;
}
