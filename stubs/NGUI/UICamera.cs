// Stand-in for the NGUI UI library (3.x API): the UI camera. There is no screen input here; the
// host delivers clicks itself (OnPress(true), OnPress(false), OnClick), as this class would.
using UnityEngine;

public partial class UICamera : MonoBehaviour
{
	/// <summary>The camera that sent the current event.</summary>
	static public Camera currentCamera = null;
}
