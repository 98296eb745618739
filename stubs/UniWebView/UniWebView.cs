// Stand-in for the UniWebView plug-in (a native in-game web view, vendor code, not available).
// Nothing is rendered: a page load is logged and reported complete on the next frame; no page
// runs, so a script evaluates to an empty result and no page sends messages.
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event ReceivedMessageDelegate OnShareReceivedMessage;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

    public string url;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public bool backButtonEnable = true;

    private readonly List<System.Action> pending = new List<System.Action>();

    public void Load()
    {
        Load(url);
    }

    public void Load(string url)
    {
        this.url = url;
        Debug.Log("UniWebView stand-in: load " + url);
        pending.Add(() =>
        {
            if (OnLoadComplete != null)
            {
                // The load always reports success here, whatever the url. The plug-in reports
                // false with an error message when a page fails to load.
                OnLoadComplete(this, true, null);
            }
        });
    }

    public void Show()
    {
        Debug.Log("UniWebView stand-in: show " + url);
    }

    public void Hide()
    {
        Debug.Log("UniWebView stand-in: hide " + url);
    }

    public void EvaluatingJavaScript(string javaScript)
    {
        Debug.Log("UniWebView stand-in: evaluate " + javaScript);
        pending.Add(() =>
        {
            if (OnEvalJavaScriptFinished != null)
            {
                OnEvalJavaScriptFinished(this, string.Empty);
            }
        });
    }

    /// <summary>
    /// The argument is ignored here. The plug-in makes the native view's background transparent.
    /// </summary>
    public void SetTransparentBackground(bool transparent)
    {
    }

    public void SetSpinnerLabelText(string text)
    {
    }

    public void SetShowSpinnerWhenLoading(bool show)
    {
    }

    private void Update()
    {
        if (pending.Count == 0)
        {
            return;
        }
        System.Action[] due = pending.ToArray();
        pending.Clear();
        foreach (System.Action action in due)
        {
            action();
        }
    }
}

public class UniWebViewMessage
{
    public string rawMessage;
    public string path;
    public Dictionary<string, string> args = new Dictionary<string, string>();
}

public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top;
        this.left = left;
        this.bottom = bottom;
        this.right = right;
    }
}
