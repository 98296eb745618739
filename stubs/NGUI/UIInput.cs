// Stand-in for the NGUI UI library (3.x API): a text input. Its value shows in its label;
// setting it runs onChange, Submit runs onSubmit (the host's `type` command does both).
using System.Collections.Generic;
using UnityEngine;

public partial class UIInput : MonoBehaviour
{
	/// <summary>The input whose event list is running.</summary>
	static public UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue;
	[System.NonSerialized] protected string mDefaultText;

	public string value
	{
		get { return mValue ?? ""; }
		set
		{
			value = value ?? "";
			if (mValue != value)
			{
				mValue = value;
				UpdateLabel();
				ExecuteOnChange();
			}
		}
	}

	/// <summary>Shows the value in the label, or the label's first text (the hint) when empty.</summary>
	public void UpdateLabel ()
	{
		if (label == null) return;
		if (mDefaultText == null) mDefaultText = label.text;
		label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	protected void ExecuteOnChange ()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>Submits the value: runs onSubmit.</summary>
	public void Submit ()
	{
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onSubmit); }
			finally { current = null; }
		}
	}
}
