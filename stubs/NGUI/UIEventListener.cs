// Stand-in for the NGUI UI library (3.x API): forwards the input messages an object receives
// (OnClick, OnPress, sent by UICamera or by the host's click) to delegates.
using UnityEngine;

public partial class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick () { if (onClick != null) onClick(gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	/// <summary>The listener of the object, added when it has none.</summary>
	static public UIEventListener Get (GameObject go)
	{
		UIEventListener listener = NGUITools.Existing<UIEventListener>(go);
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
