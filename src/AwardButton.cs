using UnityEngine;

public class AwardButton : MissionCommonButton
{
	/// <summary>
	/// A finished mission's claim button: Show enables it, Done shows the award as taken.
	/// </summary>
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
