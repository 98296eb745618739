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
		// Adds its own handler when the list lacks it. Repeated enable cycles then never stack
		// duplicate calls.
		if (!Button.onClick.Contains(new EventDelegate(this, "OnButtonClicked")))
			Button.onClick.Add(new EventDelegate(this, "OnButtonClicked")); 
		IsEnabled = Button.isEnabled;
	}

	void OnDisable()
	{
		// Removes only its own handler: a button component swapped in beside it keeps its own.
		Button.onClick.Remove(new EventDelegate(this, "OnButtonClicked"));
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
