/*
 * Drives the activity entry on the main screen. Awake either requests a bubble tip from the
 * server, once per LocalStorage flag, or shows the cached tip text. ShowActivityCenterUrl appends
 * account and session query arguments to a URL and opens it in a UniWebView, or hands it to the
 * Apollo common service when UniWebView is judged unsupported. The static fields let the static
 * web-view handlers reach the component, so Awake must run before any URL is opened. isRefresh
 * marks a page still loading: Load sets it, and load completion, the 15-second ShowTimeOut,
 * HideWeb or a close request clear it. Page messages can close the view or start QQ and Wechat
 * shares as coroutines.
 */
using UnityEngine;
using System.Collections;
using ValviDor.Report;
using Apollo;
using MiniJSON;
using System.Collections.Generic;
using System;

public class ActivityCenter : MonoBehaviour {

	/// <summary>
	/// Login kind sent as the accounttype argument of the activity URL; GetActivityUrlArguments
	/// maps Wechat, QQ and Guest to 1, 2 and 3, and any other platform keeps 0.
	/// </summary>
	public enum LOGINTYPE{
		eLoingTypeNone = 0 ,   //无登陆方式
		eLoginTypeWeixin = 1,  //微信token方式登陆
		eLoginTypeQQ_OpenId = 2, //qqopenid+accesstoken方式登陆
		eLoginTypeWeixinGuest = 3,
		eLoginTypeQQ_PC = 4, //QQ_PC方式
	};

	//本地存储活动中心的气泡标志:ActivitiesTip
	public static string ActivitiesTipKey = "ActivitiesTipKey";

    /// <summary>
    /// Set in Awake so that static callbacks can reach this component, schedule or cancel its
    /// Invoke timers, and share one UniWebView between openings.
    /// </summary>
    static GameObject _objInstance;
    static MonoBehaviour _monoInstance;
    static UniWebView _webView;

	/// <summary>
	/// True from the moment a page starts loading until it completes, times out or is closed; while
	/// true, ShowActivityCenterUrl returns at once.
	/// </summary>
	static bool isRefresh = false;
	// Use this for initialization
	void Awake () {
        _objInstance = this.gameObject;
        _monoInstance = this;

        // The bubble is found relative to the parent, so this component must sit beside the
        // EntriesBase hierarchy.
        GameObject actBubble = this.transform.parent.FindChild("EntriesBase/Entries/Activity/actBubble_bg").gameObject;
		// The flag is stored right after sending, before any reply, so the server is asked only on
		// the first Awake and a failed request is not repeated here.
		if(!LocalStorage.isHaveActivityBuble){
			RuquestActivityBuble(100);
			LocalStorage.isHaveActivityBuble = true;
		}
		else{
			// An empty cached string means there is no tip, so the bubble keeps the state the
			// prefab gives it.
			if(LocalStorage.activityBubleLabStr != string.Empty){
				actBubble.SetActive(true);
				GameObject bubbleLabObj = actBubble.transform.Find("Sprite/bubbleLab").gameObject;
				UILabel lab = bubbleLabObj.GetComponent<UILabel>();
				lab.text = LocalStorage.activityBubleLabStr;
			}
		}
	}

	//请求活动气泡:  64表示PC端,243表示棋牌的gameId,分类表示发包的cmd,主界面都是100
	public void RuquestActivityBuble(int comdID) {
		int clientType = ValviDorPublicDefine.CLIENTTYPE;  //PC版本
		int accountType = (int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);
		// needsettipid sends the last tipid stored by the success handler, so each request carries
		// the id received previously.
		string arguments = string.Format("uin={0}&gameid={1}&accounttype={2}&clienttype={3}&cmd={4}&needsettipid={5}", LocalStorage.Uin, ValviDorPublicDefine.GAMEID, accountType, clientType, comdID, LocalStorage.activityTipID);
		Logger.Log("==============arguments===========>>>>>>>>>>>>>" + arguments);

		// The CGI_303 type, the UnityToTSDK call id and the TSDKToUnity response id are passed to
		// CGIManager.RequestCgi together with this relative URL.
		int cgiType = (int)CGIType.CGI_303;
		string url = "/cgi-bin/CommonMobileCGI/Common_BubbleTips?";
		// The payload is the query string built above, not a JSON document.
		string json = arguments;
		int cgiID = (int)RenviNor.UnityToTSDK.Unity_CallCGI_303;
		int cgiRspID = (int)RenviNor.TSDKToUnity.OnCallCGI_303;


		// Parses the MiniJSON reply, where result 0 means success; a parse error or a missing
		// result key is caught and only logged, and the bubble is left as it was.
		Action<string> onSuccess = (response) => {
			try {
				Dictionary<string, object> responseObj = Json.Deserialize(response) as Dictionary<string, object>;
				int result = Convert.ToInt32(responseObj["result"]);
				if(0 == result){
					GameObject actBubble = this.transform.parent.FindChild("EntriesBase/Entries/Activity/actBubble_bg").gameObject;
					// With tipcontent the text is cached for later Awake calls and shown; without
					// it the bubble is hidden, but the cached text is kept and reappears on the
					// next Awake.
					if(responseObj.ContainsKey("tipcontent")){
						string tipStr = Convert.ToString(responseObj["tipcontent"]);
						Logger.Log("==============tipStr===========>>>>>>>>>>>>>" + tipStr);
						LocalStorage.activityBubleLabStr = tipStr;
						// tipid is optional; when it is absent, the previous id stays stored and
						// is sent again.
						if(responseObj.ContainsKey("tipid")){
							int tipid = Convert.ToInt32(responseObj["tipid"]);
							LocalStorage.activityTipID = tipid;
						}
						actBubble.SetActive(true);
						GameObject bubbleLabObj = actBubble.transform.Find("Sprite/bubbleLab").gameObject;
						UILabel lab = bubbleLabObj.GetComponent<UILabel>();
						lab.text = tipStr;

						Logger.Log("class:ActivityCenter  method: Awake   function:ActivitiesTip" + tipStr);
					}else{
						Logger.Log("==============tipStr===========>>>>>>>>>actBubbble.SetActive(false)>>>>");
						actBubble.SetActive(false);
					}
				}else{
					Logger.Log("==============onFailure===========>>>>>>>>>>>>>");
				}
			}catch(Exception e){
				Logger.Log("==============onFailure===========>>>>>>>>>>>>>" + e.Message);
			}
		};
		
		// A transport failure is only logged and the bubble is not touched.
		Action onFailure = () => {
			Logger.Log("==============onFailure===========>>>>>>>>onFailure.Invoke(null)>>>>>");
		};
		
		//发包并接受
		CGIManager.RequestCgi(
			(CGIType)cgiType,
			url,
			json,
			(RenviNor.UnityToTSDK)cgiID,
			(RenviNor.TSDKToUnity)cgiRspID,
			onSuccess,
			onFailure);
	}
	
	/// <summary>
	/// Returns false only when Unity reports that no network is reachable; a carrier or local-area
	/// connection counts as available.
	/// </summary>
	private bool CheckNetwork() {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Removes the OnGetRedDot handler when this component is destroyed, and skips this if the TSDK
	/// manager is already gone.
	/// </summary>
	void OnDestroy () {
		if (GameManager.GetTsdkManager () != null) {
			GameManager.GetTsdkManager ().UnRegisterMessageHandler (RenviNor.TSDKToUnity.OnGetRedDot);
		}
	}

	public static uint IP2Int(string ipStr) {
		string[] ipArr = ipStr.Split(new char[]{'.'});
		
		uint i = 0xFFFFFF00 | uint.Parse(ipArr[3]);
		i = (i & 0xFFFF00FF) | (uint.Parse(ipArr[2]) << 8);
		i = (i & 0xFF00FFFF) | (uint.Parse(ipArr[1]) << 16);
		i = (i & 0x00FFFFFF) | (uint.Parse(ipArr[0]) << 24);
		
		return i;
	}
	
	static public void ShowActivityCenterUrl(string strUrl)
	{
        // With no network a message box is shown and nothing loads; isRefresh is left unchanged.
        if (!GameManager.GetTsdkManager().IsConnectNetwork())
        {
            Logger.Log("ShowActivityCenterUrl network error.");
            UIManager.GetInstance().ShowMessageBox("网络错误，请稍后重试。", () => { });
            return;
        }

        // A page that is still loading blocks a second open, so repeated taps cannot start loads
        // in parallel.
        if (isRefresh == true) return;

        if (!isRefresh)
		{
            //2.add argument
            string arguments = GetActivityUrlArguments();
            // The arguments start with '?', so strUrl is expected to carry no query of its own;
            // with no account info they are empty and the bare URL is loaded. The log prints only
            // the part before the first '?'.
            strUrl += arguments;
			Logger.Log ("ShowActivityCenterUrl::" + strUrl.Split('?')[0]);
			
			//3.show webview
			if(IsSupportUniwebView())
			{
                //4.Add Component to webview
                _webView = _objInstance.GetComponent<UniWebView>();
                if (_webView == null)
                {
                    _webView = _objInstance.AddComponent<UniWebView>();
                    _webView.OnReceivedMessage += OnReceivedMessage;
                    _webView.OnShareReceivedMessage += OnShareReceivedMessage;
                    _webView.OnLoadComplete += OnLoadComplete;
                    _webView.OnWebViewShouldClose += OnWebViewShouldClose;
                    _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
                    _webView.SetTransparentBackground(true);
                    _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
                }

                //5.Show on screen
                _webView.SetSpinnerLabelText("正在加载中...");
                _webView.SetShowSpinnerWhenLoading(true);
                _webView.Load(strUrl);
				// Set before Show, so a second call made during loading returns early.
				isRefresh = true;
				
				_webView.Show();
				
				//7.开始加载设置时间
				_monoInstance.Invoke("ShowTimeOut", 15f);
			}
			else
			{
				// The external open never sets isRefresh, so later calls are not blocked.
				IApolloService service = IApollo.Instance.GetService((int)ApolloServiceType.COMMON);
				IApolloCommonService commonService = service as IApolloCommonService;
				if(commonService != null)
				{
					commonService.OpenUrl(strUrl);
				}
			}
			
		}
	}

	/// <summary>
	/// Cancels both timers, then tears the view down only while a page is still loading; a view
	/// that has finished loading stays open.
	/// </summary>
	void HideWeb()
	{
		Logger.Log("HideWeb");
		CancelInvoke("HideWeb");
		CancelInvoke("ShowTimeOut");
		
		if(isRefresh == true)
		{
			isRefresh = false;
			_webView = GetComponent<UniWebView>();
			if(_webView)
			{
				HideWebView(_webView);
				_webView = null;
			}
		}
	}

	void ShowTimeOut()
	{
		Logger.Log("ShowTimeOut isRefresh=" + isRefresh);
		CancelInvoke("ShowTimeOut");
		
		// If OnLoadComplete has already cleared the flag, the timeout does nothing and shows no
		// message.
		if(isRefresh == true)
		{
			isRefresh = false;
			_webView = GetComponent<UniWebView>();
			if(_webView)
			{
				HideWebView(_webView);
				_webView = null;
			}
			
			Logger.Log("活动中心  请求 超时 "+ "ShowTimeOut 网络错误，请稍后重试");
			UIManager.GetInstance().ShowMessageBox("网络错误，请稍后重试。", () => { });
		}
	}
	
	/// <summary>
	/// Clearing isRefresh and the timer here means a later ShowTimeOut or HideWeb leaves the page
	/// alone. A failed load destroys the view and shows a network-error box; a successful one
	/// records the visit through UserBehavior.
	/// </summary>
	static void OnLoadComplete(UniWebView webView,bool success,string errorMessage)
	{
		Logger.Log("------OnLoadComplete----- :" + success);
		isRefresh = false;
		if(_monoInstance.IsInvoking("ShowTimeOut") == true)
		{
			_monoInstance.CancelInvoke("ShowTimeOut");
		}

		if(success)
		{
			UserBehavior.EnterActivityCenter();
		}
		else
		{
			HideWebView(webView);
			_webView = null;
			Logger.Log("    OnLoadComplete err    网络错误，请稍后重试");
			UIManager.GetInstance().ShowMessageBox("网络错误，请稍后重试。", () => { });
		}
	} 
	
	/// <summary>
	/// Hides and destroys the component, then detaches the six handlers attached in
	/// ShowActivityCenterUrl; callers must clear _webView themselves.
	/// </summary>
	static void HideWebView(UniWebView webView)
	{
		webView.Hide();
		Destroy(webView);
		webView.OnReceivedMessage -= OnReceivedMessage;
		webView.OnShareReceivedMessage -= OnShareReceivedMessage;
		webView.OnLoadComplete -= OnLoadComplete;
		webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
	}
	
	/// <summary>
	/// Only the "close" path acts: it destroys the view and then queries the player's money for the
	/// stored uin.
	/// </summary>
	static void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		Logger.Log(message.rawMessage);
		if (string.Equals(message.path, "close"))
		{
			HideWebView(webView);
			_webView = null;
			
			GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
		}
	}
	
	/// <summary>
	/// Only the two share paths start WebViewShare, run as a coroutine because it waits for an
	/// image download; other paths are only logged.
	/// </summary>
	static void OnShareReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		Logger.Log("ActivityCenter:OnShareReceiveMessage:Message.rawMessage:" + message.rawMessage);
		if (string.Equals(message.path, "msdkshareurl") || string.Equals(message.path, "msdksharephoto"))
		{
			CoroutineManager.StartCoroutine(WebViewShare(message));
		}
	}

	/// <summary>
	/// Runs the page's sample function with the given time, and only when first is true; it uses
	/// the shared _webView, so a view must be open.
	/// </summary>
	public void ShowAlertInWebview(float time, bool first)
	{
		if(first)
		{
			_webView.EvaluatingJavaScript("sample("+time+")");
		}
	}

	static void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{
		Logger.Log("js result: " + result);
	}
	
	/// <summary>
	/// For the tracked view, cancels the timeout, clears the loading state, destroys the view and
	/// returns true; for any other view, returns false and leaves it alone.
	/// </summary>
	static bool OnWebViewShouldClose(UniWebView webView)
	{
		Logger.Log("OnWebViewShouldClose");
		
		//还没加载完
		if(webView == _webView)
		{
			if(_monoInstance.IsInvoking("ShowTimeOut") == true)
			{
				_monoInstance.CancelInvoke("ShowTimeOut");
			}
			
			if(isRefresh == true)
			{
				isRefresh = false;
			}
			
			//已经出了加载好
			if(_webView)
			{
				HideWebView(_webView);
			}
			
			_webView = null;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Both orientations return zero insets, so the web view fills the screen in either case.
	/// </summary>
	static UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {
		if (orientation == UniWebViewOrientation.Portrait) {
			return new UniWebViewEdgeInsets(0, 0, 0, 0);
		} else {
			return new UniWebViewEdgeInsets(0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Reads mode, title, desc, skipURL and iconURL for URL shares, or mode and photoURL for photo
	/// shares; a missing key throws KeyNotFoundException inside the coroutine, and empty args end
	/// it at once.
	/// </summary>
	static IEnumerator WebViewShare(UniWebViewMessage message)
	{
		Logger.Log ("ActivityCenter:WebViewShare:Message:" + message);
		if (string.Equals (message.path, "msdkshareurl")) {
			if (message.args.Count < 1) yield break;

			IApolloSnsService service = IApollo.Instance.GetService((int)ApolloServiceType.SNS) as IApolloSnsService;
			int _mode = int.Parse (message.args["mode"]);

			//加载分享的url
			WWW www = new WWW(message.args["iconURL"]);
			// The icon is downloaded first because Wechat receives its bytes as the thumbnail; QQ
			// is given only the icon URL.
			yield return www;
			if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
			{
				Logger.Log("ActivityCenter:WebViewShare:iconURL:" + message.args["iconURL"]);
				// For QQ, mode 1 selects scene 2 and every other mode selects scene 1.
				ApolloShareScene scene =  (ApolloShareScene)(_mode == 1 ? 2 : 1); //0分享好友，1分享空间
				service.SendToQQ (scene, message.args ["title"], message.args ["desc"], message.args ["skipURL"], message.args ["iconURL"]);
			}
			else if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
			{
				Logger.Log("ActivityCenter:WebViewShare:iconURL:" + message.args["iconURL"]);
				// For Wechat, mode 1 selects scene 0 and every other mode selects scene 1.
				ApolloShareScene scene =  (ApolloShareScene)(_mode == 1 ? 0 : 1); //0朋友圈，1好友
				Logger.Log("ActivityCenter:WebViewShare:iconURL:");
				service.SendToWeixinWithUrl (scene, message.args ["title"], message.args ["desc"], message.args ["skipURL"], "MSG_friend_exceed", www.bytes, www.bytes.Length, string.Empty);
			}
		} else if (string.Equals (message.path, "msdksharephoto")) {
			if (message.args.Count < 1) yield break;

			WWW www = new WWW(message.args["photoURL"]);
			yield return www;

			IApolloSnsService service = IApollo.Instance.GetService((int)ApolloServiceType.SNS) as IApolloSnsService;
			int _mode = int.Parse (message.args["mode"]);

			if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
			{
				// QQ gets a file path: the texture is re-encoded as PNG under persistentDataPath
				// with the current tick count in the name, so earlier files are kept. The share is
				// sent in finally, with an empty path if writing failed.
				string dataPath = string.Empty;
				try {
					Texture2D image = www.texture;
					byte[] pngData = image.EncodeToPNG();
					dataPath = Application.persistentDataPath + "/share" + DateTime.Now.Ticks + ".png";
					System.IO.File.WriteAllBytes(dataPath, pngData);
				} catch (Exception e) {
					Debug.Log (e.Message);
				} finally {
					ApolloShareScene scene =  (ApolloShareScene)(_mode == 1 ? 2 : 1); //0分享好友，1分享空间
					service.SendToQQWithPhoto(scene, dataPath);
				}
			} else {
				// Any platform other than QQ, Guest included, takes the Wechat photo path with the
				// raw downloaded bytes.
				ApolloShareScene scene =  (ApolloShareScene)(_mode == 1 ? 0 : 1); //0朋友圈，1好友
				service.SendToWeixinWithPhoto (scene, "MSG_SHARE_WIN", www.bytes, www.bytes.Length, string.Empty, "WECHAT_SNS_JUMP_APP");
			}
		}
	}
#region ActivityUrlArugument 
	/// <summary>
	/// Opens the URL through the Apollo common service only if login info exists and the login
	/// platform's app is installed; otherwise it shows the expired-login alert or the not-installed
	/// alert.
	/// </summary>
	public static void SendShareUrl(string strUrl)
	{
		IApolloAccountService accountService = IApollo.Instance.GetAccountService ();
		ApolloAccountInfo apolloInfo = LoginManager.GetAccountInfo(false);
		if (apolloInfo == null) {
			Alert.ShowLoginTokenExpiredAlert();
			return;
		}
		if(!accountService.IsPlatformInstalled(apolloInfo.Platform))
		{
			Alert.ShowPlatformNotInstallAlert(apolloInfo.Platform);
			return;
		}
		
		IApolloService service = IApollo.Instance.GetService((int)ApolloServiceType.COMMON);
		IApolloCommonService commonService = service as IApolloCommonService;
		commonService.OpenUrl(strUrl);
	}

	/// <summary>
	/// Returns an empty string when no account info is cached. The access token appears twice, as
	/// accesstoken and access_token. Guest keeps acctype "Guest", and an unmatched platform also
	/// sends an empty appid.
	/// </summary>
	static string GetActivityUrlArguments()
	{
		string argument = string.Empty;

		ApolloAccountInfo apolloInfo = LoginManager.GetAccountInfo(false);
		if (apolloInfo != null) 
		{
			string appid = string.Empty; //WX，QQ平台的游戏AppID不同，不同的AppID特征不同
			string sKey = string.Empty;
			string webskeyStr = string.Empty;
			string tempAcctype = "Guest";
			
			LOGINTYPE logintype = LOGINTYPE.eLoingTypeNone;
			
			switch (apolloInfo.Platform)
			{
			case ApolloPlatform.Wechat:
				logintype = LOGINTYPE.eLoginTypeWeixin;
				appid = "YOUR_WECHAT_APP_ID";
				tempAcctype = "wx";
				break;
			case ApolloPlatform.QQ:
				logintype = LOGINTYPE.eLoginTypeQQ_OpenId;
				appid = "YOUR_QQ_APP_ID";
				tempAcctype = "qq";
				break;
			case ApolloPlatform.Guest:
				logintype = LOGINTYPE.eLoginTypeWeixinGuest;
				appid = "G_YOUR_QQ_APP_ID";
				break;
			}
			
			// The local IP address that Unity reports is sent as the number packed by IP2Int.
			uint clientIp = IP2Int (Network.player.ipAddress);
			Logger.Log ("[ActivityUrlArguments] ipAddress = " + Network.player.ipAddress);

			//2.skey
			if(ActivityController.Instance) 
			{
				sKey = ActivityController.Instance.sKeyStr; //activity.jsp.skey
				webskeyStr = ActivityController.Instance.websKeyStr;
			}

			string tempArgument2 = "?openid={0}&accesstoken={1}&uin={2}&skey={3}&webskey={4}&accounttype={5}&pf={6}&pfkey={7}&paytoken={8}&clienttype={9}&clientip={10}&gameid={11}&appid={12}&channelid={13}&systemversion={14}&acctype={15}&access_token={16}";
			argument = string.Format(tempArgument2, 
			                         apolloInfo.OpenId, apolloInfo.GetToken(ApolloTokenType.Access).Value, LocalStorage.Uin, sKey, webskeyStr, (int)logintype, 
			                         apolloInfo.Pf, apolloInfo.PfKey, 
			                         Helper.GetPayToken(apolloInfo), ValviDorPublicDefine.CLIENTTYPE, clientIp, ValviDorPublicDefine.GAMEID, appid, LoginManager.ChannelID, "3.9.33",
			                         tempAcctype, apolloInfo.GetToken(ApolloTokenType.Access).Value);
		}

		return argument;
	}

	/// <summary>
	/// On Android, asks the current activity's IsGreaterOrEqualAndroid4_4 Java method, and a call
	/// that throws is logged and counts as unsupported. A null activity and every non-Android
	/// platform count as supported.
	/// </summary>
	public static  bool IsSupportUniwebView()
	{
		if (Application.platform == RuntimePlatform.Android) //android
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			if (jo != null)
			{
				bool retValue = false;
				try
				{
					retValue = jo.Call<bool>("IsGreaterOrEqualAndroid4_4", new object[]{});
				}
				catch(Exception e)
				{
					Logger.Log("Call IsGreaterOrEqualAndroid4_4 Failed." + e.Message);
				}
				
				Logger.Log(string.Format("[IsSupportUniwebView] isGreaterOrEqualAndroid4_4 = {0}", retValue));
				return retValue;
			}
		}
		return true;
	}
#endregion
}
