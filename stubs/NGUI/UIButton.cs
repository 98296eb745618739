// Stand-in for the NGUI UI library (3.x API): a button. OnClick (from UICamera or the host's
// click) runs its onClick list while it is enabled; its state swaps the sprite it shows.
using System.Collections.Generic;
using UnityEngine;

public partial class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	static public UIButton current;

	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = false;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[System.NonSerialized] UISprite mSprite;
	[System.NonSerialized] string mNormalSprite;
	[System.NonSerialized] bool mEnabled = true;

	/// <summary>
	/// Whether the button takes clicks: the component is enabled and its collider, when it has one,
	/// is on. Setting it switches the collider and shows the disabled state.
	/// </summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider[] cols = GetComponents<Collider>();
			if (cols.Length > 0) return cols[0].enabled;
			return mEnabled;
		}
		set
		{
			if (isEnabled != value)
			{
				Collider[] cols = GetComponents<Collider>();
				if (cols.Length > 0) cols[0].enabled = value;
				mEnabled = value;
				SetState(value ? State.Normal : State.Disabled, false);
			}
		}
	}

	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			if (mSprite != null && !string.IsNullOrEmpty(mNormalSprite) && mNormalSprite == mSprite.spriteName)
			{
				mNormalSprite = value;
				SetSprite(value);
			}
			else
			{
				mNormalSprite = value;
				if (mState == State.Normal) SetSprite(value);
			}
		}
	}

	protected override void OnInit ()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mWidget == null) mSprite = tweenTarget.GetComponent<UISprite>();
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnEnable ()
	{
		if (isEnabled)
		{
			if (mInitDone) SetState(State.Normal, false);
		}
		else SetState(State.Disabled, true);
	}

	protected virtual void OnClick ()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}

	public override void SetState (State state, bool immediate)
	{
		base.SetState(state, immediate);
		switch (state)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
			case State.Pressed: SetSprite(pressedSprite); break;
			case State.Disabled: SetSprite(disabledSprite); break;
		}
	}

	protected void SetSprite (string sp)
	{
		if (mSprite == null && tweenTarget != null) mSprite = NGUITools.Existing<UISprite>(tweenTarget);
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp)
		{
			mSprite.spriteName = sp;
			if (pixelSnap) mSprite.MakePixelPerfect();
		}
	}
}
