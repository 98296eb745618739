/*
 * Adds a component that sets its object's UISprite to a given sprite name, local position and
 * depth, sizes it pixel-perfect and activates the object.
 */
using UnityEngine;

public class PrivillageAvatar : MonoBehaviour {

	public string sp;
	public Vector3 localPos;
	public int depth;

	public void Init() {
		UISprite root = gameObject.GetComponent<UISprite>();
		root.spriteName = sp;
		root.transform.localPosition = localPos;
		root.MakePixelPerfect ();
		root.depth = depth;
		gameObject.SetActive (true);
	}

	public static void Attach(GameObject parent, string spriteName, Vector3 pos, int depth = 0) {
		try {
			PrivillageAvatar instance = parent.AddComponent<PrivillageAvatar>();
			instance.sp = spriteName;
			instance.depth = depth;
			instance.localPos = pos;
			instance.Init();
		} catch(System.NullReferenceException) {
			Logger.Log("Halvard Bad parameters");
		}
	}
}
