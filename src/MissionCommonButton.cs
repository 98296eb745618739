using System;
using UnityEngine;

public class MissionCommonButton:MonoBehaviour
{
	public UIButton Button;

	public Action Clicked;

	public UILabel BtnLabel;

	public bool IsEnabled { get; protected set; }

	/// <summary>
	/// Disables the button before calling Clicked, so repeated taps fire at most once until Show
	/// re-enables it.
	/// </summary>
	void OnButtonClicked()
	{
		if(IsEnabled == false)
			return;
		if (Clicked != null)
		{
			IsEnabled = false;
			Button.isEnabled = false;
			Clicked();
		}
	}

	void Awake()
	{
		Button =GetComponent<UIButton>();
		BtnLabel = GetComponentInChildren<UILabel> ();
	}

	void OnEnable()
	{
		// Adds the handler only when the list is empty. Repeated enable cycles then never stack
		// duplicate calls.
		if (Button.onClick.Count <= 0)
			Button.onClick.Add(new EventDelegate(this, "OnButtonClicked")); 
		IsEnabled = Button.isEnabled;
	}

	void OnDisable()
	{
		// Clears every onClick entry, including any added elsewhere.
		if (Button.onClick.Count > 0)
			Button.onClick.Clear();
	}
	
	public virtual void Show()
	{
		Button =GetComponent<UIButton>();
		gameObject.SetActive(true);
	}

	public virtual void Done()
	{
		Button =GetComponent<UIButton>();
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

}
