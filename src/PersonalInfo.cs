/*
 * Drives a player profile popup. ShowWindow clears every field to placeholders, fills identity
 * fields from an InfoParameters value, then sends a personal-info request whose reply fills the
 * stats, turns the relationship code into a PlayerType and shows membership badges. Setting Type
 * or Account re-runs the logic that picks which of the three friend buttons (send request, my
 * requests, remove friend) is visible. InitWindowOnAwake caches child widgets by hierarchy path
 * and subscribes to friend-request list changes and to static Adapter success/failure events,
 * which OnDestroy removes; the static handlers find the right panel by uin through
 * RankingPersonalInfoWrapper.FindExistingPanel.
 */
using System;
using Ver;
using UnityEngine;
using ValviDor;
using ValviDor.Model;
using ValviDor.Friend;
using System.Collections.Generic;

public class PersonalInfo : UIBaseWindow
{
    /// <summary>
    /// Everything ShowWindow needs to open a profile. When no data is passed, a default value is
    /// used, so uin is 0, the strings are null and type/account hold their enums' default values.
    /// </summary>
    public struct InfoParameters
    {
        public uint uin;
        public string nickname;
        public string avatarUrl;
        public bool vip;
        public bool svip;
        public bool sqmember;
        public PlayerType type;
        public TSDKPlatform account;
        public int clientType;
        public bool isInGame;
    }
    /// <summary>
    /// vip, svip and sqMember are copied from InfoParameters on every show and read later by the
    /// reply handler in AsyncFetchData to choose a badge.
    /// </summary>
    [HideInInspector]
    public bool vip = false;
    [HideInInspector]
    public bool svip = false;
    [HideInInspector]
    public bool sqMember = false;
    [HideInInspector]
    public bool wxMember = false;

    private string _nickname;
    public Texture2D guestTex;
    
    /// <summary>
    /// Null until SetStaticValues first runs; SendFriendRequest, RemoveFriend and the kick handler
    /// do nothing for a null Uin.
    /// </summary>
    public uint? Uin { get; set; }
    /// <summary>
    /// The setter also writes the NicknameField label, so it can only be assigned once the window
    /// hierarchy exists. The private getter feeds RemoveFriend's confirmation text and the
    /// deleted-names map.
    /// </summary>
    public string Nickname { 
        private get { return _nickname; } 
        set { _nickname = value; 
            Transform trans = transform.Find("Box/ContentBackground/NicknameField");
            UILabel label = trans.GetComponent<UILabel>();
            label.text = _nickname;
        }
    }

    PlayerType m_Type;
    /// <summary>
    /// InitializePersonalInfoPanel sets Type before Account, so the first refresh still sees the
    /// previous Account; the Account assignment right after refreshes again with both new values.
    /// </summary>
    public PlayerType Type
    {
        get { return m_Type; }
        set { 
            m_Type = value;
            ToggleFriendRequestButtonVisible(Type, Account);
        }
    }

    TSDKPlatform m_Account;
    public TSDKPlatform Account
    {
        get { return m_Account; }
        set
        {
            m_Account = value;
            ToggleFriendRequestButtonVisible(Type, Account);
        }
    }

    /// <summary>
    /// The send button stays disabled after a request until ToggleFriendRequestButtonVisible or the
    /// delayed re-enable after an Adapter failure turns it back on.
    /// </summary>
    public void SendFriendRequest()
    {
        if (Uin != null)
        {
            GameManager.GetFriendManager().SendRequest((uint)Uin, Account);
            _sendRequestBtn.isEnabled = false;
        }
    }
    
    /// <summary>
    /// Instantiates the FriendRequests prefab as a child of the NGUI root rather than of this
    /// window, then hides this window.
    /// </summary>
    public void OpenFriendRequestsPopup()
    {
        GameObject original = GameManager.GetResManager().LoadResource("Prefabs/FriendRequests") as GameObject;
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        GameObject requestsPopup = NGUITools.AddChild(uiRoot.transform.gameObject, original);
        Close();
    }

    /// <summary>
    /// Only acts for an InGameFriend with a known Uin. The first delegate does nothing. On confirm,
    /// the second stores the current nickname under the uin in DeletedFriendNicknames, asks the
    /// friend manager to remove the friend, and disables the button so it cannot be pressed again.
    /// </summary>
    public void RemoveFriend()
    {
        if (Uin != null && Type == PlayerType.InGameFriend)
        {
            UILabel nicknameLabel = gameObject.transform.Find("Box/ContentBackground/NicknameField").GetComponent<UILabel>();
            UIManager.GetInstance().ShowMessageBox(
                string.Format("[834509]确定要解除和玩家[-][E0731B]{0}[-][834509]的好友么？[-]", Nickname),
                delegate()
                {
                },
                delegate()
                {
                    GameManager.GetFriendManager().DeletedFriendNicknames[(uint)Uin] = this.Nickname;
                    GameManager.GetFriendManager().RemoveFriend((uint)Uin, Account);
                    _removeFriendBtn.isEnabled = false;
                    _removeFriendBtnLabel.GetComponent<UILabel>().effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1.0f);
                }
                , false, "quedingbutton", true);
        }
    }

    /// <summary>
    /// All three buttons are hidden first, so at most one ends up visible. Myself shows the
    /// my-requests button unless the local login is a guest. InGameFriend shows remove. Stranger
    /// shows send only when requests are enabled and the target account is not Guest.
    /// AccountFriend, NotSpecified and any other value leave all three hidden.
    /// </summary>
    private void ToggleFriendRequestButtonVisible(PlayerType type, TSDKPlatform account)
    {
        NGUITools.SetActive(this._sendRequestBtn.gameObject, false);
        NGUITools.SetActive(this._myRequestBtn.gameObject, false);
        NGUITools.SetActive(this._removeFriendBtn.gameObject, false);

        Logger.Log("ToggleFriendRequestButtonVisible PlayerType = {0}", type);

        switch (type)
        {
            case PlayerType.Myself:
                if (!LoginManager.IsGuest)
                {
                    NGUITools.SetActive(this._myRequestBtn.gameObject, true);
                    this._myRequestBtn.isEnabled = true;
                    this._myRequestBtnLabel.GetComponent<UILabel>().effectColor = new Color(204f / 255f, 82f / 255f, 0f, 1.0f);
                    // The dot is refreshed when the button becomes visible; after that, the
                    // Requests.OnAnyModification subscription keeps it current.
                    ToggleFriendRequestRedDotVisible();
                }
                break;
            case PlayerType.InGameFriend:
                NGUITools.SetActive(this._removeFriendBtn.gameObject, true);
                this._removeFriendBtn.isEnabled = true;
                this._removeFriendBtnLabel.GetComponent<UILabel>().effectColor = new Color(204f / 255f, 82f / 255f, 0f, 1.0f);
                break;
            case PlayerType.Stranger:
                if (GameManager.GetFriendManager().EnableRequest.Value && account != TSDKPlatform.Guest)
                {
                    NGUITools.SetActive(this._sendRequestBtn.gameObject, true);
                    this._sendRequestBtn.isEnabled = true;
                    this._sendRequestBtnLabel.GetComponent<UILabel>().effectColor = new Color(204f / 255f, 82f / 255f, 0f, 1.0f);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the dot exactly when the pending-request list is non-empty.
    /// </summary>
    void ToggleFriendRequestRedDotVisible()
    {
        GameObject dot = _myRequestBtn.transform.Find("Dot").gameObject;
        NGUITools.SetActive(dot, GameManager.GetFriendManager().Requests.Count > 0);
    }

    public void EnableFriendButtonsWithDelay()
    {
        // Invoke looks the method up by its name string after 5 seconds, so renaming
        // EnableFriendButtons stops this call without a compile error.
        Invoke("EnableFriendButtons", 5f);
    }

    private void EnableFriendButtons()
    {
        try
        {
            // Entry i of buttons pairs with entry i of labels; a null button is skipped along with
            // its label.
            UIButton[] buttons = { _sendRequestBtn, _myRequestBtn, _removeFriendBtn };
            UILabel[] labels = { _sendRequestBtnLabel, _myRequestBtnLabel, _removeFriendBtnLabel };
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] != null)
                {
                    buttons[i].isEnabled = true;
                    labels[i].effectColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1.0f);
                }
            }
        }
        catch (Exception)
        {
            Logger.Log("Personal Info: EnableFriendButtons error.");
        }
    }

    /// <summary>
    /// Static handler for Adapter.OnAnyActionFailure. It does nothing for a null uin or when no
    /// open panel matches that uin; otherwise it schedules that panel's buttons to re-enable.
    /// </summary>
    private static void EnableFriendButtonsForSpecificPanel(uint? uin)
    {
        if (uin != null)
        {
            GameObject resultPanel = RankingPersonalInfoWrapper.FindExistingPanel((uint)uin);
            if (resultPanel == null)
                return;
            PersonalInfo panel = resultPanel.GetComponent<PersonalInfo>();
            if (panel != null)
            {
                panel.EnableFriendButtonsWithDelay();
            }
        }
    }

    /// <summary>
    /// Static handler for Adapter.OnAnyActionSuccess. It hides the PersonalInfo window by its ID,
    /// but only when a panel for that uin is open.
    /// </summary>
    private static void CloseSpecificPanel(uint uin)
    {
        GameObject resultPanel = RankingPersonalInfoWrapper.FindExistingPanel(uin);
        if (resultPanel != null)
        {
            UIManager.GetInstance().HideWindow(WindowID.WindowID_PersonalInfo);
        }
    }

	public override void InitWindowOnAwake()
  	{
        // The widget caches are filled before any listener is attached, because the listeners
        // below use those fields. The tip listeners are attached only when the tip objects exist.
        base.InitWindowOnAwake();
        this.windowID = WindowID.WindowID_PersonalInfo;
        this.gameObject.name = "PersonalInfoPanel";
        InitContentBG();
        InitPropBG();

        if(this._wxTip != null)
        {
            UIEventListener.Get(_wxTip).onClick = (GameObject a) =>
            {
                WeChatMemberPrivillage.ShowWeChatMemberPrivillageTips();
            };
        }

        if(this._sqTip != null)
        {
            UIEventListener.Get(_sqTip).onClick = (GameObject a) =>
            {
                SQMemberPrivillage.ShowSQMemberPrivillageTips();
            };
        }

        UIEventListener.Get(_reportBtn.gameObject).onClick = delegate (GameObject a)
        {
            var ReportPanle = UIManager.GetInstance().ShowWindow(WindowID.WindowID_ReportPanle) as ReportScript;
            if (ReportPanle != null)
            {
                // Uin.Value throws if Uin is null. This click can only follow ShowWindow, which
                // sets Uin before the report button can become active.
                ReportPanle.SetPlayerInfo(Uin.Value);
            }
        };

        UIEventListener.Get(_kickBtn.gameObject).onClick = delegate (GameObject a)
        {
            UIManager.GetInstance().ShowMessageBox("确定要将该玩家踢出房间么？",
                delegate ()
                {
                    UIManager.GetInstance().HideMessageBox();
                },
                delegate()
                {
                    // Finds the first occupied seat (playerId above 0) whose playerUin matches
                    // this profile, requests a kick by its seatId, and then closes the window
                    // whether or not a match was found.
                    PlayerDataVO[] playerDataVO = PlayerDataMgr.Instance.M_PlayerData;
                    for (int i = 0; i < playerDataVO.Length; i++)
                    {
                        if (playerDataVO[i] == null || playerDataVO[i].playerId <= 0)
                            continue;
                        if (Uin == null || playerDataVO[i].playerUin != Uin.Value)
                            continue;

                        PlaySceneData.Instance.gameMsgCenter.RequestKickPlayer(playerDataVO[i].seatId);
                        break;
                    }
                    this.Close();
                }
                , false, "quedingbutton", false);
        };

        // The Adapter events are static, so these subscriptions outlive this instance unless
        // OnDestroy removes them.
        GameManager.GetFriendManager().Requests.OnAnyModification += this.ToggleFriendRequestRedDotVisible;
        Adapter.OnAnyActionSuccess += CloseSpecificPanel;
        Adapter.OnAnyActionFailure += EnableFriendButtonsForSpecificPanel;
	}

	public override void InitWindowData()
	{
		this.windowData.AniType = UIWindowAnimationType.TwScale;
	}

	public override void ShowWindow(params object[] data)
	{
		// Order matters. ResetUI wipes the previous player's values before
		// InitializePersonalInfoPanel sets the new ones and starts the fetch. The report, kick and
		// real-name checks read the Uin set there, so they must come after it.
		base.ShowWindow(data);

		this.ResetUI();

		InfoParameters infoParameters = new InfoParameters();
		if (data != null && data.Length > 0)
		{
			// Throws InvalidCastException if the first argument is not an InfoParameters.
			infoParameters = (InfoParameters)data[0];
		}

		this.InitializePersonalInfoPanel(infoParameters);

        bool b = CheckShowReportBtn();
        this._reportBtn.gameObject.SetActive(b);
        this._kickBtn.gameObject.SetActive(CheckShowKickBtn());

        _realNameFlag.SetActive(IsShowRealNameFlag());
	}

	/// <summary>
	/// Fills the fields that arrive with the server reply. The cup counts go to the "other" or
	/// "self" group depending on whether message.uin is the local uin, and the player's own reply
	/// is also kept in LocalStorage.SelfRank.
	/// </summary>
	public void UpdateAllDynamicFields(RenviNor.T2UMsgPersonalInfo message)
	{
        Logger.Log("[UpdateAllDynamicFields] title_raw = {0}", TSDKWrapper.GetString(message.title_raw));
		this._medal.text = TSDKWrapper.GetString(message.title_raw); 
		this._coin.text = message.credit.ToString();

		// winrate is a fraction scaled to a percentage, e.g. 0.4567 becomes 45.67 and shows as
		// "45.67%".
		double num = (double)(message.winrate * 100f);
		this._winRate.text = num.ToString("0.00") + "%";

		this._gameCount.text = message.game_count.ToString();
        this._chamLevel.text = message.CharmLevel.ToString();
        this._chamTotal.text = message.Charm.ToString();
        this._chamOfToday.text = "(今日 " + message.CharmToday.ToString() + ")";

        this._mbcNum.text = message.iTonGuanCount.ToString();

        Logger.Log("[UpdateAllDynamicFields]: message.uin=" + message.uin + " GoldPrizeNum=" + message.GoldPrizeNum + " SliverPrizeNum=" + message.SilverPrizeNum + " CopperPrizeNum=" + message.CopperPrizeNum);

        if (message.uin != LocalStorage.Uin)
        {
            this._otherGoldenNum.text = "x" + message.GoldPrizeNum.ToString();
            this._otherSilverNum.text = "x" + message.SilverPrizeNum.ToString();
            this._otherCuprumNum.text = "x" + message.CopperPrizeNum.ToString();
        }
        else
        {
            this._selfGoldenNum.text = "x" + message.GoldPrizeNum.ToString();
            this._selfSilverNum.text = "x" + message.SilverPrizeNum.ToString();
            this._selfCuprumNum.text = "x" + message.CopperPrizeNum.ToString();
            LocalStorage.SelfRank = message;
        }
    }

    /// <summary>
    /// svip takes precedence over vip; when neither is set, the mark is hidden instead of drawn.
    /// </summary>
    public void ShowQQVip(bool vip, bool svip)
    {   
        if(Uin != null)
        {
            Logger.Log("QQVIP going to show Ranking Personal info " + Uin.ToString() + " vip =" + vip.ToString());
            Logger.Log("QQVIP going to show Ranking Personal info " + Uin.ToString() + " svip =" + svip.ToString());
        }
        if (svip)
        {
            if (this._vipMark != null)
            {
                PrivillageAvatar.Attach(_vipMark.gameObject, "QQSVIPIcon_avatar", Vector3.zero, 0);
            }
        }
        else if (vip)
        {
            if (this._vipMark != null)
            {
                 PrivillageAvatar.Attach(_vipMark.gameObject,"QQVIPIcon_avatar", Vector3.zero, 0);
            }
        }
        else
        {
            if (this._vipMark != null)
            {
                this._vipMark.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The tip is shown only on the player's own profile, and the mark is hidden first. It is
    /// redrawn only when the uin has a stored state that is not 1 and ShowPrivilege is on: state 2
    /// draws WX_avatar2, any other state WX_avatar. A uin missing from WxStateList leaves the mark
    /// hidden.
    /// </summary>
    public void ShowWXVip(uint uin)
    {
        bool isMyself = uin == LocalStorage.Uin;
        _wxTip.SetActive(isMyself);
        _vipMark.gameObject.SetActive(false);

		if (LocalStorage.WxStateList.ContainsKey(uin))
		{
			byte state = LocalStorage.WxStateList[uin]; // * WECHAT_STATE:0 无 1 普通用户 2 特权用户
    		if (_vipMark != null)
			{
				if (state != 1 && LocalStorage.ShowPrivilege)
				{
					Logger.Log("----------------------------showWXVip----------------------------state = " + state);
					PrivillageAvatar.Attach(_vipMark.gameObject, (state == 2) ? "WX_avatar2": "WX_avatar", Vector3.zero, 0);
				}
			}
		}
    }

	/// <summary>
	/// Draws the SQ badge only on the player's own profile while ShowPrivilege is on; in every
	/// other case it hides the mark.
	/// </summary>
	public void showSQVip(bool isMyself)
	{
		if (isMyself && LocalStorage.ShowPrivilege)
		{
			if (this._vipMark != null)
			{
				PrivillageAvatar.Attach(_vipMark.gameObject, "SQ_avatar", Vector3.zero, 0);
			}
		}
		else
		{
			if (this._vipMark != null)
			{
				this._vipMark.gameObject.SetActive(false);
			}
		}
	}

    public void ShowSQMemberVipButton()
    {
        this._sqTip.SetActive(true);
    }

    /// <summary>
    /// Returns false while Uin is unset, so an unfilled panel never matches a uin.
    /// </summary>
    public bool CheckUin(uint uin)
    {
        uint? tUin = Uin;
        return( tUin.HasValue && (tUin.Value == uin));
    }

    /// <summary>
    /// Hidden with no play scene, while the game is waiting, or on the player's own profile.
    /// Otherwise NORMAL and FINE_FRIEND rooms use the scene config flag and FRIEND_ROOM never shows
    /// it. Any other room type reads the match config switch, and any exception there is swallowed,
    /// leaving false.
    /// </summary>
    private bool CheckShowReportBtn()
    {
        bool bShow = false;

        if (PlaySceneData.Instance == null)
            return false;

        if(PlaySceneData.Instance.GameStatus == ZalnoMex.GAME_STATUS.GS_WAITING)
            return false;

        if(this.Uin == LocalStorage.Uin)
        {
            //自己头像不能点举报
            return false;
        }

        uint sceneId = LocalStorage.SceneId;
        switch (LocalStorage.RoomType)
        {
            case ROOM_TYPE.NORMAL:
            case ROOM_TYPE.FINE_FRIEND:
                NewSceneDetailItem item = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().GetScene(sceneId);
                if (item != null)
                {
                    bShow = item.IsShowReportEnabled;
                }
                break;
            case ROOM_TYPE.FRIEND_ROOM:
                bShow = false;
                break;
            default:
                try
                {
                    Config.Match.MatchItem item2 = GameManager.GetConfigManager().GetConfig<Config.Match.Root>().GetMatch(sceneId);
                    if (item2 != null && item2.ISReportSwitch != null)
                    {
                        bShow = item2.ISReportSwitch.ISEnable;
                    }
                }
                catch
                {
                }
                break;            
        }

        return bShow;
    }

    /// <summary>
    /// Shown only in a friend room during the waiting or settle status, on another player's
    /// profile, and only when the local player sits in the room owner's seat.
    /// </summary>
    private bool CheckShowKickBtn()
    {
        if (LocalStorage.RoomType != ROOM_TYPE.FRIEND_ROOM)
            return false;

        if (PlaySceneData.Instance == null)
            return false;

        if (PlaySceneData.Instance.GameStatus != ZalnoMex.GAME_STATUS.GS_WAITING && PlaySceneData.Instance.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE)
            return false;

        if (this.Uin == LocalStorage.Uin)
        {
            //自己头像不能点踢
            return false;
        }

        if (PlayerDataMgr.Instance.MySeatId != LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId)
            return false;

        return true;
    }

    /// <summary>
    /// Reads UIToggle.current, so it is only valid when called from an NGUI toggle event. It
    /// recolours the toggle's "Name" child label, if there is one, by the toggle's state.
    /// </summary>
    public void OnToggleChange()
    {
        Transform trans = UIToggle.current.transform.Find("Name");
        if (trans)
        {
            UILabel lbl = trans.GetComponent<UILabel>();
            if (UIToggle.current.value)
            {
                lbl.color = new Color(0.7333f, 0.4353f, 0.102f);
            }
            else
            {
                lbl.color = new Color(1f, 1f, 0.8784f);
            }
        }
    }

    #region private parts
    /// <summary>
    /// Each widget reference below is resolved by hierarchy path in InitContentBG or InitPropBG
    /// during InitWindowOnAwake. If a child is renamed or moved in the prefab, Find returns null
    /// and the following GetComponent or gameObject access throws.
    /// </summary>
    private Transform _vipMark;
    private Transform _reportBtn;
    private Transform _kickBtn;

    private GameObject _wxTip;
    private GameObject _sqTip;

    private UITexture _avatar;
    
    private UILabel _medal;

    private UILabel _coin;

    private UILabel _id;
    
    private UIButton _sendRequestBtn;
    private UIButton _myRequestBtn;
    private UIButton _removeFriendBtn;

    private UILabel _sendRequestBtnLabel;
    private UILabel _myRequestBtnLabel;
    private UILabel _removeFriendBtnLabel;
    
    private UILabel _winRate;

    private UILabel _gameCount;

    private UILabel _chamTotal;

    private UILabel _chamLevel;

    private UILabel _chamOfToday;

    private UILabel _mbcNum;

    private UIScrollView _otherInteraction;
    private UIGrid _otherInteractionGrid;

    private UILabel _otherGoldenNum;
    private UILabel _otherSilverNum;
    private UILabel _otherCuprumNum;

    private UILabel _selfGoldenNum;
    private UILabel _selfSilverNum;
    private UILabel _selfCuprumNum;
    private Texture _originalTexture;

    private Transform _otherContent;
    private Transform _mySelfContent;

    private GameObject _realNameFlag;

    private void InitContentBG()
    {
        Transform panel = this.transform.Find("Box/ContentBackground");

        Transform avatar = panel.Find("AvatarPanel/Avatar");
        _avatar = avatar.GetComponent<UITexture>();
        // The avatar's starting texture is saved so ResetUI can put the placeholder back before a
        // new remote image or guest texture is applied.
        _originalTexture = avatar.GetComponent<UITexture>().mainTexture;

        _sendRequestBtn = panel.Find("Friend/SendRequestButton").GetComponent<UIButton>();
        _sendRequestBtnLabel = _sendRequestBtn.transform.Find("Label").GetComponent<UILabel>();

        _myRequestBtn = panel.Find("Friend/MyRequestsButton").GetComponent<UIButton>();
        _myRequestBtnLabel = _myRequestBtn.transform.Find("Label").GetComponent<UILabel>();

        _removeFriendBtn = panel.Find("Friend/RemoveFriendButton").GetComponent<UIButton>();
        _removeFriendBtnLabel = _removeFriendBtn.transform.Find("Label").GetComponent<UILabel>();

        _vipMark = panel.Find("VipPanel/VIPMark");

        _wxTip = panel.Find("WXMemberTip").gameObject;

        _sqTip = panel.Find("SQMemberTip").gameObject;

        _coin = panel.Find("CreditField").GetComponent<UILabel>();

        _medal = panel.Find("Title/Word").GetComponent<UILabel>();
    
        _reportBtn = panel.Find("ReportButton");

        _kickBtn = panel.Find("KickButton");

        _id = panel.Find("ID/Number").GetComponent<UILabel>();

        _winRate = panel.Find("ValueBg/WinRateField").GetComponent<UILabel>();

        _gameCount = panel.Find("ValueBg/GameCountField").GetComponent<UILabel>();

        _chamTotal = panel.Find("ValueBg/ChamTotal").GetComponent<UILabel>();

        _chamLevel = panel.Find("ValueBg/ChamTotal/ChamLevel").GetComponent<UILabel>();

        _chamOfToday = panel.Find("ValueBg/ChamOfToday").GetComponent<UILabel>();

        _mbcNum = panel.Find("ValueBg/MBCNum").GetComponent<UILabel>();
    }

    private void InitPropBG()
    {
        Transform panel = this.transform.Find("Box/propBg");
        _otherInteraction = panel.Find("OtherContent/OtherInteraction").GetComponent<UIScrollView>();
        _otherInteractionGrid = panel.Find("OtherContent/OtherInteraction/Grid").GetComponent<UIGrid>();

        _otherGoldenNum = panel.Find("OtherContent/OtherHonor/Cup1/Count").GetComponent<UILabel>();

        _otherSilverNum = panel.Find("OtherContent/OtherHonor/Cup2/Count").GetComponent<UILabel>();

        _otherCuprumNum = panel.Find("OtherContent/OtherHonor/Cup3/Count").GetComponent<UILabel>();

        _selfGoldenNum = panel.Find("Self/Honor/Cup1/Count").GetComponent<UILabel>();

        _selfSilverNum = panel.Find("Self/Honor/Cup2/Count").GetComponent<UILabel>();

        _selfCuprumNum = panel.Find("Self/Honor/Cup3/Count").GetComponent<UILabel>();

        this._otherContent = panel.Find("OtherContent");
        this._mySelfContent = panel.Find("Self");

        this._realNameFlag = transform.Find("Box/realname_flag").gameObject;
    }

    /// <summary>
    /// Fields waiting for the reply show "..."; today's charm and the cup counts are emptied
    /// instead. Destroy takes effect at the end of the frame, so the grid is also flagged for
    /// repositioning. The scroll view goes back to a fixed local position with zero clip offset.
    /// Both content groups are hidden, the Interaction tab is turned on and Honor off.
    /// </summary>
    private void ResetUI()
    {
        _avatar.mainTexture = _originalTexture;
        Nickname = "...";
		this._vipMark.gameObject.SetActive(false);
        _wxTip.SetActive(false);
        _sqTip.SetActive(false);

        _realNameFlag.SetActive(false);

        _coin.text = "...";

        _medal.text = "...";
    
        _id.text = "...";
    
        _winRate.text = "...";

        _gameCount.text = "...";

        _chamTotal.text = "...";

        _chamLevel.text = "...";

        _chamOfToday.text = string.Empty;

        _mbcNum.text = "...";

        List<Transform> items = this._otherInteractionGrid.GetChildList();
        for (int i = 0; i < items.Count; ++i)
        {
            Destroy(items[i].gameObject);
        }

        this._otherInteractionGrid.GetChildList().Clear();
        this._otherInteraction.transform.localPosition = new Vector3(34, 0, 0);
        this._otherInteraction.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        this._otherInteractionGrid.repositionNow = true;
        this._otherInteraction.ResetPosition();

        this._otherGoldenNum.text = string.Empty;

        this._otherSilverNum.text = string.Empty;

        this._otherCuprumNum.text = string.Empty;

        this._selfGoldenNum.text = string.Empty;

        this._selfSilverNum.text = string.Empty;

        this._selfCuprumNum.text = string.Empty;

        this._otherContent.gameObject.SetActive(false);
        this._mySelfContent.gameObject.SetActive(false);

        this._otherContent.transform.Find("Interaction").GetComponent<UIToggle>().Set(true);
        this._otherContent.transform.Find("Honor").GetComponent<UIToggle>().Set(false);
    }

    /// <summary>
    /// The badge flags are copied first because the reply handler reads them. The plugin is chosen
    /// by context: in game, GSPersonalInfoPanelPlugin with true; outside a game, the same plugin
    /// with false for another player, or StorePersonalInfoPlugin for the player's own profile. The
    /// chosen component must be on this object.
    /// </summary>
    private void InitializePersonalInfoPanel(InfoParameters infoParameters)
    {
        vip = infoParameters.vip;
        svip = infoParameters.svip;
        sqMember = infoParameters.sqmember;

        SetStaticValues(infoParameters.uin, infoParameters.nickname, infoParameters.avatarUrl, infoParameters.account);
        
        Type = infoParameters.type;
        Account = infoParameters.account;

        AsyncFetchData(infoParameters.uin, infoParameters.account, infoParameters.clientType);

        if (infoParameters.type == PlayerType.Myself)
        {
            GameManager.GetFriendManager().RefreshRequestList();
        }

        if (infoParameters.isInGame)
        {
            this.gameObject.GetComponent<GSPersonalInfoPanelPlugin>().Initialize(true, infoParameters.uin);
            
        }
        else
        {
            if (infoParameters.uin != LocalStorage.Uin)
            {
                this.gameObject.GetComponent<GSPersonalInfoPanelPlugin>().Initialize(false, infoParameters.uin);
            }
            else
            {
                this.gameObject.GetComponent<StorePersonalInfoPlugin>().Initialize();
            }
        }
    }

    /// <summary>
    /// Avatar source: for the player's own profile while logged in as guest, guestTex plus the
    /// locally stored nickname; for a Guest target account, guestTex; otherwise the remote image at
    /// avatar_url.
    /// </summary>
    private void SetStaticValues(uint uin, string nickname, string avatar_url, TSDKPlatform accountType)
    {
        Uin = uin;
        Nickname = nickname;
        _id.text = uin.ToString();
        if (LocalStorage.Uin == uin && LoginManager.IsGuest)
        {
            Nickname = LocalStorage.NickString;
            _avatar.mainTexture = guestTex;

        }
        else if(accountType == TSDKPlatform.Guest)
        {
            _avatar.mainTexture = guestTex;
        }
        else
        {

            ImageProvider.Instance.SetRemoteImage(_avatar, avatar_url);

        }  
    }

    private void AsyncFetchData(uint uin, TSDKPlatform account = TSDKPlatform.NotSpecified, int clientType = -1)
    {
        // The reply handler is registered, with a time limit of 8, before the request is sent so
        // the reply cannot arrive unhandled. A reply is dropped when no open panel matches the uin
        // in the reply.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgPersonalInfo>(
            RenviNor.TSDKToUnity.OnGetPersonalInfo,
            (x, y) =>
            {
                GameObject panel = RankingPersonalInfoWrapper.FindExistingPanel(y.uin);
                if (!panel)
                    return;

                UpdateAllDynamicFields(y);

                PlayerType type = PlayerType.NotSpecified;
                if (y.uin == LocalStorage.Uin)
                {
                    type = PlayerType.Myself;
                }
                else
                {
                    // Relationship code -1 maps to Stranger, 1 or 2 to AccountFriend, and 243 to
                    // InGameFriend; any other code leaves NotSpecified, which hides all friend
                    // buttons.
                    switch (y.relationship)
                    {
                        case -1: type = PlayerType.Stranger; break;
                        case 1: case 2: type = PlayerType.AccountFriend; break;
                        case 243: type = PlayerType.InGameFriend; break;
                    }
                }

                Type = type;

                // Badges are shown only when both the config VipSetting and
                // LocalStorage.ShowPrivilege allow it.
                if (GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().VipSetting.Enabled && LocalStorage.ShowPrivilege)
                {
                    if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.Wechat)
                    {
                        ShowWXVip(uin);
                    }
                    else if (vip || svip)
                    {
                        ShowQQVip(vip, svip);
                    }

                    if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.QQ && uin == LocalStorage.Uin && LocalStorage.SQMemberStatus)
                    {
                        ShowSQMemberVipButton();
                    }
                }

                if (y.uin == LocalStorage.Uin)
                {
                    LocalStorage.Coin = y.credit;
                }
            },
            delegate
            {
                // On failure, the message box appears only if the panel for the requested uin is
                // still open, and confirming it closes the window.
                GameObject panel = RankingPersonalInfoWrapper.FindExistingPanel(uin);
                if (!panel)
                    return;

                UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", delegate()
                {
                    Close();
                });
            },
            8);

        var request = new RenviNor.U2TMsgRequestPersonalInfo();
        request.cmdId = (int)RenviNor.UnityToTSDK.ReqPersonalInfo;
        request.uin = uin;
        request.accountType = (int)account;
        request.clientType = clientType;

        GameManager.GetTsdkManager().OnRenviNor(request);
    }

    private void OnDestroy()
    {
        // The managers may already be gone during teardown, hence the null checks. Unregistering
        // by message id removes the handler for every personal-info reply, not just this panel's.
        if (GameManager.GetFriendManager() != null)
        {
            GameManager.GetFriendManager().Requests.OnAnyModification -= this.ToggleFriendRequestRedDotVisible;
        }
        Adapter.OnAnyActionSuccess -= CloseSpecificPanel;
        Adapter.OnAnyActionFailure -= EnableFriendButtonsForSpecificPanel;

        if (GameManager.GetTsdkManager() != null)
        {
            GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnGetPersonalInfo);
        }
    }

    /// <summary>
    /// Shown only on the player's own profile when IsRealName equals 1.
    /// </summary>
    bool IsShowRealNameFlag()
    {
        bool bIsSelfInfo = (this.Uin == LocalStorage.Uin);

        if (!bIsSelfInfo)
        {
            return false;
        }            

        return (LocalStorage.IsRealName == 1);
    }

    #endregion

    public void Close()
    {
        // windowID is set in InitWindowOnAwake, so Close hides the PersonalInfo window through
        // UIManager rather than destroying this object.
        UIManager.GetInstance().HideWindow(windowID);
    }
}
