// Stand-in for the NGUI UI library (3.x API): the UI camera. There is no screen input here; the
// host delivers clicks itself (OnPress(true), OnPress(false), OnClick), as this class would.
using UnityEngine;

public partial class UICamera : MonoBehaviour
{
	/// <summary>The camera that sent the current event.</summary>
	static public Camera currentCamera = null;

	/// <summary>The UI camera that sent the current event.</summary>
	static public UICamera current = null;

	/// <summary>The object the input currently rests on.</summary>
	static public GameObject hoveredObject;

	/// <summary>The object that received the last press.</summary>
	static public GameObject selectedObject;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>Sends a message to the object, as a touch or click would.</summary>
	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
