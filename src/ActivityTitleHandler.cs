/*
 * Drives one activity tab's child widgets by child name: a received marker, a badge sprite chosen
 * from a tag number, and a title copied into both the normal and the selected label.
 */
using UnityEngine;

public class ActivityTitleHandler : MonoBehaviour
{
	public Activity.ActivityData data;

	public int ActivityTag = -1;

	public ActivityTitleHandler()
	{
	}

	public void SetReceiveable(bool canReceive)
	{
		Transform transforms = base.transform.Find("Label_Received");
		if (transforms != null)
		{
			transforms.gameObject.SetActive(canReceive);
		}
	}

	/// <summary>
	/// The tag is stored even when the badge child is missing. Tags 1, 2 and 3 pick the hot, new
	/// and limit sprites, and any other value hides the badge.
	/// </summary>
	public void SetTag(int nTag)
	{
		ActivityTag = nTag;
		Transform transforms = base.transform.Find("Label_New");
		if (transforms != null)
		{
			if (nTag == 1)
			{
				transforms.gameObject.SetActive(true);
				UISprite component = transforms.gameObject.GetComponent<UISprite>();
				component.spriteName = "Label_hot";
			}
			else if (nTag == 2)
			{
				transforms.gameObject.SetActive(true);
				UISprite uISprite = transforms.gameObject.GetComponent<UISprite>();
				uISprite.spriteName = "Label_new";
			}
			else if (nTag != 3)
			{
				transforms.gameObject.SetActive(false);
			}
			else
			{
				transforms.gameObject.SetActive(true);
				UISprite component1 = transforms.gameObject.GetComponent<UISprite>();
				component1.spriteName = "label_limit";
			}
		}
	}

	public void SetTitle(string title)
	{
		Transform transforms = base.transform.Find("Text");
		Transform transforms1 = base.transform.Find("TextSelect");
		// Both labels are written only when both children exist, so this method never updates just
		// one of them.
		if (transforms != null && transforms1 != null)
		{
			UILabel component = transforms.gameObject.GetComponent<UILabel>();
			component.text = title;
			component = transforms1.gameObject.GetComponent<UILabel>();
			component.text = title;
		}
	}
}
