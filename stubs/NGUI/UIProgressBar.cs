// Stand-in for the NGUI UI library (3.x API): a progress bar. It keeps its value (0 to 1),
// fills its foreground widget by it and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public partial class UIProgressBar : MonoBehaviour
{
	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	/// <summary>The bar whose onChange list is running.</summary>
	static public UIProgressBar current;

	[System.NonSerialized] public UIWidget foregroundWidget;
	[System.NonSerialized] public UIWidget backgroundWidget;
	[System.NonSerialized] public Transform thumb;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	public FillDirection fillDirection
	{
		get { return mFill; }
		set { mFill = value; }
	}

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue != val)
			{
				float before = this.value;
				mValue = val;
				if (before != this.value)
				{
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
	}

	public float alpha
	{
		get
		{
			if (foregroundWidget != null) return foregroundWidget.alpha;
			if (backgroundWidget != null) return backgroundWidget.alpha;
			return 1f;
		}
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	/// <summary>Shows the value on the foreground: a filled sprite's fill amount.</summary>
	public virtual void ForceUpdate ()
	{
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null && sprite.type == UISprite.Type.Filled) sprite.fillAmount = value;
	}
}
