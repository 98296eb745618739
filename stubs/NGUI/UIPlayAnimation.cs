// Stand-in for the NGUI UI library (3.x API): plays an animation clip when its trigger message
// arrives (a click by default). The engine stand-in runs no animation clips, so a play ends at
// once: the target is enabled or disabled as set and onFinished runs.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public partial class UIPlayAnimation : MonoBehaviour
{
	/// <summary>The player whose onFinished list is running.</summary>
	static public UIPlayAnimation current = null;

	[System.NonSerialized] public Animation target;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	void OnClick () { if (enabled && trigger == Trigger.OnClick) Play(true); }

	void OnPress (bool isPressed)
	{
		if (!enabled) return;
		if (trigger == Trigger.OnPress || trigger == (isPressed ? Trigger.OnPressTrue : Trigger.OnPressFalse))
			Play(isPressed);
	}

	public void Play (bool forward)
	{
		GameObject go = (target != null) ? target.gameObject : gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}

		int pd = -(int)playDirection;
		Direction dir = forward ? playDirection : ((Direction)pd);
		if (dir == Direction.Toggle) dir = Direction.Forward;

		if (disableWhenFinished != 0 && (int)dir == (int)disableWhenFinished) go.SetActive(false);

		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = null; }
		}
	}
}
