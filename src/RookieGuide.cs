/*
 * Shows a one-shot text tip on an NGUI label, waits on a vp_Timer, then fades it out with the
 * TweenAlpha on the same object and destroys the object. The static Instantiate creates the tip
 * under the UI root, and only one object with a given asset name may exist at a time. Every way
 * out cancels the shared timer handle first, so a pending callback cannot fire on a tip that has
 * already been dismissed.
 */
using System;
using UnityEngine;

public class RookieGuide : MonoBehaviour
{

	public UILabel label;
	public float duration;
	public float fadeOut;
	/// <summary>
	/// A single handle is reused by every show call, and cancelling it stops whichever wait is
	/// pending.
	/// </summary>
	private vp_Timer.Handle guideTimer = new vp_Timer.Handle ();

	void OnDisable ()
	{
		if (guideTimer.Active)
			guideTimer.Cancel ();
	}
	void OnEnable ()
	{
		if (guideTimer.Active)
			guideTimer.Cancel ();
	}

	public void ShowConstantTip (string words)
	{
		label.text = words;
		TweenAlpha alpha = GetComponent<TweenAlpha> ();
		alpha.enabled = false;

		gameObject.SetActive (true);
		// The wait is the display time minus the fade time. For example, duration 3 and fadeOut
		// 0.5 wait 2.5 seconds; any result at or below 0.001 falls back to 1.5 seconds.
		var actualfadeout = duration - fadeOut;
		actualfadeout = actualfadeout > 0.001f ? actualfadeout : 1.5f;
		vp_Timer.In (actualfadeout, TimeUpCallback, guideTimer);
	}

	public void ShowConstantTipAllTimes (string words)
	{
		float stayTime = 9f;
		label.text = words;
		TweenAlpha alpha = GetComponent<TweenAlpha> ();
		alpha.enabled = false;
		
		gameObject.SetActive (true);
		// The fade length is read when TimeUpCallback runs, so this tip fades over the 0.5 set
		// below, not 0.
		fadeOut = 0.0f;
		vp_Timer.In (stayTime, TimeUpCallback, guideTimer);
		fadeOut = 0.5f;
	}


	private void TimeUpCallback ()
	{
		if (guideTimer.Active)
			guideTimer.Cancel ();
		TweenAlpha alpha = GetComponent<TweenAlpha> ();
		alpha.enabled = true;
		alpha.ResetToBeginning ();
		alpha.from = 1.0f;
		alpha.to = 0.0f;
		alpha.duration = fadeOut;
		// Set replaces any earlier finish handler, so repeated calls do not stack destroy
		// callbacks.
		EventDelegate.Set (alpha.onFinished, () => {
			GetComponent<TweenAlpha> ().ResetToBeginning ();
			this.gameObject.SetActive (false);
			GameObject.Destroy (this.gameObject);
		});
		alpha.Play (true);
	}

	public void DismissTip ()
	{
		if (guideTimer.Active)
			guideTimer.Cancel ();
		TweenAlpha alpha = GetComponent<TweenAlpha> ();
		alpha.enabled = true;
		alpha.ResetToBeginning ();
		alpha.from = 1.0f;
		alpha.to = 0.0f;
		alpha.duration = fadeOut;
		EventDelegate.Set (alpha.onFinished, () => {
			GetComponent<TweenAlpha> ().ResetToBeginning ();
			this.gameObject.SetActive (false);
			GameObject.Destroy (this.gameObject);
		});
		alpha.Play (true);
	}

    public void DestroyImmediately()
    {
        if (guideTimer.Active)
            guideTimer.Cancel();

        GameObject.Destroy(this.gameObject);
    }
	
	public static GameObject Instantiate (string pref)
	{
		// The object is named after the last path segment, for example "ui/tips/guide" becomes
		// "guide".
		string assetName = pref.Substring (pref.LastIndexOf ("/") + 1);
		var objs = FindObjectsOfType (typeof(GameObject)) as GameObject[];
		foreach (var o in objs) {
			// Refuses to create a second tip while an object of the same name exists.
			if (o.name == assetName)
				throw new UnityException ("NONOOONOOOOONNONOONONONON!!!!!");
		}

		UIRoot uiroot = UIManager.GetInstance ().uiroot;
		GameObject prefab;
		//自动卸载的封装方式
		prefab = GameManager.GetResManager ().LoadResource (pref) as GameObject;
		if (prefab != null) {
			GameObject go = NGUITools.AddChild (uiroot.gameObject, prefab);
			go.name = assetName;
			return go;
		}
		// Returns null when the resource manager cannot load the prefab.
		return null;
	}
}
