using System;
using UnityEngine;

public sealed class UIPopup : MonoBehaviour, IClosable
{
	const float FADE_DURATION = 0.3f; // seconds
	const int POPUP_SORTORDER = 10000; // 在UIPanel的SortingOrder以及NGUI的Depth机制上, SortingOrder优先起到作用
	const int WIDGET_DEPTH_STARTAT = 100000; // 指定NGUI的Depth机制起始的数值

	static class Order
	{
		/// <summary>
		/// Each value is handed out once per run and never goes back down, so values rise for as
		/// long as the process lives.
		/// </summary>
		private static int value = POPUP_SORTORDER + 1; // 因为POPUP_SORTORDER已经用掉了

		public static int AcquireValue()
		{
			return value++;
		}
	}

	[Header("指定加载时是否添加遮罩层")]
	public bool Mask;
	[Header("指定点击遮罩层时是否关闭弹窗")]
	public bool ClickMaskToClose;
	[Header("指定通过Close()方法关闭时是否淡出")]
	public bool FadeOut;

	// Use this for initialization
	void Awake()
	{
		if (Mask)
		{
			// Awake runs before Start, so the mask is already a child when the widget depths are
			// normalized.
			AddMask();
		}	
	}

	// Use this for initialization
	void Start()
	{
		StartCoroutine(EnsureOnTop());
	}

	//// Interface Implementation of IClosable
	public void Close()
	{
		if (FadeOut)
		{
			TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
			ta.from = 1f;
			ta.to = 0f;
			ta.duration = FADE_DURATION;
			// The popup is destroyed only when the tween finishes. If Close is called again before
			// then, another TweenAlpha is added.
			ta.SetOnFinished(DestroyMyself);
			ta.PlayForward();
		}
		else
		{
			DestroyMyself();
		}
	}

	//// Behaviour
	/// <summary>
	/// set sorting order of the gameObject and its child panels so that the popup is on top of the other panels
	/// </summary>
	System.Collections.IEnumerator EnsureOnTop()
	{
		// wait until the end of the first frame to do stuff
		// so that UIPanel will be able to calculate its offset
		yield return new WaitForEndOfFrame();

		// This runs one frame after Start, so a missing UIPanel throws inside the coroutine
		// instead of during Start.
		UIPanel panel = gameObject.GetComponent<UIPanel>();

		if (panel == null)
		{
			throw new InvalidOperationException("UIPopup, Startup: No UIPanel found on GameObject!");
		}

		// 确保UIPopup在所有弹窗的上方
		UIPopup.EnsureViewOnTop(panel);
		// 确保UIPopup本身的子节点能接收到输入事件
		EnsureColliderOnTop(gameObject);
	}

	// 确保UIPopup在所有弹窗的上方，每次UIPopup.Start()的时候被调用
	static void EnsureViewOnTop(UIPanel panel)
	{
		// newly open popups must be higher ranked the under ones
		int order = Order.AcquireValue();
		foreach (UIPanel p in panel.GetComponentsInChildren<UIPanel>(true))
		{
			// Every child panel gets this call's order, which is higher than that of any earlier
			// popup, so a later popup outranks an earlier one.
			p.sortingOrder = order;
		}
        
		// NGUI
		NGUITools.BringForward(panel.gameObject);
	}

	// 确保UIPopup的子节点能接收到输入事件
	void EnsureColliderOnTop(GameObject gobj)
	{
		// use NGUI to manage depths in cocos style
		NGUIToolsHotfix.NormalizeWidgetDepths(gobj, WIDGET_DEPTH_STARTAT);
	}

	// 添加遮罩层
	void AddMask()
	{
		GameObject pre = GameManager.GetResManager().LoadResource("Prefabs/Popup/Mask") as GameObject;
		if (pre == null)
		{
			throw new InvalidOperationException("UIPopup: Prefab resource not found!");
		}

		GameObject maskGO = NGUITools.AddChild(gameObject, pre);
		if (ClickMaskToClose)
		{
			// The Mask component is needed only when tapping the mask should close the popup.
			Mask mask = maskGO.GetComponent<Mask>();
			if (mask == null)
			{
				throw new InvalidOperationException("UIPopup: Mask script not found!");
			}

			mask.CloseOnClick(this);
		}
	}

	void DestroyMyself()
	{
		Destroy(gameObject);
	}

	static class NGUIToolsHotfix
	{
		static public void NormalizeWidgetDepths(GameObject go, int _start = 0)
		{
			UIWidget[] list = go.GetComponentsInChildren<UIWidget>(true);
			NormalizeWidgetDepths(list, _start);
		}

		/// <summary>
		/// Normalize the depths of all specified widgets so that they can start with 'start' and not have any gaps.
		/// </summary>

		static public void NormalizeWidgetDepths(UIWidget[] list, int _start=0)
		{
			int size = list.Length;

			if (size > 0)
			{
				Array.Sort(list, UIWidget.FullCompareFunc);

				int startDepth = _start;
				// Sorted widgets that share a depth keep sharing one; each new depth gets the next
				// number. For example, depths 3,3,7 with a start of 100000 become
				// 100000,100000,100001.
				int targetDepth = list[0].depth;

				for (int i = 0; i < size; ++i)
				{
					UIWidget w = list[i];

					if (w.depth == targetDepth)
					{
						w.depth = startDepth;
					}
					else
					{
						targetDepth = w.depth;
						w.depth = ++startDepth;
					}
				}
			}
		}

		/// <summary>
		/// Normalize the depths of all specified panels, keeping everything nicely ordered.
		/// </summary>

		static public void NormalizePanelDepths(GameObject go)
		{
			UIPanel[] list = go.GetComponentsInChildren<UIPanel>(true);
			int size = list.Length;

			if (size > 0)
			{
				Array.Sort(list, UIPanel.CompareFunc);

				// Panel depths restart at 0 with no gaps, and panels that were tied stay tied.
				int start = 0;
				int targetDepth = list[0].depth;

				for (int i = 0; i < size; ++i)
				{
					UIPanel p = list[i];

					if (p.depth == targetDepth)
					{
						p.depth = start;
					}
					else
					{
						targetDepth = p.depth;
						p.depth = ++start;
					}
				}
			}
		}
	}
}
