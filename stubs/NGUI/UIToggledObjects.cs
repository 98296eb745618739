// Stand-in for the NGUI UI library (3.x API): the objects a toggle shows. On each change of the
// toggle on the same object, the objects of activate are shown while it is on and hidden while it
// is off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();

	void Awake ()
	{
		EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle);
	}

	public void Toggle ()
	{
		if (!enabled) return;
		foreach (GameObject go in activate) NGUITools.SetActive(go, UIToggle.current.value);
	}
}
