// Stand-in for the NGUI UI library (3.x API): tints the target widget by the button state
// (normal, hover, pressed, disabled) through TweenColor, and hands the state on to a
// UIButtonChild on the same object (this copy of the library was changed to do that).
using UnityEngine;

public partial class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	/// <summary>The object tinted; the button itself when not set. Not serialized, so a placeholder
	/// button gets no stand-in child for it.</summary>
	[System.NonSerialized] public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[System.NonSerialized] protected Color mDefaultColor;
	[System.NonSerialized] protected bool mInitDone = false;
	[System.NonSerialized] protected UIWidget mWidget;
	[System.NonSerialized] protected State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>The colour of the normal state: the target's colour when the button started.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			State st = mState;
			mState = State.Disabled;
			SetState(st, false);
		}
	}

	public Color normal
	{
		get { return defaultColor; }
		set { defaultColor = value; }
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	protected virtual void Awake ()
	{
		if (!mInitDone) OnInit();
	}

	protected virtual void OnInit ()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = NGUITools.Existing<UIWidget>(tweenTarget);
		mDefaultColor = (mWidget != null) ? mWidget.color : Color.white;
	}

	protected virtual void OnEnable ()
	{
		if (mInitDone) SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected virtual void OnDisable ()
	{
		if (mInitDone && tweenTarget != null)
		{
			SetState(State.Normal, true);
			TweenColor tc = NGUITools.Existing<TweenColor>(tweenTarget);
			if (tc != null)
			{
				tc.value = mDefaultColor;
				tc.enabled = false;
			}
		}
	}

	protected virtual void OnPress (bool isPressed)
	{
		if (isEnabled)
		{
			if (!mInitDone) OnInit();
			if (tweenTarget != null) SetState(isPressed ? State.Pressed : State.Normal, false);
		}
	}

	public virtual void SetState (State state, bool instant)
	{
		if (!mInitDone)
		{
			mInitDone = true;
			OnInit();
		}
		if (mState != state)
		{
			mState = state;
			UpdateColor(instant);
			UIButtonChild[] children = GetComponents<UIButtonChild>();
			for (int i = 0; i < children.Length; ++i) children[i].UpdateColor(state, instant);
		}
	}

	public virtual void UpdateColor (bool instant)
	{
		if (tweenTarget == null) return;
		TweenColor tc;
		switch (mState)
		{
			case State.Hover: tc = TweenColor.Begin(tweenTarget, duration, hover); break;
			case State.Pressed: tc = TweenColor.Begin(tweenTarget, duration, pressed); break;
			case State.Disabled: tc = TweenColor.Begin(tweenTarget, duration, disabledColor); break;
			default: tc = TweenColor.Begin(tweenTarget, duration, mDefaultColor); break;
		}
		if (instant && tc != null)
		{
			tc.value = tc.to;
			tc.enabled = false;
		}
	}
}
