using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps every window a manager has created (allWindows) and the ones on screen (shownWindows).
/// Only ids added with AddWindowInControl may be shown.
/// </summary>
public abstract class UIManagerBase : MonoBehaviour
{
	protected Dictionary<WindowID, UIBaseWindow> allWindows = new Dictionary<WindowID, UIBaseWindow>();
	protected Dictionary<WindowID, UIBaseWindow> shownWindows = new Dictionary<WindowID, UIBaseWindow>();

	// One bit per window id.
	protected long managedWindowId = 0;

	// When set, the hide callback waits until the window has finished hiding.
	protected bool isNeedWaitHideOver = false;

	protected virtual void Awake ()
	{
	} // fun

	public virtual void InitWindowManager ()
	{
		allWindows.Clear ();
		shownWindows.Clear ();
	} // fun

	protected abstract void InitWindowControl ();

	protected abstract UIBaseWindow ReadyToShowBaseWindow (WindowID id);

	public abstract UIBaseWindow ShowWindow (WindowID id, params object[] data);

	public abstract void HideWindow (WindowID id, Action onComplete = null);

	protected void AddWindowInControl (WindowID id)
	{
		managedWindowId |= 1L << (int)id;
	} // fun

	protected bool IsWindowInControl (WindowID id)
	{
		return (managedWindowId & (1L << (int)id)) != 0;
	} // fun

	protected void RealShowWindow (UIBaseWindow window, WindowID id, object[] data)
	{
		window.ShowWindow (data);
		shownWindows [id] = window;
	} // fun

	protected void CheckDirectlyHide (WindowID id, Action onComplete)
	{
		UIBaseWindow window = GetShowWindow (id);
		if (window == null) {
			return;
		} // if

		shownWindows.Remove (id);
		if (isNeedWaitHideOver) {
			window.HideWindow (onComplete);
		} else {
			window.HideWindow ();
			if (onComplete != null) {
				onComplete ();
			} // if
		} // if

		EventCenter.RaiseEvent (EventID.Event_HideWindow, (int)id);
	} // fun

	public UIBaseWindow GetGameWindow (WindowID id)
	{
		UIBaseWindow window = null;
		allWindows.TryGetValue (id, out window);
		return window;
	} // fun

	public UIBaseWindow GetShowWindow (WindowID id)
	{
		UIBaseWindow window = null;
		shownWindows.TryGetValue (id, out window);
		return window;
	} // fun

	protected void ClearAllWindow ()
	{
		foreach (UIBaseWindow window in allWindows.Values) {
			if (window != null) {
				window.DestroyWindow ();
			} // if
		} // foreach

		allWindows.Clear ();
		shownWindows.Clear ();
	} // fun

} // class
