// Stand-in for the NGUI UI library (3.x API): a checkbox or radio button. A click flips its
// value; toggles of one group (group != 0) switch each other off; onChange runs on each change.
using System.Collections.Generic;
using UnityEngine;

public partial class UIToggle : MonoBehaviour
{
	/// <summary>Every enabled toggle.</summary>
	static public List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange list is running.</summary>
	static public UIToggle current;

	public delegate bool Validate (bool choice);

	public int group = 0;
	public UIWidget activeSprite;
	public bool startsActive = false;
	public bool instantTween = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Validate validator;

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
		}
	}

	void OnEnable () { if (!list.Contains(this)) list.Add(this); }
	void OnDisable () { list.Remove(this); }

	void Start ()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	void OnClick ()
	{
		if (enabled) value = !value;
	}

	/// <summary>Sets the state; switches the others of the group off and runs onChange.</summary>
	public void Set (bool state)
	{
		if (validator != null && !validator(state)) return;

		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		}
		else if (mIsActive != state)
		{
			if (group != 0 && state)
			{
				for (int i = 0, imax = list.Count; i < imax; )
				{
					UIToggle cb = list[i];
					if (cb != this && cb.group == group) cb.Set(false);
					if (list.Count != imax)
					{
						imax = list.Count;
						i = 0;
					}
					else ++i;
				}
			}

			mIsActive = state;

			if (activeSprite != null)
			{
				if (instantTween || !gameObject.activeInHierarchy) activeSprite.alpha = mIsActive ? 1f : 0f;
				else TweenAlpha.Begin(activeSprite.gameObject, 0.15f, mIsActive ? 1f : 0f);
			}

			if (current == null)
			{
				UIToggle tog = current;
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = tog; }
			}
		}
	}
}
