/// <summary>
/// Shows the about window with a fixed version label set once on awake; closing hides it and
/// reopens the settings window with its show animation switched off.
/// </summary>
public class About : UIBaseWindow
{
	public UILabel banbenhao;
	private RenviNor.T2UFriendRoomCardInfo _guanyuAvatar;

	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		windowID = WindowID.WindowID_About;
		banbenhao.text = "版本号：V3.9.33";
	}

	public override void InitWindowData()
	{
		windowData.AniType = UIWindowAnimationType.None;
	}


	public void Close()
	{
		UIManager.GetInstance().HideWindow(windowID);
		UIManager.GetInstance().ShowWindow(WindowID.WindowID_Set, new object[]{SettingPanel.ShowAnimationSwitch.OFF });
	}
}
