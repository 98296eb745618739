/*
 * Runs the main lobby screen as a singleton MonoBehaviour. Awake resolves the scene objects,
 * applies the saved scene skin, builds the ranking strip and wires the top-bar buttons. Start
 * queries VIP and wallet state, handles any wake-up launch data, and registers network and SDK
 * message handlers. OnEnable and OnDisable add and remove the LocalStorage, mission and bag
 * subscriptions that keep the coin, nickname, avatar, VIP badge and red-dot widgets current.
 * Moving between mode select, match lobby, friend play and scene select hides the lobby sections,
 * sets UIBackButton.Instance.CurrentPath, then loads a prefab or opens a window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Apollo;
using ValviDor;
using ValviDor.FriendsToPlay;
using Lobby.Match;
using System.Text;
using System.Linq;
using Lobby;
using Olympic;
using Tst;

//返回键拦截类
public class UIEventManager : Singleton<UIEventManager>
{
    /// <summary>
    /// Scene id that, like 0, makes the default case of ShowRoomLobbyByRoomType skip reopening the
    /// scene-select window.
    /// </summary>
    private const uint SKY_SCENE_ID = 9243u;
    /// <summary>
    /// Sentinel fieldType meaning no NewSceneDetailList entry matched the saved scene id; it is
    /// replaced with DEFAULT_SCENE_TYPE_ID before being used.
    /// </summary>
    private const uint ERROR_SCENE_TYPE_ID = 65535u;
    private const uint DEFAULT_SCENE_TYPE_ID = 0u;
    /// <summary>
    /// Item id treated as the default scene skin: it needs no texture change, it is what expired or
    /// reset skins fall back to, and it is what gets sent to the server with SKIN_RESET_FLAG.
    /// </summary>
    private const uint DEFAULT_SKIN_ITEM_ID = 243040002u;
    /// <summary>
    /// Value of the second '&amp;'-separated field of the skin data that forces the stored skin
    /// back to the default item; outgoing resets are built as DEFAULT_SKIN_ITEM_ID + "&amp;" + this
    /// flag.
    /// </summary>
    private const string SKIN_RESET_FLAG = "0";
    /// <summary>
    /// Folder prefix that ChangeSceneSkin appends the matching config ItemFileName to; when no
    /// config item matches, the bare prefix is passed on with an empty url.
    /// </summary>
    private const string SCENE_SKIN_FILE_PATH = "Platform_Mobile/SceneSkin_SC/";

    /// <summary>
    /// Local offset for the Wechat badge sprites attached in FlushWXMemberIcon; the QQ badges in
    /// FlushQQVipStatus use their own offsets.
    /// </summary>
    private readonly Vector3 Icon_avatar_pos = new Vector3(23f, -25f, 0f);
    /// <summary>
    /// Main mode-select content. If the inspector leaves it unassigned, Init finds "Partitions"
    /// under the UI root. The transitions to the match lobby, friend play and scene select hide it,
    /// and ShowXuanWanfa shows it again.
    /// </summary>
    public GameObject partitionContent;
	public GameObject topBar;

	/// <summary>
	/// FlushCoinAndDiamond rewrites these from LocalStorage.CoinString and DiamondString whenever
	/// CoinChanged or DiamondChanged fires while this component is enabled.
	/// </summary>
	public UILabel coinLabel;
	public UILabel diamondLabel;

	/// <summary>
	/// Avatar texture holder. Its child "VIPMark" carries the VIP badge, and its UIButton opens the
	/// personal info panel. Init finds it by path when it is unassigned.
	/// </summary>
	public Transform avatarFrame;
	public UILabel nickLabel;
	public UILabel rankLabel;

	/// <summary>
	/// Activity area, hidden together with partitionContent on each transition away from mode
	/// select; Init finds "Activity" under the UI root if it is unassigned.
	/// </summary>
	public GameObject activities;
    public GameObject ranking;

    /// <summary>
    /// Created lazily by ShowHaoYouTongWan and removed and nulled by HideHaoYouTongWan, so a null
    /// value means the friend-play view is not built.
    /// </summary>
    public ValviDor.FriendsToPlay.FriendsToPlayManager friendManager;
	public GameObject bottomBar;

	//好友一起玩的红点
	public GameObject friendToPlayInvite;

	//邮件红点-------
	public GameObject MissionNotifyRedDot;
    /// <summary>
    /// Exchange red dot on the shop entry. DealExtRedDot sets it, moreBtnRedDot and moreExtRedDot
    /// from the same LocalStorage.IsCanExchange value on each bag refresh.
    /// </summary>
    public GameObject shopRedDot;
    /// <summary>
    /// Root of the top area. Start looks up the MemberEntry and WxTequan children under it, so Init
    /// must resolve it before Start runs.
    /// </summary>
    public GameObject Container;
    /// <summary>
    /// Field type of the scene list being shown. ShowXuanWanfa sets it from the "Wanfa" preference,
    /// ShowRoomLobbyByRoomType sets it from config, and the ShowXuanChang variants set it from
    /// their argument.
    /// </summary>
    public uint currentDisplayingSceneType = 0;
    /// <summary>
    /// While this is true, ShowSetting does nothing. The settings button wired in Awake opens the
    /// window without reading it.
    /// </summary>
    public bool isOpenSetting
    {
        get;
        set;
    }

    /// <summary>
    /// Texture shown in avatarFrame instead of a remote image when LoginManager.IsGuest is true.
    /// </summary>
    public Texture2D guestTex;

    //商城气泡按钮
    public GameObject ShopQipao;
    /// <summary>
    /// The shop bubble and its label are shown in Start only when LocalStorage.ShowShopPop is set.
    /// ShowStore hides the bubble and clears that flag the first time a non-diamond tab is opened.
    /// </summary>
    public UILabel ShopQipaoLabel;

    //钻石商城气泡按钮
    public GameObject BuyDiamondQipao;
    /// <summary>
    /// Same pattern for diamonds: Start shows this bubble when ShowBuyDiamondPop is set, and
    /// ShowStore(1) hides it and clears the flag.
    /// </summary>
    public UILabel BuyDiamondQipaoLabel;

    /// <summary>
    /// Ranking strip controls cached by Init. OpenRanking, CloseRanking and SetRankingState move
    /// and fade them between a collapsed state (open button visible) and an expanded state (strip
    /// visible, close button active).
    /// </summary>
    private GameObject _openRankingBtn;
    private GameObject _closeRankingBtn;
    /// <summary>
    /// TweenPosition on the ranking strip. Its from, to and onFinished values are rewritten on
    /// every open or close, so the same tween serves both directions.
    /// </summary>
    private TweenPosition _rankingTp;
    /// <summary>
    /// List and face prefabs built once by ShowXuanWanfa. The match-lobby and friend-play
    /// transitions destroy them, and a destroyed Unity object compares equal to null, so the next
    /// ShowXuanWanfa builds them again.
    /// </summary>
    private GameObject _rankingNormal;
    private GameObject _rankingNormalFace;
    /// <summary>
    /// NGUI root taken from UIManager in Awake; Init and most path lookups in this class search
    /// under it.
    /// </summary>
    private UIRoot _uiRoot;
    /// <summary>
    /// Records whether the last network change reported a connection, so the reconnect prompt
    /// appears only after a prior disconnect.
    /// </summary>
    private bool m_bConnect = true;
    #region IOS审核
	/// <summary>
	/// Shown or hidden in Start according to the Xiuxian config; it is left untouched when
	/// unassigned.
	/// </summary>
	public GameObject XiuxianButton;
    /// <summary>
    /// Panel whose visibility ShowMoreOption flips.
    /// </summary>
    public GameObject moreOption;
    /// <summary>
    /// Navigation bar used by ShowMoreOption and FromModeSelect_ToMatchLobby; the other transitions
    /// instead fetch a BottomNavigationBar component from bottomBar.
    /// </summary>
    public Lobby.BottomNavigationBar btnNavigationbar;
    /// <summary>
    /// Red dot on the more button, driven by DealExtRedDot alongside shopRedDot and moreExtRedDot.
    /// </summary>
    public GameObject moreBtnRedDot;

    public GameObject moreExtRedDot;

    /// <summary>
    /// Jump targets carried in wake-up data of the form
    /// "jumpType_&lt;id&gt;_&lt;x&gt;_&lt;data&gt;". GetWebPageJumpData parses the id into this
    /// enum and acts only on ToMatchLobby.
    /// </summary>
    public enum WebJumpType 
    {
        ToMatchLobby = 0,
    }

    #endregion

    /// <summary>
    /// Incremented by each startup log line, so the logged numbers show how far initialisation got.
    /// </summary>
    private int aa = 0;//进度测试


    // Use this for initialization
    void Awake()
    {
        // _uiRoot has to be set before Init, which resolves the scene objects by path under it.
        _uiRoot = UIManager.GetInstance().uiroot;
        // Exceptions raised while starting the skin setup are logged and swallowed, so the rest of
        // Awake still runs. In the server branch the skin is applied later, inside the reply
        // handler.
        try
        {
            SceneSkinController();
            Logger.Log("  init  SceneSkinController ---" + (++aa));
        }
        catch (Exception e)
        {
            Logger.Log("  init  SceneSkinController Failed = {0}", e.Message);
        }
        
        //清空对象池，因为如果清掉了所有池子，第一局就会被影响
		GameManager.GetObjPoolManager().ClearAllPool();

		// Init resolves fields that the rest of Awake reads, such as partitionContent, topBar,
		// avatarFrame, ranking and the ranking buttons. It must therefore run before ShowXuanWanfa
		// and the button wiring below.
		Init();


        Logger.Log("  init  Init ---" + (++aa));
        SysReliefTipsController.Instance.PrepareRegisterReliefBeans();
        //读取玩法
        ShowXuanWanfa();
        Logger.Log("  init  ShowXuanWanfa ---" + (++aa));
		//判断是不是游客
		GameObject friendToPlayButtonRow1 = partitionContent.transform.Find("RankingPanel/RankingBase/Ranking/FriendToPlay").gameObject;
        // Guests do not get the friend-to-play button in the ranking panel. The path is looked up
        // under partitionContent, which Init has already resolved.
        if(LoginManager.IsGuest)
        {
			friendToPlayButtonRow1.SetActive(false);
        }
        Logger.Log("  init  IsGuest ---" + (++aa));

        // CheckChannelID sets LocalStorage.ShowPrivilege, which the avatar click handler, Start
        // and the VIP badge methods read afterwards.
        CheckChannelID();
        //avatar点击事件
		avatarFrame.GetComponent<UIButton>().onClick.Add(new EventDelegate(()  =>
        {
			// The VIP flags start as false. They are filled from stored status only when the VIP
			// setting is enabled, the platform is QQ and privileges are shown, and the info panel
			// opens with whatever values result.
			bool isQQVip = false;
			bool isSQMem = false;
			bool isOpenSq = false;
            if(GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled == true)
            {
                if(LocalStorage.VipStatus != null && LoginManager.CurrentPlatform == ApolloPlatform.QQ && LocalStorage.ShowPrivilege == true)
                {
				    isQQVip = LocalStorage.VipStatus.Value.isQQVip;
				    isSQMem = LocalStorage.VipStatus.Value.isSuperVip;
				    isOpenSq = LocalStorage.SQMemberStatus;
                    Logger.Log("QQVIP self_info reassigned vip = " + isQQVip + ", svip = " + isSQMem);
                }
            }
			
            RankingPersonalInfoWrapper.Instantiate(LocalStorage.Uin, LocalStorage.NickString, LocalStorage.AvatarUrl, isQQVip, isSQMem, isOpenSq);
        }));
			

        #region  单机线上

		// The coin button opens the store on tab 0 and the diamond button on tab 1; ShowStore uses
		// the tab to decide which bubble to dismiss.
		topBar.transform.Find("Add Coin Button").GetComponent<UIButton>().onClick.Add(new EventDelegate(()  =>
        {
            ShowStore(0);
        }));

		topBar.transform.Find("Add Diamond Button").GetComponent<UIButton>().onClick.Add(new EventDelegate(()  =>
        {
            ShowStore(1);
        }));


        Logger.Log("  init  Diamond ---" + (++aa));
       
		topBar.transform.Find("SettingButton").GetComponent<UIButton>().onClick.Add (new EventDelegate(() =>
            {
				UIManager.GetInstance().ShowWindow(WindowID.WindowID_Set);
		}));
        
        // Fills nickname, rank and avatar now; later changes arrive through the SelfInfoChaged
        // subscription made in OnEnable.
        FlushNickAndAvatar();

		// Nothing here writes the coin or diamond labels. FlushCoinAndDiamond updates them when
		// LocalStorage raises CoinChanged or DiamondChanged.
		GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin);
        CGIManager.GetDiamondNumber();
        Logger.Log("  init  FlushNickAndAvatar ---" + (++aa));

        // The mission controller is set up here and torn down with Destory in OnDisable; its
        // completion delegate drives ShowMissionRedDot.
        MissionSystemController.Instance.Init();

		// Falls back to the Mission/Dot child of the bottom bar when no mission red dot was
		// assigned.
		if(MissionNotifyRedDot == null)
		{
			MissionNotifyRedDot = bottomBar.transform.Find("Mission/Dot").gameObject;
		}
			        
        // Shows the invite badge for the newest pending friend invite, if there is one.
        OnreceiveFriendInvitedMsg ();
        Logger.Log("  init  OnreceiveFriendInvitedMsg ---" + (++aa));
        #endregion
        // Registers a reply handler that stores the share result and tip text in
        // LocalStorage.shareActivityData, then sends the request.
        RequestShareStatus();
        Logger.Log("  init  OnreceiveFriendInvitedMsg ---" + (++aa));

        #region 邮件

        #region  屏蔽掉原来的代强请求，改为客户端主动请求
        // The cached mail is cleared before the client sends its own fetch.
        Mail2.Data.Clear();
        Mail2.Data.Fetch();
        #endregion 
        #endregion
        // Skin expiry and the exchange red dots are re-evaluated on each bag refresh; OnDisable
        // removes both handlers.
        MyBag.Data.onRefresh += CheckSceneSkinTimeOut;
        MyBag.Data.onRefresh += DealExtRedDot;
      
    }

    #region 控制背景树的显示与隐藏

    /// <summary>
    /// 初始化getComponent对象
    /// </summary>
    void Init()
    {
		// Each scene reference is looked up by path only when the inspector left it unassigned,
		// whereas the ranking buttons and tween below are looked up every time.
		if(activities == null)
		{
			activities = _uiRoot.transform.Find("Activity").gameObject;
		}

        if (avatarFrame == null)
        {
            avatarFrame = _uiRoot.transform.Find("Container/Top Bar/PlayerInfo/FacePanel/Face").transform;
        }

        // The click listeners are assigned to UIEventListener.onClick, which replaces any earlier
        // handler instead of adding another.
        _openRankingBtn = _uiRoot.transform.Find("Partitions/RankingPanel/RankingBase/OpenRanking").gameObject;
        _closeRankingBtn = _uiRoot.transform.Find("Partitions/RankingPanel/RankingBase/Ranking/CloseRanking").gameObject;
        UIEventListener.Get(_openRankingBtn).onClick = (p) => OpenRanking();
        UIEventListener.Get(_closeRankingBtn).onClick = (p) => CloseRanking();
        _rankingTp =
            _uiRoot.transform.Find("Partitions/RankingPanel/RankingBase/Ranking").GetComponent<TweenPosition>();
        // Starts with the open button fully visible, matching the collapsed state that
        // SetRankingState sets.
        _openRankingBtn.transform.GetComponent<UISprite>().alpha = 1;

		if(partitionContent == null)
        {
			partitionContent = _uiRoot.transform.Find("Partitions").gameObject;
        }
		if(Container == null)
        {
			Container = _uiRoot.transform.Find("Container").gameObject;
        }
		if(topBar == null)
        {
			topBar = _uiRoot.transform.Find("Container/Top Bar").gameObject;
        }
		if(ranking == null)
        {
			ranking = _uiRoot.transform.Find("Partitions/RankingPanel/RankingBase/Ranking").gameObject;
        }
    }

    /// <summary>
    /// Variant of FromModeSelect_ToMatchLobby used by XuanWanFa_ToMatch. It drops the ranking
    /// prefabs, hides partitions, activities and the bottom bar, sets the MatchLobby path and loads
    /// the lobby. It does not reset the ranking strip or close the friend-play view.
    /// </summary>
    public void FromModeSelect_ToMatchLobby1111()
    {
        if(_rankingNormal)
        {
            Destroy(_rankingNormal);
        }
        if(_rankingNormalFace)
        {
            Destroy(_rankingNormalFace);
        }
        NGUITools.SetActive(partitionContent, false);
        NGUITools.SetActive(activities, false);
        Lobby.BottomNavigationBar nav = bottomBar.GetComponent<Lobby.BottomNavigationBar>();
        nav.Hide();
        
        UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.MatchLobby;
        ShowMatchLobby();
    }
    /// <summary>
    /// 开启排行榜条
    /// </summary>
    void OpenRanking()
    {
        if (_rankingTp == null)
        {
            _rankingTp =
                _uiRoot.transform.Find("Partitions/RankingPanel/RankingBase/Ranking").GetComponent<TweenPosition>();
        }
        // Hides the open button and shows the strip, activates the close button at once, then
        // slides the strip from x = -197 to x = 202.
        _openRankingBtn.transform.GetComponent<UISprite>().alpha = 0;
        _rankingTp.transform.GetComponent<UISprite>().alpha = 1;
        _openRankingBtn.transform.localPosition = new Vector3(24f, 24f, 0);
        _closeRankingBtn.gameObject.SetActive(true);
        _rankingTp.from = new Vector3(-197, 27f, 0);
        _rankingTp.to = new Vector3(202, 27f, 0);
        // EventDelegate.Set replaces any finish callback left by a previous close. When this slide
        // ends, ranking data is loaded, but only while the Ranking instance reports a first load.
        EventDelegate.Set(_rankingTp.onFinished,
            () =>
            {
                if (Ranking.Instance != null && Ranking.Instance.IsFirstLoad)
                {
                    CoroutineManager.StartCoroutine(Ranking.Instance.UpdateRankingData(Ranking.Instance.RankingMessage));
                }
            });
        // ResetToBeginning makes the tween restart from the new from value rather than continue
        // from where the last one stopped.
        _rankingTp.ResetToBeginning();
        _rankingTp.PlayForward();
    }
    /// <summary>
    /// 关闭排行榜条
    /// </summary>
    void CloseRanking()
    {
        if (_rankingTp == null)
        {
            _rankingTp =
                _uiRoot.transform.Find("Partitions/RankingPanel/RankingBase/Ranking").GetComponent<TweenPosition>();
        }
        // Reverses the slide from x = 202 back to -197. The strip is faded out, the open button
        // slid from x = 24 to 148 and the close button deactivated only once this tween finishes.
        _rankingTp.from = new Vector3(202, 27f, 0);
        _rankingTp.to = new Vector3(-197, 27f, 0);
        EventDelegate.Set(_rankingTp.onFinished,
            () =>
            {
                _openRankingBtn.transform.GetComponent<UISprite>().alpha = 1;
                _rankingTp.transform.GetComponent<UISprite>().alpha = 0;
                TweenPosition t = _openRankingBtn.transform.GetComponent<TweenPosition>();
                t.from = new Vector3(24f, 24f, 0);
                t.to = new Vector3(148f, 24f, 0);
                t.ResetToBeginning();
                t.PlayForward();
                _closeRankingBtn.gameObject.SetActive(false);
            });
        _rankingTp.ResetToBeginning();
        _rankingTp.PlayForward();
    }
    /// <summary>
    /// 隐藏/打开排行榜
    /// </summary>
    /// <param name="show"></param>
    void SetRankingState(bool show)
    {
        // Girl is looked up by path under the UI root when unassigned, then shown or hidden
        // according to show.
        if (Girl == null)
        {
            Girl = _uiRoot.transform.Find("BG_mizi").gameObject;
            Logger.Log("Girl is again find!.");
        }
        

        Girl.SetActive(show);
        Logger.Log("Girl is setActive {0}. Positon:{1}", show, Girl.transform.localPosition);
        // Whatever the flag, the strip is snapped to collapsed without a tween: strip at x = -195
        // and faded out, open button at x = 148 and visible, close button inactive.
        _rankingTp.transform.localPosition = new Vector3(-195, 27f, 0);
        _openRankingBtn.transform.localPosition = new Vector3(148f, 24f, 0);
        _openRankingBtn.transform.GetComponent<UISprite>().alpha = 1;
        _rankingTp.transform.GetComponent<UISprite>().alpha = 0;
        _closeRankingBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggled by SetRankingState and found by path when unassigned.
    /// </summary>
    public GameObject Girl;

    #endregion

    public void ShowMoreOption()
    {
        // Flips the panel's visibility and asks the navigation bar to toggle its buttons only when
        // the panel has just been opened.
        bool opState =  moreOption.activeSelf;
        moreOption.SetActive(!opState);
        if (!opState)
        {
            btnNavigationbar.ToggleMoreOptionsButtons();
        }      
    }

    /// <summary>
    /// Returns false when the match config is missing; otherwise returns whether the config lists
    /// the scene id as a match.
    /// </summary>
    bool SceneIDIsMatch(uint sceneID)
    {
        var config = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
        return config != null && config.HasMatchID(sceneID);
    }

    void OnNetworkChange(object[] arg1)
    {
        Logger.Log("UI EventManager OnNetworkChange");
        // arg1[0] carries the state as an int: 0 means disconnected and any other value means
        // connected.
        if (arg1 == null)
        {
            Logger.Log("arg1 = null");
            return;
        }
        int nchange = (int)arg1[0];
        Logger.Log("OnNetworkChange =" + nchange);
        if (nchange == 0)
        {
            m_bConnect = false;
            Prompt.Show("网络异常，正在重连");
        }
        else
        {
            // The success prompt appears only on the change from a recorded disconnect, so
            // repeated connected events stay silent.
            if (m_bConnect == false)
            {
                m_bConnect = true;
                Prompt.Show("网络重连成功");
            }
        }
    }
	void Start()
	{
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        GameManager.GetTsdkManager().QueryQQVipStatus();
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // The Xiuxian button is shown only when the config flag Enabled equals 1.
        ToggleXiuxianDisplay(XiuxianShouldDisplay());


        //开始播放声音
        GameTools.PlaySound(TSoundKindType.kSoundKind_Background,TSoundType.kGameSound_Welcome);

        //请求好友数据
        InitFriendIn();
        //外部分享链接启动游戏
        ShowRoomLobbyByRoomType();
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // Wake-up info stored before the lobby loaded is handled once and cleared. Later wake-ups
        // arrive through the quick-login notify callback, which goes to the same QuickLoginCheck.
        var quicklogin = (Apollo.IApollo.Instance.GetService(7) as Apollo.IApolloQuickLoginService);
        QuickLoginCheck(LocalStorage.WakeupInfo);
        LocalStorage.WakeupInfo = null;
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        quicklogin.SetQuickLoginNotify((info) =>
        {
            QuickLoginCheck(info);
        });

		// Cleared after the first QuickLoginCheck has read it, so only that check treats the
		// wake-up as a Wechat game-center login.
		LocalStorage.LoginFromWXGameCenter = false;

        // 如果不是从应用宝跳转过来，游戏启动的时候一定会有应用宝弹窗
        if (!LocalStorage.IsFindTheKey)
        {
            // GetFriendRoomInfoAndEnter sets IsFindTheKey when entering a friend room from an
            // invite. In that case the popup sequence is skipped once and the flag is cleared;
            // otherwise popups start after a short delay.
            CoroutineManager.StartCoroutine(StarShowPopUp());
		}
		else
		{
			LocalStorage.IsFindTheKey = false;
		}

        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        #region IOS 审核开关
        // MemberEntry is shown only on QQ and WxTequan only on Wechat, and each also needs the VIP
        // setting and ShowPrivilege. The member button's handler is added to the UIButton, while
        // WxTequan's is assigned on the listener.
        var member = Container.transform.Find("Top Bar/PlayerInfo/MemberEntry").gameObject; //member进入
        var WxTequan = Container.transform.Find("Top Bar/PlayerInfo/WxTequan").gameObject;
        bool VipEnable = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled;
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        if (VipEnable && LoginManager.CurrentPlatform == ApolloPlatform.QQ && LocalStorage.ShowPrivilege == true)
        {
            member.SetActive(true);
            var memberUIButton = member.GetComponent<UIButton>();
            memberUIButton.onClick.Add((new EventDelegate(() =>
            {
                ShowMemberPrivilige(true);
            })));   
        }
        else
        {
            member.SetActive(false);
        }
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat && VipEnable == true && LocalStorage.ShowPrivilege == true)
        {
            WxTequan.SetActive(true);
            UIEventListener.Get(WxTequan).onClick = (e) =>
            {
                WeChatMemberPrivillage.ShowWeChatMemberPrivillageTips();
            };
        }
        else
        {
            WxTequan.SetActive(false);
        }
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // Applies the Wechat badge now; later status changes come through the WXMemberStatusNotify
        // subscription.
        FlushWXMemberIcon();
        // Friend request data is refreshed only when a friend manager exists.
        if (GameManager.GetFriendManager() != null)
        {
            GameManager.GetFriendManager().RefreshRequestList();
            GameManager.GetFriendManager().EnableRequest.FetchServerValue();
        }
        #endregion
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));


        //比赛大厅数据
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // Olympic and Tst lobby data are requested here, a short delay apart, so the match lobby
        // has them ready.
        StartCoroutine(FetchMatchVolatile());

        //Midas余额和抵扣信息
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        GameManager.GetTsdkManager().RefreshMidasInfo();

        //商城气泡按钮
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // The bubble text comes from LocalStorage together with the show flag.
        if (LocalStorage.ShowShopPop)
        {
            ShopQipao.SetActive(true);
            ShopQipaoLabel.text = LocalStorage.ShopPopTips;
        }

        //钻石商城气泡按钮
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        if (LocalStorage.ShowBuyDiamondPop)
        {
            BuyDiamondQipao.SetActive(true);
            BuyDiamondQipaoLabel.text = LocalStorage.BuyDiamondTips;
        }

        //进入游戏如果有封号等弹窗通知则弹出
        //一旦信息被lobby手机掉。就直接展示并清空掉本地的信息。
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // A stored punish message is shown once and then cleared, so it does not appear again on
        // the next lobby load.
        if (LocalStorage.PunishExpiredMsg != null)
        {
            Alert.ShowPunishAlert(LocalStorage.PunishExpiredMsg.Value);
            LocalStorage.PunishExpiredMsg = null;
        }
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        GameManager.GetTsdkManager().RequestTstRank();
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
        // OnDisable removes this handler by building a new delegate for the same method, which
        // works because delegates with the same target and method compare equal.
        EventCenter.AddEventHandler(EventID.Event_NetworkChange,
                new EventCenter.StandardDelegate(OnNetworkChange));
        //这两个协议不管是否在大厅 都要处理协议
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgForcedVerifyShowTips>(RenviNor.TSDKToUnity.RspPunish, false, (x,message) =>
        {
            //封号协议回包

            Logger.Log("UIEventManager TSDKToUnity.RspPunish ");
            // Punish notices pushed by the server use the same alert as the stored message shown
            // above.
            Alert.ShowPunishAlert(message);
        });
        // Forced-verify replies open a web view built from the message's error text and report its
        // trace id.
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgForcedVerifyShowTips>(RenviNor.TSDKToUnity.RspForcedVerifyShowTips, false, (x, message) =>
        {
            Logger.Log("UIEventManager TSDKToUnity.RspForcedVerifyShowTips ");

            var commonService = (Apollo.IApollo.Instance.GetService(8) as Apollo.IApolloCommonService);
            commonService.OpenWebViewWithJson(TSDKWrapper.GetString(message.szErrMsg));
        commonService.ReportPrajna(TSDKWrapper.GetString(message.szTraceId));
        });
	}
	
	//赛局返回和从出来到游戏 中间所需要做的事情
    void ShowRoomLobbyByRoomType()
    {
        Logger.Log("Hatred Enter scene ===> {0}  LocalStorage.RoomType = {1}", LocalStorage.SceneId, LocalStorage.RoomType);
        // Restores the view that matches the room type of the last session, using the saved scene
        // id for ordinary rooms.
        var sceneID = LocalStorage.SceneId;

        switch (LocalStorage.RoomType)
        {
            case ROOM_TYPE.FRIEND_ROOM:
                ShowHaoYouTongWan();
                break;
			case ROOM_TYPE.CHALLENGE_MATCH:
			// All match room types share the match lobby. GetMatchLobbyType maps each to a tab,
			// for example SPEED_MATCH to Challenge and TST_ROOM to Tst.
			case ROOM_TYPE.OLYMPIC_MATCH: 
			case ROOM_TYPE.TST_ROOM:
			case ROOM_TYPE.BREAKTHROUGH_MATCH:
			case ROOM_TYPE.SPEED_MATCH://速通赛，数据加载和积点赛公用一个
				MatchLobbyPanel.Type = GetMatchLobbyType();
                FromModeSelect_ToMatchLobby();
                break;
            // FINE_FRIEND keeps the mode-select view that Awake already showed.
            case ROOM_TYPE.FINE_FRIEND:
                break;
            default:
                // Other room types reopen the scene list for the saved scene, except when the
                // scene id is 0 or SKY_SCENE_ID.
                if (sceneID != SKY_SCENE_ID && sceneID != 0)
                {
                    uint fieldType = ERROR_SCENE_TYPE_ID;
                    IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
                    // Takes the first NewSceneDetailList entry with that scene id. If scene 5 were
                    // listed with FieldType 2, ShowXuanChang(2) would open the tabbed scene
                    // window; an unlisted id falls back to 0 and the plain window.
                    foreach (var item in config.NewSceneDetailList)
                    {
                        if (item.SceneID == sceneID)
                        {
                            fieldType = item.FieldType;
                            break;
                        }
                    }

                    if (fieldType == ERROR_SCENE_TYPE_ID)
                    {
                        Logger.Log("Bad SceneID, parse 243 configuration failed.");
                        Logger.Log("Could not find last fieldType, try 0 instead.");
                        fieldType = DEFAULT_SCENE_TYPE_ID;
                    }
                    currentDisplayingSceneType = fieldType;
                    Singleton<UIEventManager>.Instance.ShowXuanChang(fieldType);
                }
                break;
        }
    }

	void InitFriendIn()
	{
        // Row5 is shown only when both the client type and the account type appear in the
        // comma-separated lists of friendSwitch.entranceOnOff. Without that config the row is left
        // as it is.
        var config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        var friendSwitch = config.friendSwitch;
         if(friendSwitch == null || friendSwitch.entranceOnOff == null)
         {
          Logger.Log("**************InitFriendIn  IOSPrivateConfig   friendSwitch = null *************");
            return;
         }
			
        // The client type compared is the number of ClientType.Appstore_test written as text.
        // Entries are compared exactly without trimming, so in "1, 2" the second entry " 2" does
        // not match "2".
        var clientTypeArray = friendSwitch.entranceOnOff.clientType.Split(new char[] { ',' });
        int currentClient = (int)ClientType.IPhone;
        currentClient = (int)ClientType.Appstore_test;
        bool clientSwitch = clientTypeArray.Any(t => t.Equals(currentClient.ToString()));

        var accountTypeArray = friendSwitch.entranceOnOff.accountType.Split(new char[] { ',' });
        // Platforms not listed below count as guest, and PCLogin counts as QQ.
        int activePlatform = (int) LoginType.Guest;// 未指定为游客登录类型
        switch (LoginManager.CurrentPlatform)
        {
            case ApolloPlatform.QQ:
            case ApolloPlatform.PCLogin:
                activePlatform = (int) LoginType.QQ;
                break;
            case ApolloPlatform.Wechat:
                activePlatform = (int) LoginType.Wechat_APP;
                break;
            case ApolloPlatform.Guest:
                activePlatform = (int) LoginType.Guest;
                break;
        }

        // The account list is checked only if the client type matched, so the row shows only when
        // both match.
        if (clientSwitch)
        {
            clientSwitch = accountTypeArray.Any(t => t.Equals(activePlatform.ToString()));
        }

        GameObject row5 = _uiRoot.transform.Find("Partitions/EntriesGameObject/Entries/Row5").gameObject;
        row5.SetActive(clientSwitch);
	}


	IEnumerator FetchMatchVolatile()
    {
        // The Tst request waits one WaitForSeconds of the last frame's deltaTime after the Olympic
        // request. Both completion callbacks are empty.
        Olympic.VolatileProvider.FetchOlympicVolatile(() => { });
        yield return new WaitForSeconds(Time.deltaTime);
        Tst.VolatileProvider.FetchTstVolatile(()=> { });
    }

    //二次进入单机登录态与微信手Q不一致
    void QuickLoginCheck(ApolloWakeupInfo WakeupInfo)
    {
        Logger.Log("UIEventManager.cs QuickLoginCheck");
        // Null wake-up info, either never stored or already cleared after first use, returns at
        // once.
        if (WakeupInfo == null)
        {
            Logger.Log("UIEventManager.cs QuickLoginCheck  WakeupInfo = null");
            return;
        }

        //为了避免出现游戏内Apollo还没有被登出，快速从其他应用拉出单机，导致Apollo还未登出,检查并重登录
        var accountInfo = LoginManager.GetAccountInfo(false);
        // No account info means the SDK login state is gone. The player is logged out with a
        // reason matching the waking platform, and None for any other platform.
        if (accountInfo == null)
        {
            LoginOutReason reason = LoginOutReason.None;
            if(WakeupInfo != null)
            {
                switch (WakeupInfo.Platform)
                {
                    case ApolloPlatform.Wechat:
                        reason = LoginOutReason.ForWeChat;
                        break;
                    case ApolloPlatform.QQ:
                        reason = LoginOutReason.ForQQ;
                        break;
                }
            }
            GameManager.GetTsdkManager().Logout(true, ((int)reason));
        }
        if (accountInfo != null && WakeupInfo != null)
        {
            // A different OpenId on a wake-up not from the Wechat game center asks whether to
            // switch accounts. The first callback does nothing. The second clears the Wechat
            // member status, flags a Wechat user switch and logs out. Either way the rest of the
            // wake-up data is ignored.
            if (!LocalStorage.LoginFromWXGameCenter && WakeupInfo.OpenId != accountInfo.OpenId)
            {
                UIManager.GetInstance().ShowMessageBox("账号与当前游戏登录账号不一致，是否切换账号？",
                    () =>
                    {
                    },
                    () =>
                    {
                        LocalStorage.WXMemberStatus = 0;
                        if(WakeupInfo.Platform == ApolloPlatform.Wechat)
                        {
                            LocalStorage.WXSwitchUser = true;
                        }
						
						GameManager.GetTsdkManager().Logout(true, 0);
                    }, false);
                return;
            }
			
            // jumpTId stays empty unless a jumpType_ payload with at least four parts is found,
            // and that gates the web jump below.
            var jumpTId = string.Empty;
            var jumpData = string.Empty;
            //QQ拉活不用重进
            if (accountInfo.Platform == ApolloPlatform.QQ)
            {
                // On QQ the data arrives as ExtensionInfo pairs. A gamedata value starting gd_ is
                // a friend-room invite, one starting jumpType_ carries a jump, and launchfrom
                // equal to sq_gamecenter sets the status that SQGameCenterPrivilege then sends.
                foreach (var val in WakeupInfo.ExtensionInfo)
                {
                    Logger.Log("UIEventManager:QuickLoginCheck.ExtensionInfo  val.key ={0},val.value={1}",val.Key,val.Value);
                    if (val.Key == "gamedata")
                    {
                        if (val.Value.StartsWith("gd_"))
                        {
                            GetFriendRoomInfoAndEnter(val.Value);
                        }
                        else if(val.Value.StartsWith("jumpType_"))
                        {
                            // Splitting on '_' turns "jumpType_0_x_2" into type "0" at index 1 and
                            // data "2" at index 3; a payload with fewer than four parts is
                            // ignored.
                            var gameDatas = val.Value.Split(new char[]{'_'});
                            if(gameDatas.Length>=4)
                            {
                                jumpTId = gameDatas[1];
                                jumpData = gameDatas[3];
                            }
                        }

                    }
                    else if (val.Key == "launchfrom")
                    {
                        LocalStorage.SQMemberStatus = val.Value == "sq_gamecenter" ? true : false;
                    }
                }
                SQGameCenterPrivilege();
            }
            else if(accountInfo.Platform == ApolloPlatform.Wechat)
            {
                // On Wechat the payload is MessageExt, and the game-center privilege request goes
                // out before the payload is inspected.
                Logger.Log("WakeupInfo.MessageExt = "+ WakeupInfo.MessageExt);
                WXGameCenterPrivilege();
                if (WakeupInfo.MessageExt.StartsWith("gd_"))
                {
                    GetFriendRoomInfoAndEnter(WakeupInfo.MessageExt);
                }
                else if(WakeupInfo.MessageExt.StartsWith("jumpType_"))
                {
                    var jumpInfos = WakeupInfo.MessageExt.Split(new char[]{'_'});
                    if(jumpInfos.Length >=4)
                    {
                       jumpTId = jumpInfos[1];
                       jumpData = jumpInfos[3];
                    }
                }
            }
            // A jump whose data part is empty is dropped inside GetWebPageJumpData.
            if(!jumpTId.Equals(string.Empty))
            {
                GetWebPageJumpData(jumpTId, jumpData);
            }

        }
        //渠道号100002为QR扫码授权登录
        if (LocalStorage.isQRWechatLogin)
        {
            // QR login sets the Wechat member status to SIGNED_ONEDAY for any non-null wake-up
            // that did not stop at the account-switch prompt.
            Logger.Log("beyond ApolloPlatform.QRWechat");
            LocalStorage.WXMemberStatus = (int)IOSPrivateConfig.WXVIP.SIGNED_ONEDAY;
        }
    }

    void GetFriendRoomInfoAndEnter(string str)
    {
        Logger.Log("GetFriendRoomInfoAndEnter(), str = " + str);

        FriendRoomInfoT roomInfoInvite = FriendRoomInfoT.FromString(str);
        // 若转换异常可能为null
        if (roomInfoInvite != null)
        {
            Logger.Log("atr >> SceneId = " + roomInfoInvite.SceneId + " RoomId = " + roomInfoInvite.RoomId + " RoomIdLength = " + roomInfoInvite.RoomIdLength + " keylength = " + roomInfoInvite.RoomKeyLength);
            ValviDor.Report.UserBehavior.FriendRoomReport(ValviDor.Report.UserBehavior.FriendReportType.FRT_InviteEnter);
            // Setting IsFindTheKey makes the next Start skip StarShowPopUp once and clear the
            // flag.
            LocalStorage.IsFindTheKey = true;
            EnterFriendPrivateRoom.Enter(roomInfoInvite.SceneId, roomInfoInvite.RoomId, roomInfoInvite.RoomIdLength,
                roomInfoInvite.RoomKey, roomInfoInvite.RoomKeyLength, roomInfoInvite.Uin, true, false);
        }
    }
    void GetWebPageJumpData(string typeStr,string dataStr)
    {
        Logger.Log("GetWebPageJumpData(), str = " + dataStr);
        if (!dataStr.Equals(string.Empty))
        {
            Logger.Log("UIEventManager:GetWebPageJumpData:JumpType:{0},JumpData:{1}",typeStr,dataStr);
            // typeStr is parsed as an unsigned number and cast to WebJumpType, and only 0
            // (ToMatchLobby) is acted on. dataStr becomes the MatchType of the lobby tab.
            var webJumpType =(UIEventManager.WebJumpType)uint.Parse(typeStr);
            switch(webJumpType)
            {
                case UIEventManager.WebJumpType.ToMatchLobby:

				uint matchType = Convert.ToUInt32(dataStr);
				// If a match lobby already exists, it is told to switch tabs through
				// Event_MatchTabChange instead of a second one being built.
				var lobby = FindObjectOfType<MatchLobbyPanel>();
                if (lobby != null)
                {
                    Logger.Log("ShowMatchLobby matchLobby is exist !");
					EventCenter.RaiseEvent(EventID.Event_MatchTabChange,(MatchType) matchType);
                     return;
                }
				if (UIBackButton.Instance.CurrentPath != UIBackButton.BackPath.MatchLobby)
		        {
		            UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.MatchLobby;
		        }
				MatchLobbyPanel.Type = (MatchType) matchType;
                FromModeSelect_ToMatchLobby ();
				break;
            }
        }
    }

    IEnumerator StarShowPopUp()
    {
        // Waits half a second, then starts the popups controller found in the scene; nothing
        // happens if there is none.
        yield return new WaitForSeconds(0.5f);
        var popups = FindObjectOfType<PopupsController>();
        if (popups)
        {
            popups.Begin();
        }
    }
	/// <summary>
	///  没问题，但QR还没有请求服务器当做备份
	/// </summary>
	private void WXGameCenterPrivilege()
	{
        // Only a stored status of exactly 1 counts as signed, and any other value sends
        // NOT_SIGNED. The value goes out as privilegeflag=<n> on the request.
        int flag = (LocalStorage.WXMemberStatus == 1) ? (int)IOSPrivateConfig.WXVIP.ALREADY_SIGNED : (int)IOSPrivateConfig.WXVIP.NOT_SIGNED;
		string privilegeflag = string.Format("privilegeflag={0}", flag.ToString());
		CGIManager.ExecuteRequestCgi(CGIType.Normal, "/cgi-bin/CommonMobileCGI/WeChat_GameCenterPrivilege?", privilegeflag, RenviNor.UnityToTSDK.ReqWXFirstTimeBonus);
	}

	/// <summary>
	///  没问题，但QR还没有请求服务器当做备份
	/// </summary>
	private void SQGameCenterPrivilege()
	{
		// Sends privilegeflag=1 when the QQ launch came from the game center and 0 otherwise.
		int flag = LocalStorage.SQMemberStatus ? 1: 0;

		string privilegeflag = string.Format("privilegeflag={0}", flag.ToString());
		CGIManager.ExecuteRequestCgi(CGIType.Normal, "/cgi-bin/CommonMobileCGI/Common_GameCenterPrivilege?", privilegeflag, RenviNor.UnityToTSDK.ReqSQFirstTimeBonus);
	}
	
	// Update is called once per frame
	void Update()
	{
        // In Unity, Escape is also the Android back key. Pressing it or Home opens the exit alert
        // on the frame the key goes down.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Alert.ShowExitAlert();
        }
    }

    void OnDisable()
	{
		// Mirrors the subscriptions made in OnEnable and Awake, so the LocalStorage, mission and
		// bag events stop calling into this object.
		LocalStorage.CoinChanged -= FlushCoinAndDiamond;
		LocalStorage.DiamondChanged -= FlushCoinAndDiamond;
		LocalStorage.SelfInfoChaged -= FlushNickAndAvatar;

        LocalStorage.QQVipReplied -= FlushQQVipStatus;
		LocalStorage.WXMemberStatusNotify -= FlushWXMemberIcon;
		MissionSystemController.Instance.missionCompletedDelegate -= ShowMissionRedDot;
        
		MyBag.Data.onRefresh -= CheckSceneSkinTimeOut;
        MyBag.Data.onRefresh -= DealExtRedDot;
        EventCenter.RemoveEventHandler(EventID.Event_NetworkChange, new EventCenter.StandardDelegate(OnNetworkChange));
        // Only the room-card handler registered in OnEnable is unregistered here.
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspFriendRoomCardInfo);
        MissionSystemController.Instance.Destory();
    }
    #region Mission System

	void ShowMissionRedDot(bool acitve, MissionModel model)
	{
		if(MissionNotifyRedDot != null)
		{
			MissionNotifyRedDot.SetActive(acitve);
		}
	}
    #endregion
    void OnEnable()
	{
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));
		// Unity calls OnEnable after Awake and before Start, so these handlers are in place before
		// Start sends its refresh requests.
		LocalStorage.CoinChanged += FlushCoinAndDiamond;
		LocalStorage.DiamondChanged += FlushCoinAndDiamond;
		LocalStorage.SelfInfoChaged += FlushNickAndAvatar;
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));

        LocalStorage.QQVipReplied += FlushQQVipStatus;
		LocalStorage.WXMemberStatusNotify += FlushWXMemberIcon;
		MissionSystemController.Instance.missionCompletedDelegate += ShowMissionRedDot;
        Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa));

        // Room-card replies go to SucceesReqRoomCard. OnDisable undoes this registration, so each
        // enable adds it once.
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UFriendRoomCardInfo>(RenviNor.TSDKToUnity.RspFriendRoomCardInfo, false, (x, y) => { SucceesReqRoomCard(x, y); });
    }

    #region 邮件

    public void ShowMail() 
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Mail);
    }

    #endregion

    #region 好友一起玩

    public void OnreceiveFriendInvitedMsg()
	{
        // Invites are used as a stack: the newest is the last element, and its face is the one
        // shown.
        if(LocalStorage.FriendInvaiteList.Count > 0)
		{
            RenviNor.FriendInvitedDataInfo friendInvite = LocalStorage.FriendInvaiteList[LocalStorage.FriendInvaiteList.Count - 1];
			
			friendToPlayInvite.SetActive(true);

			Transform BG = friendToPlayInvite.transform.Find("bg");
			ImageProvider.Instance.SetRemoteImage(friendToPlayInvite.transform.Find("Face").GetComponent<UITexture>(), friendInvite.m_abAlbumURL);
			// Clicking the badge background opens the invite box; assigning onClick replaces any
			// earlier handler.
			UIEventListener.Get(BG.gameObject).onClick = showInviteBox;
        }
	}
	
	void showInviteBox(GameObject button)
	{
        // Must be called only while invites remain, because indexing Count - 1 of an empty list
        // throws.
        RenviNor.FriendInvitedDataInfo friendInvite = LocalStorage.FriendInvaiteList[LocalStorage.FriendInvaiteList.Count - 1];
        Logger.Log("showInviteBox Enter FriendInvaiteList.Count=" + LocalStorage.FriendInvaiteList.Count);
		// Removes any invite box already open, so only one exists under the UI root.
		if(_uiRoot.transform.Find("FriendToPlayInviteBox") != null)
		{
			Destroy(_uiRoot.transform.Find("FriendToPlayInviteBox").gameObject);
		}

		GameObject invitePrefab = GameManager.GetResManager().LoadResource("Prefabs/FriendToPlayInviteBox") as GameObject;
		GameObject inviteBoxRoot = NGUITools.AddChild(_uiRoot.gameObject, invitePrefab);
		inviteBoxRoot.name = "FriendToPlayInviteBox";

		Transform yesBtn = inviteBoxRoot.transform.Find("YesBtn");
		Transform noBtn = inviteBoxRoot.transform.Find("NoBtn");

		inviteBoxRoot.transform.Find("Background/NickName").GetComponent<UILabel>().text = friendInvite.m_abNick;
		ImageProvider.Instance.SetRemoteImage(inviteBoxRoot.transform.Find("Background/Face").GetComponent<UITexture>(), friendInvite.m_abAlbumURL);
	
		Logger.Log("==============>>>NO Play:==============>>>" + friendInvite.dwSceneID);

		string roomTypeName = "";
		IOSPrivateConfig.FriendCreateRoomType[] araryType = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendCreateOption.friendCreateRoomType;
		UILabel contentLabel = inviteBoxRoot.transform.Find("Background/InviteConLab").GetComponent<UILabel>();
		// The room type name comes from the last config entry whose FriendSceneID parses to the
		// invite's scene id. Entries with an empty id are skipped, and with no match the name
		// stays empty.
		for(int i = 0; i < araryType.Length; i++)
		{
		    string sceneid = araryType[i].FriendSceneID;
			if(sceneid == string.Empty)
			{
				continue;
			}
			uint rulerId = Convert.ToUInt32(sceneid);
			if (friendInvite.dwSceneID == rulerId)
			{
				roomTypeName = araryType[i].RoomTypeName;
			}
		}
        contentLabel.text = "我开设了(" + roomTypeName + ")好友房，快来和我一起玩吧！";
        // Accepting enters the room, clears all pending invites and hides the badge. On an
        // exception the same cleanup runs and the exception is rethrown.
        yesBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            try
            {
                Logger.Log("showInviteBox onClick EnterFriendRoom Str=" + friendInvite.szDateStr);
                EnterFriendPrivateRoom.Enter(friendInvite.dwSceneID,friendInvite.szDateStr,friendInvite.nDateStrLen,
                friendInvite.szDateID,friendInvite.nDateIDLen,friendInvite.dwUin,false,true);
                LocalStorage.FriendInvaiteList.Clear();
                friendToPlayInvite.SetActive(false);
                Destroy(inviteBoxRoot);
            }
            catch(Exception exception)
            {
                Logger.Log("showInviteBox onClick Error");
                LocalStorage.FriendInvaiteList.Clear();
                friendToPlayInvite.SetActive(false);
                Destroy(inviteBoxRoot);
                throw exception;
            }
        }));
		// Declining only closes the box; the pending list was already trimmed when the box opened.
		noBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            Destroy(inviteBoxRoot);
        }));

        // The shown invite is removed as soon as the box is built. If more remain, the badge shows
        // the next-newest face; otherwise the list is cleared and the badge hidden. The box's
        // callbacks keep the removed invite, so accepting still enters that room.
        if(LocalStorage.FriendInvaiteList.Count > 1)
        {
            LocalStorage.FriendInvaiteList.RemoveAt(LocalStorage.FriendInvaiteList.Count - 1);
            RenviNor.FriendInvitedDataInfo friendInvite1 = LocalStorage.FriendInvaiteList[LocalStorage.FriendInvaiteList.Count - 1];
            ImageProvider.Instance.SetRemoteImage(friendToPlayInvite.transform.Find("Face").GetComponent<UITexture>(), friendInvite1.m_abAlbumURL);
        }
        else
        {
            LocalStorage.FriendInvaiteList.Clear();
            friendToPlayInvite.SetActive(false);
        }
	}
	
	#endregion

	/// <summary>
	/// 头像上微信图标
	/// </summary>
	void FlushWXMemberIcon()
	{
		Logger.Log("WXMember FlushWXMemberStatus");
		// Does nothing while VIP is disabled or privileges are hidden, so the badge keeps its
		// current state.
		if(GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled == false)
		{
			return;
		}
		if(LocalStorage.ShowPrivilege == false)
		{
			return;
		}
		
		var vipMark = avatarFrame.Find("VIPMark");
		// SIGNED_ONEDAY and SIGNED_SEVENDAY attach different sprites. Any other status hides the
		// badge unless the platform is QQ.
		if(LocalStorage.WXMemberStatus == (int)IOSPrivateConfig.WXVIP.SIGNED_ONEDAY)
		{
			PrivillageAvatar.Attach(vipMark.gameObject, "WX_avatar",Icon_avatar_pos);
		}
		else if( LocalStorage.WXMemberStatus == (int)IOSPrivateConfig.WXVIP.SIGNED_SEVENDAY )
		{
			PrivillageAvatar.Attach(vipMark.gameObject, "WX_avatar2", Icon_avatar_pos);
		}
		else
		{
			if(LoginManager.CurrentPlatform != ApolloPlatform.QQ)
			{
				vipMark.gameObject.SetActive(false);
			}
			// QQ平台暂时显示QQVIP自己的icon
		}
	}
	/// <summary>
	/// 头像上QQVIP图标
	/// </summary>
	void FlushQQVipStatus()
	{	
		Logger.Log("QQVIP FlushQQVipStatus"); 
		var vipMark = avatarFrame.Find("VIPMark");
		if(GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled == false)
		{
			return;
		}
		if(LocalStorage.ShowPrivilege == false)
		{
			return;
		} 
		// Super VIP wins over plain VIP, and each uses its own sprite and offset. With no stored
		// status, or off QQ, the badge is hidden.
		if(LocalStorage.VipStatus != null && LoginManager.CurrentPlatform == ApolloPlatform.QQ)
		{
		    bool isSVIP = LocalStorage.VipStatus.Value.isSuperVip;
		    bool isVIP = LocalStorage.VipStatus.Value.isQQVip;

		    if (isSVIP)
		    {
				if(vipMark != null)
				{
					PrivillageAvatar.Attach(vipMark.gameObject, "QQSVIPIcon_avatar", new Vector3(20f, -14f));
				}
		    }
			else if (isVIP)
		    {
				if(vipMark != null)
				{
					PrivillageAvatar.Attach(vipMark.gameObject, "QQVIPIcon_avatar", new Vector3(20f, -17f));
				}
		    }
            else
            {
                vipMark.gameObject.SetActive(false);
            }
		}
		else
		{
			vipMark.gameObject.SetActive(false);
		}    
	}
	
	public void FlushNickAndAvatar()
	{
		nickLabel.text = LocalStorage.NickString;
		rankLabel.text = LocalStorage.RankString;

		// Guests always get guestTex. Otherwise the remote avatar loads with the stored save-time
		// check, and a null URL leaves the texture as it is.
		if(LoginManager.IsGuest == true)
		{
			avatarFrame.GetComponent<UITexture>().mainTexture = guestTex;
		}
		else if(LocalStorage.AvatarUrl != null)
		{
			Logger.Log("LocalStorage.AvatarUrl    1 = {0}", LocalStorage.AvatarUrl);
			ImageProvider.Instance.SetRemoteImage(avatarFrame.GetComponent<UITexture>(), LocalStorage.AvatarUrl, LocalStorage.CheckImageSaveTime);
		}
		else
		{
			Logger.Log("LocalStorage.AvatarUrl    2 = {0}", LocalStorage.AvatarUrl);
		}
	}
		
	public void FlushCoinAndDiamond()
	{
		Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx ---" + (++aa) + LocalStorage.CoinString);
		// Exceptions from setting the labels are logged and not rethrown, so they never reach the
		// code that raised CoinChanged or DiamondChanged.
		try
		{
			coinLabel.text = LocalStorage.CoinString;
			diamondLabel.text = LocalStorage.DiamondString;
		}
		catch(Exception e)
		{
			Logger.Log("UIEventMan: FlushCoinNDia error: " + e.Message);
		}
	}

	public void ShowStore(int tabIndex)
    {
		// Tab 1 dismisses the diamond bubble. Any other tab, including 3 from ShowExchangeCenter,
		// dismisses the shop bubble. Each clears the flag that Start checks before showing its
		// bubble.
		if(tabIndex == 1)
		{
			if(LocalStorage.ShowBuyDiamondPop == true)
			{
				BuyDiamondQipao.SetActive(false);
				LocalStorage.ShowBuyDiamondPop = false;
			}
		}
		else
		{
			if(LocalStorage.ShowShopPop == true)
			{
				ShopQipao.SetActive(false);
				LocalStorage.ShowShopPop = false;
			}
		}
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, tabIndex);
		Logger.Log("SHOW STORE");
    }

    public void ShowMemberPrivilige(bool isValid, int tab = 0)
    {
		bool svip = false;
		bool qqvip = false;

		// With no stored VIP status, both flags are passed as false; isValid is forwarded as the
		// last argument.
		if(LocalStorage.VipStatus != null)
		{
		    svip = LocalStorage.VipStatus.Value.isSuperVip;
		    qqvip = LocalStorage.VipStatus.Value.isQQVip;
		}

        if (isValid)
        {
            Logger.Log("QQVIP prefab QQPrivilege is VISIBLE");
            QQPrivilege.ShowQQPrivilege(qqvip, svip, tab, true);
        }
        else
        {
            Logger.Log("QQVIP prefab QQPrivilege is in UNCERTAIN state");
            QQPrivilege.ShowQQPrivilege(qqvip, svip, tab, false);
        }
    }

	/// <summary>
	/// 修仙玩法根据后台配置显示
	/// </summary>
	bool XiuxianShouldDisplay()
	{
		IOSPrivateConfig info = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
		// Only Enabled == 1 shows the button; a missing Xiuxian section or any other value hides
		// it.
		if(info.Xiuxian != null)
		{
			Logger.Log(String.Format("Xiuxian config: {0}", info.Xiuxian.Enabled));

			if(info.Xiuxian.Enabled == 1)
			{
				return true;
			}
		}
		else
		{
			Logger.Log(String.Format("Xiuxian config: null"));
		}
		return false;
	}

	void ToggleXiuxianDisplay(bool display)
	{
		if(XiuxianButton)
		{
			NGUITools.SetActive(XiuxianButton, display);
		}
	}

	void ToggleInviteDisplay()
	{
		// Visibility follows the "invite" function switch. Guests get a handler added to the
		// UIButton that opens the account-change guide; others get an invite check assigned on the
		// listener.
		NGUITools.SetActive(bottomBar.transform.Find("Friend").gameObject, IOSFunctionConfig.Enabled("invite"));
		if(LoginManager.IsGuest)
		{
			 bottomBar.transform.Find("Friend").GetComponent<UIButton>().onClick.Add(new EventDelegate(()  =>
			 {
				showGuestChangeAccount();
			 }));
		}
		else
		{
			UIEventListener.Get(bottomBar.transform.Find("Friend").gameObject).onClick = (go) =>
			{
				AddQQorWXFriend.CheckInvite();
			};
		}
	}
	/// <summary>
	/// Finds a scene in two passes: first it collects every NewSceneDetailList item whose FieldType
	/// equals field, then it returns the first of those whose Index equals index. For example,
	/// field 1 and index 2 yield the first item with both values. It returns null when the config
	/// or list is missing or nothing matches.
	/// </summary>
	public static NewSceneDetailItem GetSceneData(uint field, uint index)
	{
		IEnumerator i = null;
		List<NewSceneDetailItem> itemList = new List<NewSceneDetailItem>();
		IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
		if(config != null && config.NewSceneDetailList != null)
		{
			i = config.NewSceneDetailList.GetEnumerator();
			while(i.MoveNext())
			{
				var item = (NewSceneDetailItem)i.Current;
				if(item.FieldType == field)
				{
					itemList.Add(item);
				}
			}
		}
		if(itemList.Count > 0)
		{
			i = itemList.GetEnumerator();
			while(i.MoveNext())
			{
				var item = (NewSceneDetailItem)i.Current;
				if(item.Index == index)
				{
					return item;
				}
			}
		}
		return null;
	}
    #region Match Lobby && Quick Start

	private MatchType GetMatchLobbyType() //比赛类，不是积分赛的，统一成积分赛类型
    {
		// Room types outside the match cases fall back to the Olympic tab.
		switch (LocalStorage.RoomType)
        {
            case ROOM_TYPE.OLYMPIC_MATCH:
				return MatchType.Olympic;
            case ROOM_TYPE.CHALLENGE_MATCH:
            case ROOM_TYPE.BREAKTHROUGH_MATCH:
            case ROOM_TYPE.SPEED_MATCH:
				return MatchType.Challenge;
			case ROOM_TYPE.TST_ROOM:
				return MatchType.Tst;
			default:
				return MatchType.Olympic;
        }
	}

    /// <summary>
    /// block user touch, play transition, and load scene.
    /// </summary>
    public void FromModeSelect_ToMatchLobby()
    {
        // Drops the ranking prefabs, collapses the strip and hides Girl, then closes the
        // scene-select window and friend-play view. After hiding the lobby sections and navigation
        // bar, it sets the MatchLobby path and loads the lobby.
        Logger.Log("UIBackButton.Instance.CurrentPath = " + UIBackButton.Instance.CurrentPath);
        if (_rankingNormal)
        {
            Destroy(_rankingNormal);
        }
        if (_rankingNormalFace)
        {
            Destroy(_rankingNormalFace);
        }
        SetRankingState(false);
        HideZoneList();
        NGUITools.SetActive(partitionContent, false);
        NGUITools.SetActive(activities, false);
        HideHaoYouTongWan();

        btnNavigationbar.Hide();

        if (UIBackButton.Instance.CurrentPath != UIBackButton.BackPath.MatchLobby)
        {
            UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.MatchLobby;
        }
        ShowMatchLobby();
    }

    /// <summary>
    /// choose wanfu to Match Lobby
    /// </summary>
    public void XuanWanFa_ToMatch()
    {
        HideZoneList();
        FromModeSelect_ToMatchLobby1111();
		// The path is overwritten after the call; MatchLobbyToTstMatch later checks for
		// XuanChangToMatch to choose XuanChangTstMatch.
		UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.XuanChangToMatch;
    }

    public void MatchLobbyToTstMatch()
    {
        // Swaps the match lobby for the Tst panel and records how it was reached:
        // XuanChangTstMatch when the lobby came from scene selection, OnlyTstMatch otherwise.
        DestroyMatchLobby();

        ShowTstMatch();
		if(UIBackButton.Instance.CurrentPath == UIBackButton.BackPath.XuanChangToMatch)
		{
            UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.XuanChangTstMatch;
		}
        else
        {
            UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.OnlyTstMatch;
        }
    }
	
    public void ShowMatchLobby()
    {
        // Each call adds a new panel named "MatchLobbyPanel" under the UI root; GetWebPageJumpData
        // checks for an existing MatchLobbyPanel before reaching here.
        GameObject matchLobbyPanel = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Match/MatchLobbyPanel") as GameObject;
        if(matchLobbyPanel == null)
        {
            Logger.Log("ShowMatchLobby   prefab = null");
            return;
        }
        var obj = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, matchLobbyPanel);
        obj.name = "MatchLobbyPanel";
    }

    public void DestroyMatchLobby()
    {
        var matchLobby = FindObjectOfType<MatchLobbyPanel>();
        if (matchLobby != null)
        {
            Destroy(matchLobby.gameObject);
        }
    }

    public void ShowTstMatch()
    {
        // Loads the Tst panel under the UI root in the same way; DestroyTst removes it by
        // component type.
        GameObject matchLobbyPanel = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Match/TSTMatchPanel") as GameObject;
        if(matchLobbyPanel == null)
        {
            Logger.Log("ShowTstMatch   prefab = null");
            return;
        }
        var obj = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, matchLobbyPanel);
        obj.name = "TSTMatchPanel";
    }

    public void DestroyTst()
    {
        var tstPanel = FindObjectOfType<TstMatchPanel>();
        if (tstPanel != null)
        {
            Destroy(tstPanel.gameObject);
        }
    }
    #endregion

    #region HaoYouTongWan

    /// <summary>
    /// block user touch, play transition, visible HaoYouTongWanShow Look Up HaoYouTongWan.
    /// </summary>
    public void ShowHaoYouTongWan()
    {
        // Unlike the match-lobby transition, this shows the bottom bar. The friend-play manager is
        // created only when absent, so repeated calls reuse it.
        if (_rankingNormal)
        {
            Destroy(_rankingNormal);
        }
        if (_rankingNormalFace)
        {
            Destroy(_rankingNormalFace);
        }
        SetRankingState(false);
        NGUITools.SetActive(partitionContent, false);
        NGUITools.SetActive(activities, false);

        UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.HaoYouTongWan;
        HideZoneList();

        Lobby.BottomNavigationBar nav = bottomBar.GetComponent<Lobby.BottomNavigationBar>();
        nav.Show();
        
        if(friendManager == null)
        {
            friendManager = new FriendsToPlayManager();
        }
        
    }
    public void XuanChangToMatch()
    {
        // Chooses the transition by the current back path. From HaoYouTongWan, the friend view
        // closes but the path is restored afterwards; from XuanWanfa, the lobby opens on the
        // Olympic tab. Any other path does nothing.
        switch (UIBackButton.Instance.CurrentPath)
        {
            case UIBackButton.BackPath.Login:
                FromModeSelect_ToMatchLobby();
                break;
            case UIBackButton.BackPath.HaoYouTongWan:
                HideHaoYouTongWan();
                FromModeSelect_ToMatchLobby();
                UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.HaoYouTongWan;
                break;
            case UIBackButton.BackPath.XuanWanfa:
                MatchLobbyPanel.Type = MatchType.Olympic;
                XuanWanFa_ToMatch();
                break;
            case UIBackButton.BackPath.XuanChang:
                FromModeSelect_ToMatchLobby();
                break;
        }
    }

    /// <summary>
    /// block user touch, play transition, hide HaoYouTongWanShow.
    /// </summary>
    public void HideHaoYouTongWan()
    {
        // Removing and nulling the manager lets ShowHaoYouTongWan build a fresh one next time.
        if (friendManager != null)
        {
            friendManager.Remove();
            friendManager = null;
        }
    }

    #endregion

    #region XuanChang

    /// <summary>
    /// block user touch, play transition, visible XuanChangShow.
    /// </summary>
    public void ShowXuanChang(uint idx)
    {
        // Field type 0 goes to ShowXuanChang1 and any other value to ShowXuanChangWithTap. Both
        // collapse the strip, hide the lobby sections and bottom bar, set the XuanWanfa path and
        // open the scene-select window with the field type.
        if(idx == 0)
        {
            ShowXuanChang1(idx);
        }else
        {
            ShowXuanChangWithTap(idx);
        }   
    }

    public void ShowXuanChang1(uint idx)
    {
        SetRankingState(false);
        
		currentDisplayingSceneType = idx;
		ChooseQuickMatchText(currentDisplayingSceneType);
		NGUITools.SetActive(partitionContent, false);
		NGUITools.SetActive(activities, false);
        Lobby.BottomNavigationBar nav = bottomBar.GetComponent<Lobby.BottomNavigationBar>();
        nav.Hide();
		UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.XuanWanfa;
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_SelectScene, idx);
    }

    public void ShowXuanChangWithTap(uint idx)
    {
        SetRankingState(false);
        NGUITools.SetActive(activities, false);
		Lobby.BottomNavigationBar nav = bottomBar.GetComponent<Lobby.BottomNavigationBar>();
        nav.Hide();

		currentDisplayingSceneType = idx;
		ChooseQuickMatchText(currentDisplayingSceneType);
		NGUITools.SetActive(partitionContent, false);
		UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.XuanWanfa;
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_SelectScene, idx);
    }

    #endregion

    #region XuanWanfa

    /// <summary>
    /// block user touch, play transition, visible XuanWanfaShow.
    /// </summary>
    public void ShowXuanWanfa()
	{
		Logger.Log("UIEventManager ShowXuanWanfa Begin");
        // The ranking prefabs are built once and reused until a transition destroys them. Guests
        // get the guest variants, and the face goes under the open button's BG or BG/Guest child.
        if (_rankingNormal == null)
        {
            string rankingName = !LoginManager.IsGuest
                ? "Prefabs/Ranking Normal"
                : "Prefabs/Ranking Guest";
            var loadrankingNormal = GameManager.GetResManager().LoadResource<GameObject>(rankingName);
            string rankingFaceName = !LoginManager.IsGuest
                ? "Prefabs/Ranking Normal Face"
                : "Prefabs/Ranking Row Guest";
            var loadrankingNormalFace =
                GameManager.GetResManager().LoadResource<GameObject>(rankingFaceName);
            GameObject openRankingContainer = !LoginManager.IsGuest
                ? _openRankingBtn.transform.Find("BG").gameObject
                : _openRankingBtn.transform.Find("BG/Guest").gameObject;
            // A prefab that fails to load leaves its field null, so the next call tries again.
            if (loadrankingNormalFace)
            {
                _rankingNormalFace = NGUITools.AddChild(openRankingContainer,
                    loadrankingNormalFace);
            }
            if (loadrankingNormal)
            {
                _rankingNormal = NGUITools.AddChild(ranking,
                    loadrankingNormal);
            }
        }

		// Restores the mode-select view: partitions, activities and bottom bar are shown, and the
		// bean buttons are reset through an event.
		NGUITools.SetActive(partitionContent, true);
        EventCenter.RaiseEvent(EventID.Event_ResetBeanButton);
		NGUITools.SetActive(activities, true);
        Lobby.BottomNavigationBar nav = bottomBar.GetComponent<Lobby.BottomNavigationBar>();
        nav.Show();
		
		// The remembered scene type defaults to 1 when no "Wanfa" preference is stored, and it is
		// turned into a uint through its string form.
		int firstshow = PlayerPrefsHelper.GetInt("Wanfa",1);
		currentDisplayingSceneType = uint.Parse(firstshow + string.Empty);

		ChooseQuickMatchText(currentDisplayingSceneType);

        HideZoneList();

        // Shows Girl and collapses the strip. The back path becomes Login, which XuanChangToMatch
        // handles as the plain mode-select case.
        SetRankingState(true);
        UIBackButton.Instance.CurrentPath = UIBackButton.BackPath.Login;
		Logger.Log("UIEventManager ShowXuanWanfa End");
    }
    #endregion

    public void ShowHelp()
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Help, false);
    }

    public void ShowSetting()
    {
        // Opens settings only while isOpenSetting is false.
        if (!isOpenSetting)
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Set);
        }
    }

    public void FlyIn(GameObject go)
    {
        // Slides the object vertically from y = 700 to 0. Finish callbacks are cleared first so
        // earlier ones do not fire, and x and z keep the tween's existing values.
        TweenPosition tp = go.GetComponent<TweenPosition>();
        tp.from.y = 700;
        tp.to.y = 0;
        tp.ResetToBeginning();
        tp.onFinished.Clear();
        tp.PlayForward();
    }

    public void FlyOut(GameObject go)
    {
        // Skipped when the object's local x is beyond half the screen width, for example x = 600
        // on a 1080-wide screen, where 1080 / 2 = 540. Otherwise it slides from y = 0 to 700.
        if (go.transform.localPosition.x > Screen.width / 2)
            return;
        TweenPosition tp = go.GetComponent<TweenPosition>();
        tp.from.y = 0;
        tp.to.y = 700;
        tp.ResetToBeginning();
        tp.onFinished.Clear();
        tp.PlayForward();
    }
    

    public void UpdateBeanNotInRangeIcon(GameObject roomObject, bool isNotEnough)
	{
        // Plays the too-few or too-many beans sound and disables the room button;
        // RestoreBeanNotInRangeIcon re-enables it after two seconds.
        if(isNotEnough)
        {
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_BeanNotEnough);
        }
        else
        {
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_BeanMoreThanPlayRange);
        }
		roomObject.GetComponent<UIButton>().isEnabled = false;
	}

	public IEnumerator RestoreBeanNotInRangeIcon(GameObject roomObject)
	{
		yield return new WaitForSeconds(2f);
        // The room button may have been destroyed during the wait, so it is checked before being
        // re-enabled.
        if (roomObject != null)
        {
			roomObject.GetComponent<UIButton>().isEnabled = true;
        }
	}

	public void showGuestChangeAccount(bool popupSchedulerNextStep = false)
	{
		Logger.Log("showGuestChangeAccount");
		// Adds a new guide prefab under the UI root on each call.
		UIRoot _uiRoot = UIManager.GetInstance().uiroot;
		GameObject prefabGuideInGame = GameManager.GetResManager().LoadResource("Prefabs/GuestGuideInGame") as GameObject;
		NGUITools.AddChild(_uiRoot.transform.gameObject, prefabGuideInGame);
	}

    public void ShowMissionSystemGUI()
    {
        // Stores the coroutine handle on the controller. The coroutine runs on this MonoBehaviour,
        // so it stops if this GameObject is deactivated or destroyed.
        MissionSystemController.Instance.ShowViewCoroutine = StartCoroutine(MissionSystemController.Instance.ShowView());
    }

    public void ShowExchangeCenter()
    {
        ShowStore(3);
    }
	
	public void ChooseQuickMatchText(uint id)
	{
	}

	public void ChooseOlympic()
	{
		// Only sets the static MatchLobbyPanel.Type, which the next match lobby opens with.
		MatchLobbyPanel.Type = MatchType.Olympic;
	}
	public void ChooseChallenge()
	{
		MatchLobbyPanel.Type = MatchType.Challenge;
	}
    public void OnClickPCDiamodIcon()
    {
    }

    public void OnClickMaBag()
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_MyBag);
    }

    /// <summary>
    /// 进入退出游戏的上报
    /// Unity不使用OnApplicationFocus(),改用OnApplicationPause()
    /// 保证PC版本测试的想法,PC版本本地测试Logout功能。
    /// </summary>
    /// <param name="isPause"></param>
    void OnApplicationPause(bool isPause)
    {
        // Unity calls this with true when the app goes to the background and false when it
        // returns, and the SDK interrupt state follows.
        if (isPause)
        {
            GameManager.GetTsdkManager().EnterInterrupt(EEnterInterruptTipsType.ewithout);
        }
        else
        {
            GameManager.GetTsdkManager().LeaveInterrupt();
        }
    }

	public void SceneSkinController()
	{
        // With IsNeedRefer set, the current skin is requested from the server and applied in the
        // reply handler; otherwise the locally stored skin is applied at once.
        if (LocalStorage.IsNeedRefer)
        {
			Logger.Log("UIEventManager: SceneSkinController: IsNeedRefer");
            // The reply handler is registered before the request below is sent, so it is in place
            // when the reply arrives.
            GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UManipulatePlayerConfig>(RenviNor.TSDKToUnity.RspManipulatePlayerConfig, true, (x, y) =>
            {
                if (y.iResult == 0)
                {
                    Logger.Log("返回的皮肤数据:iDataType:{0},nDataLen:{1},iCmd:{2}", y.iDataType, y.nDataLen, y.iCmd);
                    // Copies exactly nDataLen bytes out of the fixed buffer before decoding, so
                    // the unused tail of the buffer is not read as text.
                    byte[] DATA = new byte[y.nDataLen];
                    for (int i = 0; i < y.nDataLen; i++)
                    {
                        DATA[i] = y.szData[i];
                    }
                    
                    var valueString = TSDKWrapper.GetString(DATA, DATA.Length, 0);
                    // Payload is "<skinId>&<flag>". With flag equal to SKIN_RESET_FLAG, the
                    // default is stored and, if the id differs, sent back. Any other non-empty
                    // flag stores the id and loads its texture unless it is the default. An empty
                    // id means the default; an empty flag or no '&' changes nothing.
                    string[] dataArray = valueString.Split(new Char[] { '&' });
                    if (dataArray.Length > 1)
                    {
                        Logger.Log("UIEventManager:SceneSkinController:szData:" + dataArray[0]);
                        uint userSkinID = dataArray[0].Equals(String.Empty) ? DEFAULT_SKIN_ITEM_ID : uint.Parse(dataArray[0]);
                        if(!dataArray[1].Equals(String.Empty))
                        {
                            if(dataArray[1].Equals(SKIN_RESET_FLAG))
                            {
                                LocalStorage.currentUsingSceneSkin = DEFAULT_SKIN_ITEM_ID;
                                if(userSkinID != DEFAULT_SKIN_ITEM_ID)
                                {
                                    GameManager.GetTsdkManager().SendUserSkinInfo(DEFAULT_SKIN_ITEM_ID + "&" + SKIN_RESET_FLAG);
                                }
                            }
                            else
                            {
                                LocalStorage.currentUsingSceneSkin = userSkinID;
                                Logger.Log("UIEventManager:SceneSkinController: userSkinID = {0}", userSkinID);
                                if(userSkinID != DEFAULT_SKIN_ITEM_ID)
                                {
                                    ChangeSceneSkin(userSkinID);
                                }
                            }
                        }
                    }
                }
                else if(y.iResult == 16006)//皮肤为空
                {
                    // For this result code the default skin is both sent to the server and stored;
                    // any other non-zero result is ignored.
                    GameManager.GetTsdkManager().SendUserSkinInfo(DEFAULT_SKIN_ITEM_ID + "&" + SKIN_RESET_FLAG);
                    LocalStorage.currentUsingSceneSkin = DEFAULT_SKIN_ITEM_ID;
                }
            });
            // Asks for the UsingSceneSkin entry with the get operation, sending empty data and
            // transparent fields in 1024- and 256-byte buffers.
            RenviNor.U2TManipulatePlayerConfig cs_ManipulatePlayerConfig;
            cs_ManipulatePlayerConfig.cmdId = (int)RenviNor.TSDKSynID.ReqManipulatePlayerConfigID;
            cs_ManipulatePlayerConfig.nTransparentLen = 0;
            cs_ManipulatePlayerConfig.szTransparent = new byte[256];
            cs_ManipulatePlayerConfig.iCmd = (int)RenviNor.ManipulationType.OperationGet;
            cs_ManipulatePlayerConfig.iDataType = (int)ManipulatePlayerConfigType.UsingSceneSkin;
            cs_ManipulatePlayerConfig.nDataLen = 0;
            cs_ManipulatePlayerConfig.szData = new byte[1024];
            GameManager.GetTsdkManager().OnRenviNor(cs_ManipulatePlayerConfig);
        }
        else
        {
            //喇叭中的单机自己内存中可以快速设置
            Logger.Log("UIEventManager: SceneSkinController: Not Refer  #############");
            // Local path: a non-default skin is reset to the default, with the reset sent, when
            // IsUsingDefaultSkin is set, and is loaded otherwise. The default skin needs no
            // texture change.
            uint skinItemID = LocalStorage.currentUsingSceneSkin;

            if (skinItemID != DEFAULT_SKIN_ITEM_ID)
            {
                if (LocalStorage.IsUsingDefaultSkin)
                {
                    LocalStorage.currentUsingSceneSkin = DEFAULT_SKIN_ITEM_ID;
                    GameManager.GetTsdkManager().SendUserSkinInfo(DEFAULT_SKIN_ITEM_ID + "&" + SKIN_RESET_FLAG);
                }
                else
                {
                    ChangeSceneSkin(skinItemID);
                }
            }
        }
	}

	public void CheckSceneSkinTimeOut()
	{
		//如果原皮肤是默认皮肤则不检查
        if (LocalStorage.currentUsingSceneSkin == DEFAULT_SKIN_ITEM_ID || LocalStorage.IsUsingDefaultSkin)
        {
            return;
        }
		// Looks up the bag item for the current skin. A count of 0 means it has expired: the
		// player is told, the default texture is loaded and the reset is sent. Earlier returns
		// cover the default skin and IsUsingDefaultSkin.
		var currentSkinItem = MyBag.Data.Get((int)LocalStorage.currentUsingSceneSkin);
		//当倒计时为0的时   //跳出定时器之后/更换背景/
		if(currentSkinItem.Count == 0)
		{
			UIManager.GetInstance().ShowMessageBox("您的皮肤已过期，请留意", () => { }, false,false);

			//更换默认皮肤,并且发包
			LocalStorage.currentUsingSceneSkin = DEFAULT_SKIN_ITEM_ID;
			ChangeSceneSkin(LocalStorage.currentUsingSceneSkin);
            GameManager.GetTsdkManager().SendUserSkinInfo(DEFAULT_SKIN_ITEM_ID + "&" + SKIN_RESET_FLAG);
        }
	}

    public void ChangeSceneSkin(uint skinItemID)
    {
        Logger.Log("ChangeSceneSkin   begin ##################");
        uint userSkinID = skinItemID;
        // The texture goes into the UI root's Background UITexture, loaded from the combined
        // folder path and the item's mobile url.
        UITexture background = UIManager.GetInstance().uiroot.gameObject.transform.Find("Background").GetComponent<UITexture>();
        SceneSkinItemInfo[] itemInfoArray= GameManager.GetConfigManager().GetConfig<StoreConfig>().SceneSkinItems;
        string url = string.Empty;
        string filePath = SCENE_SKIN_FILE_PATH;
        // Stops at the first item whose ItemID parses to the requested id, so later items are not
        // parsed.
        for(int i = 0; i< itemInfoArray.Length; i++)
        {
            Logger.Log("ChangeSceneSkin   ItemID = {0}", itemInfoArray[i].ItemID);
            if(userSkinID == uint.Parse(itemInfoArray[i].ItemID))
            {
                url = itemInfoArray[i].ItemMobileUrl_SC;
                filePath += itemInfoArray[i].ItemFileName;
                break;
            }
        }
        ImageProvider.Instance.LoadSkinTexture(background, filePath, url);
        Logger.Log("ChangeSceneSkin   end ######################");
    }

    //选场
    public void HideZoneList()
    {
        // Closes the scene-select window. The transitions to the match lobby and friend play call
        // this, and so does ShowXuanWanfa.
        UIManager.GetInstance().HideWindow(WindowID.WindowID_SelectScene);
    }

    public void ShowZoneList()
	{
	}

    public void DealExtRedDot()
    {
        // All three red dots follow the same IsCanExchange value, and unassigned ones are skipped.
        if(shopRedDot != null)
        {
            shopRedDot.SetActive(LocalStorage.IsCanExchange());
        }

        if (moreBtnRedDot != null)
        {
            moreBtnRedDot.SetActive(LocalStorage.IsCanExchange());
        }
        if (moreExtRedDot != null)
        {
            moreExtRedDot.SetActive(LocalStorage.IsCanExchange());
        }
    }

    public void RequestShareStatus()
    {
		// The handler saves the share result and decodes msgLen bytes of tip text into
		// LocalStorage.shareActivityData.
		GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UNotifyShareStatus>(RenviNor.TSDKToUnity.RspShareStatus, true, (x, y) => {

            LocalStorage.shareActivityData.result = y.result;
            LocalStorage.shareActivityData.tipString = TSDKWrapper.GetString(y.msg, y.msgLen);
            Logger.Log("UIEventManager:RequestShareStatus:ShareStatusInfo:result:" + y.result);
        });

        RenviNor.U2TMsgCommon msg;
        msg.cmdId = (int)RenviNor.TSDKCommonSynID.ReqShareStatus;
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }
	
    void CheckChannelID()

    {
        // Privileges default to shown and stay shown when the config is missing, empty or invalid.
        // They are hidden when the trimmed login channel id equals any trimmed entry; for example,
        // channel 100 against "5, 100" matches the second entry.
        LocalStorage.ShowPrivilege = true;
        CommonConfig config = GameManager.GetConfigManager().GetConfig<CommonConfig>();

        if ( config == null || config.RestrainedChannelIDStr == null || string.IsNullOrEmpty(config.RestrainedChannelIDStr.channelIDs) )
        {
            Logger.Log("CheckChannelID config error.");
            return;
        }

        if (!config.RestrainedChannelIDStr.isValid)
        {
            Logger.Log("CheckChannelID config isValid is false.");
            return ;
        }

        var channelIDArray = config.RestrainedChannelIDStr.channelIDs.Split(new char[] { ',' });

        for (int i = 0; i < channelIDArray.Length; i++)
        {
            if (string.IsNullOrEmpty(channelIDArray[i]))
            {
                continue;
            }
            channelIDArray[i] = channelIDArray[i].Trim();
            if (LoginManager.ChannelID.ToString().Trim().Equals(channelIDArray[i]))
            {
                LocalStorage.ShowPrivilege = false;
                break;
            }   
        }
    }

	public void SucceesReqRoomCard(int ILen,RenviNor.T2UFriendRoomCardInfo message)
	{
        Logger.Log("UIEventManager:SucceesReqRoomCard:iResult:" + message.iResult);
        // Only S_OK opens the room-card gift window with the reply; the listed errors and any
        // other result are ignored.
        switch (message.iResult)
        {
            case (int)RenviNor.SResult.S_OK:
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_FriendRoomCardGiftInfo, message);
                break;
            case (int)RenviNor.SResult.S_Error_RequestTooFreqently:
            case (int)RenviNor.SResult.S_Error_ServerLockTimeout:
            case (int)RenviNor.SResult.S_Error_CGIError:
            case (int)RenviNor.SResult.S_Error_HttpCode:
            default:
                break;
        }
	}

}
