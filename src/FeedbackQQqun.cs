/*
 * Fills a label with text fetched over HTTP, falling back to a fixed string. Start writes the
 * fallback at once, which sets Displayed, so the call scheduled after TIMEOUT finds the flag set
 * and does nothing. A successful download later replaces the fallback.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class FeedbackQQqun : MonoBehaviour
{
	private const string LOGPREFIX = "Feedback, QQqun: ";
	private const float TIMEOUT = 10.0f;				// 在 10 秒后启动 Timeoutr
	
	public UILabel Label;
	
	private bool NetworkRequestOver;
	private bool Displayed;
	
	private void Start()
	{
		OnNotifyQQqunText();
		StartCoroutine(LoadQQqunText());
		Invoke("OnNotifyQQqunText", TIMEOUT);
	}
	
	private void OnDestroy()
	{
		CancelInvoke("OnNotifyQQqunText");
		StopAllCoroutines();
	}
	
	private IEnumerator LoadQQqunText()
	{
		if (!this.NetworkRequestOver)
		{
			string url = "http://game-portal.example/m/sj/app/officialqun.html";
			WWW www = new WWW(url);
			yield return www;
			// Checked again after the wait, so a result that arrives after the request was marked
			// over is ignored.
			if (!NetworkRequestOver)
			{
				if (www.error == null)
				{
					NetworkRequestOver = true;
					try
					{
						string text = www.text;
						// Without the Singleline option, '.' does not cross line breaks, so only
						// comments that sit on a single line are stripped. Because '.*' is greedy,
						// everything from the first "<!--" to the last "-->" on a line is removed.
						text = Regex.Replace(text, Regex.Escape("<!--") + ".*" + Regex.Escape("-->"), string.Empty);
						text = text.Replace("\n", string.Empty);
						text = text.Replace("\r", string.Empty);
						Displayed = true;
						Label.text = text;
					}
					catch (System.Exception e)
					{
						Logger.Log(LOGPREFIX + e.Message);
					}
				}
				else
				{
					NetworkRequestOver = true;
				}
			}
		}
	}
	
	private void OnNotifyQQqunText()
	{
		if (!Displayed)
		{
			Logger.Log(LOGPREFIX + " OnNotifyQQqunText.");
			Label.text = "100000000";
			Displayed = true;
		}
	}
}
