// Stand-in for the NGUI UI library (3.x API): the base of widgets and panels, with alpha and the
// four anchors. Anchors keep their settings; there is no layout pass (nothing is drawn).
using System;
using UnityEngine;

public abstract partial class UIRect : MonoBehaviour
{
	[Serializable]
	public partial class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;

		public AnchorPoint () { }
		public AnchorPoint (float relative) { this.relative = relative; }
	}

	public enum AnchorUpdate
	{
		OnEnable,
		OnUpdate,
		OnStart,
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	[NonSerialized] public float finalAlpha = 1f;

	public abstract float alpha { get; set; }

	/// <summary>The nearest rect above this one.</summary>
	public UIRect parent { get { return transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent) : null; } }

	/// <summary>The alpha with that of the rects above multiplied in.</summary>
	public abstract float CalculateFinalAlpha (int frameID);

	public void SetAnchor (Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		topAnchor.target = t;
		bottomAnchor.target = t;
	}

	public void SetAnchor (GameObject go) { SetAnchor(go != null ? go.transform : null); }

	/// <summary>Anchors the four sides to the object's sides with pixel offsets.</summary>
	public void SetAnchor (GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = t;
		rightAnchor.target = t;
		topAnchor.target = t;
		bottomAnchor.target = t;
		leftAnchor.relative = 0f;
		rightAnchor.relative = 1f;
		bottomAnchor.relative = 0f;
		topAnchor.relative = 1f;
		leftAnchor.absolute = left;
		rightAnchor.absolute = right;
		bottomAnchor.absolute = bottom;
		topAnchor.absolute = top;
	}
}
