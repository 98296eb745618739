// Stand-in for the NGUI UI library (3.x API): a scrolled panel. Its content moves by moving the
// panel's transform and the opposite clip offset; the bounds come from the widgets below it.
// There is no drag input here, so the drag notifications fire only when a script drags it.
using UnityEngine;

public partial class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragNotification ();

	/// <summary>Reports the content's offset while it is dragged past its edge.</summary>
	public delegate void OnDragOverNotification (Vector3 offset);

	public Movement movement = Movement.Horizontal;
	/// <summary>
	/// These are not serialized here, unlike NGUI, so a scroll bar assigned in a scene or prefab is
	/// not kept. Only one set by script is used.
	/// </summary>
	[System.NonSerialized] public UIProgressBar horizontalScrollBar;
	[System.NonSerialized] public UIProgressBar verticalScrollBar;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;
	public OnDragOverNotification onDragOver;

	[System.NonSerialized] protected UIPanel mPanel;
	[System.NonSerialized] protected bool mIgnoreCallbacks = false;
	[System.NonSerialized] protected bool mCalculatedBounds = false;
	[System.NonSerialized] protected Bounds mBounds;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	/// <summary>Whether the content is taller than the view.</summary>
	public virtual bool shouldMoveVertically
	{
		get
		{
			float ms = bounds.size.y;
			if (panel.clipping == UIPanel.Clipping.SoftClip) ms += panel.clipSoftness.y * 2f;
			return Mathf.RoundToInt(ms - panel.height) > 0;
		}
	}

	void Awake () { mPanel = GetComponent<UIPanel>(); }

	protected virtual void Start ()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
	}

	public void DisableSpring ()
	{
		SpringPanel sp = NGUITools.Existing<SpringPanel>(gameObject);
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Moves the content to the start: its top-left (by contentPivot) in view.</summary>
	public virtual void ResetPosition ()
	{
		if (gameObject.activeInHierarchy)
		{
			mCalculatedBounds = false;
			Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
			SetDragAmount(pv.x, 1f - pv.y, false);
			SetDragAmount(pv.x, 1f - pv.y, true);
		}
	}

	/// <summary>Refreshes the bounds and the scroll bars.</summary>
	public void UpdatePosition ()
	{
		if (!mIgnoreCallbacks && (horizontalScrollBar != null || verticalScrollBar != null))
		{
			mIgnoreCallbacks = true;
			mCalculatedBounds = false;
			Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : pv.x;
			float y = (verticalScrollBar != null) ? verticalScrollBar.value : 1f - pv.y;
			SetDragAmount(x, y, false);
			UpdateScrollbars(true);
			mIgnoreCallbacks = false;
		}
	}

	public void OnScrollBar ()
	{
		if (!mIgnoreCallbacks)
		{
			mIgnoreCallbacks = true;
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : 0f;
			float y = (verticalScrollBar != null) ? verticalScrollBar.value : 0f;
			SetDragAmount(x, y, false);
			mIgnoreCallbacks = false;
		}
	}

	/// <summary>Scrolls to a fraction (0 to 1) of the content on each axis.</summary>
	public virtual void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		DisableSpring();

		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = mPanel.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;

		if (mPanel.clipping == UIPanel.Clipping.SoftClip)
		{
			left -= mPanel.clipSoftness.x;
			right += mPanel.clipSoftness.x;
			bottom -= mPanel.clipSoftness.y;
			top += mPanel.clipSoftness.y;
		}

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}

		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;

		Vector4 cr = mPanel.baseClipRegion;
		mPanel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);

		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>Moves the content by the offset.</summary>
	public virtual void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		mPanel.clipOffset = co;
		UpdateScrollbars(false);
	}

	/// <summary>Sets the scroll bars from where the content stands in the view.</summary>
	public virtual void UpdateScrollbars (bool recalculateBounds)
	{
		if (mPanel == null) return;
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		if (recalculateBounds) mCalculatedBounds = false;

		Bounds b = bounds;
		Vector2 bmin = b.min;
		Vector2 bmax = b.max;
		Vector4 clip = mPanel.finalClipRegion;

		if (horizontalScrollBar != null && bmax.x > bmin.x)
		{
			float half = Mathf.Round(clip.z * 0.5f);
			if (mPanel.clipping == UIPanel.Clipping.SoftClip) half -= mPanel.clipSoftness.x;
			float contentSize = bmax.x - bmin.x;
			float contentMin = (clip.x - half) - bmin.x;
			float contentMax = bmax.x - (clip.x + half);
			UpdateScrollbars(horizontalScrollBar, contentMin, contentMax, contentSize, half * 2f, false);
		}

		if (verticalScrollBar != null && bmax.y > bmin.y)
		{
			float half = Mathf.Round(clip.w * 0.5f);
			if (mPanel.clipping == UIPanel.Clipping.SoftClip) half -= mPanel.clipSoftness.y;
			float contentSize = bmax.y - bmin.y;
			float contentMin = (clip.y - half) - bmin.y;
			float contentMax = bmax.y - (clip.y + half);
			UpdateScrollbars(verticalScrollBar, contentMin, contentMax, contentSize, half * 2f, true);
		}
	}

	protected void UpdateScrollbars (UIProgressBar slider, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
	{
		if (slider == null) return;
		bool ignore = mIgnoreCallbacks;
		mIgnoreCallbacks = true;
		float contentPadding;

		if (viewSize < contentSize)
		{
			contentMin = Mathf.Clamp01(contentMin / contentSize);
			contentMax = Mathf.Clamp01(contentMax / contentSize);
			contentPadding = contentMin + contentMax;
			slider.value = inverted ? ((contentPadding > 0.001f) ? 1f - contentMin / contentPadding : 0f) :
				((contentPadding > 0.001f) ? contentMin / contentPadding : 1f);
		}
		else
		{
			contentMin = Mathf.Clamp01(-contentMin / contentSize);
			contentMax = Mathf.Clamp01(-contentMax / contentSize);
			contentPadding = contentMin + contentMax;
			slider.value = inverted ? ((contentPadding > 0.001f) ? 1f - contentMin / contentPadding : 0f) :
				((contentPadding > 0.001f) ? contentMin / contentPadding : 1f);
		}

		UIScrollBar sb = slider as UIScrollBar;
		if (sb != null) sb.barSize = 1f - contentPadding;
		mIgnoreCallbacks = ignore;
	}
}
