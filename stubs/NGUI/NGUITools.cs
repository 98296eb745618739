// Stand-in for the NGUI UI library (3.x API): helpers to add children, switch objects on and
// off, find components and order panel and widget depths.
using UnityEngine;

static public partial class NGUITools
{
	/// <summary>The component of the type the object already has, or null; never adds one.</summary>
	static public T Existing<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		T[] comps = go.GetComponents<T>();
		return comps.Length > 0 ? comps[0] : null;
	}

	/// <summary>The nearest component of the type on the object or above it; never adds one.</summary>
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	static public T FindInParents<T> (Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = Existing<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>A new empty object under the parent, with the parent's layer.</summary>
	static public GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A copy of the prefab under the parent, reset to the parent's origin.</summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new object named after the type under the parent, with the component on it.</summary>
	static public T AddChild<T> (this GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).ToString();
		return go.AddComponent<T>();
	}

	static public T AddMissingComponent<T> (GameObject go) where T : Component
	{
		T comp = Existing<T>(go);
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	static public void SetActive (GameObject go, bool state) { SetActive(go, state, true); }

	static public void SetActive (GameObject go, bool state, bool compatibilityMode)
	{
		if (go) go.SetActive(state);
	}

	static public void Destroy (Object obj)
	{
		if (obj != null)
		{
			GameObject go = obj as GameObject;
			if (go != null) go.transform.parent = null;
			Object.Destroy(obj);
		}
	}

	/// <summary>Brings the object's panels (or widgets) in front of all others.</summary>
	static public void BringForward (GameObject go)
	{
		int val = AdjustDepth(go, 1000);
		if (val == 1) NormalizePanelDepths();
		else if (val == 2) NormalizeWidgetDepths();
	}

	/// <summary>Adds to the depth of the panels under the object (1) or else its widgets (2).</summary>
	static public int AdjustDepth (GameObject go, int adjustment)
	{
		if (go == null) return 0;
		if (Existing<UIPanel>(go) != null)
		{
			UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
			for (int i = 0; i < panels.Length; ++i) panels[i].depth = panels[i].depth + adjustment;
			return 1;
		}
		UIPanel panel = FindInParents<UIPanel>(go);
		if (panel == null) return 0;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (w.panel != panel) continue;
			w.depth = w.depth + adjustment;
		}
		return 2;
	}

	/// <summary>Renumbers the depths of all panels from 0, keeping their order.</summary>
	static public void NormalizePanelDepths ()
	{
		UIPanel[] list = Object.FindObjectsOfType<UIPanel>();
		if (list.Length == 0) return;
		System.Array.Sort(list, UIPanel.CompareFunc);
		int start = 0;
		int current = list[0].depth;
		for (int i = 0; i < list.Length; ++i)
		{
			UIPanel p = list[i];
			if (p.depth == current) p.depth = start;
			else
			{
				current = p.depth;
				p.depth = ++start;
			}
		}
	}

	/// <summary>Renumbers the depths of all widgets from 0 within each panel, keeping their order.</summary>
	static public void NormalizeWidgetDepths ()
	{
		UIWidget[] list = Object.FindObjectsOfType<UIWidget>();
		if (list.Length == 0) return;
		System.Array.Sort(list, UIWidget.FullCompareFunc);
		int start = 0;
		int current = list[0].depth;
		UIPanel panel = list[0].panel;
		for (int i = 0; i < list.Length; ++i)
		{
			UIWidget w = list[i];
			if (w.panel != panel)
			{
				panel = w.panel;
				start = 0;
				current = w.depth;
				w.depth = 0;
			}
			else if (w.depth == current) w.depth = start;
			else
			{
				current = w.depth;
				w.depth = ++start;
			}
		}
	}
}
