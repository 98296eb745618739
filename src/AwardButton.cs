using UnityEngine;

/// <summary>
/// The mission row's claim button: enabled while the reward waits, greyed once it is claimed.
/// </summary>
public class AwardButton : MissionCommonButton
{
	public override void Show()
	{
		base.Show();
		IsEnabled = true;
		Button.isEnabled = true;
		BtnLabel.text = "领取奖励";
	}

	public override void Done()
	{
		base.Done();
		IsEnabled = false;
		Button.isEnabled = false;
		BtnLabel.text = "已领取";
	}
}
