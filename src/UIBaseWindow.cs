using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A window the UIManager shows and hides. Subclasses set windowID in InitWindowOnAwake and their
/// windowData in InitWindowData; both run in Awake.
/// </summary>
public abstract class UIBaseWindow : MonoBehaviour
{
	public WindowID windowID = WindowID.WindowID_Invaild;
	public WindowData windowData = new WindowData();
	// The prefab this window was made from.
	public GameObject Prefab;
	// The window's close button, if it has one: a click has the window's manager hide it.
	protected GameObject _btnClose;

	/// <summary>
	/// A locked window that is on screen is not replaced by another request for the same id.
	/// </summary>
	public bool IsLock { get; set; }

	private const float ScaleTime = 0.2f;

	protected virtual void Awake()
	{
		InitWindowOnAwake();
		InitWindowData();
		if (_btnClose != null)
		{
			UIEventListener.Get(_btnClose).onClick = b => NGUITools.FindInParents<UIManagerBase>(gameObject).HideWindow(windowID);
		}
	}

	public WindowID GetID
	{
		get { return windowID; }
	}

	public virtual void InitWindowOnAwake()
	{
	}

	public virtual void InitWindowData()
	{
	}

	public virtual void ResetWindow()
	{
	}

	public virtual void ShowWindow(object[] data)
	{
		NGUITools.SetActive(gameObject, true);
		if (windowData.AniType == UIWindowAnimationType.TwScale)
		{
			StartCoroutine(ScaleIn());
		}
		else
		{
			ShowFinish();
		}
	}

	public virtual void ShowFinish()
	{
	}

	public virtual void HideWindow(Action action = null)
	{
		StopAllCoroutines();
		transform.localScale = Vector3.one;
		NGUITools.SetActive(gameObject, false);
		if (action != null)
		{
			action();
		}
	}

	public virtual void DestroyWindow()
	{
		Destroy(gameObject);
	}

	// TwScale: the window grows from half size to full size, then ShowFinish runs.
	private IEnumerator ScaleIn()
	{
		float time = 0f;
		while (time < ScaleTime)
		{
			transform.localScale = Vector3.one * (0.5f + 0.5f * time / ScaleTime);
			yield return null;
			time += Time.deltaTime;
		}
		transform.localScale = Vector3.one;
		ShowFinish();
	}
}
