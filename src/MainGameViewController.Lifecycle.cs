/*
 * Drives the main game table view through its Unity lifecycle and its per-round display. Awake
 * caches the PlaySceneData component in psd and builds every UI section. Start plays background
 * music, registers a quick-login callback, either auto-starts a game or shows the scene tip, and
 * then calls OnInit, which subscribes to data-layer, storage and TSDK events. Update refreshes
 * network state, clock, tips and mic every frame, and OnDestroy removes the event subscriptions.
 * The remaining methods read psd to redraw the table: find-friend scoring, called-score buttons,
 * trump and friend cards, settlement effects, sit-down failures, start or continue, and the exit
 * prompts. Several delayed hides are scheduled with Invoke by method name, so the name strings
 * must stay in step with the method names.
 */
using System.Linq;
using UnityEngine;
using Apollo;
using ValviDor.MainGame;
using ValviDor.Model;
using ValviDor.Model.LocalSeat;



public partial class MainGameViewController : MonoBehaviour {

    #region 宝场

    /// <summary>
    /// Shows the overlay effect only when the find-friend result carries a nonzero
    /// nBankerLoseDouble. It loads the prefab, plays a sound, adds a new instance under this view
    /// 70 units above centre and writes nLoseDoubleConfigScore into its label. Each call adds a
    /// fresh instance, and no reference to it is kept.
    /// </summary>
    private void DrawBaochangAnimationSf()
    {
        // A zero value skips everything, including the sound.
        if (psd.m_sfResultData.nBankerLoseDouble == 0) return;

        GameObject obj =
            GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/baochang");
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_PoSuccess);
        GameObject Refab_Eff = NGUITools.AddChild(this.gameObject, obj);
        Transform boomTrans = Refab_Eff.transform;
        boomTrans.localPosition = new Vector3(0f, 70f, 0f);

        // The prefab needs a child at po_win/num that carries a UILabel. For example, a configured
        // score of 20 makes the label read 20 followed by the unit character.
        Transform sprPo = boomTrans.Find("po_win/num");
        UILabel label = sprPo.GetComponent<UILabel>();
        label.text = string.Format("{0}分", psd.m_sfResultData.nLoseDoubleConfigScore);
    }

    #endregion



    #region 寻伴

    /// <summary>
    /// Resets all four seat score labels to a zero text and hides them. DrawScoreBoardSF uses this
    /// once the friend has appeared, so that only the non-banker total is shown.
    /// </summary>
    public void HideNonBankerScore()
    {
        for (int i = 0; i < 4; i++)
        {
            score[i].text = "得分:0";
            score[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Gives the same zero text as HideNonBankerScore but leaves the four labels visible.
    /// OnGameStart calls this at the start of a find-friend round.
    /// </summary>
    public void InitSfScoreUI()
    {
        for (int i = 0; i < 4; i++)
        {
            score[i].text = "得分:0";
            score[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the find-friend score area from psd, and relies on GAME_STATUS values being
    /// ordered. Once the friend has appeared, the per-seat labels are hidden and the combined
    /// non-banker total is written instead. Otherwise each seat with a nonnegative score gets its
    /// label. The trump card and the friend card appear only after the status has moved past the
    /// ordering phase and the set-friend phase.
    /// </summary>
    public void DrawScoreBoardSF()
    {
        // Any status earlier than GS_DEAL_SF leaves the board untouched.
        if (psd.GameStatus < ZalnoMex.GAME_STATUS.GS_DEAL_SF)
        {
            return;
        }

        if (psd.m_bFriendAppear)
        {
            HideNonBankerScore();
            findFriendScoreValue.text = psd.m_nNonBankerTotalScore.ToString();
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                // A negative score is skipped, and that seat keeps its previous text. For example,
                // scores {10,-1,0,5} update seats 0, 2 and 3 and leave seat 1 as it was.
                if (psd.m_PlayerScore[i] >= 0)
                {
                    score[i].text = "得分:" + psd.m_PlayerScore[i];
                    score[i].gameObject.SetActive(true);
                }
            }
        }

        // The comparison is strictly greater, so the order card does not show while the status is
        // GS_ORDER_TRUMP itself.
        if (psd.GameStatus > ZalnoMex.GAME_STATUS.GS_ORDER_TRUMP)
        {
            ShowOrderCardSf();
        }

        if (psd.GameStatus > ZalnoMex.GAME_STATUS.GS_SET_FRIEND)
        {
            ShowFriendCard();
        }
    }

    /// <summary>
    /// Redraws the score-calling step. The calling buttons are shown only for local seat 1, and
    /// only while some seat is still due to call (m_nNextSeatID is not -1). OrderScoreEnd then
    /// decides whether calling is over, and its result is passed to DrawClock. The current caller's
    /// tip shows the called score, or 0 when quitOrder is true.
    /// </summary>
    private void OrderScore(bool quitOrder)
    {
        bool showFenShu = !quitOrder;

        if (ActiveLocalSeatId != 1 || psd.m_nNextSeatID == -1)
        {
            findFriendJiaoFenGroup.SetActive(false);
        }
        else if (psd.m_nNextSeatID != -1)
        {
            findFriendJiaoFenGroup.SetActive(true);

            // Buttons are filled from the end of m_OrderScoreList backwards, at most seven of
            // them, and a button is visible only if its value beats m_nScore. For example, the
            // list {60,70,80} with a score of 70 makes button 0 show 80, while buttons 1 and 2 (70
            // and 60) are hidden. Buttons at an index at or beyond the list length are not
            // touched.
            for (int i = 0; i < psd.m_nOrderScoreLen && i < 7; i++)
            {
                int tp_length = psd.m_nOrderScoreLen - i - 1;
                scoreBtns[i].gameObject.SetActive(psd.m_OrderScoreList[tp_length] > psd.m_nScore);
            }
        }

        bool result = OrderScoreEnd();
        DrawClock(result);
        ShowScoreTips(psd.GetLocalSeatFrom(psd.m_nCurSeatID), showFenShu ? psd.m_nScore : (short)0);
    }


    /// <summary>
    /// Returns false while a seat is still due to call. Once calling is over, it animates a
    /// multiple change, records MultipleNow in lastMultiple for the next comparison, draws the
    /// banker icon with the final score and returns true.
    /// </summary>
    private bool OrderScoreEnd()
    {
        if (psd.m_nNextSeatID != -1) return false;

        Logger.Log("OrderTrumpStart ====+++++++++ lastMultiple = {0}  MultipleNow = {1}", lastMultiple,
            psd.MultipleNow);

        // A lastMultiple of 0 means nothing has been recorded yet, so the first finished call only
        // stores the value. For example, going from 2 to 4 shows ×4, going from 0 to 4 shows
        // nothing, and staying at 4 shows nothing.
        if (lastMultiple != 0f && lastMultiple != psd.MultipleNow)
        {
            Vector3 offset = new Vector3(0, 121f, 0);
            ShowScoreOrMultipleChange(multipleSection, "×" + psd.MultipleNow,
                psd.MultipleNow.ToString(), offset);
        }

        lastMultiple = psd.MultipleNow;
        DrawBankerIcon(psd.m_nScore, true);
        return true;
    }

    /// <summary>
    /// Empties the non-banker total and hides both small card slots. OnGameStart calls this when a
    /// find-friend round begins.
    /// </summary>
    public void ClearDuiJuBoxSf()
    {
        findFriendScoreValue.text = string.Empty;
        orderShape.SetActive(false);
        friendCard.SetActive(false);
    }

    /// <summary>
    /// Hides the banker, friend and score icons on all four seats, so each of the three arrays
    /// needs at least four entries.
    /// </summary>
    public void HideBankerIcon()
    {
        for (int i = 0; i < 4; i++)
        {
            bankerIconObjs[i].SetActive(false);
            friendIconObjs[i].SetActive(false);
            scoreIconObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Copies column 0 of deputyShapeNum for each of the four seats into both the front and back
    /// labels, so the two labels show the same number.
    /// </summary>
    public void SetDingZhuBarShapeNumber()
    {
        for (int i = 0; i < 4; i++)
        {
            dingzhuShapeNumBehind[i].text = psd.deputyShapeNum[i, 0].ToString();
            dingzhuShapeNumBefore[i].text = psd.deputyShapeNum[i, 0].ToString();
        }
    }

    /// <summary>
    /// Shows the friend card slot and draws a card built from m_FriendOrderValue and
    /// m_FriendOrderShape. Both values are cast to byte, which keeps only their low 8 bits.
    /// </summary>
    public void ShowFriendCard()
    {
        friendCard.SetActive(true);
        SFSmallCard smallCard = friendCard.GetComponent<SFSmallCard>();
        smallCard.Card = new UpCard()
        {
            m_Number = (byte)psd.m_FriendOrderValue,
            m_Shape = (byte)psd.m_FriendOrderShape
        };
        smallCard.DrawCard(smallCard.Card);
    }


    /// <summary>
    /// Draws the called trump card the same way as ShowFriendCard, then adds a highlight effect
    /// over it. The effect is created under the UI root, then reparented onto orderShape at its
    /// local origin so it moves with that slot. It is held in sCardEffObj until HideSCardEff
    /// destroys it three seconds later, or until CancelSfInvoke destroys it earlier.
    /// </summary>
    private void ShowOrderCardSf()
    {
        orderShape.SetActive(true);
        SFSmallCard card = orderShape.GetComponent<SFSmallCard>();
        card.Card = new UpCard()
        {
            m_Number = (byte)psd.m_OrderValue,
            m_Shape = (byte)psd.m_OrderShape
        };
        card.DrawCard(card.Card);

        GameObject obj_S_Card_Eff =
            GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/S_Card_Eff");
        sCardEffObj = NGUITools.AddChild(UIManager.GetInstance().uiroot.gameObject, obj_S_Card_Eff);
        sCardEffObj.transform.parent = orderShape.transform;
        sCardEffObj.transform.localPosition = Vector3.zero;
        // Invoke resolves the method by this string at run time, so the string must match
        // HideSCardEff exactly.
        Invoke("HideSCardEff", 3.0f);
    }

    /// <summary>
    /// The null check lets both the timed call and CancelSfInvoke run this without destroying
    /// twice. Clearing the field marks the effect as gone.
    /// </summary>
    private void HideSCardEff()
    {
        if (sCardEffObj != null)
        {
            Destroy(sCardEffObj);
            sCardEffObj = null;
        }
    }

    /// <summary>
    /// Settles a find-friend round. It hides the big sprite and the pair UI, removes played cards,
    /// draws the friend icon and shows the bottom-card multiple when it applies. It then plays the
    /// score animation and resets the game UI. DisplayFindFriendResult runs three seconds later,
    /// and the small and large card pools are cleared and the card-counter status reset right away.
    /// </summary>
    public void SettleResuleSF()
    {
        Logger.Log("***************** SettleResuleSF ******************");
        SetBigSpriteVisible(false);
        DuiziUIShow(false);
        ClearOutCards();
        DrawFriendIcon();
        // Both values must be positive. For example, a multiple of 2 with a beneath score of 0
        // leaves the section as it was.
        if (psd.ResultMultyOfBeneathScore > 0 && psd.BeneathScore > 0)
        {
            balanceMultipleSection.gameObject.SetActive(true);
            balanceMultipleLabel.text = psd.ResultMultyOfBeneathScore + "倍";
        }
        ShowScoreAnimation();

        InitGameUI();
        Invoke("DisplayFindFriendResult", 3f);
        sjPoolManager.ClearSCardPool();
        sjPoolManager.ClearLCardPool();

        InitRemeberCardStatus();
    }

    /// <summary>
    /// Shows the text and schedules a hide three seconds later. Every call schedules its own hide,
    /// so an earlier pending hide still fires at its original time.
    /// </summary>
    private void ShowScreenTipSf(string text)
    {
        screenTipSf.gameObject.SetActive(true);
        screenTipSf.text = text;
        Invoke("HideScreenTipSf", 3f);
    }

    private void HideScreenTipSf()
    {
        screenTipSf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Spawns one floating money effect per seat from m_DonerChange. A change of zero or less uses
    /// the DeleteMoney prefab and prints the number as it is. A positive change uses AddMoney and
    /// adds a plus sign. For example, {30,-10,0,-20} shows +30, -10, 0 and -20, and the 0 uses the
    /// loss prefab. Each effect is placed at the seat's element centre plus that seat's entry in
    /// balanceScoreAnimationOffset.
    /// </summary>
    private void ShowScoreRewardSfAnimation()
    {
        GameObject goAddMoney =
            GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/AddMoney");
        GameObject goDeleteMoney =
            GameManager.GetResManager().LoadResource<GameObject>("Prefabs/Prefabs_effects/DeleteMoney");

        for (int i = 0; i < 4; i++)
        {
            int tp_i = psd.m_DonerChange[i];
            GameObject goEffect = NGUITools.AddChild(this.gameObject, tp_i <= 0 ? goDeleteMoney : goAddMoney);
            goEffect.SetActive(true);
            goEffect.GetComponentInChildren<UISprite>().enabled = true;
            goEffect.GetComponentInChildren<UILabel>().text = tp_i <= 0 ? tp_i.ToString() : "+" + tp_i;
            goEffect.transform.localPosition = GetPlayerElementCenter(i) + balanceScoreAnimationOffset[i];
        }
    }

    /// <summary>
    /// Cancels only the pending hides that exist and runs each hide at once. This way a cut-short
    /// timer does not leave the tip label visible or the card effect alive.
    /// </summary>
    private void CancelSfInvoke()
    {
        if (IsInvoking("HideScreenTipSf"))
        {
            CancelInvoke("HideScreenTipSf");
            HideScreenTipSf();
        }

        if (IsInvoking("HideSCardEff"))
        {
            CancelInvoke("HideSCardEff");
            HideSCardEff();
        }
    }

    /// <summary>
    /// Destroys the set-friend panel only when whoIsBanker is 1 and the panel exists. It then
    /// clears the field, so a repeat call does nothing.
    /// </summary>
    private void DestroySetFriendObj()
    {
        if (psd.whoIsBanker == 1 && setFriendUI != null)
        {
            Destroy(setFriendUI.gameObject);
            setFriendUI = null;
        }
    }

    /// <summary>
    /// Runs when the garbage collector finalizes the managed object, which can be well after Unity
    /// has destroyed the component. It only logs.
    /// </summary>
    ~MainGameViewController()
    {
        Debug.Log("MainGameViewController Actually Destroied");
    }

    #endregion




    /// <summary>
    /// Runs before Start. It keeps the screen awake, empties every object pool, assigns psd ahead
    /// of all the Init calls and then initialises each UI section. Everything else here reads psd,
    /// so PlaySceneData must sit on the same GameObject.
    /// </summary>
    void Awake()
    {
        // -1 is Unity's SleepTimeout.NeverSleep value, so the device does not dim or sleep during
        // play.
        Screen.sleepTimeout = -1;

        GameManager.GetObjPoolManager().ClearAllPool();

        psd = GetComponent<PlaySceneData>();
        InitScrollMenu();                                           //scrollmenu组件
        InitRemeberCard();                                          //记牌器
        InitOtherButtons();                                         //其他按钮
        InitScoreBoard();
        InitNetworkStateDisplay();
        InitPersonalInfoDisplay();
        InitClock();                                                //计时器
        InitTips();
        InitLibertyMultiple();
        InitCardObject();
        InitHands();
        InitOtherElements();
        InitFindFriendUI();
        InitFriendRoomUI();
    }


    void Start()
    {
        GameTools.PlaySound(TSoundKindType.kSoundKind_Background, TSoundType.kGameSound_GameBG);



        IApolloQuickLoginService apollo =
            IApollo.Instance.GetService(7) as
                IApolloQuickLoginService;
        // When a wake-up login arrives whose OpenId differs from the signed-in account, a message
        // box reports the mismatch. If either the info or the account is null, the check is
        // skipped.
        apollo.SetQuickLoginNotify(
            delegate(ApolloWakeupInfo info)
            {
                var accountInfo = LoginManager.GetAccountInfo();
                if (info != null && accountInfo != null && info.OpenId != accountInfo.OpenId)
                {
                    UIManager.GetInstance()
                        .ShowMessageBox("账号与当前游戏登录账号不一致",
                            delegate { }, false);
                }
            });

        //显示新手指引动画
        InitGuide();

        InitTicketAndSceneInfo();

        // Both flags must be set. IsQuickGame is cleared first so the automatic start happens only
        // once. StartOrContinue(false) starts without changing table. Otherwise the scene tip is
        // shown.
        if (LocalStorage.IsQuickGame && LocalStorage.CanShowQuickStatrtButton)
        {
            LocalStorage.IsQuickGame = false;
            //主界面进来默认为自动快速开始
            StartOrContinue(false);
        }
        else
            InitSceneTip();

        ShowMatchTips();

        OnInit();


        //reset displaying balance
        displayingBalance = false;

        //玩家防沉迷
        if (LocalStorage.IsShowFatiguePrompt && !isShowFatiguePrompt)
        {
            // Sets up the prompt only when storage asks for it and this view has not already done
            // so.
            InitPlayerFatiguePrompt();
        }

        //EventCenter
        EventCenter.AddEventHandler(EventID.Event_OpenMic, OnOpenMic);
        EventCenter.AddEventHandler(EventID.Event_CloseMic, OnCloseMic);
        EventCenter.AddEventHandler(EventID.Event_CloseResultPanel, CloseResultPanel);
        EventCenter.AddEventHandler(EventID.Event_Continue, OnContinueButtonEvent);
    }

    /// <summary>
    /// Stores the relief message and sets isShowFatiguePrompt when LocalStorage holds one. OnInit
    /// also subscribes this method to LocalStorage.PlayerFatiguePrompt, so later prompts pass
    /// through here too.
    /// </summary>
    private void InitPlayerFatiguePrompt()
    {
        if (LocalStorage.SysReliefMsg != null)
        {
            Logger.Log("MainGameViewContruller: InitPlayerFatiguePrompt");
            isShowFatiguePrompt = true;
            strFatiguePrompt = LocalStorage.SysReliefMsg;
        }
    }


    void Update()
    {
        UpdateNetworkState();
        SetClockNumber();

        SetTipNumber();

        UpdateMic();

        // On Android, Unity reports the back button as KeyCode.Escape, so it also opens the exit
        // alert.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            Alert.ShowExitAlert();
    }

    /// <summary>
    /// Removes each handler that OnInit and Start added to psd, PlayerDataMgr, LocalStorage and
    /// EventCenter, so those events stop reaching this destroyed view. It also stops cloud voice
    /// playback and destroys the pool manager if one exists.
    /// </summary>
    void OnDestroy()
    {
        psd.OnDataLayerMessage -= OnDataLayerMessage;
        PlayerDataMgr.Instance.OnDataLayerMessage -= OnDataLayerMessage;
        LocalStorage.CoinChanged -= SetMyMoney;
        LocalStorage.LocalBrokeShopConfigChanged -= LocalBrokeShopConfigChanged;
        //玩家防沉迷
        LocalStorage.PlayerFatiguePrompt -= InitPlayerFatiguePrompt;

        EventCenter.RemoveEventHandler(EventID.Event_OpenMic, OnOpenMic);
        EventCenter.RemoveEventHandler(EventID.Event_CloseMic, OnCloseMic);
        EventCenter.RemoveEventHandler(EventID.Event_CloseResultPanel, CloseResultPanel);
        EventCenter.RemoveEventHandler(EventID.Event_Continue, OnContinueButtonEvent);

        GameManager.GetCloudVoiceManager().StopPlayFile();

        if (sjPoolManager != null)
        {
            sjPoolManager.Destory();
        }
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Called from Start. It routes data-layer messages from both psd and PlayerDataMgr to the same
    /// handler, follows coin, shop-config and fatigue changes, and registers the card-counter
    /// connect and disconnect handlers with the TSDK manager. C# events accept duplicates, so a
    /// second call would deliver each event twice.
    /// </summary>
    void OnInit()
    {
        psd.OnDataLayerMessage += OnDataLayerMessage;
        PlayerDataMgr.Instance.OnDataLayerMessage += OnDataLayerMessage;
        LocalStorage.CoinChanged += SetMyMoney;
        LocalStorage.LocalBrokeShopConfigChanged += LocalBrokeShopConfigChanged;

        //@ 玩家防沉迷
        LocalStorage.PlayerFatiguePrompt += InitPlayerFatiguePrompt;

        //remeber card protocol handler
        GameManager.GetTsdkManager()
            .RegisterMessageHandler<RenviNor.CRspQueryDate>(RenviNor.TSDKToUnity.OnNotifyRemeberCardConnect,
                false, OnReceiveTSDKConnect);
        GameManager.GetTsdkManager()
            .RegisterMessageHandler<RenviNor.CRspQueryDate>(RenviNor.TSDKToUnity.OnNotifyRemeberCardDisConnect,
                false, OnReceiveTSDKDisConnect);
    }

    /// <summary>
    /// Handles the reply to sitting down. For a match room that is not a breakthrough room, it
    /// first removes the match balance and any match or speed-promotion roots it finds by name. A
    /// result code of 0 only redraws the tips. Any other code shows the start button unless the
    /// clock is active, hides the card-counter button and picks a reaction by code. Four codes go
    /// to LessBean or TooMuchBean. Four others show a message and then leave for XuanChang. 11112
    /// does nothing more, and any remaining code shows a retry message.
    /// </summary>
    public void OnSitDownResult()
    {
        Logger.Log("坐下返回" + psd.SitDownResultCode);
        if (psd.isMatchRoom && !psd.isBreakthroughRoom)
        {
            //new match balance distroy
            RemoveMatchBalance(false);

            // GameObject.Find only returns active objects, so an inactive root is left in place.
            var obj = GameObject.Find("MakeAmatchRoot");
            if (obj != null)
            {
                Destroy(obj);
                obj = null;
            }

            var obj2 = GameObject.Find("SpeedPromotionRoot");
            if (obj2 != null)
            {
                Destroy(obj2);
                obj2 = null;
            }
        }

        DrawTips();
        if (psd.SitDownResultCode != 0)
        {
            startButton.gameObject.SetActive(!psd.ClockActive);

            Logger.Log("-------psd.SitDownResultCode-----startButton:" + !psd.ClockActive);
            remeberCardUIButton.gameObject.SetActive(false);

            // 10810 and 10911 are handled the same way, and so are 10811 and 10912.
            // SetChuangGuanStartUI runs only if the start button ended up active.
            if (psd.SitDownResultCode == 10810 || psd.SitDownResultCode == 10911)
            {
                Logger.Log("coin is not enough,to buy");
                LessBean();
                if (startButton.activeSelf)
                    SetChuangGuanStartUI();
            }
            else if (psd.SitDownResultCode == 10811 || psd.SitDownResultCode == 10912)
            {
                Logger.Log("coin is too many, go the high");
                TooMuchBean();
                if (startButton.activeSelf)
                    SetChuangGuanStartUI();
            }
            else if (psd.SitDownResultCode == 12805)
            {
                // The exit runs only from the message box callback. psd.ExitGame is called before
                // the asynchronous load of XuanChang.
                UIManager.GetInstance().ShowMessageBox("哎呀，这个房间已经满啦，\n开设自己的私人房邀请好友来玩吧！", delegate
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                });
            }
            else if (psd.SitDownResultCode == 11112)
            {
            }
            else if (psd.SitDownResultCode == 10818)
            {
                UIManager.GetInstance().ShowMessageBox("坐下失败，房卡不足。", delegate
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                });
            }
            else if (psd.SitDownResultCode == 10819)
            {
                UIManager.GetInstance().ShowMessageBox("今天玩的多了，休息一下明天再来玩好友房吧！", delegate
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                });
            }
            else if (psd.SitDownResultCode == 10817)
            {
                UIManager.GetInstance().ShowMessageBox("版本太低，请升级到最新版本！", delegate
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                });
            }
            else
            {
                UIManager.GetInstance().ShowMessageBox("撮合失败，请重新开始游戏。", delegate { SetChuangGuanStartUI(); });
            }
        }
    }

    /// <summary>
    /// Reacts to a coin shortage according to the IOSPrivateConfig flags, which are compared as the
    /// strings "0" and "1". With both shops at "0", a message box offers
    /// RequestBean.ShowRequestBean and the shop window. In every other case the broke-shop config
    /// is requested, and the same message appears only when the broke shop is "0" and the normal
    /// shop is "1". For example, a broke shop of "1" only sends the request and shows nothing here.
    /// </summary>
    public void LessBean()
    {
        var ios = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        if (ios.BrokeShopEnabled == "0" && ios.NormalShopEnabled == "0")
        {
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_TooLess);
            UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧", delegate { RequestBean.ShowRequestBean(); }, delegate
            {
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0);
            }, false, "quedingbutton");
        }
        else
        {
            GameManager.GetTsdkManager().RequestBrokeShopConfig(true);
            if (ios.BrokeShopEnabled == "0" && ios.NormalShopEnabled == "1")
            {
                GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_TooLess);
                UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧", delegate { RequestBean.ShowRequestBean(); }, delegate
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0);
                }, false, "quedingbutton");
            }
        }
    }

    public void TooMuchBean()
    {
        GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_TooMuch);
        UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，高倍场适合您!", delegate { });
    }

    /// <summary>
    /// Clears the table between rounds. It hides the bottom cards and cancels any pending score
    /// animation, InitGameUI and ShowGameResult, so none of them fire later on the new table. It
    /// runs InitGameUI at once and hides the balance multiple. In match rooms it also redraws the
    /// other buttons.
    /// </summary>
    public void ClearUpDesktop()
    {
        Logger.Log("Clear up desktop.");
        ClearBeneath();

        if (IsInvoking("ShowScoreAnimation"))
        {
            CancelInvoke("ShowScoreAnimation");
        }

        // The pending call is cancelled before InitGameUI runs directly, so InitGameUI runs once
        // and not twice.
        if (IsInvoking("InitGameUI"))
        {
            CancelInvoke("InitGameUI");
        }

        InitGameUI();
        HideBalanceMultipSection();

        //比赛等待界面
        if (IsInvoking("ShowGameResult"))
        {
            CancelInvoke("ShowGameResult");
        }

        if (psd.isMatchRoom)
        {
            DrawOtherButtons();
        }
    }

    /// <summary>
    /// Starts a round's display. A find-friend room resets the score board and its boxes, hides the
    /// quick-game button, shows the current multiple and starts InitFindFriendCards with 10f. It
    /// then returns, so the trump tip and CompetitionGameUI.GameStart below never run for it. Other
    /// rooms start InitMyCards with 20, or 16 in a match room, play the start sound and redraw the
    /// menu, score board and buttons.
    /// </summary>
    public void OnGameStart()
    {
        DrawTips();
        DrawHands();
        remeberCardUIButton.gameObject.SetActive(ifRemeberCardVaild);

        if (psd.IsFindFriendRoom)
        {
            ResetScoreBoard();
            InitSfScoreUI();
            ClearDuiJuBoxSf();
            HideBankerIcon();
            psd.ShowQuickGameButton(false);

            multipleSection.GetComponent<UILabel>().text = psd.MultipleNow.ToString();
            Logger.Log("multipleSection.text=" + psd.MultipleNow.ToString());
            multipleSection.Find("douzi_jia").gameObject.SetActive(true);
            StartCoroutine(InitFindFriendCards(10f));
            return;
        }
        else
        {
            InitMyCardsCoroutine = InitMyCards(!psd.isMatchRoom ? 20 : 16);
            StartCoroutine(InitMyCardsCoroutine);
            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Start);
            DrawScrollMenu();
            DrawScoreBoard(false);
            DrawOtherButtons();
            CheckRemeberCardVaild();
        }

        // A trump number of 14 is passed to NumberToCard as 1, and every other value goes through
        // unchanged. Breakthrough rooms phrase the tip by whether the banker is on the local side.
        int number = psd.bankerTrumpNumber == 14 ? 1 : psd.bankerTrumpNumber;
        string trump = NumberToCard(number);
        string trumpTip = string.Format("本局打{0}", trump);
        if (psd.isBreakthroughRoom)
        {
            trumpTip = LocalSeatHelper.IsOurSide(psd.whoIsBanker) ? string.Format("本局我方打{0}", trump) : string.Format("本局对方打{0}", trump);
        }
        GameStartTips(trumpTip);
        GetComponent<CompetitionGameUI>().GameStart();
    }

    /// <summary>
    /// Instantiates the trump tip prefab inactive and places it at height 85, or 125 when
    /// multipleScreenTip is active in the hierarchy. It then activates the prefab and shows the
    /// text as a constant tip. If the instance has no RookieGuide, it stays inactive.
    /// </summary>
    private void GameStartTips(string trump_tip)
    {
        GameObject refab_Text_TrumpTip =
            RookieGuide.Instantiate("Prefabs/Game/Text_TrumpTip");

        if (refab_Text_TrumpTip != null)
        {
            refab_Text_TrumpTip.SetActive(false);

            RookieGuide rg = refab_Text_TrumpTip.GetComponent<RookieGuide>();
            if (rg != null)
            {
                refab_Text_TrumpTip.transform.localPosition = new Vector3(0f, 85f);
                if (multipleScreenTip != null && multipleScreenTip.activeInHierarchy)
                {
                    refab_Text_TrumpTip.transform.localPosition = new Vector3(0f, 125f);
                }

                refab_Text_TrumpTip.SetActive(true);
                rg.ShowConstantTip(trump_tip);
            }
        }
    }

    public void HideSceneTip()
    {
        // Transform.Find searches the children of this object, including inactive ones, so a
        // hidden tip is removed too.
        Transform sceneTip = transform.Find("SceneTip");
        if (sceneTip != null)
        {
            Destroy(sceneTip.gameObject);
        }
    }

    /// <summary>
    /// Cancels a pending result display, removes the scene tip and then picks the request. Match
    /// rooms send MatchAndFriendRoomReady, except a breakthrough room where the player is not on
    /// the table. Every other case changes table when forceChangeTable is true and otherwise calls
    /// psd.StartOrContinue. Afterwards it hides the ticket section and the quick-game button,
    /// redraws buttons and tips, shows the breakthrough wait UI where it applies and resets the
    /// card-counter status.
    /// </summary>
    public void StartOrContinue(bool forceChangeTable)
    {
        if (IsInvoking("ShowGameResult"))
        {
            CancelInvoke("ShowGameResult");
        }

        HideSceneTip();

        var qi = false;
        if (psd.isMatchRoom)
        {
            qi = true;
            //连打不上桌
            if (psd.isBreakthroughRoom && !psd.OnTable)
            {
                qi = false;
            }
        }

        if (qi)
        {
            psd.MatchAndFriendRoomReady();
        }
        else
        {
            if (forceChangeTable)
            {
                psd.ChangeTable();
            }
            else
            {
                psd.StartOrContinue();
            }
        }

        ticketSection.gameObject.SetActive(false);
        psd.ShowQuickGameButton(false);
        Logger.Log("-----StartOrContinue----startButton:false");
        DrawOtherButtons();
        DrawTips();

        if (psd.isBreakthroughRoom)
        {
            GetComponent<CompetitionGameUI>().ShowBreatchRoomWaitUI(true);
        }

        InitRemeberCardStatus();
    }

    /// <summary>
    /// Redraws after a player leaves. If isUserExit marks index 1 or 3, the tips reset unless
    /// change-table was clicked. When forceShowStartButton is true, it clears prompts, stops the
    /// countdown, shows the start button and adds the restart tip. If it is false, the start button
    /// shows only when index 1 or 3 has exited and the clock is inactive, and it is hidden
    /// otherwise. The score board and player info are redrawn in every case.
    /// </summary>
    private void OnPlayerLeaveTable(bool forceShowStartButton = false)
    {
        Logger.Log("[OnPlayerLeaveTable].psd.ChangeTableClicked="+psd.ChangeTableClicked);
        if ((psd.isUserExit[3] || psd.isUserExit[1]))
            {
            if(!psd.ChangeTableClicked)
                {
                    ResetTips();
                }
        }

        DrawBankerIcon(0, false);
        DrawHands();



        Logger.Log("------OnPlayerLeaveTable------forceShowStartButton:" + forceShowStartButton);
        if (forceShowStartButton)
        {
            Prompt.ClearAll();
            CounterTimer.Instance.StopTimer();
            startButton.gameObject.SetActive(true);
            Logger.Log("---(1)-----OnPlayerLeaveTable,startButton:true");
            SetChuangGuanStartUI();
            FriendNoExitReStartTip();
        }
        else
            if (psd.isUserExit[3] || psd.isUserExit[1])
            {
                startButton.gameObject.SetActive(!psd.ClockActive);
                Logger.Log("---(3)-----OnPlayerLeaveTable,startButton:" + (!psd.ClockActive));
            }
            else
            {
                startButton.gameObject.SetActive(false);
                Logger.Log("---(2)-----OnPlayerLeaveTable,startButton:false");
            }
        DrawScoreBoard(false);
        DrawPlayerInfo();
    }

    /// <summary>
    /// Closes the scroll menu and clears the last-turn view. It hides the bottom cards in every
    /// status except GS_SETTLE.
    /// </summary>
    private void OnBackgroundClicked()
    {
        scrollMenu.value = false;
        if (psd.GameStatus != ZalnoMex.GAME_STATUS.GS_SETTLE)
        {
            ClearBeneath();
        }
        ClearLastTurn();
    }

    private void OnConfirmOpppnentCards(int[] cards)
    {
        // The cards are sent with the local player's seat id from PlayerDataMgr.
        psd.GameExecuteSetBeneath(cards, PlayerDataMgr.Instance.PlayerMe.seatId);
    }

    private void OnDrawCardFinished()
    {
        psd.GameExecuteDealFinish();
        DrawClock(false);
    }

    private void OnGiveUpChaoDiClick()
    {
        psd.GameExecuteGiveUpBeneath();
    }

    private void OnLastTurnButtonClicked()
    {
        if (isShowLastCards)
        {
            // A click while the last turn is already showing is ignored only during either settle
            // status. Otherwise the display is redrawn, and ClearLastTurn is scheduled again two
            // seconds later.
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE || psd.GameStatus == ZalnoMex.GAME_STATUS.GS_SETTLE_SF)
            {
                return;
            }
        }

        isShowLastCards = true;
        ShowLastCards();
        DrawClock(true);
        ShowOutCardBar(true);
        Invoke("ClearLastTurn", 2f);
    }

    private void OnOutCardButtonClicked(int[] cardsByte, int remainCardNum)
    {
        psd.GameExecuteGiveCard(cardsByte, remainCardNum);
    }

    /// <summary>
    /// The flag guard lets a timed clear and a manual clear overlap without running twice.
    /// CancelInvoke drops any timer still pending after an early clear.
    /// </summary>
    private void ClearLastTurn()
    {
        if (!isShowLastCards) return;
        CancelInvoke("ClearLastTurn");

        isShowLastCards = false;
        ClearShowLastCards();
        DrawClock(false);
        ShowOutCardBar(false);
    }

    /// <summary>
    /// Ignored while the bottom cards are already shown. Otherwise it shows them and schedules
    /// ClearBeneath after the given number of seconds.
    /// </summary>
    private void OnOpponentButtonClicked(int seconds)
    {
        if (isShowBeneathCards) return;

        ShowBeneathCards();
        Invoke("ClearBeneath", seconds);
    }


    /// <summary>
    /// Acts only while isShowBeneathCards is set. It cancels the pending timed call, removes the
    /// shown cards and hides the balance multiple section.
    /// </summary>
    public void ClearBeneath()
    {
        if (!isShowBeneathCards) return;
        CancelInvoke("ClearBeneath");

        Logger.Log("ClearBeneath    ----------------------   ClearShowBeneathCards");
        ClearShowBeneathCards();

        HideBalanceMultipSection();
    }

    public void HideBalanceMultipSection()
    {

        // Checks activeInHierarchy, so if a parent is inactive the section's own active flag is
        // left unchanged.
        if(balanceMultipleSection.gameObject.activeInHierarchy)
        {
            balanceMultipleSection.gameObject.SetActive(false);
            Logger.Log("Set balanceMultipleSection false");
        }
    }

    /// <summary>
    /// Chooses the exit prompt by context. In a game, the warning mentions ContinuousEventCoin when
    /// InLianDaRoom is true, and a match room uses its own warning. Friend rooms prompt when the
    /// owner leaves before play begins or when three seats have exited. A match player whose status
    /// is 0 or 4 leaves without a prompt. Elsewhere, a Type 27 mission with Status 0 and one or two
    /// rounds left triggers a reminder. Every leaving path calls psd.ExitGame before loading
    /// XuanChang, and friend-room paths pass true to the load.
    /// </summary>
    public void ExitGame()
    {
        if (psd.IsInGame())
        {
            string info = InLianDaRoom() ? ("现在退出会由笨笨的机器人代打到本局结束，可能会输豆豆，并需扣除" + psd.ContinuousEventCoin + "豆子补偿其他玩家") : "现在退出会由笨笨的机器人代打哟，输了可不能怪它哦！";
            if (psd.isMatchRoom)
            {
                info = "现在退出会由笨笨机器人代打，本轮结束被淘汰，被淘汰前不允许进入其它房间哦!";
            }

            UIManager.GetInstance().ShowMessageBox(info, delegate { }, delegate
            {
                psd.ExitGame();
                ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
            }, false, "quedingbutton");
        }
        else if (psd.isFriendRoom)
        {
            // All three must hold: the game has not started, RoundNum is at most 1, and the local
            // seat is the owner seat.
            if (psd.GameStatus == ZalnoMex.GAME_STATUS.GS_NOSTART && LocalStorage.FriendPrivateRoomTableInfo.RoundNum <= 1
                && PlayerDataMgr.Instance.MySeatId == LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId)
            {
                UIManager.GetInstance().ShowMessageBox("开局前退出将关闭房间，不消耗房卡!", delegate { }, delegate
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, true);
                }, false, "quedingbutton");
            }
            else
            {
                // Counts the true entries in isUserExit. For example, {false,true,true,true} gives
                // 3 and asks before closing the room, while 2 leaves straight away.
                var playerNumberExited = psd.isUserExit.Count(t => t == true);
                if (playerNumberExited == 3)
                {
                    UIManager.GetInstance().ShowMessageBox("退出将关闭房间", delegate { }, delegate
                    {
                        psd.ExitGame();
                        ToolScene.LoadSceneAnsy(SceneNames.XuanChang, true);
                    }, false, "quedingbutton");
                }
                else
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, true);
                }
            }
        }
        else if (psd.isMatchRoom)
        {
            int playerStatus = GetComponent<CompetitionGameUI>().iPlayerStatus;
            if (playerStatus == 0 || playerStatus == 4)
            {
                psd.ExitGame();
                ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
            }
            else
            {
                UIManager.GetInstance().ShowMessageBox("您当前正在比赛中，若退出则视为弃权，您确定退出吗？", delegate { }, delegate
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                }, false, "quedingbutton");
            }
        }
        else
        {
            MissionModel mission = MissionSystemController.Instance.MissionList.Find(m => m.Type == 27);
            if (mission != null)
            {
                // For example, TotalProgress 10 and CurrentProgress 8 leave 2 rounds, which
                // prompts. A value of 7 leaves 3 and exits directly, and so does a remainder of 0
                // or less.
                int remainRounds = mission.TotalProgress - mission.CurrentProgress;
                int reward = mission.RewardAmount;
                string tip = string.Format("再玩{0}局就可以领取{1}欢乐豆哦！您确定要退出吗？", remainRounds, reward);
                if (remainRounds <= 2 && remainRounds > 0 && mission.Status == 0)
                {
                    UIManager.GetInstance().ShowMessageBox(tip, delegate { }, delegate
                    {
                        psd.ExitGame();
                        ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                    }, false, "quedingbutton");
                }
                else
                {
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                }
            }
            else
            {
                psd.ExitGame();
                ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
            }
        }
    }

    #region MainGameUIController

    /// <summary>
    /// When trust begins, it closes the clock and out-card bar, redraws the buttons, removes
    /// popups, hides the background widget and sets which cards can be chosen from the trust
    /// status.
    /// </summary>
    private void OnGameTrust()
    {
        DrawClock(false);
        ShowOutCardBar(false);
        DrawOtherButtons();
        RemoveAllPopups();
        backgroundWidget.gameObject.SetActive(false);
        ToggleUnableToChooseByTrustStatus();
    }

    #endregion
}
