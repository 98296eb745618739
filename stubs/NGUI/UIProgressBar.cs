// Stand-in for the NGUI UI library (3.x API): a progress bar. It keeps its value (0 to 1),
// fills its foreground widget by it and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public partial class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange list is running.</summary>
	static public UIProgressBar current;

	[System.NonSerialized] public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue != val)
			{
				mValue = val;
				ForceUpdate();
				if (current == null && EventDelegate.IsValid(onChange))
				{
					current = this;
					try { EventDelegate.Execute(onChange); }
					finally { current = null; }
				}
			}
		}
	}

	/// <summary>Shows the value on the foreground: a filled sprite's fill amount.</summary>
	public virtual void ForceUpdate ()
	{
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null && sprite.type == UISprite.Type.Filled) sprite.fillAmount = value;
	}
}
