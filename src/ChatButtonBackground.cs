/*
 * Recolors the linked label every frame: one color while the button is pressed, another otherwise.
 */
using UnityEngine;

public class ChatButtonBackground : MonoBehaviour
{
	public UIButton button;
	public UILabel labelColor;

	void Update()
	{
		if (button.state == UIButtonColor.State.Pressed)
		{
			labelColor.GetComponent<UILabel>().color = new Color(233f / 255, 242f / 255, 132f / 255);
		}
		else
		{
			labelColor.GetComponent<UILabel>().color = new Color(210f / 255, 233f / 255, 223f / 255);
		}
	}
}
