/*
 * Shows a panel for asking friends for beans. It requests the relation chain through the TSDK
 * manager, builds a grid of friend avatars from the reply, lets the player tick friends, and on
 * send messages each ticked friend and reports their uins back. ShowRequestBeanTimeLimit gates
 * ShowRequestBean by a stored next-allowed time. All state is static: the panel object, three
 * arrays indexed by relation-chain position, the two send-button sprites and the cached click
 * delegates. The click handlers read the arrays that the success handler fills, and an existing
 * panel blocks a second one.
 */
using System;
using RenviNor;
using UnityEngine;

public static class RequestBean
{
	/// <summary>
	/// Root of the instantiated panel; while it is non-null, OnGetFetchRelationChainSuccess skips
	/// building another. It is destroyed but not cleared, so later checks rely on Unity's equality
	/// treating a destroyed object as null.
	/// </summary>
	private static GameObject requestBeanPrefab;

	/// <summary>
	/// friends, friendsOpenId and friendsUin are parallel arrays sized to the reply count; the
	/// player's own entry keeps a null GameObject and a default id and uin.
	/// </summary>
	private static GameObject[] friends;

	private static string[] friendsOpenId;

	private static uint[] friendsUin;

	private static UISprite sendSprite;

	private static UISprite canNotSendSprite;

	/// <summary>
	/// Set when the player's own uin is among the first 10 relation-chain entries.
	/// </summary>
	private static bool isInTop10;

	/// <summary>
	/// Click delegates are created once and reused for every panel built.
	/// </summary>
	private static EventDelegate.Callback sendCallback;

	private static EventDelegate.Callback cancelCallback;

	private static Action messageBoxCallback;

	public static void ShowRequestBean()
	{
		// The reply handler is registered, with a time limit argument of 8, before the request is
		// sent, so the success or failure callback is in place when the reply arrives.
		U2TMsgCommon u2TMsgCommon = default(U2TMsgCommon);
		u2TMsgCommon.cmdId = (int)UnityToTSDK.ReqFetchRelationChain;
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgResponseFetchRelationChain>(TSDKToUnity.OnNotifyFetchRelationChain, new TSDKWrapper.TSDKHandler<T2UMsgResponseFetchRelationChain>(RequestBean.OnGetFetchRelationChainSuccess), new Action(RequestBean.OnGetFetchRelationChainFaild), 8);
		GameManager.GetTsdkManager().OnRenviNor(u2TMsgCommon);
		Logger.Log("ShowRequestBean Request FetchRelationChain");
	}

	public static void ShowRequestBeanTimeLimit()
	{
		int requestBeanIntervals = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().RequestBeanIntervals;
		// A configured interval of -1 disables the prompt entirely.
		if (requestBeanIntervals == -1)
		{
			return;
		}
		bool shouldShow = false;
		// Times are compared in server time, and the stored value uses a fixed format so
		// Convert.ToDateTime can read it back.
		DateTime now = LocalStorage.ToServerTime(DateTime.Now);
		if (PlayerPrefsHelper.HasKey("RequestBeanControl"))
		{
			DateTime nextAllowed = Convert.ToDateTime(PlayerPrefsHelper.GetString("RequestBeanControl", string.Empty));
			// Must be strictly later. With an interval of 60, a first call at 10:00 shows the
			// panel and stores 11:00; a call at 10:30 shows nothing, and one at 11:05 shows it and
			// stores 12:05. The window is used up as soon as the request is sent, whether or not
			// the fetch then succeeds.
			if (now > nextAllowed)
			{
				shouldShow = true;
				DateTime nextTime = now.AddMinutes(requestBeanIntervals);
				PlayerPrefsHelper.SetString("RequestBeanControl", nextTime.ToString("yyyy-MM-dd HH:mm:ss"));
			}
		}
		else
		{
			shouldShow = true;
			DateTime firstNextTime = now.AddMinutes(requestBeanIntervals);
			PlayerPrefsHelper.SetString("RequestBeanControl", firstNextTime.ToString("yyyy-MM-dd HH:mm:ss"));
		}
		if (shouldShow)
		{
			RequestBean.ShowRequestBean();
		}
	}

	public static void DestroyRequestBeanPanel()
	{
		if (requestBeanPrefab != null)
		{
			// Deactivating hides the panel at once, because Destroy only takes effect at the end
			// of the frame.
			requestBeanPrefab.gameObject.SetActive(false);
		}
		UnityEngine.Object.Destroy(requestBeanPrefab);
	}

	private static void OnGetFetchRelationChainSuccess(int iLen, T2UMsgResponseFetchRelationChain info)
	{
		Logger.Log("OnGetFetchRelationChainSuccess info.count:" + info.count);
		// An empty relation chain shows no panel, and an existing panel blocks a duplicate.
		if (info.count == 0 || requestBeanPrefab != null)
		{
			return;
		}
		UIRoot uiroot = UIManager.GetInstance().uiroot;
		requestBeanPrefab = NGUITools.AddChild(uiroot.gameObject, GameManager.GetResManager().LoadResource("Prefabs/RequestBeanSprite") as GameObject);
		GameObject grid = requestBeanPrefab.transform.Find("RequestBeanSprite/FriendListSprite/FriendListPanel/Grid").gameObject;
		sendSprite = requestBeanPrefab.transform.Find("RequestBeanSprite/SendSprite").GetComponent<UISprite>();
		canNotSendSprite = requestBeanPrefab.transform.Find("RequestBeanSprite/CanNotSendSprite").GetComponent<UISprite>();
		UISprite cancelSprite = requestBeanPrefab.transform.Find("RequestBeanSprite/CancelSprite").GetComponent<UISprite>();
		System.Collections.Generic.List<EventDelegate> sendClickList = sendSprite.GetComponent<UIButton>().onClick;
		if (RequestBean.sendCallback == null)
		{
			RequestBean.sendCallback = new EventDelegate.Callback(RequestBean.OnClickSend);
		}
		sendClickList.Add(new EventDelegate(RequestBean.sendCallback));
		System.Collections.Generic.List<EventDelegate> cancelClickList = cancelSprite.GetComponent<UIButton>().onClick;
		if (RequestBean.cancelCallback == null)
		{
			RequestBean.cancelCallback = new EventDelegate.Callback(RequestBean.OnClickCancel);
		}
		cancelClickList.Add(new EventDelegate(RequestBean.cancelCallback));
		RequestBean.friends = new GameObject[info.count];
		RequestBean.friendsOpenId = new string[info.count];
		RequestBean.friendsUin = new uint[info.count];
		for (int i = 0; i < info.count; i++)
		{
			// The player's own entry gets no avatar; its slot stays null, so OnClickSend and
			// OnClickAvatar skip it.
			if (info.items[i].uin == LocalStorage.Uin)
			{
				if (i < 10)
				{
					RequestBean.isInTop10 = true;
				}
				RequestBean.friends[i] = null;
			}
			else
			{
				RequestBean.friends[i] = NGUITools.AddChild(grid, GameManager.GetResManager().LoadResource("Prefabs/FriendIconItem") as GameObject);
				string nickName = TSDKWrapper.GetString(info.items[i].nickname, 0);
				RequestBean.friends[i].transform.Find("touxiangSprite/NameLabel").GetComponent<UILabel>().text = nickName;
				GameObject obj = RequestBean.friends[i].transform.FindChild("touxiangSprite/RightSprite").gameObject;
				// obj is declared inside the loop, so each avatar's closure toggles its own tick
				// sprite.
				RequestBean.friends[i].transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate()
				{
					RequestBean.OnClickAvatar(obj);
				}));
				string avatarUrl = TSDKWrapper.GetString(info.items[i].avatarUrl, 0);
				// Builds the sized avatar address: a/b with accountType 2 becomes a/b/100, with
				// accountType 1 a/b/96, and any other type keeps just the trailing slash.
				if (!avatarUrl.EndsWith("/"))
				{
					avatarUrl += '/';
				}
				if (info.items[i].accountType == 2)
				{
					avatarUrl += "100";
				}
				else if (info.items[i].accountType == 1)
				{
					avatarUrl += "96";
				}
				UITexture iconTexture = RequestBean.friends[i].transform.Find("touxiangSprite/IconTexture").GetComponent<UITexture>();
				ImageProvider.Instance.SetRemoteImage(iconTexture, avatarUrl, false, false);
				RequestBean.friendsOpenId[i] = TSDKWrapper.GetString(info.items[i].openId, 0);
				RequestBean.friendsUin[i] = info.items[i].uin;
				Logger.Log(string.Concat(new object[]
				{
					"OnGetFetchRelationChainSuccess nickName:",
					nickName,
					" avatarURL:",
					avatarUrl,
					" openId:",
					TSDKWrapper.GetString(info.items[i].openId, 0),
					" UIN:",
					info.items[i].uin,
					" accountType:",
					info.items[i].accountType
				}));
				// Ticks are hidden from index 10 on. If the player's own entry was in the first
				// 10, index 10 is left visible instead. For example, with self at index 3,
				// positions 0–2, 4–9 and 10 are not hidden here.
				if (i >= 10)
				{
					RequestBean.friends[i].transform.Find("touxiangSprite/RightSprite").gameObject.SetActive(false);
				}
				if (i == 10 && RequestBean.isInTop10)
				{
					RequestBean.friends[i].transform.Find("touxiangSprite/RightSprite").gameObject.SetActive(true);
				}
			}
		}
	}

	public static void OnGetFetchRelationChainFaild()
	{
		Logger.Log("OnGetFetchRelationChainFaild");
	}

	private static void OnClickSend()
	{
		// With no network, the panel stays open and only a message box is shown, with a no-op
		// callback created once.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager uiManager = UIManager.GetInstance();
			string message = "连接失败，请检查您的网络";
			if (RequestBean.messageBoxCallback == null)
			{
				RequestBean.messageBoxCallback = new Action(delegate()
				{
				});
			}
			uiManager.ShowMessageBox(message, RequestBean.messageBoxCallback, false, false);
			return;
		}
		Logger.Log("OnClickSend");
		string fromPlatform = "androidqq";
		string title = "请求送豆";
		Apollo.IApolloSnsService iSnsService = Apollo.IApollo.Instance.GetService(Apollo.ServiceName.Sns) as Apollo.IApolloSnsService;
		Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo(false);
		// A missing account shows the token-expired alert and leaves the panel open.
		if (accountInfo == null)
		{
			Alert.ShowLoginTokenExpiredAlert();
			return;
		}
		string gameCenterUrl = string.Format("https://gamecenter.qq.com/gcjump?appid={0}&pf=invite&from={1}&plat=qq&originuin={2}&ADTAG=gameobj.msg_heart", "YOUR_QQ_APP_ID", fromPlatform, accountInfo.OpenId);

		U2TMsgAskForBean u2TMsgAskForBean;
		u2TMsgAskForBean = default(U2TMsgAskForBean);
		u2TMsgAskForBean.cmdId = (int)UnityToTSDK.ReqAskForBean;
		u2TMsgAskForBean.Sequence = 0;
		u2TMsgAskForBean.FriendNumber = 0;
		// FriendList has a fixed 30 slots. The FriendNumber < 30 check stops both messaging and
		// recording once it is full, so ticked friends after that get no message.
		u2TMsgAskForBean.FriendList = new uint[30];
		int j;
		for (j = 0; j < RequestBean.friends.Length; j++)
		{
			if (!(RequestBean.friends[j] == null) && u2TMsgAskForBean.FriendNumber < 30)
			{
				// The tick state is read from isActiveAndEnabled here, as in OnClickAvatar.
				if (RequestBean.friends[j].transform.Find("touxiangSprite/RightSprite").GetComponent<UISprite>().isActiveAndEnabled)
				{
					// ApolloPlatform.QQ accounts use SendToQQGameFriend; any other platform uses
					// SendToWXGameFriend.
					if (accountInfo.Platform == Apollo.ApolloPlatform.QQ)
					{
                        iSnsService.SendToQQGameFriend(0, 
                                                       RequestBean.friendsOpenId[j], 
                                                       title, 
                                                       "豆子不足啦，送我一些豆子吧，在线等你哈！", 
                                                       gameCenterUrl, 
                                                       "https://assets.example/m/image/texture/invite.png", 
                                                       string.Empty, 
                                                       "MSG_HEART_SEND", 
                                                       string.Empty);
					}
					else
					{
						iSnsService.SendToWXGameFriend(RequestBean.friendsOpenId[j], 
                                                       title, 
                                                       "豆子不足啦，送我一些豆子吧，在线等你哈！", 
                                                       "YOUR_WX_MEDIA_ID", 
                                                       string.Empty, 
                                                       "MSG_heart_send", 
                                                       string.Empty);
					}
					// Only friends actually messaged are recorded, in grid order, and FriendNumber
					// counts them.
					u2TMsgAskForBean.FriendList[u2TMsgAskForBean.FriendNumber] = RequestBean.friendsUin[j];
					u2TMsgAskForBean.FriendNumber += 1;
				}
			}
		}
		// Sent even when no friend was ticked, in which case FriendNumber is 0.
		GameManager.GetTsdkManager().OnRenviNor(u2TMsgAskForBean);
		
		// Behavior-report query built from the player's uin, platform, client type and game id,
		// with a fixed count of 1.
		string iTopicId = string.Concat(new object[]
		{
			"uin=",
			LocalStorage.Uin,
			"&accounttype=",
			(int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform),
			"&clienttype=",
			ValviDorPublicDefine.CLIENTTYPE,
			"&gameid=",
			ValviDorPublicDefine.GAMEID,
			"&count=1&snstype=27&snssubtype=0"
		});
        CGIManager.ExecuteRequestCgi(CGIType.Normal, "/cgi-bin/CommonMobileCGI/Common_UserBehaviorReport?", iTopicId, UnityToTSDK.UserBehaviorReport);
		// Closes the panel with the same hide-then-destroy steps as DestroyRequestBeanPanel.
		RequestBean.requestBeanPrefab.gameObject.SetActive(false);
		UnityEngine.Object.Destroy(RequestBean.requestBeanPrefab);
	}

	private static void OnClickCancel()
	{
		if (RequestBean.requestBeanPrefab != null)
		{
			RequestBean.requestBeanPrefab.gameObject.SetActive(false);
		}
		UnityEngine.Object.Destroy(RequestBean.requestBeanPrefab);
	}


	private static void OnClickAvatar(GameObject obj)
	{
		bool noneSelected = true;
		// Flips this avatar's tick; the isActiveAndEnabled reads below already see the new state.
		obj.SetActive(!obj.activeInHierarchy);
		for (int i = 0; i < RequestBean.friends.Length; i++)
		{
			if (RequestBean.friends[i] != null)
			{
				bool isActiveAndEnabled = RequestBean.friends[i].transform.FindChild("touxiangSprite/RightSprite").GetComponent<UISprite>().isActiveAndEnabled;
				noneSelected &= !isActiveAndEnabled;
			}
		}
		// With no tick left, the send button is swapped for canNotSendSprite, and it swaps back
		// once any tick is on.
		if (noneSelected)
		{
			RequestBean.sendSprite.gameObject.SetActive(false);
			RequestBean.canNotSendSprite.gameObject.SetActive(true);
		}
		else
		{
			RequestBean.sendSprite.gameObject.SetActive(true);
			RequestBean.canNotSendSprite.gameObject.SetActive(false);
		}
	}
}
