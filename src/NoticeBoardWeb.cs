/*
 * Shows a web page in a UniWebView placed over an NGUI panel, fitted to the area marked by the
 * panel's MaxPoint and MinPoint objects. Start wires the close button, computes insets from where
 * the UI camera projects those markers, subscribes to the view's events and loads a URL. Update
 * recomputes the insets each frame while the view exists. The view is hidden and destroyed either
 * by a page message with path close or by the close button, which also slides the panel out and
 * destroys it.
 */
using UnityEngine;

public class NoticeBoardWeb : MonoBehaviour
{
	private GameObject m_NoticeBoardPanel;
	private GameObject m_CloseButton;
	private GameObject maxPointObject;
	private GameObject minPointObject;
	private int m_ScreenWidth;
	private int m_ScreenHeight;

	private UniWebView m_LocalWebView;

	// Use this for initialization
	void Start()
	{
		m_CloseButton 		  = transform.Find("Background/Close").gameObject;
		if (m_CloseButton != null)
		{
			UIEventListener.Get(m_CloseButton).onClick  	= CloseRulePanel;
		}

		maxPointObject = transform.Find("Background/MaxPoint").gameObject;
		minPointObject = transform.Find("Background/MinPoint").gameObject;
		// Made the current NGUI camera so both markers are projected through the UI camera.
		Camera tempCamera = UIManager.GetInstance().uiroot.transform.FindChild("Camera").GetComponent<Camera>();
		m_ScreenWidth = Screen.width;
		m_ScreenHeight = Screen.height;
		UICamera.currentCamera = tempCamera;
		// Worked example on a 1920x1080 screen with MaxPoint projected to (1700, 900) and MinPoint
		// to (200, 150): right = 220, top = 200 (MinPoint's x), tempBottom = 930 and tmp = 900, so
		// the insets become (930, 200, 900, 220).
		float right = m_ScreenWidth - UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).x;
		float left = right - (UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).x);
		float top = UICamera.currentCamera.WorldToScreenPoint(minPointObject.transform.position).x;
		float tempBottom = m_ScreenHeight - UICamera.currentCamera.WorldToScreenPoint(minPointObject.transform.position).y;
		float tmp = UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).y;

		float bottom = tmp - (m_ScreenHeight - UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).y);

		GameObject webView = transform.Find("Background/WebView").gameObject;

		m_LocalWebView = webView.GetComponent<UniWebView>();
		if (m_LocalWebView == null) {
			m_LocalWebView = webView.gameObject.AddComponent<UniWebView>();
		}

		m_LocalWebView.OnLoadComplete += OnLoadComplete;
		m_LocalWebView.OnReceivedMessage += OnReceivedMessage;
		m_LocalWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;

		Logger.Log("Zed NoticeBoard right  = %d ,left = %d,top = %d,bottom = %d,righttmp = %d,bottomtmp = %d",left,top,tempBottom,bottom, right, tmp);
		m_LocalWebView.insets = new UniWebViewEdgeInsets((int)tempBottom, (int)top, (int)tmp, (int)right);
		m_LocalWebView.transform.parent = webView.transform;

		// This fixed default is replaced by WebAddress.Text only when config, its web section and
		// WebAddress are all non-null.
		m_LocalWebView.url =  "https://www.baidu.com";
		Config.Match.Root config = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
		if(config != null){
			if(config.web != null){
				if(config.web.WebAddress!= null){
					m_LocalWebView.url = config.web.WebAddress.Text;
				}
			}
		}
		m_LocalWebView.SetTransparentBackground(true);
		m_LocalWebView.SetShowSpinnerWhenLoading(false);
		m_LocalWebView.backButtonEnable = false;
		m_LocalWebView.Load();
	}

	/// <summary>
	/// Keeps the view over the markers when the screen size changes or the markers move. After the
	/// component is destroyed, Unity's null comparison makes m_LocalWebView test as null, so these
	/// updates stop.
	/// </summary>
	void Update()
	{
		if (m_LocalWebView != null)
		{
			int tempRestoreScreenFlag = 0;
			m_ScreenWidth = Screen.width;
			m_ScreenHeight = Screen.height;
			Camera tempCamera = UIManager.GetInstance().uiroot.transform.FindChild("Camera").GetComponent<Camera>();
			UICamera.currentCamera = tempCamera;
			if (maxPointObject != null && minPointObject != null && tempCamera != null)
			{
				float right = m_ScreenWidth - UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).x;
				float left = right - (UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).x);
				float top = UICamera.currentCamera.WorldToScreenPoint(minPointObject.transform.position).x;
				float tempBottom = m_ScreenHeight - UICamera.currentCamera.WorldToScreenPoint(minPointObject.transform.position).y;
				float tmp = UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).y;
				float bottom = tmp - (m_ScreenHeight - UICamera.currentCamera.WorldToScreenPoint(maxPointObject.transform.position).y);
				m_LocalWebView.insets = new UniWebViewEdgeInsets((int)tempBottom, (int)top, (int)tmp, (int)right);
			}
		}
	}

	/// <summary>
	/// The view is shown only after a successful load; a failed load is logged and the view is not
	/// shown here.
	/// </summary>
	void OnLoadComplete(UniWebView webView,bool success, string errorMessage) {
		Logger.Log("Zed NoticeBoard if success({0})",success);
		if (success) {
			Logger.Log("Zed NoticeBoard({0})",success);
			webView.Show();
		}
	}

	void OnEvalJavaScriptFinished(UniWebView webView,string result) {
		Logger.Log("js result: " + result);
	}

	/// <summary>
	/// Returns true only for this panel's own view and drops the reference so Update stops; any
	/// other view stays open.
	/// </summary>
	bool OnWebViewShouldClose(UniWebView webView) {
		if (webView == m_LocalWebView) {
			m_LocalWebView = null;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the path close acts, and other messages are ignored. Unsubscribing after Destroy works
	/// because destruction is deferred to the end of the frame; the panel itself stays.
	/// </summary>
	void OnReceivedMessage(UniWebView webView,UniWebViewMessage message) {
		Logger.Log("Zed OnReceivedMessage ");
		if (string.Equals(message.path, "close")) {
			webView.Hide();
			UnityEngine.Object.Destroy(webView);

			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		}
	}

	/// <summary>
	/// Removes the view if it still exists, enables the mask animation and slides Background from y
	/// 0 to y 1400, and destroys the whole panel when the tween finishes.
	/// </summary>
	private void CloseRulePanel(GameObject button)
	{
		if (m_LocalWebView) {
			m_LocalWebView.Hide();
			UnityEngine.Object.Destroy(m_LocalWebView);

			m_LocalWebView.OnReceivedMessage -= OnReceivedMessage;
			m_LocalWebView.OnLoadComplete -= OnLoadComplete;
			m_LocalWebView.OnWebViewShouldClose -= OnWebViewShouldClose;
			m_LocalWebView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		}

		gameObject.transform.Find("Mask").GetComponent<Animator>().enabled = true;
		TweenPosition tp = transform.Find("Background").gameObject.GetComponent<TweenPosition>();
		tp.from.y = 0;
		tp.to.y = 1400;
		// Reset so the tween starts from the new from value even if it has played before.
		tp.ResetToBeginning();
		
		EventDelegate.Add(tp.onFinished, delegate()
		                  {
			Destroy(this.gameObject);
		});
		
		tp.PlayForward();
	}

}
