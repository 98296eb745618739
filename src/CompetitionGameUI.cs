/*
 * Drives the match overlay of the card table: the rank and award panel, enroll and quit buttons,
 * score and rule banners, breakthrough-mode hearts, and the rebuy and bean-shortage prompts.
 * Server replies arrive through handlers registered in OnEnable and in the Request methods, and a
 * successful reply to RequestMatchPlayerInfo usually restarts a repeating RequestMatchSession
 * poll. OnMatchSessionSuccess dispatches each match-info reply by the player's round status. Those
 * results are shown at once when LocalStorage.IsReconMatch is set; otherwise they are queued in
 * LocalStorage.matchInfoQueue and replayed later by CheckMatchStatus or on resume in
 * OnApplicationPause. Data-layer messages from PlaySceneData steer game start, hand-up, stand-up,
 * balance and reconnect handling, while matchStatus, AMatchSessionID and the LocalStorage rebuy
 * fields are shared across these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using RenviNor;
using Config.Match;
using Config;
using ValviDor.Match;
using ValviDor.Model;
using ValviDor.MakeAmatch;
using ValviDor.Promotion;
using ValviDor.Eliminate;
using ValviDor.Victory;
using ValviDor.SpeedPromotion;
using Apollo;

public class CompetitionGameUI : MonoBehaviour {

	#region private Variable
	private PlaySceneData psd;
	private MainGameViewController mgc;
	private PlayerDataMgr playerDataMgr;
	private Transform competitionTran;
    private GameObject rank;
    private GameObject rankScroll;
    private GameObject awardsItemPrefab;
    private UILabel rankTipsLabel;
    private UILabel topTipsLabel;
    private UILabel bannerLabel;
    private UILabel scoreLabel;
    private UILabel matchNameLabel;
    private UILabel bottomTipLabel;
    private UIButton exitBtn;
    private UIScrollBar _scrollBar;
    /// <summary>
    /// Holds the sprites ener0 to ener2 under hearts, filled in Awake. EnergyChange and
    /// ShowSubtractHeartAnimation index it by life-star count, so only counts 0 to 3 map onto it.
    /// </summary>
    private UISprite[] _energies = new UISprite[3];
    private GameObject _hearts;
    private GameObject _heartsEffect;
    private Transform _levelCardsPanelPos;
    /// <summary>
    /// Set while a lost-heart animation plays. Update hides it and redraws the hearts once
    /// isPlaying turns false.
    /// </summary>
    private UISpriteAnimation _spriteAnimation;
    /// <summary>
    /// Starts at SIGN_UP, the enum's zero value. OnMatchSessionSuccess moves it to IN_MATCH when
    /// the session id is not negative, and RequestEnrollMatch sets SIGN_UP again.
    /// OnApplicationPause, ReqMatchSeries and the WAIT_ASSIGN case all branch on it.
    /// </summary>
    private MATCH_STATUS matchStatus;
    private GameObject olympicWaitObj;
    /// <summary>
    /// Seconds left before an Olympic or tst series starts. ReqMatchSeries sets it and
    /// ShowOlympicWaitCountDown counts it down. Callers set it to 0 before ShowOlympicWaitUI to
    /// close the queue UI.
    /// </summary>
    private int waitTime;
    /// <summary>
    /// At -2 the exit button is idle and Update leaves it alone. UpdateRankUI sets 0.2, and Update
    /// keeps the button disabled until the value drops below zero. After that Update enables it on
    /// every later frame, because the value stops decreasing once it is negative.
    /// </summary>
    private float delayExitClickedTime = -2;
    /// <summary>
    /// Store item last picked by BuyDiamond. A search that finds no price match leaves the previous
    /// item in place.
    /// </summary>
    private GoodsItem _itemData;
    /// <summary>
    /// Counts failed main-server reconnects in Olympic, tst and speed rooms.
    /// DelayCancelReconnectTimes zeroes it 10 seconds after the latest failure.
    /// </summary>
    private int ReconnectTimes = 0;
    /// <summary>
    /// Set on resume. The next in-match session reply calls LeaveInterrupt and clears it.
    /// </summary>
    private bool isNeedReconnect;
    /// <summary>
    /// Seconds without a new failure after which ReconnectTimes returns to 0.
    /// </summary>
    private const float delayCancelReconnectTimes = 10;
    /// <summary>
    /// Overwritten by each player-info reply, with a floor of 10. JudgeNoBean gives the match store
    /// this value minus 9 seconds, so the default 25 gives 16.
    /// </summary>
    private int iSecondsLimitToBuyBean = 25;
    /// <summary>
    /// The four MIN_* values come from the first active coin and diamond store items through
    /// InitStoreNewPrice, which must run before ContinueGame words its prompts. Until then they
    /// stay 0.
    /// </summary>
    private int MIN_DIAMOND_NUM;
    private int MIN_GET_COIN_NUM;
    private int MIN_MONEY_NUM;
    private int MIN_GET_DIAMOND_NUM;
    #endregion

    #region public Variable
    public int Timeout;
    /// <summary>
    /// Copied from each successful match-info reply and sent in every add-point command by
    /// BoolIsClickBuy.
    /// </summary>
    public int AMatchSessionID;
    #endregion

   
    /// <summary>
    /// Caches child widgets by path once, and every later method relies on these fields. Transform
    /// lookups return null for a missing child, so a renamed prefab child fails here with a null
    /// reference before anything else runs.
    /// </summary>
    private void Awake () {
        psd = PlaySceneData.Instance;
        mgc = GetComponent<MainGameViewController>();
		playerDataMgr = PlayerDataMgr.Instance;
		competitionTran = transform.FindChild("competition");
        rank = competitionTran.FindChild("rank").gameObject;
        rankScroll = rank.transform.FindChild("rankScroll").gameObject;
        exitBtn = rank.transform.FindChild("exitBtn").GetComponent<UIButton>();
        rankTipsLabel = rank.transform.FindChild("rankTips").GetComponent<UILabel>();
        matchNameLabel = rank.transform.FindChild("Label").GetComponent<UILabel>();
        _scrollBar = rank.transform.FindChild("scrollBar").GetComponent<UIScrollBar>();

        topTipsLabel = competitionTran.FindChild("topTips").GetComponent<UILabel>();
        bannerLabel = competitionTran.FindChild("banner/Label").GetComponent<UILabel>();
        scoreLabel = competitionTran.FindChild("score").GetComponent<UILabel>();
        bottomTipLabel = competitionTran.Find("bottomTips").GetComponent<UILabel>();

        _hearts = competitionTran.Find("hearts").gameObject;
        _heartsEffect = _hearts.transform.Find("effect").gameObject;
        _levelCardsPanelPos = competitionTran.Find("levelCardPanelPos");
        // The three hearts must exist as children named ener0, ener1 and ener2.
        for (int i = 0; i < 3; i++)
        {
            _energies[i] = _hearts.transform.Find(string.Format("ener{0}", i)).GetComponent<UISprite>();
        }

	}

    /// <summary>
    /// Only challenge, Olympic and tst rooms open the in-match rank window; other room kinds ignore
    /// the call.
    /// </summary>
    public void ShowInMatchGameRank()
    {
        if (psd.isChallengeRoom == true || psd.isOlympicRoom == true || psd.isTstRoom)
            UIManager.GetInstance().ShowWindow(WindowID.WIndowID_InMatchGameRankPanel);
    }
    
	/// <summary>
	/// Runs only in match rooms. The stale result queue is emptied before the UI is built, so older
	/// round messages are not replayed. Breakthrough rooms draw hearts from the stored life-star
	/// count and start play directly when not already in a game. Other match rooms query the
	/// player's match state as a reconnect request, which can re-enroll or restart session polling.
	/// </summary>
	private void Start () {
        if (psd.isMatchRoom == true)
        {
            // Re-enables the reconnect prompts in OnDataLayerMessage and the pause handling for
            // this room.
            LocalStorage.isNoNeedReConnect = false;
            if (LocalStorage.matchInfoQueue.Count > 0)
                LocalStorage.matchInfoQueue.Clear();
            InitUI();
            if (psd.isBreakthroughRoom == true)
            {
                _hearts.gameObject.SetActive(true);
                EnergyChange(LocalStorage.chuangGuanPlayerInfo.myLifeStar);
                if (LocalStorage.IsInGame == false)
                {
                    mgc.StartOrContinue(false);
                    ShowHeartEffect();
                }              
            }
            else
                RequestMatchPlayerInfo(true);
 
        }	
	}

    /// <summary>
    /// Builds the static part of the match overlay. Config lookup sits in a try block: if the match
    /// entry cannot be found, the exception is logged and the award rows and match name stay unset.
    /// The button and seat layout changes below still run.
    /// </summary>
    private void InitUI()
    {
       
        UpdatePersonalInfoRoots(false);
		competitionTran.gameObject.SetActive(true);
        Config.Match.Root matchConfig = null;
        MatchItem match = null;
        try
        {
            matchConfig = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
            //这里从奥运场会那边重新要求从
            MatchItem SetMatch = psd.isOlympicRoom ? Olympic.Scene.GetOlympicMatchBySceneId((int)LocalStorage.SceneId) : Olympic.Scene.GetTstMatchBySceneId((int)LocalStorage.SceneId);
            if (SetMatch == null)
                SetMatch = matchConfig.GetMatch(LocalStorage.SceneId);
            match = SetMatch;
            if (psd.isBreakthroughRoom == false)
            {
                awardsItemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Match/rankAwardRow") as GameObject;
                // Cup sprite per award row; the empty name is used for every row from the fourth
                // on.
                string[] cupSprites = new string[]{"cup_gold", "cup_silver", "cup_copper",string.Empty};
                for (int i = 0; i < match.Awards.Length; i++)
                {
                    Transform row = NGUITools.AddChild(rankScroll, awardsItemPrefab).transform;
                    // Mathf.Clamp(i, i, 3) yields the smaller of i and 3. Rows 0, 1 and 2 get
                    // gold, silver and copper, and row 5 gets index 3, the empty name.
                    row.FindChild("cup").GetComponent<UISprite>().spriteName = cupSprites[Mathf.Clamp(i, i, 3)];
                    row.FindChild("rank").GetComponent<UILabel>().text = match.Awards[i].Label;
                    row.FindChild("award").GetComponent<UILabel>().text = match.Awards[i].Name;
                }
                // Pads the grid to three rows with invisible rows when there are fewer than three
                // awards. With two awards one blank row is added; with three or more none is
                // added.
                for (int i = 0; i < 3 - match.Awards.Length; i++)
                {
                    Transform row = NGUITools.AddChild(rankScroll, awardsItemPrefab).transform;
                    row.GetComponent<UIWidget>().alpha = 0;
                }
                // Repositioning happens after all rows exist, so the grid and scroll view use the
                // final row count.
                rankScroll.GetComponent<UIGrid>().repositionNow = true;
                rankScroll.GetComponent<UIScrollView>().UpdatePosition();
            }
            matchNameLabel.text = match.Name;
        }
        catch (Exception ex)
        {
            Logger.Log("InitUI read matchConfig fail>>>：" + ex.Message);
        }
        
        // Changing tables stays disabled for the whole match.
        Transform changeSceneButton = transform.FindChild("topleft/XiaLaButton/Panel/background1/changTableBtn");
		changeSceneButton.GetComponent<UIButton>().isEnabled = false;
    
        // Outside breakthrough rooms the quick-game button object stays active but its sprite and
        // label are hidden. Breakthrough rooms deactivate it and show the level card anchor
        // instead.
        if (psd.isBreakthroughRoom == false)
        {
            
            transform.FindChild("QuickGameButton").GetComponent<UISprite>().enabled = false;
            transform.FindChild("QuickGameButton/Label").GetComponent<UILabel>().enabled = false;
        }
        else
        {
            transform.FindChild("QuickGameButton").gameObject.SetActive(false);
            _levelCardsPanelPos.gameObject.SetActive(true);
        }
        transform.FindChild("Sprite(Ticket)").GetComponent<UISprite>().alpha = 0;
       
        transform.FindChild("topRight/MissionIcon").GetComponent<UISprite>().alpha = 0;

        // Breakthrough rooms keep the default seat layout. The remaining lines move the bean and
        // nickname labels of fixed seats for match display.
        if (psd.isBreakthroughRoom)
            return;
        mgc.beans[3].SetDimensions(106, 32);
        Vector3 pos = mgc.beans[3].transform.localPosition;
        pos.x = 116;
        mgc.beans[3].transform.localPosition = pos;
        pos = mgc.nickNames[3].transform.localPosition;
        pos.x = 80;
        mgc.nickNames[3].transform.localPosition = pos;
        pos = mgc.beans[0].transform.localPosition;
        pos.x = 1f;
        mgc.beans[0].transform.localPosition = pos;
        pos = mgc.beans[2].transform.localPosition;
        pos.x = 40f;
        mgc.beans[2].transform.localPosition = pos;
        // In Olympic, tst and speed rooms the local seat's bean label is hidden and its match
        // label shown instead.
        if (psd.isOlympicRoom == true || psd.isTstRoom == true || psd.isSpeedRoom == true)
        {
            mgc.beans[1].gameObject.SetActive(false);
            mgc.personalInfoRoots[1].FindChild("Label(match)").gameObject.SetActive(true);
        }

        
    }

    /// <summary>
    /// Shows or hides the info panels of the three other seats and leaves seat 1, the local player,
    /// alone apart from its banker icon. In breakthrough rooms the argument is forced to true as
    /// soon as any other seat has isUserExit false. Score labels never show in breakthrough rooms.
    /// The banker icon appears only on the banker's seat while on the table. Any exception is
    /// logged and swallowed, so the seats already looped stay updated.
    /// </summary>
    public void UpdatePersonalInfoRoots(bool isShow)
    {
        Logger.Log("UpdatePersonalInfoRoots isShow = " + isShow);
        try
        {
            if (psd.isBreakthroughRoom == true)
            {
                for (int j = 0; j < psd.isUserExit.Length; j++)
                {
                    if (j != 1 && psd.isUserExit[j] == false)
                        isShow = true;
                }
            }

            for (int i = 0; mgc.personalInfoRoots != null && i < mgc.personalInfoRoots.Length; i++)
            {
                if (i != 1)
                {
                    mgc.personalInfoRoots[i].GetComponent<UIWidget>().alpha = isShow ? 1 : 0;
                    mgc.beans[i].transform.FindChild("score").gameObject.SetActive(isShow && !psd.isBreakthroughRoom);
                    if (psd.isBreakthroughRoom)
                    {
                        mgc.bankerIconObjs[i].gameObject.transform.parent.gameObject.SetActive(isShow);
                    }
                }
                mgc.bankerIconObjs[i].gameObject.SetActive(isShow && psd.OnTable && i == psd.whoIsBanker);
            }
        }
        catch (Exception ex)
        {
            Logger.Log("---------------------------UpdatePersonalInfoRoots Exception:" + ex.Message);
        }
    }

	/// <summary>
	/// Returns the overlay to its waiting state. It destroys the promotion, matchmaking and
	/// speed-promotion overlays found by root name, hides opponents and the tips, and in challenge
	/// and speed rooms shows the rank panel. The button offers quitting when enrolled and free
	/// sign-up when not. In challenge rooms each reply or timeout of the request it sends calls
	/// this method again with the new state.
	/// </summary>
	public void UpdateRankUI(bool isEnrolled) {
        //清空通知Panel
        GameObject Prefromation = GameObject.Find("PromotionRoot");
        if (Prefromation != null)
        {
            UnityEngine.Object.Destroy(Prefromation);
            Prefromation = null;
        }

        GameObject MakeAmatch = GameObject.Find("MakeAmatchRoot");
        if (MakeAmatch != null)
        {
            UnityEngine.Object.Destroy(MakeAmatch);
            MakeAmatch = null;
        }

        GameObject SpeedPromotion = GameObject.Find("SpeedPromotionRoot");
        if (SpeedPromotion != null)
        {
            UnityEngine.Object.Destroy(SpeedPromotion);
            SpeedPromotion = null;
        }
        UpdatePersonalInfoRoots(false);

        topTipsLabel.gameObject.SetActive(false);
        bottomTipLabel.gameObject.SetActive(false);
        bannerLabel.transform.parent.gameObject.SetActive(false);

        if (psd.isChallengeRoom == true || psd.isSpeedRoom == true)
        {
            rank.SetActive(true);
            // Speed rooms show the panel without the button.
            exitBtn.gameObject.SetActive(!psd.isSpeedRoom);
            rankTipsLabel.gameObject.SetActive(isEnrolled);
            // When enrolled, rankTipsLabel is shown and the button sits at local y -280 instead of
            // -240.
            exitBtn.transform.localPosition = new Vector3(0, isEnrolled ? -280 : -240, 0);
            exitBtn.transform.Find("Label").GetComponent<UILabel>().text = isEnrolled ? "退赛" : "免费报名";
            // Update keeps the button disabled for about 0.2 seconds from here.
            delayExitClickedTime = 0.2f;
            if (!isEnrolled)
                scoreLabel.gameObject.SetActive(false);
            // EventDelegate.Set replaces the existing click handlers, so only the handler with the
            // latest isEnrolled value runs; the click hides the button before sending.
            EventDelegate.Set(exitBtn.onClick, () =>
            {
                exitBtn.gameObject.SetActive(false);
                if (isEnrolled) 
                    RequestMatchQuit();  //退赛
                else
                    RequestEnrollMatch(); //重新报名
            });
       }
	}

	#region breakthrough room
	private void OnSitDownResult()
	{
		if (psd.isBreakthroughRoom == true)
		{
			ShowBreatchRoomWaitUI (false);
		}
	}
	
	/// <summary>
	/// Shows the waiting level-card panel only when asked and no seat among the first four has an
	/// active hand-up object. A raised hand, or show false, hides it.
	/// </summary>
	public void ShowBreatchRoomWaitUI(bool show)
	{
        if (psd.isBreakthroughRoom == true)
        {
            scoreLabel.gameObject.SetActive(false);
        }
		bool isOneHandUp = false;
		for (int i = 0; i < 4; i++)
		{
			if (mgc.hands [i] != null && mgc.hands [i].gameObject.activeInHierarchy == true) 
			{
				isOneHandUp = true;
				break;
			}
		}
		
        
        Logger.Log("[ShowBreatchRoomWaitUI] isOneHandUp=" + isOneHandUp);
		
		if (show == true && isOneHandUp == false)
		{
			UpdatePersonalInfoRoots(false);
            _levelCardsPanelPos.gameObject.SetActive(true);
			UIManager.GetInstance().ShowWindow (WindowID.WindowID_LevelCardsPanel,_levelCardsPanelPos,LocalStorage.chuangGuanPlayerInfo.myCardLevel,LevelPanelType.Wait_For_Find_Player);
		}
		else
		{
			UIManager.GetInstance().HideWindow(WindowID.WindowID_LevelCardsPanel);
		}
	}
	
	/// <summary>
	/// Draws num full hearts and then empty ones, so num 2 gives energy, energy, energy3. Values
	/// above 3 fill all three and values of 0 or below empty all three. All three sprites are
	/// re-activated either way.
	/// </summary>
	private void EnergyChange(int num)
	{
		for (int i = 0; i < 3; i++) {
			_energies[i].spriteName = i < num ? "energy": "energy3";
            _energies[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Index num is the first empty slot for the current count, so with 2 stars slot 2 is animated.
	/// If that slot has an AnimationSp child with a sprite animation, the animation object is
	/// activated and stored for Update to retire. The hearts are then redrawn for the count. Counts
	/// outside 0 to 2 do nothing.
	/// </summary>
	public void ShowSubtractHeartAnimation()
	{
		int num = LocalStorage.chuangGuanPlayerInfo.myLifeStar;
		if (num >=0 && num <3) {
            Transform _animationSp = _energies[num].transform.Find("AnimationSp");
            if (_animationSp)
            {
                UISpriteAnimation _spriteani = _animationSp.GetComponent<UISpriteAnimation>();
                if (_spriteani) {
                    _energies[num].gameObject.SetActive(false);
                    _spriteani.gameObject.SetActive(true);
                    _spriteAnimation = _spriteani;
                }
               
            }
			EnergyChange (num);
		}
	}
	
    /// <summary>
    /// Runs the exit-button lock described at delayExitClickedTime. Each frame it also checks the
    /// heart animation; once the animation stops, its object is hidden and the hearts are redrawn
    /// from the stored life-star count as a final check.
    /// </summary>
    void Update() { 
		if (delayExitClickedTime >= 0) {
            delayExitClickedTime -= Time.deltaTime;
			exitBtn.enabled = false;
		} else if (delayExitClickedTime > -2) {
			exitBtn.enabled = true;
		}

		if (_spriteAnimation != null && !_spriteAnimation.isPlaying)
		{
			_spriteAnimation.gameObject.SetActive(false);
			_spriteAnimation = null;
			//强迫症检查
			EnergyChange(LocalStorage.chuangGuanPlayerInfo.myLifeStar);
		}
	}
    #endregion
	
	/// <summary>
	/// Switches from waiting to playing: opponents become visible, and the rank panel, scene tip
	/// and ticket section are hidden.
	/// </summary>
	private void UpdateInGameUI()
	{
		UpdatePersonalInfoRoots(true);
		rank.SetActive(false);
		mgc.HideSceneTip();
		mgc.ticketSection.gameObject.SetActive(false);
	}

    IEnumerator WaitTime(GameObject obj) {
        yield return new WaitForSeconds(5);
        _heartsEffect.SetActive(false);
    }
    /// <summary>
    /// The effect shows only with three life stars, OurLevel 2 and round count 0 in a breakthrough
    /// room, and the WaitTime coroutine hides it five seconds later. In every other case it is
    /// hidden at once.
    /// </summary>
    private void ShowHeartEffect() {
        if (psd.isBreakthroughRoom == true && LocalStorage.chuangGuanPlayerInfo.myLifeStar == 3 && psd.OurLevel == 2 && LocalStorage.chuangGuanPlayerInfo.myRoundCount == 0)
        {
            _heartsEffect.SetActive(true);
            StartCoroutine(WaitTime(_heartsEffect));
        }
        else
        {
            _heartsEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the name, avatar and avatar click handler of every seat except 1. It then
    /// re-applies match totals through OnPlayerStatusSuccess, so labels cleared by
    /// ResetPlayerInfoByID show scores again.
    /// </summary>
    private void UpdatePlayerInfo()
    {
        PlayerDataVO[] playerData = playerDataMgr.M_PlayerData;
        for (int i = 0; i < playerData.Length; i++)
        {
            // Copied on each iteration so every click delegate captures its own seat rather than
            // the loop variable's final value.
            int id = i;
            //遍历玩家数据  跳过第二个玩家自己的数据
            if (id == 1)
                continue;
            mgc.ResetPlayerInfoByID(id);
            mgc.beans[id].transform.FindChild("score").gameObject.SetActive(!psd.isBreakthroughRoom);
            mgc.nickNames[id].text = playerData[id].nickString;
            mgc.avatars[id].gameObject.SetActive(true);

            if (playerData[id].nAccountType != (uint)AccountType.Guest)
            {
                // An empty avatar URL, or one equal to /96, gets the default texture instead of a
                // remote load; guest accounts always get the guest texture.
                if (playerData[id].avatarUrl == string.Empty || playerData[id].avatarUrl == "/96")
                {
                    mgc.avatars[id].mainTexture = mgc.defaultTexture;
                }
                else
                {
                    ImageProvider.Instance.SetRemoteImage(mgc.avatars[id], playerData[id].avatarUrl, false);
                }
            }
            else
            {
                mgc.avatars[id].mainTexture = mgc.guestTexture;
            }

            //绑定头像点击事件
            mgc.avatarButtons[id].onClick.Clear();
            mgc.avatarButtons[id].onClick.Add(new EventDelegate(delegate() {
                RankingPersonalInfoWrapper.InstantiateOtherPlayerInGame(playerData[id]);
            }));

        }
        OnPlayerStatusSuccess();

    }

	/// <summary>
	/// The VS window is shown with false first and again with true one second later through ShowVS.
	/// </summary>
	private void StartPlayerInfoAnim()
	{
		UIManager.GetInstance ().ShowWindow (WindowID.WindowID_MatchVS, competitionTran, false);
		Invoke ("ShowVS", 1);
		
	}

	private void ShowVS()
	{
		UIManager.GetInstance ().ShowWindow (WindowID.WindowID_MatchVS, competitionTran, true);
	}

    /// <summary>
    /// Destroys every active DeleteScoreAni object in the scene; it runs at game start and on
    /// pause.
    /// </summary>
    private void DeleteScoreAni() {
        DeleteScoreAni[] scoreAni = FindObjectsOfType<DeleteScoreAni>();
        if (scoreAni.Length > 0) {
            for (int i = 0; i < scoreAni.Length; i++) {
                Destroy(scoreAni[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Ignored while a balance is displaying. Otherwise it clears the seats of players who left,
    /// shows the hand-up icons, clears the banker icon, and in breakthrough rooms may bring back
    /// the quick-game UI.
    /// </summary>
    private void StandUp()
    {
        if (mgc.displayingBalance == false)
        {
            ResetPlayerInfo();
			mgc.ShowHandUp();
            mgc.DrawBankerIcon(0, false);
            ShowOtherButton();
        }
	}

    /// <summary>
    /// Clears the data and widgets of each seat other than 1 whose isUserExit flag is true. Seats
    /// flagged false keep their player shown.
    /// </summary>
    private void ResetPlayerInfo()
    {
        for (int i = 0; i < psd.isUserExit.Length; i++)
        {
            if (i != 1 && psd.isUserExit[i] == true)
            {
                playerDataMgr.ResetPlayerDataByID(i);
                mgc.ResetPlayerInfoByID(i);
                if (i != 1) {
                    mgc.beans[i].transform.FindChild("score").gameObject.SetActive(false);
                }
            }
        }
    }

    #region official room
    /// <summary>
    /// 显示奥运场排队UI
    /// </summary>
    private void ShowOlympicWaitUI()
    {
        // Creates the queue object once. Unity's null check treats a destroyed object as null, so
        // a call after Destroy builds a fresh one. Each call restarts the per-second countdown,
        // then cancels it and destroys the object when waitTime is 0 or below or a game is
        // running. That is why callers set waitTime to 0 to close this UI.
        if (olympicWaitObj == null)
        {
            olympicWaitObj = NGUITools.AddChild(competitionTran.gameObject, GameManager.GetResManager().LoadResource("Prefabs/Match/OlympicWaitUI") as GameObject);
        }
        //显示排队倒计时
        if (IsInvoking("ShowOlympicWaitCountDown") == true)
            CancelInvoke("ShowOlympicWaitCountDown");
        InvokeRepeating("ShowOlympicWaitCountDown", 0,1);
        if (waitTime <= 0 || psd.IsInGame() == true)
        {
            CancelInvoke("ShowOlympicWaitCountDown");
            Destroy(olympicWaitObj);
        }
    }

    /// <summary>
    /// 显示排队倒计时
    /// </summary>
    private void ShowOlympicWaitCountDown()
    {
        // Shows minutes and seconds as two digits, so 125 shows 02 and 05. The post-decrement lets
        // 0 be shown once before the repeat is cancelled. The object stays until ShowOlympicWaitUI
        // destroys it.
        olympicWaitObj.transform.FindChild("Texture/fen").GetComponent<UILabel>().text = (waitTime / 60).ToString("D2");
        olympicWaitObj.transform.FindChild("Texture/miao").GetComponent<UILabel>().text = (waitTime % 60).ToString("D2");
        if (waitTime-- <= 0)
        {
            CancelInvoke("ShowOlympicWaitCountDown");
        }
    }
    #endregion

    /// <summary>
    /// Leaves the match and loads SceneNames.XuanChang asynchronously; the quit buttons of the
    /// prompts in this class call it.
    /// </summary>
    public void QuitRoom() {
        psd.ExitGame();
        ToolScene.LoadSceneAnsy(SceneNames.XuanChang,false,0);
    }

    /// <summary>
    /// Subscribes to data-layer messages, match-rank changes, server notifications and purchase
    /// events, and OnDisable must mirror each registration. Sign-up replies get a permanent handler
    /// only in Olympic and tst rooms. Challenge rooms register a timed one per request in
    /// RequestEnrollMatch.
    /// </summary>
    void OnEnable()
    {
        psd.OnDataLayerMessage += OnDataLayerMessage;
        LocalStorage.MatchPlayerDataChanged += OnPlayerStatusSuccess;

        if (GameManager.GetTsdkManager() != null)
        {
            GameManager.GetTsdkManager().RegisterMessageHandler<RspSignUpInfo>(TSDKToUnity.OnNotifyMatchSignUpInfo, false, OnSignUpInfoSuccess);
            GameManager.GetTsdkManager().RegisterMessageHandler<RspMatchInfo>(TSDKToUnity.OnNotifyMatchMatchInfo, false, OnMatchSessionSuccess);
            if (psd.isOlympicRoom || psd.isTstRoom)
            {
                GameManager.GetTsdkManager().RegisterMessageHandler<RspSignUp>(TSDKToUnity.OnNotifyMatchSignUp, false, OnEnrollMatchSuccess);
            }
        }
        EventCenter.AddEventHandler(EventID.Event_CloseMessageWindow, CloseMessageWindow);
        //买豆成功之后回退
        EventCenter.AddEventHandler(EventID.Event_BuyCoinSucceed, BuySucceedGoBack);
        EventCenter.AddEventHandler(EventID.Event_BuyDiamondSucceed, BuySucceedGoBack);
    }
    /// <summary>
    /// Besides unsubscribing, this sets LocalStorage.MatchPlayerData to null, so
    /// OnPlayerStatusSuccess finds no data until a new rank reply arrives.
    /// </summary>
    void OnDisable()
    {
        psd.OnDataLayerMessage -= OnDataLayerMessage;
        LocalStorage.MatchPlayerDataChanged -= OnPlayerStatusSuccess;
        LocalStorage.MatchPlayerData = null;
        if (GameManager.GetTsdkManager() != null)
        {
            GameManager.GetTsdkManager().UnRegisterMessageHandler(TSDKToUnity.OnNotifyMatchSignUpInfo);
            GameManager.GetTsdkManager().UnRegisterMessageHandler(TSDKToUnity.OnNotifyMatchMatchInfo);
            if (psd.isOlympicRoom || psd.isTstRoom)
            {
                GameManager.GetTsdkManager().UnRegisterMessageHandler(TSDKToUnity.OnNotifyMatchSignUp);
            }
        }
        EventCenter.RemoveEventHandler(EventID.Event_CloseMessageWindow, CloseMessageWindow);
        EventCenter.RemoveEventHandler(EventID.Event_BuyCoinSucceed, BuySucceedGoBack);
        EventCenter.RemoveEventHandler(EventID.Event_BuyDiamondSucceed, BuySucceedGoBack);

    }

    /// <summary>
    /// Closing a message window counts as declining the rebuy, and a completed coin or diamond
    /// purchase counts as accepting it. Both send the add-point command.
    /// </summary>
    private void CloseMessageWindow(params object[] e)
    {
        BoolIsClickBuy((int)REBUY_TYPE.CANCEL);
    }
    private void BuySucceedGoBack(params object[] e)  
    {
        BoolIsClickBuy((int)REBUY_TYPE.CONFIRM);
    }
    #region request match info
    /// <summary>
    /// Result 0 writes the enrolled and still-needed player counts into the rank tips. Result 11835
    /// shows a not-enough-tickets box whose button leaves the room. Other results are only logged.
    /// </summary>
    private void OnSignUpInfoSuccess(int ILen, RspSignUpInfo message)
	{
        Logger.Log("OnSignUpInfoSuccess.nResultID = {0}", message.nResultID);
        if (message.nResultID == 0)
        {
            rankTipsLabel.text = string.Format("已报名[c][ffee5b]{0}[-][/c]人，还需[c][ffee5b]{1}[-][/c]人即可开始",
                message.iInt32CurPlayerNum, message.iInt32LeftPlayerNum);
        }
        else if (message.nResultID == 11835)
        {
            UIManager.GetInstance().ShowMessageBox("您的门票不足，无法开始游戏。", () =>
            {
                QuitRoom();
            });
        }
	}

	/// <summary>
	/// Rank of the local seat from the latest rank data; it stays 0 until a matching row is found.
	/// </summary>
	public static int resultRank { get; private set; }
	/// <summary>
	/// Applies LocalStorage.MatchPlayerData to the table by matching each row's uUin against each
	/// seat's playerId, scanning only the first iPlayerNum rows. Seat 1 gets its total in
	/// scoreLabel and sets resultRank; other seats get it in their bean labels. Seats without a row
	/// keep their old text. Whether or not data exists, an open in-match rank window is closed once
	/// the game is in its settle state.
	/// </summary>
	private void OnPlayerStatusSuccess()
	{
		RspMatchRankData? msg = LocalStorage.MatchPlayerData;
		if (msg != null)
		{
			RspMatchRankData message = msg.Value;
			if (message.nResultID == 0)
			{
                Logger.Log("--------------This Method Is Run----------------");
                PlayerDataVO[] players = playerDataMgr.M_PlayerData;
                // Four seats times iPlayerNum rows with no early exit, so if a uUin appears twice
                // the last matching row wins.
                for (int i = 0; i < players.Length; i++)
                {
                    int j = 0;
                    while (j < msg.Value.iPlayerNum)
                    {
                        if (msg.Value.playerData[j].uUin == players[i].playerId)
                        {
                            if (i == 1)
                            {
                                resultRank = msg.Value.playerData[j].iRank;
                                scoreLabel.text = mgc.GetBeanString(msg.Value.playerData[j].iTotalScore);
                            }
                            else
                            {
                                mgc.beans[i].text = mgc.GetBeanString(msg.Value.playerData[j].iTotalScore);
                            }
                        }
                        j++;
                    }
                }
                Logger.Log("OnPlayerStatusSuccess.nResultID = {0}, iPlayerNum = {1}", message.nResultID, msg.Value.iPlayerNum);
			} 
		}

        if (UIManager.GetInstance().GetShowWindow(WindowID.WIndowID_InMatchGameRankPanel) != null && psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE)
        {
            UIManager.GetInstance().HideWindow(WindowID.WIndowID_InMatchGameRankPanel);
            Logger.Log("-----------------CloseWindow is True-----------------");
        }
	}

	#endregion

	#region enroll
	/// <summary>
	/// Marks the player as signing up and waits up to 5 for the sign-up reply. A timeout calls
	/// OnEnrollMatchFail, which shows the panel as not enrolled.
	/// </summary>
	public void RequestEnrollMatch()
	{
		matchStatus = MATCH_STATUS.SIGN_UP;
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RspSignUp>(TSDKToUnity.OnNotifyMatchSignUp, OnEnrollMatchSuccess, OnEnrollMatchFail , 5);
		ChallengeMatchRequest.ReqJoinGame();
	}

	/// <summary>
	/// Olympic and tst rooms react only to 11819, with a quit box, and stop here. In other rooms 0
	/// and 11805 (repeat enrollment) count as enrolled and trigger a non-reconnect player-info
	/// query, which also sets the starting score; any other result shows the panel as not enrolled.
	/// The bean-related codes below are then passed to the main view controller whichever branch
	/// ran.
	/// </summary>
	private void OnEnrollMatchSuccess(int ILen, RspSignUp message)
	{
        Logger.Log("OnEnrollMatchSuccess.nResultID = {0}", message.nResultID);
        if (psd.isOlympicRoom || psd.isTstRoom)
        {
            if (message.nResultID == 11819)
            {
                UIManager.GetInstance().ShowMessageBox(string.Format("报名失败，请退出重试。（{0}）", message.nResultID), () =>
                {
                    QuitRoom();
                });
            }
            return;
        }
        if (message.nResultID == 0 || message.nResultID == 11805)       //0成功 11805重复报名
		{
			UpdateRankUI (true);
			RequestMatchPlayerInfo ( false);
		} else {
			UpdateRankUI (false);

		}
        // 银行豆数报名不够  购豆界面同样做投注界面的购豆界面
        if (message.nResultID == 10810 || message.nResultID == 11836)
        {
            mgc.LessBean();
        }
        else if (message.nResultID == 10811 || message.nResultID == 11839)
        {
            mgc.TooMuchBean();
        }
    }

    private void OnEnrollMatchFail()
    {
        StartCoroutine(EnrollMatchFail());
    }

    /// <summary>
    /// Defers the panel reset to the end of the current frame.
    /// </summary>
    private IEnumerator EnrollMatchFail()
    {
        yield return new WaitForEndOfFrame();
        UpdateRankUI(false);
    }
	#endregion

	#region quit match

	/// <summary>
	/// Waits up to 5 for the quit notification, whose reply uses the RspSignUp type.
	/// </summary>
	private void RequestMatchQuit()
	{
		GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RspSignUp>(TSDKToUnity.OnNotifyMatchQuit, OnMatchQuitSuccess, OnMatchQuitFail, 5);
		ChallengeMatchRequest.ReqCancelGame();
	}
	
	/// <summary>
	/// A successful quit clears iPlayerStatus and shows the not-enrolled panel; any other result
	/// keeps the enrolled panel. A timeout also restores the enrolled panel, one frame later.
	/// </summary>
	private void OnMatchQuitSuccess(int ILen, RspSignUp message)
	{
        Logger.Log("OnMatchQuitSuccess.nResultID = {0}", message.nResultID);
        if (message.nResultID == 0)
		{
            iPlayerStatus = 0;
			UpdateRankUI(false);
		}
		else
		{
			UpdateRankUI(true);
		}
    }

    private void OnMatchQuitFail()
    {
        StartCoroutine(MatchQuitFail());
    }

    private IEnumerator MatchQuitFail()
    {
        yield return new WaitForEndOfFrame();
        UpdateRankUI(true);
    }

    #endregion

    #region query match info
    /// <summary>
    /// Asks for the player's match introduction and waits up to 10 for it. isReconnectRequest
    /// selects the recovery branch in OnMatchPlayerInfoSuccess, and isForOlympicCountDown limits
    /// the reply to the queue countdown. On timeout, only a reconnect query in a challenge or speed
    /// room that is not for the countdown resets the panel to not enrolled.
    /// </summary>
    private void RequestMatchPlayerInfo(bool isReconnectRequest, bool isForOlympicCountDown = false)
	{
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RspMatchIntroduction>(TSDKToUnity.OnNotifyMatchIntroduction,
            (int x ,RspMatchIntroduction y) => {
                OnMatchPlayerInfoSuccess(y, isReconnectRequest, isForOlympicCountDown);
            }, 
            () => {
                if (isReconnectRequest && (psd.isChallengeRoom || psd.isSpeedRoom))
                {
                    if (!isForOlympicCountDown)
                        StartCoroutine(EnrollMatchFail());
                }
            }, 10);
        ChallengeMatchRequest.ReqMatchIntroduction();
	}

    public int iPlayerStatus { get; private set; }
	/// <summary>
	/// On result 0 this stores the player stage and the rebuy terms in LocalStorage.RebuyInfo, with
	/// the wait time divided by 1000 (15000 becomes 15). Countdown requests call ReqMatchSeries
	/// unless the player has failed, then return and leave any running poll as it was. Reconnect
	/// requests call ReqMatchSeries when not in game, then either set IsReconMatch or, in challenge
	/// and speed rooms, re-enroll. The session poll is then restarted and the score shown; non-zero
	/// results do nothing.
	/// </summary>
	private void OnMatchPlayerInfoSuccess(RspMatchIntroduction message, bool isReconnectRequest , bool isForOlympicCountDown)
	{
        Logger.Log("OnMatchPlayerInfoSuccess.nResultID = {0},iQueryMatchSessionInterval = {1}, iPlayerStatus = {2}, isReconnectRequest = {3}, isForOlympicCountDown = {4}",
            message.nResultID, message.iQueryMatchSessionInterval, message.iPlayerStatus, isReconnectRequest, isForOlympicCountDown);
        if (0 == message.nResultID)
		{
            iPlayerStatus  = message.iPlayerStatus;
            LocalStorage.RebuyInfo.RebuyCostMoney = message.aAddonRebuyInfo.iRebuyCostMoney;
            LocalStorage.RebuyInfo.RebuyGetPoint = message.aAddonRebuyInfo.iRebuyGetPoint;
            LocalStorage.RebuyInfo.RebuyMoneyType = message.aAddonRebuyInfo.iRebuyMoneyType;
            LocalStorage.RebuyInfo.RebuyWaitTime = message.aAddonRebuyInfo.iRebuyWaitTime /1000;
            if (isForOlympicCountDown)
            {
                if (message.iPlayerStatus != (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_FAIL)
                {
                    ReqMatchSeries();
                }
                return;
            }

            if (isReconnectRequest)
            {
                if (LocalStorage.IsInGame == false && message.iPlayerStatus != (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_FAIL)
                {
                    ReqMatchSeries();
                }

                if (message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_FAIL
                    || ((psd.isOlympicRoom || psd.isTstRoom) && message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_SIGN))
                {
                    LocalStorage.IsReconMatch = true;
                } 
                else if (psd.isChallengeRoom || psd.isSpeedRoom)
                {
                    RequestEnrollMatch();
                }
            }
			if (IsInvoking("RequestMatchSession") == true)
			{
				CancelInvoke("RequestMatchSession");
			}
            // The interval is divided by 1000 in integer math, so 3000 polls every 3 seconds and
            // 2500 every 2. Any running poll is cancelled first, so only one repeats.
            InvokeRepeating("RequestMatchSession", 0, message.iQueryMatchSessionInterval / 1000);
            // Values below 10 are raised to 10 and larger ones pass unchanged: 7 becomes 10 and 25
            // stays 25.
            iSecondsLimitToBuyBean = Mathf.Clamp(message.iSecondsLimitToBuyBean, 10, message.iSecondsLimitToBuyBean);

            scoreLabel.gameObject.SetActive(true);
            // A fresh query shows the starting points while a reconnect keeps the score already
            // shown. Olympic and tst rooms always write the start points and then let rank data
            // overwrite them where a row matches.
            if (isReconnectRequest == false)
            {
                scoreLabel.text = mgc.GetBeanString(message.nStartPoint);
            }
            if (psd.isOlympicRoom || psd.isTstRoom)
            {
                scoreLabel.text = mgc.GetBeanString(message.nStartPoint);
                OnPlayerStatusSuccess();
            }
        }
	}

    /// <summary>
    /// Total participants from the latest in-match session reply; it is the denominator of the rank
    /// banner.
    /// </summary>
    public static int totalPeople { get; private set; }
	/// <summary>
	/// One poll tick asks for both session info and rank; session replies arrive in
	/// OnMatchSessionSuccess.
	/// </summary>
	private void RequestMatchSession()
	{
		ChallengeMatchRequest.ReqMacthInfo();
		ChallengeMatchRequest.ReqMatchRank();
	}

    /// <summary>
    /// Set when the session reply says the player must buy currency, and cleared at game start and
    /// on an in-game reconnect. JudgeNoBean opens the match store only while it is true.
    /// </summary>
    public bool isNoBean { get; private set; }

    #region 购豆界面
    
    /// <summary>
    /// Opens the in-match countdown window and seeds it with the given seconds; nothing else
    /// happens when the window is not a CountDown.
    /// </summary>
    public void TimeOut(int serverTime)
    {
        CountDown countDown = UIManager.GetInstance().ShowWindow(WindowID.WindowID_InMatchTime) as CountDown;
        if (countDown != null)
        {
            countDown.InitServerTime(serverTime);
        }
    }

    public void HideTimeOut() {
        if (UIManager.GetInstance().GetShowWindow(WindowID.WindowID_InMatchTime) != null) {
            UIManager.GetInstance().HideWindow(WindowID.WindowID_InMatchTime);
        }
    }

    /// <summary>
    /// Runs when the rebuy prompt is accepted. If the rebuy currency balance is below the cost, it
    /// offers the first store pack instead, coins bought with diamonds or diamonds bought with
    /// money, worded with the MIN_* values; cancel sends the decline. With enough balance it sends
    /// the accept at once. A purchase sends nothing here: the purchase-success events registered in
    /// OnEnable send the accept.
    /// </summary>
    private void ContinueGame() {
        HideTimeOut();
        uint GetScore = LocalStorage.RebuyInfo.RebuyGetPoint;
        int RebuyType = LocalStorage.RebuyInfo.RebuyMoneyType;
        uint RebuyCost = LocalStorage.RebuyInfo.RebuyCostMoney;
        
        if (RebuyType == (int)REBUY_MONEY_TYPE.JOY_BEAN && LocalStorage.Coin < RebuyCost)
        {
            string text = string.Format("欢乐豆不足，是否用{0}钻石充值{1}欢乐豆？充值成功后将为您自动添加至{2}分）",
                         MIN_DIAMOND_NUM, MIN_GET_COIN_NUM, GetScore);
            UIManager.GetInstance().ShowMessageBox(text, () => {
                BoolIsClickBuy((int)REBUY_TYPE.CANCEL);
            }, () => {
                BuyDiamond((int)DIAMOND_TYPE.JOY_BEAN, MIN_DIAMOND_NUM);
            }, false, "quedingbutton", false);
        }
        else if (RebuyType == (int)REBUY_MONEY_TYPE.DIAMOND && LocalStorage.Diamond < RebuyCost)
        {
            
            string text = string.Format("钻石不足，是否用{0}元充值{1}钻石？充值成功后将为您自动添加至{2}分）",
                          MIN_MONEY_NUM, MIN_GET_DIAMOND_NUM,GetScore);
            UIManager.GetInstance().ShowMessageBox(text, () => {
                BoolIsClickBuy((int)REBUY_TYPE.CANCEL);
            }, () => {
                BuyDiamond((int)DIAMOND_TYPE.MONEY, MIN_MONEY_NUM);
            }, false, "quedingbutton", false);
        }
        else
        {
            BoolIsClickBuy((int)REBUY_TYPE.CONFIRM);
        }
    }
    /// <summary>
    /// Buys the store pack whose price equals payNum. For coins, a diamond balance below payNum
    /// switches to buying the first diamond pack at MIN_MONEY_NUM instead. The coin purchase needs
    /// the login account and shows the expired-token alert when there is none. The request string
    /// carries the access token, platform keys, pay token, the chosen goods index and a count of 1.
    /// </summary>
    public void BuyDiamond(int typeNum , int payNum)
    {
        StorePlatformConfig config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
        if (typeNum == (int)DIAMOND_TYPE.JOY_BEAN)
        {
            if (LocalStorage.Diamond < payNum)
            {
                BuyDiamond((int)DIAMOND_TYPE.MONEY,MIN_MONEY_NUM);
                Logger.Log("钻石不足 去充值");
                return;
            }

            IEnumerable<GoodsItem> goods = config.GetActiveItemSet(StoreNew.GoodsType.coin.ToString());
            foreach (GoodsItem item in goods)
            {
                // Prices are strings parsed with int.Parse, so a non-numeric price throws here.
                if (int.Parse(item.Price) == payNum)
                {
                    _itemData = item;
                    break;
                }
            }
            ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo(false);
            if (accountInfo == null)
            {
                Alert.ShowLoginTokenExpiredAlert();
                return;
            }
            string requestParams = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}",
            accountInfo.GetToken(ApolloTokenType.Access).Value, accountInfo.PfKey, accountInfo.Pf, Helper.GetPayToken(accountInfo), _itemData.GoodIndex, 1);
            StoreNew.ExchangeItem(StoreNew.StoreType.NORMAL_SHOP, requestParams, _itemData.Price, _itemData.Number);
            Logger.Log("-----------购买欢乐豆24000成功--------------");
        }
        else if (typeNum == (int)DIAMOND_TYPE.MONEY)
        {          
            IEnumerable<GoodsItem> goods = config.GetActiveItemSet(StoreNew.GoodsType.diamond.ToString());
            foreach (GoodsItem item in goods)
            {
                if (int.Parse(item.Price) == payNum)
                {
                    _itemData = item;
                    break;
                }
            }
            StoreNew.GetDiamond(_itemData);
        }
        else
        {
            Logger.Log("GoodsItem is no Found");
        }
    }
    /// <summary>
    /// NumInfo用来判断玩家选择的，仅用于回是触发继续比赛
    /// </summary>
    /// <param name="NumInfo"></param>
    public void BoolIsClickBuy(int NumInfo) {
        // Sends the rebuy decision for the current session; iOperation is a REBUY_TYPE value, 0 to
        // accept and 2 to decline. The reply handler only logs and waits up to RebuyWaitTime. The
        // countdown window is closed before the command goes out.
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<T2UMsgAddMatchPoint>(TSDKToUnity.RsqAddMatchPoint, (len, messageInfo) =>
        {
            Logger.Log("GetRsqAddMatchPoint true!");
        }, 
            () => {
            Logger.Log("GetRsqAddMatchPoint fail!");
        }, LocalStorage.RebuyInfo.RebuyWaitTime);

        HideTimeOut();
        U2TMsgAddMatchPoint cmd = new U2TMsgAddMatchPoint();
        cmd.cmdId = (int)U2TMsgCmdId.Cmd_Challenge_AddMatchPoint;
        cmd.iMatchSessionID = AMatchSessionID;
        Logger.Log("------------cmd.iMatchSessionID----------- ="+ AMatchSessionID);
        cmd.iOperation = NumInfo;
        cmd.dwReserved = 0;
        Logger.Log("-----------------cmd.iOperation---------------------- = " + NumInfo);
        Logger.Log("-----------------LocalStorage.Coin------------------- = " + LocalStorage.Coin);
        Logger.Log("-----------------LocalStorage.Diamond----------------- = " + LocalStorage.Diamond);
        GameManager.GetTsdkManager().OnRenviNor(cmd);
    }
    #endregion

    /// <summary>
    /// Handles each polled match-info reply. It records the session id and stage, then sets
    /// matchStatus: speed rooms in the init or sign stage count as signing up, and so does a
    /// negative session id in those stages. A negative id in any other stage leaves matchStatus
    /// unchanged, while an id of 0 or more means in match and rebuilds the rule, rank and ticket
    /// texts. The round status then picks the action.
    /// </summary>
    private void OnMatchSessionSuccess(int ILen,RspMatchInfo message)
	{
        Logger.Log("OnMatchSessionSuccess.nResultID = {0}, iMatchSessionID = {1}, iPlayerRoundStatus = {2} , iPlayerStatus = {3}, iCurrencyRadix = {4}, SceneId = {5},  iRoundType = {6} ",
            message.nResultID, message.iMatchSessionID, message.iPlayerRoundStatus, message.iPlayerStatus, message.iCurrencyRadix, LocalStorage.SceneId, message.iRoundType);
        if (message.nResultID == 0)
		{
			int matchSessionID = message.iMatchSessionID;
            AMatchSessionID = message.iMatchSessionID;
            iPlayerStatus = message.iPlayerStatus;
            if (psd.isSpeedRoom && (message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_INIT || message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_SIGN))
            {
                matchStatus = MATCH_STATUS.SIGN_UP;
            }
            else if (matchSessionID < 0)
            {
                if (message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_INIT || message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_SIGN)
                {
                    matchStatus = MATCH_STATUS.SIGN_UP;
                }
            }
            else
			{
				totalPeople = message.iTotalPeople;
				matchStatus = MATCH_STATUS.IN_MATCH;
				
				string ruleText = string.Empty;
                
                Root matchConfig = GameManager.GetConfigManager().GetConfig<Root>();

                MatchItem SetMatch = psd.isOlympicRoom ? Olympic.Scene.GetOlympicMatchBySceneId((int)LocalStorage.SceneId) : Olympic.Scene.GetTstMatchBySceneId((int)LocalStorage.SceneId);
                if (SetMatch == null)
                    SetMatch = matchConfig.GetMatch(LocalStorage.SceneId);
                MatchItem match = SetMatch;

                if (match == null)
                    Logger.Log("OnMatchSessionSuccess get sceneinfo failed SceneId = {0}", LocalStorage.SceneId);
                int scorePreBean = 0;
                
                // Base score per game is the radix times the config's Difen over 100, in integer
                // math. Olympic, tst and speed rooms use iPointRadix and others use
                // iCurrencyRadix. Radix 200 with Difen 50 gives 100; with no config entry the
                // factor is 1, so 250 gives 2.
                if (psd.isOlympicRoom || psd.isTstRoom || psd.isSpeedRoom)
                {
                    scorePreBean = message.iPointRadix * (match == null ? 1 : match.BeanPerScore.Difen) / 100;
                }
                else
                {
                    scorePreBean = message.iCurrencyRadix * (match == null ? 1 : match.BeanPerScore.Difen) / 100;
                }
                

                // Group and promotion rounds show the game index, elimination score and base
                // score, and final rounds show the round and game index. Speed rooms drop the
                // prelim and final wording and the elimination score.
                if (message.iRoundType == (ushort)ENMROOMROUNDTYPE.ENM_ROOM_ROUNDTYPE_GROUP || message.iRoundType == (ushort)ENMROOMROUNDTYPE.ENM_ROOM_ROUNDTYPE_PROMOTION)
				{
                    if (psd.isSpeedRoom)
                    {
                        ruleText = String.Format("第[c][f8ea5b]{0}[-][/c]局  底分[c][f8ea5b]{1}[-][/c]",
                            message.iGameIdx, scorePreBean);
                    }
                    else
                    {
                        ruleText = String.Format("预赛第[c][f8ea5b]{0}[-][/c]局  淘汰分为[c][f8ea5b]{1}[-][/c]  底分[c][f8ea5b]{2}[-][/c]",
                            message.iGameIdx, message.iDieOutPoint, scorePreBean);
                    }
				}
				else if (message.iRoundType == (ushort)ENMROOMROUNDTYPE.ENM_ROOM_ROUNDTYPE_FINAL)
				{
                    if (psd.isSpeedRoom)
                    {
                        ruleText = String.Format("第[c][f8ea5b]{0}[-][/c]轮 第[c][f8ea5b]{1}[-][/c]局  底分[c][f8ea5b]{2}[-][/c]",
                            message.iRoundIdx, message.iGameIdx, scorePreBean);
                    }
                    else
                    {
                        ruleText = String.Format("决赛第[c][f8ea5b]{0}[-][/c]轮 第[c][f8ea5b]{1}[-][/c]局  底分[c][f8ea5b]{2}[-][/c]",
                            message.iRoundIdx, message.iGameIdx, scorePreBean);
                    }
                    
				}
				topTipsLabel.text = ruleText;
				
				bannerLabel.text = string.Format("排名{0}/{1}",message.iRank, totalPeople);
				// The first in-match session reply after a resume ends the network interrupt
				// started on pause.
				if (isNeedReconnect)
				{
					GameManager.GetTsdkManager().LeaveInterrupt();
					isNeedReconnect = false;
				}
                Logger.Log("Message.iCurrencyRadix:{0} matchitem.BeanPerScore.Ticked:{1} Total:{2}", message.iCurrencyRadix, match == null ? 1 : match.BeanPerScore.Ticked, message.iCurrencyRadix * (match == null ? 1 : match.BeanPerScore.Ticked) / 100);
                // Ticket cost is (100 + radix) times Ticked over 200: radix 100 with Ticked 300
                // gives 300 beans. The cap is Maxbean, or 1 without a config entry.
                bottomTipLabel.text = string.Format("本局门票消耗[c][f8ea5b]{0}[-][/c]豆，输赢封顶[c][f8ea5b]{1}[-][/c]豆", 
                    (100 + message.iCurrencyRadix) * (match == null ? 1 : match.BeanPerScore.Ticked) / 200, match == null ? 1 : match.BeanPerScore.Maxbean);
            }

			// These run for every result-0 reply, so the banners follow the in-game state even
			// when their texts were not rebuilt.
			topTipsLabel.gameObject.SetActive(psd.IsInGame() && !psd.isBreakthroughRoom);
			bannerLabel.transform.parent.gameObject.SetActive(psd.IsInGame() && !psd.isBreakthroughRoom);


            Logger.Log("----------------------------CompetitionGameUI.cs OnMatchSessionSuccess() LocalStorage.matchInfoQueue.Count = "+LocalStorage.matchInfoQueue.Count);
            Logger.Log("matchStatus = " + matchStatus + " LocalStorage.IsReconMatch = " + LocalStorage.IsReconMatch);
			switch ((ENMCHALLENGEPLAYERROUNDSTATUS)message.iPlayerRoundStatus)
			{
				case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_ASSIGN:
					// Ignored while signing up. On recovery the rank panel is hidden, because
					// matchStatus is not SIGN_UP here. The previous balance is removed, any queue
					// UI is closed by the zero waitTime, and the matchmaking overlay is built.
					// Otherwise the message waits in the queue.
					if (matchStatus != MATCH_STATUS.SIGN_UP)
					{
                        if (LocalStorage.IsReconMatch)
                        {
                            rank.SetActive(matchStatus == MATCH_STATUS.SIGN_UP);

                            //开始排队做匹配动画需要等待前面的动画全做完
                            mgc.RemoveMatchBalance(true);
                            waitTime = 0;
                            ShowOlympicWaitUI();
                            MakeAmatchManager MakeMatchIn = new MakeAmatchManager(message);
                        }
                        else
                        {
                            LocalStorage.matchInfoQueue.Enqueue(message);
                        }
                    }
						break;
				case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_IN_PLAY :

                    // Only a failed player in play has the balance removed and the leftover
                    // promotion, matchmaking and speed overlays destroyed.
                    if (message.iPlayerStatus == (ushort)HAPPYSERVER_CHALLENGE_PLAYER_STAGESTATUS.EPSS_CHALLENGE_FAIL)
                    {
                        mgc.RemoveMatchBalance(false);
                        GameObject Prefromation = GameObject.Find("PromotionRoot");
                        if (Prefromation != null)
                        {
                            UnityEngine.Object.Destroy(Prefromation);
                            Prefromation = null;
                        }

                        GameObject MakeAmatch = GameObject.Find("MakeAmatchRoot");
                        if (MakeAmatch != null)
                        {
                            UnityEngine.Object.Destroy(MakeAmatch);
                            MakeAmatch = null;
                        }

                        GameObject SpeedPromotion = GameObject.Find("SpeedPromotionRoot");
                        if (SpeedPromotion != null)
                        {
                            UnityEngine.Object.Destroy(SpeedPromotion);
                            SpeedPromotion = null;
                        }
                    }
                    break;
				case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_TO_UPGRADE:

                    // Olympic and tst queue UI is closed first, whether or not this is a recovery.
                    if (psd.isOlympicRoom || psd.isTstRoom)
                    {
                        waitTime = 0;
                        ShowOlympicWaitUI();
                    }
                    if (LocalStorage.IsReconMatch == true)
                    {

                        GameObject Prefromation = GameObject.Find("PromotionRoot");
                        if (Prefromation != null)
                        {
                            UnityEngine.Object.Destroy(Prefromation);
                            Prefromation = null;
                        }

                        mgc.RemoveMatchBalance(false);
                        PromotionManager pm = new PromotionManager(message);
                    }
                    else
                    {
                        LocalStorage.matchInfoQueue.Enqueue(message);
                        Logger.Log("iPlayerRoundStatus={0},iRoundIdx={1},nCurUpgradeWaitingMsgNum={2},nUpgradeWaitingMsgNum={3}", message.iPlayerRoundStatus, message.iRoundIdx, message.stRoundInfoExt.nCurUpgradeWaitingMsgNum, message.stRoundInfoExt.nUpgradeWaitingMsgNum);
                    }
					break;
				case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_UPGRADE :
                    if (LocalStorage.IsReconMatch == true)
                    {
                        mgc.RemoveMatchBalance(false);

                        // Speed rooms get their promotion manager; other rooms add the
                        // PromotionAni prefab under the UI root.
                        if (psd.isSpeedRoom)
                        {
                            SpeedPromotionManager Speed = new SpeedPromotionManager(message);
                        }
                        else
                        {
                            GameObject gameObject = UIManager.GetInstance().uiroot.gameObject;
                            GameObject itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Match/PromotionAni") as GameObject;
                            GameObject itemObj = NGUITools.AddChild(gameObject, itemPrefab);
                        }
                    }
                    else
                    {
                        LocalStorage.matchInfoQueue.Enqueue(message);
                    }
					break;
				case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_DIE_OUT :
                    if (LocalStorage.IsReconMatch == true)
                    {
                        mgc.RemoveMatchBalance(false);
                        EliminateManager em = new EliminateManager(message.iRank);
                    }
                    else
                    {
                        LocalStorage.matchInfoQueue.Enqueue(message);
                    }
                    break;
                case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_END_MATCH_AND_WAIT_RESULT:
                    break;
				case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_END_MATCH_WITH_RESULT :
                    if (LocalStorage.IsReconMatch == true)
                    {
                        mgc.RemoveMatchBalance(false);
                        VictoryManager vm = new VictoryManager(message);
                    }
                    else
                    {
                        LocalStorage.matchInfoQueue.Enqueue(message);
                    }
                    break;
                case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_BUY_CURRENCY:
                    // Only flags the shortage; the store opens when JudgeNoBean runs six seconds
                    // after the balance.
                    isNoBean = true;
                    break;
                case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_OTHER_BUY_CURRENCY:
                    // Always queued; CheckMatchStatus turns it into a wait prompt.
                    LocalStorage.matchInfoQueue.Enqueue(message);
                    break;
                case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_UPGRADE_FINIAL_GAME:
                    if (LocalStorage.IsReconMatch == true)
                    {
                        mgc.RemoveMatchBalance(false);
                        if (psd.isSpeedRoom)
                        {
                            SpeedPromotionManager SpeedRoom = new SpeedPromotionManager(message);
                        }
                        else
                        {
                            GameObject gameObject = UIManager.GetInstance().uiroot.gameObject;
                            GameObject itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Match/PromotionAni") as GameObject;
                            GameObject itemObj = NGUITools.AddChild(gameObject, itemPrefab);
                           
                        }
                    }
                    else
                    {
                        LocalStorage.matchInfoQueue.Enqueue(message);
                    }
                    
                    break;
                case ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_REBUY_POINT:
                    {
                        Logger.Log("----------------------psd.MainsvrStatus--------------------- = " + psd.MainsvrStatus);
                        Logger.Log("----------------------LocalStorage.IsReconMatch------------- = " + LocalStorage.IsReconMatch);
                        // After a main-server reconnect or during recovery, an open rebuy
                        // countdown and message box are closed instead of prompting again. This
                        // return, and the one below, skip the IsReconMatch reset at the end of the
                        // method.
                        if (psd.MainsvrStatus == ReconnectMainsvrStatus.eReconSuccess || LocalStorage.IsReconMatch == true)
                        {
                            if (UIManager.GetInstance().GetShowWindow(WindowID.WindowID_InMatchTime) != null)
                            {
                                Logger.Log("----------------matchStatus----------- = " + matchStatus);
                                UIManager.GetInstance().HideWindow(WindowID.WindowID_InMatchTime);
                                UIManager.GetInstance().HideWindow(WindowID.WindowID_Message);
                            }
                            return;
                        }
                        // An open countdown means the prompt is already up, so repeated polls do
                        // not stack boxes.
                        if (UIManager.GetInstance().GetShowWindow(WindowID.WindowID_InMatchTime) != null)
                        {
                            return;
                        }

                        uint RebuCost = LocalStorage.RebuyInfo.RebuyCostMoney;
                        int RebuyType = LocalStorage.RebuyInfo.RebuyMoneyType;
                        uint RebuyGet = LocalStorage.RebuyInfo.RebuyGetPoint;
                        int RebuyTime = LocalStorage.RebuyInfo.RebuyWaitTime;
                        // Store prices must be loaded here so that ContinueGame can word the
                        // shortage prompt.
                        InitStoreNewPrice();
                        string RebuyT = string.Empty;
                        if (RebuyType == (int)REBUY_MONEY_TYPE.JOY_BEAN)
                        {
                            RebuyT = "欢乐豆";
                        }
                        else
                        {
                            RebuyT = "钻石";
                        }
                        string text = string.Format("积分不足，是否消耗{0}{1}补充至{2}分（决赛后将不可再补分）", RebuCost, RebuyT, RebuyGet);
                        UIManager.GetInstance().ShowMessageBox(text, () =>
                        {
                            BoolIsClickBuy((int)REBUY_TYPE.CANCEL);
                        }, () =>
                        {
                            ContinueGame();
                        }, false, "quedingbutton", false);
                        // A countdown of RebuyWaitTime seconds starts alongside the box.
                        TimeOut(RebuyTime);
                    }
                    
                    break;
            }
		}
		else if (message.nResultID == 11815)
		{
            // Result 11815 shows the panel as not enrolled, cancels the pending store check,
            // closes the match store and destroys the matchmaking, promotion and speed overlays.
            UpdateRankUI(false);
            if (IsInvoking("JudgeNoBean") == true)
			{
				CancelInvoke("JudgeNoBean");
			}
			LianDaStore.DestroyMatchStore();

            GameObject root = GameObject.Find("MakeAmatchRoot");
            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
                root = null;
            }
            //晋级卡
            GameObject root2 = GameObject.Find("PromotionRoot");
            if (root2 != null)
            {
                UnityEngine.Object.Destroy(root2);
                root2 = null;
            }
            GameObject SpeedPromotion = GameObject.Find("SpeedPromotionRoot");
            if (SpeedPromotion != null)
            {
                UnityEngine.Object.Destroy(SpeedPromotion);
                SpeedPromotion = null;
            }
		}
		else if (message.nResultID == 11824)
		{
                // Result 11824 shows a match-ended box whose button leaves the room.
                UIManager.GetInstance().ShowMessageBox("本场比赛已结束，去其他赛事看看吧！", () =>
                {
                    ValviDor.Model.PlaySceneData.Instance.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                }, false);
        }
        // The recovery flag covers one reply only. It is cleared after every reply, successful or
        // not, except for the rebuy early returns.
        LocalStorage.IsReconMatch = false;
    }
    #endregion

    /// <summary>
    /// Reads the first active coin item and the first active diamond item. The coin Price and
    /// Number go to MIN_DIAMOND_NUM and MIN_GET_COIN_NUM, and the diamond ones to MIN_MONEY_NUM and
    /// MIN_GET_DIAMOND_NUM. A null set leaves the old values.
    /// </summary>
    private void InitStoreNewPrice()
    {
        StorePlatformConfig config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
        IEnumerable<GoodsItem> joyBeans = config.GetActiveItemSet(StoreNew.GoodsType.coin.ToString());
        IEnumerable<GoodsItem> diamondsConfig = config.GetActiveItemSet(StoreNew.GoodsType.diamond.ToString());
        if (joyBeans != null)
        {
            GoodsItem data = joyBeans.First();
            MIN_DIAMOND_NUM = int.Parse(data.Price);
            MIN_GET_COIN_NUM = int.Parse(data.Number);
        }
        if (diamondsConfig != null)
        {
            GoodsItem data = diamondsConfig.First();
            MIN_MONEY_NUM = int.Parse(data.Price);
            MIN_GET_DIAMOND_NUM = int.Parse(data.Number);
        }
    }

	#region pause & start game
	private void HideBottomTip()
	{
		bottomTipLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// In challenge rooms outside breakthrough mode, the ticket tip shows for 3 seconds. Any
	/// store-driven CheckMatchStatus polling stops when a game starts.
	/// </summary>
	public void GameStart()
	{
        if (psd.IsInGame() == true && psd.isChallengeRoom == true)
		{
			if(psd.isBreakthroughRoom == false){
				bottomTipLabel.gameObject.SetActive(true);
			}
			Invoke ("HideBottomTip", 3);
		}
        if (IsInvoking("CheckMatchStatus") == true)
        {
            CancelInvoke("CheckMatchStatus");
        }
	}
	
	/// <summary>
	/// Opens the match store only while isNoBean is set, with the buy limit minus 9 seconds, and
	/// hides opponents. The first callback starts checking the queue every second; the second does
	/// nothing.
	/// </summary>
	private void JudgeNoBean()
	{
		if (isNoBean == true)
		{
			LianDaStore.ShowMatchStore(() => {
				InvokeRepeating("CheckMatchStatus", 0, 1);
			}, () => {
			}, iSecondsLimitToBuyBean - 6 - 3);
			UpdatePersonalInfoRoots(false);
		}
	}
	
	/// <summary>
	/// Replays one queued round result per tick. A wait-for-others message shows a prompt and takes
	/// the next message in the same tick, which keeps the poll running. Any other first message
	/// stops the poll. Statuses not listed below are dropped.
	/// </summary>
	private void CheckMatchStatus()
	{
        Logger.Log("CheckMatchStatus()  LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);
		if (LocalStorage.matchInfoQueue.Count > 0)
		{
            RspMatchInfo matchInfo = LocalStorage.matchInfoQueue.Dequeue();
            Logger.Log("CheckMatchStatus() matchInfo.iPlayerRoundStatus = " + matchInfo.iPlayerRoundStatus);
            if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_OTHER_BUY_CURRENCY)
            {
                Prompt.Show("小伙伴豆子不足，耐心等会儿哦！", Prompt.PromptPosition.CENTER, false, 2);
                matchInfo = LocalStorage.matchInfoQueue.Dequeue();
            }
            else if (IsInvoking("CheckMatchStatus") == true)
            {
                CancelInvoke("CheckMatchStatus");
            }

            if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_ASSIGN)
            {
                MakeAmatchManager MakeMatchIn = new MakeAmatchManager(matchInfo);
            }
            else if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_TO_UPGRADE)
            {
                PromotionManager pm = new PromotionManager(matchInfo);
            }
            else if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_UPGRADE)
            {
                if (psd.isSpeedRoom)
                {
                    SpeedPromotionManager seped = new SpeedPromotionManager(matchInfo);
                }
                else
                {
                    GameObject gameObject = UIManager.GetInstance().uiroot.gameObject;
                    GameObject itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Match/PromotionAni") as GameObject;
                    GameObject itemObj = NGUITools.AddChild(gameObject, itemPrefab);
                }
            }
            else if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_DIE_OUT)
            {
                EliminateManager em = new EliminateManager(matchInfo.iRank);
            }
            else if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_END_MATCH_WITH_RESULT)
            {
                VictoryManager vm = new VictoryManager(matchInfo);
            }
        }
	}

	/// <summary>
	/// In game it restores the in-game layout and scores, clears the bean flag and closes any
	/// Olympic or tst queue UI; out of game it hides opponents. Breakthrough hearts are redrawn in
	/// both cases.
	/// </summary>
	private void Reconnect()
	{
        if (psd.IsInGame() == true)
        {
            UpdateInGameUI();
            OnPlayerStatusSuccess();
            isNoBean = false;
            if (psd.isOlympicRoom || psd.isTstRoom)
            {
                waitTime = 0;
                ShowOlympicWaitUI();
            }
        }
        else
        {
            UpdatePersonalInfoRoots(false);
        }
        if (psd.isBreakthroughRoom == true)
        {
            Logger.Log("[Reconnect] LocalStorage.chuangGuanPlayerInfo.myLifeStar=" + LocalStorage.chuangGuanPlayerInfo.myLifeStar);
            EnergyChange(LocalStorage.chuangGuanPlayerInfo.myLifeStar);
        }
	}

    /// <summary>
    /// Acts only while signing up in an Olympic or tst room. It fetches the series data and sets
    /// waitTime to the seconds between the start time and the local clock, so a start 90 seconds
    /// away gives 90 and a past start a negative value. It then shows the queue countdown, which
    /// closes at once at 0 or below.
    /// </summary>
    private void ReqMatchSeries()
    {
        if (psd.isOlympicRoom == true && matchStatus == MATCH_STATUS.SIGN_UP)
        {
            Olympic.VolatileProvider.FetchOlympicVolatile(() =>
            {
                DateTime startTime = Olympic.VolatileProvider.Get(LocalStorage.SeriesID).StartTime;
                TimeSpan ts = startTime - DateTime.Now;
                waitTime = (int)ts.TotalSeconds;
                Logger.Log("CompetitionGameUI.ReqMatchSeries.waitTime:" + waitTime);
                //显示排队倒计时
                ShowOlympicWaitUI();
            });
        }
        else if (psd.isTstRoom == true && matchStatus == MATCH_STATUS.SIGN_UP)
        {
            Tst.VolatileProvider.FetchTstVolatile(() =>
            {
                DateTime startTime = Tst.VolatileProvider.Get(LocalStorage.SeriesID).StartTime;
                TimeSpan ts = startTime - DateTime.Now;
                waitTime = (int)ts.TotalSeconds;
                Logger.Log("CompetitionGameUI. tst .waitTime:" + waitTime);
                //显示排队倒计时
                ShowOlympicWaitUI();
            });
        }

        Logger.Log("CompetitionGameUI.ReqMatchSeries.psd.isOlympicRoom:{0}, matchStatus:{1}", psd.isOlympicRoom, matchStatus);
    }

    /// <summary>
    /// Reason 11 shows the too-few-players cancellation notice for scene 0 and leaves the room on
    /// confirm; other reasons do nothing.
    /// </summary>
    private void ShowLogoutReason()
    {
        if (psd.LogoutReasonID == 11)
        {
            string text = string.Format("[834509]您报名的[-][E0731B]{0}[-][834509]，由于人数太少比赛取消了，报名费退回到邮件，继续报名下一场吧！[-]", SceneInfo.GetSceneName(0));
            UIManager.GetInstance().ShowMessageBox(text, () =>
            {
                QuitRoom();
            }, false, true);
        }
    }
    private void DelayCancelReconnectTimes()
    {
        ReconnectTimes = 0;
    }

    /// <summary>
    /// Routes data-layer events. Game start resets the bean flag, shows the in-game UI, polls once,
    /// clears stale queued results and cancels the pending store check. Balance schedules
    /// JudgeNoBean six seconds later.
    /// </summary>
    private void OnDataLayerMessage(DataLayerMessage message)
    {
        Logger.Log("CompetitionGameUI OnDataLayerMessage message = " + message);

		switch (message)
		{
			case DataLayerMessage.PlayerInfoChanged:
                UpdatePlayerInfo();
				break;
			case DataLayerMessage.SitDown:
				OnSitDownResult();
				break;
			case DataLayerMessage.GameStart:
                isNoBean = false;
				UpdateInGameUI();
                RequestMatchSession();
                Logger.Log("-----------------RequestMatchSession is Request 0 ------------------");
                DeleteScoreAni();
				StartPlayerInfoAnim();
                if (psd.isOlympicRoom || psd.isTstRoom)
                {
                    ShowOlympicWaitUI();
                }
                if (LocalStorage.matchInfoQueue.Count > 0)
                    LocalStorage.matchInfoQueue.Clear();

                if (IsInvoking("JudgeNoBean") == true)
                {
                    CancelInvoke("JudgeNoBean");
                }
                break;
            case DataLayerMessage.FriendAndMatchRoomHandUp:
                if (psd.isBreakthroughRoom == true)
                {
                    UIManager.GetInstance().HideWindow(WindowID.WindowID_LevelCardsPanel);
                }
                mgc.ShowHandUp();
                break;
            case DataLayerMessage.FriendAndMatchRoomStandUp:
                //朋友和比赛模式里的人站起来
				StandUp();
				break;
			case DataLayerMessage.Balance:
				Invoke("JudgeNoBean", 6);
				break;
			case DataLayerMessage.Reconnect:
				Reconnect();
				break;
			case DataLayerMessage.ReconnectMainServer:
                // After a successful main-server reconnect, this restores the layout, polls at
                // once, queries in countdown mode and marks the next session reply for immediate
                // display.
                if (psd.MainsvrStatus == ReconnectMainsvrStatus.eReconSuccess)
                {
                    Reconnect();
                    RequestMatchSession();
                    Logger.Log("-----------------RequestMatchSession is Request 1 ------------------");
                    RequestMatchPlayerInfo(true, true);
                    LocalStorage.IsReconMatch = true;
                }
                else if (psd.MainsvrStatus == ReconnectMainsvrStatus.inteEndRecon)
                {
                    // After a final reconnect failure in an Olympic, tst or speed room, each
                    // failure restarts the 10-second reset timer. Because the counter is
                    // post-incremented, failures one to three offer retry or quit, and a fourth
                    // within the window offers only quit.
                    Logger.Log("CompetitionGameUI.OnDataLayerMessage.ReconnectMainServer.LocalStorage.RoomType:{0}, LocalStorage.isNoNeedReConnect:{1}", LocalStorage.RoomType, LocalStorage.isNoNeedReConnect);

                    if (psd.isOlympicRoom || psd.isTstRoom || psd.isSpeedRoom)
                    {
                        //重连次数限制
                        if (IsInvoking("DelayCancelReconnectTimes") == true)
                        {
                            CancelInvoke("DelayCancelReconnectTimes");
                            Invoke("DelayCancelReconnectTimes", delayCancelReconnectTimes);
                        }
                        else
                        {
                            Invoke("DelayCancelReconnectTimes", delayCancelReconnectTimes);
                        }
                        if (!LocalStorage.isNoNeedReConnect)
                        {
                            // ReconnectTimes values 0, 1 and 2 pass this test and become 1, 2 and
                            // 3; the next failure sees 3.
                            if (ReconnectTimes ++ >= 3)
                            {
                                UIManager.GetInstance().ShowMessageBox("您已退赛或游戏已结束，请退出重新报名", () =>
                                {
                                    QuitRoom();
                                });
                            }
                            else
                                UIManager.GetInstance().ShowMessageBox("网络连接不稳定，是否继续尝试重连？", () =>
                                {
                                    QuitRoom();
                                }, () =>
                                {
                                    psd.GameExecuteReconnectMainsvr();
                                }, false, "quedingbutton", false);
                        }
                        
                    }
                }
                // For every reconnect result, success or failure, the queued results are cleared
                // and the promotion, matchmaking and speed overlays destroyed.
                GameObject Prefromation = GameObject.Find("PromotionRoot");
                if (Prefromation != null)
                {
                    UnityEngine.Object.Destroy(Prefromation);
                    Prefromation = null;
                }
                Logger.Log("[DataLayerMessage.ReconnectMainServer] LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);
                LocalStorage.matchInfoQueue.Clear();

                GameObject MakeAmatch = GameObject.Find("MakeAmatchRoot");
                if (MakeAmatch != null)
                {
                    UnityEngine.Object.Destroy(MakeAmatch);
                    MakeAmatch = null;
                }

                GameObject SpeedPromotion = GameObject.Find("SpeedPromotionRoot");
                if (SpeedPromotion != null)
                {
                    UnityEngine.Object.Destroy(SpeedPromotion);
                    SpeedPromotion = null;
                }
				break;
			case DataLayerMessage.LogoutReason:
				ShowLogoutReason();
				break;
            case DataLayerMessage.ChuangGuanContinuousEvent:
                break;
			default:
				break;
		}
    }

    /// <summary>
    /// The first branch reads (match room, not signing up, reconnect wanted) or breakthrough room,
    /// because &amp;&amp; binds before ||. Pausing starts EnterInterrupt(5), flushes pending score
    /// and init calls on the main view and tears down overlays; breakthrough rooms stop after the
    /// shared part. Resuming replays or requeues the head result, ends the interrupt, and in a
    /// match requests fresh state in recovery mode. A match room still signing up only re-polls on
    /// resume.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        Logger.Log("CompetitionGameUI.OnApplicationPause.isPause:{0}, LocalStorage.isNoNeedReConnect:{1}, matchStatus:{2}", isPause, LocalStorage.isNoNeedReConnect, matchStatus);
        if (psd.isMatchRoom && matchStatus != MATCH_STATUS.SIGN_UP && !LocalStorage.isNoNeedReConnect || psd.isBreakthroughRoom)
        {
            if (isPause)
            {
                GameManager.GetTsdkManager().EnterInterrupt(5);
                if (mgc.IsInvoking("ShowScoreAnimation"))
                {
                    mgc.CancelInvoke("ShowScoreAnimation");
                }
                // A pending InitGameUI is run now instead of after the pause.
                if (mgc.IsInvoking("InitGameUI"))
                {
                    mgc.CancelInvoke("InitGameUI");
                    mgc.InitGameUI();
                }
				mgc.ClearBeneath();
				DeleteScoreAni();
                GameObject MakeAmatch = GameObject.Find("MakeAmatchRoot");
                if (MakeAmatch != null)
                {
                    UnityEngine.Object.Destroy(MakeAmatch);
                    MakeAmatch = null;
                }

                GameObject SpeedPromotion = GameObject.Find("SpeedPromotionRoot");
                if (SpeedPromotion != null)
                {
                    UnityEngine.Object.Destroy(SpeedPromotion);
                    SpeedPromotion = null;
                }

                if (psd.isBreakthroughRoom)
                {
                    return;
                }

                GameObject eliminateRoot = GameObject.Find("EliminateRoot");
                if (eliminateRoot != null)
                {
                    UnityEngine.Object.Destroy(eliminateRoot);
                    eliminateRoot = null;
                }

                GameObject victortRoot = GameObject.Find("VictoryRoot");
                if (victortRoot != null)
                {
                    UnityEngine.Object.Destroy(victortRoot);
                    victortRoot = null;
                }

                MatchShare.Remove();
                if (psd.IsInGame() == false)
                {
                    Logger.Log("CompetitionGameUI.OnApplicationPause not in game =======================");
                    UpdatePersonalInfoRoots(false);
                }
            }
			else
			{
                Logger.Log("LeaveInterrupt matchStatus = "+matchStatus);
                if (matchStatus == MATCH_STATUS.IN_MATCH)
                {
                    //退后台的时候还在比赛中要展示一些东西
                    Logger.Log("LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);
                    // Elimination and victory results are shown at once. The four promotion and
                    // matchmaking statuses are put back at the head of the queue, ahead of the
                    // rest in their existing order. Any other dequeued status is dropped.
                    if (LocalStorage.matchInfoQueue.Count > 0)
                    {
                        RspMatchInfo matchInfo = LocalStorage.matchInfoQueue.Dequeue();
                        Logger.Log("matchInfo.iPlayerRoundStatus = " + matchInfo.iPlayerRoundStatus);

                        if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_DIE_OUT)
                        {
                            mgc.RemoveMatchBalance(false);
                            EliminateManager em = new EliminateManager(matchInfo.iRank);

                        }
                        else if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_END_MATCH_WITH_RESULT)
                        {
                            mgc.RemoveMatchBalance(false);
                            VictoryManager vm = new VictoryManager(matchInfo);

                        }
                        else if (matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_TO_UPGRADE ||
                                matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_UPGRADE ||
                                matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_WAIT_ASSIGN ||
                                matchInfo.iPlayerRoundStatus == (int)ENMCHALLENGEPLAYERROUNDSTATUS.EPRS_CHALLENGE_UPGRADE_FINIAL_GAME)
                        {
                            Queue<RspMatchInfo> matchInfoQueue = new Queue<RspMatchInfo>();
                            matchInfoQueue.Enqueue(matchInfo);
                            int count = LocalStorage.matchInfoQueue.Count;
                            for (int i = 0; i < count; i++)
                            {
                                matchInfo = LocalStorage.matchInfoQueue.Dequeue();
                                matchInfoQueue.Enqueue(matchInfo);
                            }
                            LocalStorage.matchInfoQueue.Clear();
                            LocalStorage.matchInfoQueue = matchInfoQueue;
                            Logger.Log("after LocalStorage.matchInfoQueue.Count=" + LocalStorage.matchInfoQueue.Count);
                        }
                    }
                }
				GameManager.GetTsdkManager().LeaveInterrupt();
                
                // Setting isNeedReconnect lets the next in-match session reply call
                // LeaveInterrupt.
                if (matchStatus == MATCH_STATUS.IN_MATCH)
                {
                    isNeedReconnect = true;
                    RequestMatchPlayerInfo(true, true);
                    RequestMatchSession();
                    Logger.Log("-----------------RequestMatchSession is Request 2 ------------------");
                    LocalStorage.IsReconMatch = true;
                }
			}                
        }
        else if (psd.isMatchRoom && matchStatus == MATCH_STATUS.SIGN_UP && !psd.isBreakthroughRoom && !isPause)
        {
            //退后台的时候发消息获取积分
            isNeedReconnect = true;
            RequestMatchSession();
            Logger.Log("-----------------RequestMatchSession is Request 3 ------------------");
            RequestMatchPlayerInfo(true, true);
        }
	}
	#endregion
    /// <summary>
    /// Shows the text for 5 seconds; in breakthrough rooms the text is set but the label's
    /// visibility is left as it was.
    /// </summary>
    public void ShowTopTips(string text) {
        competitionTran.gameObject.SetActive(true);
        topTipsLabel.text = text;
		if(psd.isBreakthroughRoom == false)
        	topTipsLabel.gameObject.SetActive(true);
        Invoke("HideTopTips", 5);
    }

    private void HideTopTips() {
        topTipsLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same steps as StandUp, without the balance check.
    /// </summary>
    public void BreakthroughRoomClosrBalance() {
        ResetPlayerInfo();
        mgc.ShowHandUp();
        mgc.DrawBankerIcon(0, false);
        ShowOtherButton();
    }

    /// <summary>
    /// Breakthrough rooms only: once any seat's isUserExit is true, the quick-game button and the
    /// breakthrough start UI are shown.
    /// </summary>
    private void ShowOtherButton()
    {
        if (psd.isBreakthroughRoom)
        {
            bool isOneOut = false;
            for (int i = 0; i < psd.isUserExit.Length; i++)
            {
                if (psd.isUserExit[i] == true)
                {
                    //有人走了，快速开始按钮就要出来
                    isOneOut = true;
                    break;
                }
            }
            //如果出来 要显示等级卡
            if (isOneOut)
            {
                psd.ShowQuickGameButton(true);
                mgc.SetChuangGuanStartUI();
            }
        }
    }

    /// <summary>
    /// Stage that decides how pause, resume and queued round results are handled.
    /// </summary>
    private enum MATCH_STATUS
    {
        SIGN_UP = 0,
        IN_MATCH = 1,
        AFTER_MATCH = 2,
    }

    /// <summary>
    /// Values sent as iOperation in the add-point command.
    /// </summary>
    private enum REBUY_TYPE
    {
        CONFIRM = 0,
        CANCEL = 2,
    }
}
