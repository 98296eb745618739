/*
 * Button variant: Show also re-enables it and sets a fixed caption.
 */
using UnityEngine;

public class ExchangeButton :  MissionCommonButton
{
	public override  void Show()
	{
		base.Show();
		IsEnabled = true;
		Button.isEnabled = true;
		BtnLabel.text = "立即兑换";
	}
}
