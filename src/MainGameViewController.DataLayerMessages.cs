/*
 * Reacts to data-layer messages by redrawing the game-table UI, using the shared game state in psd
 * and values cached in LocalStorage. OnDataLayerMessage is the single entry point: it records the
 * message type and sends each message to drawing methods and phase handlers. End of a round goes
 * through OnBalance, which uses Unity Invoke by method name to schedule the score animation, UI
 * reset, result display, rank window and match-queue polling. RemoveGameResultAndCheckMatchStatus
 * then takes match-stage results from LocalStorage.matchInfoQueue once per second and opens the
 * matching windows. On reconnect, everything is redrawn, and DisposeStartBtnOnReconnect brings the
 * result panel, pending invokes and start button back in line with the current status. The fields
 * displayingBalance and gameBalancePanel are shared by these paths.
 */
using System;
using UnityEngine;

using ZalnoMex;
using ValviDor;
using ValviDor.MainGame;
using ValviDor.Model;
using ValviDor.Model.LocalSeat;
using ValviDor.Prompt;
using ValviDor.Eliminate;
using ValviDor.Promotion;
using ValviDor.Victory;
using System.Linq;
using Message = DataLayerMessage;
using ValviDor.MakeAmatch;
using ValviDor.SpeedPromotion;
using ValviDor.Match;

public partial class MainGameViewController : MonoBehaviour
{
    #region Balance

    // 结算的界面.
    void OnBalance()
    {
		// displayingBalance stays true while the result is on screen, so UserExit and
		// FriendNoExitStartTimeOut do not leave the table during it; only the reconnect paths in
		// this code set it back to false.
		displayingBalance = true;
		scrollMenu.value = false;
		DrawScrollMenu(); // 最小化菜单
		DrawBankerIcon(0, false);
		DrawClock(false);
		DrawOtherButtons();
         
        // Other popups are closed only for a full balance; a small balance leaves them open.
        if ( ! IsSmallBalance()) { RemoveAllPopups(); }
        
        ShowScoreChange(true, psd.TotalScore, psd.ResultTotal);

        // Ranking caches are marked for refresh only when the local seat won this round.
        if (psd.IsWinner(LocalSeat.Me)) 
        { 
            LocalStorage.RankingShouldFlush = true; 
            LocalStorage.FriendScoreRankingShouldFlush = true;
        }


        //解除正常显示 
        if (isShowBeneathCards)
        {
            // Beneath cards already on screen are cleared first so that ShowBeneathCards below
            // does not draw them a second time.
            ClearShowBeneathCards();
            Logger.Log("****************OnBalance  isShowBeneathCards = true *******************");
        }
        // SetBeneath schedules ClearBeneath 3 seconds later; cancelling it stops that pending call
        // from hiding the beneath cards shown for the result.
        CancelInvoke("ClearBeneath");

        ShowBeneathCards();
        Logger.Log("****************OnBalance  ShowBeneathCards*******************");
        PlayChaoDiSound();

        //显示结算时废牌倍数
        if ((psd.ResultMultyOfBeneathScore > 0) && (psd.BeneathScore > 0))
        {
            balanceMultipleSection.gameObject.SetActive(true);
            balanceMultipleLabel.text = psd.ResultMultyOfBeneathScore.ToString() + "倍";
        }

        // Timeline after a balance: 3 s score animation and UI reset, 6 s result display, 10 s
        // start of match polling, 11 s rank window for a finished friend room. Invoke resolves
        // methods by their string names, so renaming any of these methods silently stops the call.
        Invoke("ShowScoreAnimation", 3);
        Invoke("InitGameUI", 3);
        Invoke("ShowGameResult", 6);

        //显示本局排行榜
        if (psd.isFriendRoom)
        {
            // Any rank panel still open is hidden before the final rank window is scheduled below.
            Transform numberOfFoulsForecaseObject = transform.Find("RecordRankPanel");
            if (numberOfFoulsForecaseObject != null)
            {
                numberOfFoulsForecaseObject.GetComponent<RecordRankPanel>().HideWindow();
            }

            //针对房间最后一局进行结算操作，以防不能及时发送观察拉取
            if (LocalStorage.FriendRecordRankInfo != null)
            {
                try
                {
                    Logger.Log("LocalStorage.FriendRecordRankInfo.roomEndReson = " + LocalStorage.FriendRecordRankInfo.roomEndReson);
                    // The rank window is scheduled when the last round has been played or when
                    // roomEndReson is 1 or 2; an exception while reading these fields is only
                    // logged, and no window is scheduled.
                    if ((LocalStorage.FriendRecordRankInfo.roundNum == LocalStorage.FriendRecordRankInfo.maxRound) ||
                        (LocalStorage.FriendRecordRankInfo.roomEndReson == 1) || (LocalStorage.FriendRecordRankInfo.roomEndReson == 2))
                    {
                        Invoke("ShowRecordRankUI", 11f);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("ShowRecordRankUI Exception:" + ex.Message);
                }
            }
        }

        //匹配场延迟10s后逐秒刷新队列
        if (psd.isMatchRoom)
        {
            // Polling starts after 10 s and repeats every second. In the code shown, it is
            // cancelled only by breakthrough result 1 and restarted by queue status 9.
            InvokeRepeating("RemoveGameResultAndCheckMatchStatus", 10, 1);
        }

        //清空牌池中累积的牌
        sjPoolManager.ClearSCardPool();
        // Cards gathered in both pools during the round are released here so that the next round
        // starts with empty pools.
        sjPoolManager.ClearLCardPool();

        // The card-memory state is reset for the next round.
        InitRemeberCardStatus();
    }

    /// <summary>
    /// 开始pop ui.
    /// 检查情况1，匹配状态(提升赛)
    /// 检查情况2，淘汰赛
    /// </summary>
    void RemoveGameResultAndCheckMatchStatus()
    {
        // Breakthrough rooms are handled only through m_MyBreakthroughMatchResult and never read
        // the queue. Other rooms take at most one queued entry per call. hasShowPopup records
        // whether an eliminate or victory window was opened, which controls the fatigue prompt at
        // the end.
        Logger.Log("RemoveGameResultAndCheckMatchStatus, LocalStorage.matchInfoQueue.Count = " + LocalStorage.matchInfoQueue.Count);

        bool hasShowPopup = false;

        if (psd.isBreakthroughRoom)
        {
            //闯关结果显示
            Logger.Log("[RemoveGameResultAndCheckMatchStatus] m_MyBreakthroughMatchResult={0},m_MyHeartCount{1}", psd.m_MyBreakthroughMatchResult, LocalStorage.chuangGuanPlayerInfo.myLifeStar);
            // Result 1 stops the polling without a popup. Result 2 closes the match result and
            // opens a victory window if a reward with a positive item count exists, otherwise an
            // eliminate window for OurLevel. Result 3 always opens victory. Any other value leaves
            // polling running for the next second.
            switch (psd.m_MyBreakthroughMatchResult)
            {
                case 1:
                    if (IsInvoking("RemoveGameResultAndCheckMatchStatus"))
                    {
                        CancelInvoke("RemoveGameResultAndCheckMatchStatus");
                    }
                    break;
                case 2:
                    RemoveMatchBalance();
                    hasShowPopup = true;
                    if (psd.m_MyChuanGuanReward != null && psd.m_MyChuanGuanReward.iItemNum > 0)//完成闯关有奖励
                    {
                        // Creating the manager is the only action taken; the instance is not kept.
                        var victory = new VictoryManager();
                    }
                    else//完成闯关无奖励
                    {
                        var eliminate = new EliminateManager(psd.OurLevel);
                    }
                    break;
                case 3:
                    RemoveMatchBalance();
                    hasShowPopup = true;
                    var victory2 = new VictoryManager();
                    break;
                default:
                    break;
            }
        }
        //情况1
        //在玩家匹配阶段，且还有阶段信息时，开始播放动画
        else if (LocalStorage.matchInfoQueue.Count > 0)
        {
            RemoveMatchBalance();
            // Exactly one entry is consumed per call; three queued entries take three polling
            // ticks, about three seconds, to show.
            RenviNor.RspMatchInfo info = LocalStorage.matchInfoQueue.Dequeue();
            // After status 9 is shown, the method continues to the checks below, none of which
            // matches 9.
            if (info.iPlayerRoundStatus == 9)
            {
                Prompt.Show("小伙伴豆子不足，耐心等会儿哦！", Prompt.PromptPosition.CENTER, false, 2.0f);
                // This restarts the repeating invoke of this same method with no delay, replacing
                // the running one, so the queue is still drained at one call per second.
                CancelInvoke("RemoveGameResultAndCheckMatchStatus");
                InvokeRepeating("RemoveGameResultAndCheckMatchStatus", 0, 1);
                
            }
            // Status 0 is checked on its own, not as part of the chain below, and no later branch
            // matches it.
            if (info.iPlayerRoundStatus == 0)//begain
            {
                var tmp_MA = new MakeAmatchManager(info);
            }
            if (info.iPlayerRoundStatus == 4)//SpeedPromotion
            {
                // Status 4 does something only in speed rooms; in any other room the entry is
                // consumed without a window.
                if (psd.isSpeedRoom)
                {
                    var sp = new SpeedPromotionManager(info);
                }

            }
            else if (info.iPlayerRoundStatus == 3)//Promotion
            {
                var prom = new PromotionManager(info);
            }
            else if (info.iPlayerRoundStatus == 5)//Eliminate
            {
                // Only statuses 5 and 7 count as a final popup for the fatigue prompt check.
                hasShowPopup = true;

                var eliminator = new EliminateManager(info.iRank);
            }
            else if (info.iPlayerRoundStatus == 7)  //Victory
            {
                hasShowPopup = true;

                var victory = new VictoryManager(info);
            }
        }

        //情况3，如果已弹出结果泡泡，且有需要弹出疲劳提示的情况下，弹出提示
        if (hasShowPopup && isShowFatiguePrompt && psd.isMatchRoom)
        {
            // The fatigue prompt is shown once: both the stored flag and the local flag are
            // cleared before the message box opens, and closing the box runs an empty callback.
            Logger.Log("MainGameViewController:RemoveGameResultAndCheckMatchStatus:MatchRoom ShowGameFatiguePrompt");

            LocalStorage.IsShowFatiguePrompt = false;
            isShowFatiguePrompt = false;
            UIManager.GetInstance().ShowMessageBox(strFatiguePrompt, () => { }, false, false);
        }

    }

    void ShowBeneathUI()
    {
        // Clears the clock, tips, score board and banker icon, then draws the full-screen mask for
        // the beneath-card view; SelectOpponentCard either calls it directly or schedules it 2
        // seconds later.
        DrawClock(false);
        DrawTips();
        DrawScoreBoard(false);
        DrawBankerIcon(0, false);
        DrawFullScreenMask();
    }

    //显示排行榜窗口
    void ShowRecordRankUI()
    {
        // Removes any remaining pending call, so the rank window opens once even if it was also
        // scheduled elsewhere.
        CancelInvoke("ShowRecordRankUI");
        if (gameBalancePanel != null)
        {
            //第一局刚开始退出的时候会报错
              UIManager.GetInstance().HideWindow(gameBalancePanel.GetID);
            // The panel reference is cleared after hiding so that later checks on gameBalancePanel
            // treat the panel as gone.
            gameBalancePanel = null;
        }
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_RecordRank);
    }

    void OnContinuousEvent()
    {
        // Only event 3 is handled; the text differs depending on whether the affected chair is the
        // local player's seat.
        if (psd.ContinuousEventID == 3)  // coin is not enough
        {
            if (PlayerDataMgr.Instance.PlayerMe.seatId == psd.ContinuousEventChair)
            {
                Logger.Log("coin is not enough, game over");
                ShowTopTips("您的豆子不足，游戏结束");
            }
            else
            {
                PlayerDataVO pd = PlayerDataMgr.Instance.GetPlayerBySeadId(psd.ContinuousEventChair);
                String theName = null;
                // If no player is found for the chair, theName stays null and the message begins
                // directly with the fixed text.
                if (pd != null)
                {
                    theName = pd.nickString;
                }
                Logger.Log(theName + "coin is not enough,game is over");
                ShowTopTips(theName + "玩家豆子不足，游戏结束");
            }
        }
    }
    #endregion

    #region Utilities

    string NumberToCard(int number)
    {
        // Maps 1 to "A" and 11, 12 and 13 to "J", "Q" and "K"; every other value, such as 10, is
        // returned as its decimal digits.
        switch (number)
        {
            case 11:
                return "J";
            case 12:
                return "Q";
            case 13:
                return "K";
            case 1:
                return "A";
            default:
                return number.ToString();
        }
    }

    Vector3 GetPlayerElementCenter(int localSeatId)
    {
        // Seat 1 uses a fixed point, and seats 0, 2 and 3 offset their info root. For example, a
        // seat-0 root at (-400, 100) gives (-521, 10). Unknown seats return the origin.
        switch (localSeatId)
        {
            case 0:
               return personalInfoRoots[0].localPosition + new Vector3(-121f, -90f, 0);
            case 1:
                return new Vector3(0f,-22f, 0);
            case 2:
               return personalInfoRoots[2].localPosition + new Vector3(121f, -90f, 0);
            case 3:
               return personalInfoRoots[3].localPosition + new Vector3(-168f, -90f, 0);
            default:
                return new Vector3(0f, 0f, 0f);
        }
    }

    public bool InLianDaRoom()
    {
        // Both ends of the range count, so 10243 and 13243 both return true.
        return 10243 <= LocalStorage.SceneId && LocalStorage.SceneId <= 13243;
    }

    public bool InXiuXianRoom()
    {
        return LocalStorage.SceneId == 9243;
    }

    bool InFriendRoom()
    {
        return LocalStorage.SceneId == 18243 || LocalStorage.SceneId == 19243;
    }

    void RemoveAllPopups()
    {
        // Each window is hidden only when its component exists in the scene; chat and friend
        // requests are closed unconditionally.
        MonoBehaviour personalInfo = FindObjectOfType<PersonalInfo>();
        if (personalInfo != null)
        {
            UIManager.GetInstance().HideWindow(WindowID.WindowID_PersonalInfo);
        }

        MonoBehaviour gameSetting = FindObjectOfType<InGameSetting>();
        if (gameSetting != null)
        {
            UIManager.GetInstance().HideWindow(WindowID.WindowID_InGameSetting);
        }

        transform.GetComponent<Chat>().Close();
        FriendRequestsUI.CloseExistingInstance();
    }

    public void ShowTopTips(string txt)
    {
        // Null text is ignored, so callers may pass a missing value.
        if (txt != null) Top.Show(txt);
    }


    #endregion
    /// <summary>
    /// True only when the total crosses 80 since lastScore was taken at StartOutCard. For example,
    /// 75 to 85 gives true, but 85 to 90 gives false.
    /// </summary>
    bool ShouldShowPoAnimation { get { return lastScore < 80 && psd.TotalScore >= 80; } }
    bool IsMyLastAutoOutCard()
    {
        // True when the active local seat is 1, trust mode is off, and either this is the last
        // turn or exactly one card is left in hand.
        return ActiveLocalSeatId == 1 && (!psd.IsTrust() && (psd.GetIsLastTurn() || (psd.GetMySelfCards() != null && psd.GetMySelfCards().Length == 1)));
    }
    int ActiveLocalSeatId
    {
        get
        {
            // Maps the game phase to the local seat expected to act: the seat after the
            // anti-beneath player, the banker, the orderer, the seat on turn, or the local player.
            // Any other status returns LocalSeat.Invalid.
            switch (psd.GameStatus)
            {
                case GAME_STATUS.GS_ANTIBENEATH: return LocalSeatHelper.NextSeat(psd.whoIsAntiBeneath);
                case GAME_STATUS.GS_ORDER_GETBENEATH:
                case GAME_STATUS.GS_SET_FRIEND: return psd.whoIsBanker;
                case GAME_STATUS.GS_ANTIBENEATH_GETBENEATH:
                case GAME_STATUS.GS_ORDER_SCORE:
                case GAME_STATUS.GS_ORDER_TRUMP:
                case GAME_STATUS.GS_SET_BENEATH: return psd.whoIsOrderer;
                case GAME_STATUS.GS_GIVE:
                case GAME_STATUS.GS_GIVE_CARD_SF: return psd.whoisOnTurn;
                case GAME_STATUS.GS_ORDER:
                case GAME_STATUS.GS_CROSS: return LocalSeat.Me;
                default: return LocalSeat.Invalid;
            }
        }
    }
    /// <summary>
    /// 出过牌的玩家最终出过牌也会转换成Local数据，主要用于覆盖UI显示
    /// </summary>
    #region Card And Hands Related

    // 获取这一回合打过的牌, 从本回合首个出牌的玩家开始
    int[][] PackRealOutCard()
    {
        // Slot i holds the cards of the seat i steps after whoIsFirst, as given by
        // LocalSeatHelper.NextSeat. The array has a fixed size of 4 while the loop runs to
        // LocalSeat.Count, so the two must agree.
        int[][] oldCards = new int[4][];

        for (int i = 0; i < LocalSeat.Count; i++)
        {
            oldCards[i] = psd.m_GetBigRealCards[LocalSeatHelper.NextSeat(psd.whoIsFirst, i)];
        }
        return oldCards;
    }

    #endregion

    public void OnDataLayerMessage(DataLayerMessage type)
    {
         Logger.Log("MainGameViewController OnDataLayerMessage type = " + type);

        // The current message type is kept in _messageType before dispatch, so other members can
        // read which message is being handled.
        _messageType = type;
        switch (type)
        {
            case Message.Initialize:
                DrawScoreBoard(false);
                break;
            case Message.SitDown: OnSitDownResult(); break;
            case Message.GameStart:
                ClearUpDesktop(); // 没什么用.
                // Match rooms start the game 4 seconds late, while other rooms start at once;
                // breakthrough rooms also close the previous match result immediately.
                if (psd.isMatchRoom)
                {
                    Invoke("OnGameStart", 4);
                    if (psd.isBreakthroughRoom)
                    {
                        RemoveMatchBalance(false);//闯关关闭上局匹配结果UI
                    }
                }
                else
                {
                    OnGameStart();
                }
                break;

            case Message.HandUp:
                // 出牌.
                DrawHands();
                break;

            case Message.PlayerInfoChanged:
                DrawPlayerInfo();
                break;
            case Message.Balance:
                OnBalance();
                break;
            case Message.CallOrder: DrawScoreBoard(true); CallOrder(); break;
            case Message.SelectOpponentCard:
                // In the anti-beneath get-beneath phase, the clock stays visible and the beneath
                // UI and cards appear after 2 seconds; otherwise both appear without delay. The
                // coroutine is stored in DelayShowBeneathCardCoroutine, which is overwritten each
                // time.
                if (psd.GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
                {
                    DrawClock(true);
                    Invoke("ShowBeneathUI", 2);
                    DelayShowBeneathCardCoroutine = DelayShowBeneathCard(2);
                    StartCoroutine(DelayShowBeneathCardCoroutine);
                }
                else
                {
                    ShowBeneathUI();
                    DelayShowBeneathCardCoroutine = DelayShowBeneathCard(0);
                    StartCoroutine(DelayShowBeneathCardCoroutine);
                }
                break;

            case Message.ConfirmBeneath:
                DrawClock(false);
                DrawTips();           // 清除所有小提示
                DrawFullScreenMask(); // 无全屏遮罩
                ConfirmBeneath(); // 装满牌，组装好牌，底牌评分
                break;
            case Message.TimerOutAutoKouDi: // 出底定时器结束自动扣底，要弄扣着3张为..
                // When the beneath timer runs out, ClickKouDi(true) is passed as the action to
                // run, along with the number of beneath cards to hold.
                TimerOutAutoKouPai(psd.Beneath_BeneathCardsNum, () => ClickKouDi(true));
                break;
            // Game I & II
            case Message.AntiBeneath:
                DrawScoreBoard(true);
                if (psd.GameStatus == GAME_STATUS.GS_ANTIBENEATH)
                    DrawClock(false);
                DrawTips();
                AntiBeneath();
                break;
            case Message.QuitAnti:
                DrawClock(false);
                // When the local player was the anti-beneath seat, the tips are redrawn 2 seconds
                // later instead of right away.
                if (psd.whoIsAntiBeneath == LocalSeat.Me)
                    Invoke("DrawTips", 2);
                else
                    DrawTips();
                QuiteAnti(true);
                break;
            case Message.UpdateCrossStatus:
                InitCrossUI();
                DrawClock(false);
                DrawTips();
                DrawScoreBoard(true);
                UpdateCrossUIAndCards(psd.WhoIsCross, false);
                break;
            case Message.TimerOutAutoCross:
                // The cross timeout passes a fixed count of 5 and ClickCross as the action.
                TimerOutAutoKouPai(5, () => ClickCross());
                break;
            case Message.CrossTips:
                ShowCrossTips();
                break;
            case Message.LibertyMultipleStart:
                UpdateCrossUIAndCards(LocalSeat.Me, false);
                DrawTips();
                playedThrowCardFailedAnimation = false;
                DrawClock(false);
                MultipleShow();
                break;
            case Message.ProcessLibertyMultiple:
                MultipleProcess();
                break;
            case Message.LibertyMultipleEnd:
                StartCoroutine(MultipleTip(psd.MultipleWaitTime));
                DrawClock(true);
                break;

            case Message.StartOutCard:
                UpdateCrossUIAndCards(LocalSeat.Me, false);
                DrawTips();
                playedThrowCardFailedAnimation = false;
                // lastScore is captured here so that ShouldShowPoAnimation can detect the total
                // crossing 80 during the card play that follows.
                lastScore = psd.TotalScore;
                StartCoroutine(MultipleTip());
                DrawClock(false);   // 不需要于此无关的.
				// A tuolaji.isShow value of 0 starts card play directly and a value of 1 runs the
				// IsTuolaji coroutine; a null tuolaji or any other value starts neither here.
				IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
				if (config.tuolaji != null) {
					if(config.tuolaji.isShow == 0){
                        StartOutCard();
                        ShowOutCardBar(false);
					}else if(config.tuolaji.isShow == 1){ // 双倍特权产品诉求
						StartCoroutine(IsTuolaji());
					}
				}
                DrawScrollMenu();     // 倍数和托管图标展示
                DrawOtherButtons();   // 其他两个人的出牌状态图标
                break;
            case Message.GiveCard:
                // The clock stays visible only when isShowLastCards is set; the card memory is
                // then updated with the cards the giver just played.
                DrawClock(isShowLastCards);     // 是自己继续出牌就显示
                DrawTips();
                GiveCard(false);
                UpdateRemeberCardBaseStatus(psd.m_GetBigRealCards[psd.WhoIsGiveThisCards], psd.WhoIsGiveThisCards);
                DrawScoreBoard(true);
                break;
            case Message.Reconnect:
                // A full redraw follows, in which hands are drawn before ReconnectCard restores
                // the last cards played. The multiple tip is skipped during GS_DOUBLE, and the
                // scene tip is hidden once the game has started.
                Logger.Log("DataLayerMessage.Reconnect GameStatus = " + psd.GameStatus);
                DrawClock(false);
                DrawScrollMenu();
                ResetTips();
                DrawTips();
                DrawScoreBoard(false);
                DrawOtherButtons();
                DrawTicket();
                DrawFullScreenMask();
                DrawBankerIcon(0);
                DrawHands();
                ReconnectCard(); // 已装好牌, 最后一次出牌.
                DrawPlayerInfo(); // 重连不会GC, 只需要绘制数据内的自己.
                HideBalanceMultipSection(); // 重连需要隐藏倍数架构
                Logger.Log("DataLayerMessage.Reconnect, balanceMultipleSection----false");
                DisposeStartBtnOnReconnect();
                if (psd.GameStatus != GAME_STATUS.GS_DOUBLE)
                {
                    StartCoroutine(MultipleTip());
                }
                if (psd.GameStatus != GAME_STATUS.GS_NOSTART) HideSceneTip();
                
                break;
            case Message.EnterTrust:
                OnGameTrust();
                break;
            case Message.NewGiveRound:
                playedThrowCardFailedAnimation = false;
                DrawOtherButtons();
                DrawClock(false);               // 不需要于此无关的.

                // 清除四家.
                if (!psd.GetIsLastTurn())
                {
                    SetBigSpriteVisible(false);
                    DuiziUIShow(false);
                    ClearOutCards();
                }
                ShowOutCardBar(false);
                break;

            case Message.UserExit:
                Logger.Log("DataLayerMessage.UserExit displayingBalance = " + displayingBalance);
                // Exit messages are ignored while a result is on screen; the argument is true
                // unless the player pressed change table.
                if ( ! displayingBalance) { OnPlayerLeaveTable(!psd.ChangeTableClicked); }
                break;

            case Message.ReconnectMainServer: // 这部分目前只测试过登陆到乱斗场状态的逻辑
                ReconnectMainServer();
                break;

            case Message.ContinuousEvent:
                OnContinuousEvent();
                break;
            case Message.FriendNoExit:
                StartCoroutine(FriendNoExitTip());
                break;
            case Message.FriendNoExitStartTimeOut:
                // This does nothing while a result is shown. Otherwise the player leaves the
                // table, and confirming the box requests a table change with 1 if the SDK manager
                // exists.
                if (!displayingBalance)
                {
                    OnPlayerLeaveTable(false);
                    UIManager.GetInstance().ShowMessageBox("撮合失败，请重新开始游戏。", () =>
                    {
                        if (GameManager.GetTsdkManager())
                        {
                            GameManager.GetTsdkManager().ChangeTable(1);
                         }
                    },false,false);
                }
                break;

            case Message.RemeberCardInfoList:// 记牌器
                Logger.Log("beyond DataLayerMessage.RemeberCardInfoList");
                UpdateRemeberInfo();
                break;
            case Message.OrderScoreStart:
                // The call-score group is visible only when the active seat is the local player;
                // the server start seat is converted to a local seat before the tip is placed.
                findFriendJiaoFenGroup.SetActive(ActiveLocalSeatId == LocalSeat.Me);
                InitScoreUI();
                HideScoreTips();
                DrawClock(false);
                ShowScoreTips(psd.GetLocalSeatFrom(psd.m_nStartSeatID), psd.m_nScore);
                break;
            case Message.OrderScore://(叫牌且不退出)
                OrderScore(false);
                break;
            case Message.QuitOrderScore:
                OrderScore(true);
                break;
            case Message.OrderTrumpStart:
                // The score and pass tips of every seat are hidden before trump is chosen.
                for (int i = 0; i < LocalSeat.Count; ++i)
                {
                    scoreTips[i].gameObject.SetActive(false);
                    bujiaoTips[i].SetActive(false);
                }
                if (psd.whoIsBanker == LocalSeat.Me)
                {
                    findFriendDingZhuGroup.SetActive(true);
                    SetDingZhuBarShapeNumber();
                }
                findFriendJiaoFenGroup.SetActive(false);
                DrawClock(false);                          // 不需要于此无关的.
                DrawTips();
                break;
            case Message.OrderTrump:
                if (psd.whoIsBanker == LocalSeat.Me)
                    findFriendDingZhuGroup.SetActive(false);
                // The outgoing card pool is cleared before the order cards are shown and the hand
                // is rebuilt.
                sjPoolManager.ClearOutCardPool();
                ShowOrderCardSf();
                UpdateMyCardsData();
                UpdateMyCardUI();
                break;
            case Message.SetBeneathStart:
                DrawClock(false);                               // 不需要于此无关的.
                DrawTips();
                DelayShowBeneathCardCoroutine = DelayShowBeneathCard(0);
                StartCoroutine(DelayShowBeneathCardCoroutine);
                break;
            case Message.SetBeneath:
                // Selection and hold controls are cleared only for the anti-beneath player. The
                // beneath cards are then shown and cleared 3 seconds later unless a balance
                // cancels that first.
                if (psd.whoIsAntiBeneath == LocalSeat.Me)
                {
                    ClearSelectedCard();
                    kouDiSelectingNum.gameObject.SetActive(false);
                    kouDiBtn.gameObject.SetActive(false);
                }
                ShowBeneathCards();
                Invoke("ClearBeneath", 3);
                UpdateMyCardsData();
                UpdateMyCardUI();
                break;
            case Message.SetFriendStart:
                // Only the banker sees the clock and the friend-setting panel; every other seat
                // has its tips and clock cleared.
                if (psd.whoIsBanker != LocalSeat.Me)
                {
                    DrawTips();             // 清除所有小提示
                    DrawClock(false);
                }
                else
                {
                    DrawClock(true);
                    ShowSetFriendPanel();
                }
                break;
            case Message.SetFriend:
                DestroySetFriendObj();
                ShowFriendCard();
                break;
            case Message.GiveCardStartSf:
                DrawTips();             // 清除所有小提示
                DrawClock(false);
                StartOutCard();
                ShowOutCardBar(false);
                DrawScrollMenu();     // 倍数和托管图标展示
                DrawOtherButtons();   // 其他两个人的出牌状态图标
                break;
            case Message.GiveCardSf:
                DrawClock(isShowLastCards);             // 是自己继续出牌就显示
                DrawTips();
                GiveCard(false);
                UpdateRemeberCardBaseStatus(psd.m_GetBigRealCards[psd.WhoIsGiveThisCards], psd.WhoIsGiveThisCards);
                break;
            case Message.AddScoreSf:
                // The server seat is converted to a local seat before it is used as the index into
                // score.
                if (psd.m_nSeatID != -1)
                {
                    int localSeatId = psd.GetLocalSeatFrom(psd.m_nSeatID);
                    score[localSeatId].gameObject.SetActive(true);
                    FriendScoreChange(score[localSeatId].transform, psd.m_nAddScore, psd.m_nTotalScore, true);
                }
                else//无主动得分，则一定是蒙底得分
                {
                    DrawPoAnimationSf();
                    FriendScoreChange(findFriendScoreValue.transform, psd.m_nAddScore, psd.m_nNonBankerTotalScore);
                }
                break;
            case Message.FriendAppearSF:
                // The non-banker score is redrawn with the same value as both change and total,
                // then the friend icon, card effect and Po animation are shown.
                HideNonBankerScore();
                FriendScoreChange(findFriendScoreValue.transform, psd.m_nNonBankerTotalScore, psd.m_nNonBankerTotalScore);
                DrawFriendIcon();
                DrawFriendCardEffect();
                DrawPoAnimationSf();
                break;
            case Message.SettleResuleSF:
                // The result is blocked at once, although the settle view opens only 2.5 seconds
                // later, so exit messages in that gap are ignored.
                displayingBalance = true;
                Invoke("SettleResuleSF", 2.5f);
                break;
            case Message.ReconnectSF:
                Logger.Log("DataLayerMessage.ReconnectSF GameStatus = " + psd.GameStatus);
                DrawClock(false);
                DrawScrollMenu();
                ResetTips();
                DrawTips();
                DrawScoreBoard(false);
                DrawOtherButtons();
                DrawTicket();
                DrawFullScreenMask();
                // The current score m_nScore is passed to DrawBankerIcon, unlike the plain
                // Reconnect path, which passes 0.
                DrawBankerIcon(psd.m_nScore);//若分数为0，则false 只恢复好友牌
                DrawFriendIcon();
                DrawHands();
                ReconnectCard(); // 已装好牌, 最后一次出牌.
                DrawPlayerInfo(); // 重连不会GC, 只需要绘制数据内的自己.
                DrawScoreBoardSF();
                HideScoreTips();
                findFriendDingZhuGroup.SetActive(false);
                DestroySetFriendObj();
                // After the shared redraw, only the current phase's controls are restored: calling
                // score, the banker's trump bar, the start button when the clock is idle, or the
                // banker's friend panel.
                switch (psd.GameStatus)
                {
                    case GAME_STATUS.GS_ORDER_SCORE:
                        InitScoreUI();
                        OrderScore(false);
                        break;
                    case GAME_STATUS.GS_ORDER_TRUMP:
                        findFriendJiaoFenGroup.SetActive(false);
                        if (psd.whoIsBanker == LocalSeat.Me)
                        {
                            findFriendDingZhuGroup.SetActive(true);
                            SetDingZhuBarShapeNumber();
                        }
                        break;
                    case GAME_STATUS.GS_NOSTART:
						Logger.Log("DataLayerMessage.ReconnectSF:GAME_STATUS.GS_NOSTART  psd.ClockActive:" + psd.ClockActive + " ----startButton:" + startButton.gameObject.activeSelf);
						startButton.gameObject.SetActive(!psd.ClockActive);
						Logger.Log ("DataLayerMessage.ReconnectSF:GAME_STATUS.GS_NOSTART --startButton:" + startButton.gameObject.activeSelf);
                        break;
                    case GAME_STATUS.GS_SET_FRIEND:
                        if (psd.GameStatus == GAME_STATUS.GS_SET_FRIEND && psd.whoIsBanker == LocalSeat.Me)
                        {
                            DrawClock(true);
                            ShowSetFriendPanel();
                        }
                        break;
                     default:
                        break;
                }
                // A result panel left from before the reconnect is closed, and displayingBalance
                // is reset with it.
                if (gameBalancePanel != null)
                {
                    UIManager.GetInstance().HideWindow(gameBalancePanel.GetID);
                    gameBalancePanel = null;
                    if (displayingBalance)
                    {
                        displayingBalance = false;
                    }
                }
                if (psd.GameStatus != GAME_STATUS.GS_NOSTART) HideSceneTip();
                // Pending delayed calls of this mode are cancelled so that they do not run on the
                // restored table.
                CancelSfInvoke();
                break;
            case Message.SettleConfig:
                // The bracket tags in the text colour the ticket, base score and win/lose cap
                // values in the label.
                ShowTopTips(string.Format("本局门票[c][f8ea5b]{0}[-][/c]豆,底分[c][f8ea5b]{1}[-][/c],输赢封顶[c][f8ea5b]{2}[-][/c]豆", psd.m_iTicketSf, psd.m_iScoreToMoney, psd.m_iMaxWinLose));
                break;
            case Message.OrderScoreReward:
                ShowScoreRewardSfAnimation();
                ShowScreenTipSf(string.Format("勇气可嘉 \n 每人给予庄家[c][f8ea5b]{0}[-][/c]欢乐豆奖励", psd.m_iEachReward));
                break;
            case Message.FriendRoomVoteResult:
                // When nAgree is 0, the refusing seat's player is named and the dismiss window
                // closes. Otherwise the vote is recorded, and the window closes only when nVoteEnd
                // is 1.
                if (psd.nAgree == 0)
                {
                    PlayerDataVO p = PlayerDataMgr.Instance.GetPlayerBySeadId(psd.nEndGameSeatID);
                    Prompt.Show(string.Format("【{0}】拒绝解散对局", p.nickString), Prompt.PromptPosition.CENTER, false, 2.0f);
                    UIManager.GetInstance().HideWindow(WindowID.WindowID_Dismiss);
                    break;
                }
                else
                {
                    LocalStorage.VoteResult(psd.nEndGameSeatID);
                    if (psd.nVoteEnd == 1)
                    {
                        UIManager.GetInstance().HideWindow(WindowID.WindowID_Dismiss);
                    }
                }
                break;
            case Message.ChuangGuanContinuousEvent:
                // This message is accepted without any action; unlisted types reach the default
                // branch and are only logged.
                break;
            default: Logger.Log("unhandled message " + type); break;
        }
    }

    public void DisposeStartBtnOnReconnect()
    {
        // A leftover result panel is closed and displayingBalance is reset, the same way as in
        // ReconnectSF.
        if (gameBalancePanel != null)
        {
            UIManager.GetInstance().HideWindow(gameBalancePanel.GetID);
            gameBalancePanel = null;
            if (displayingBalance)
            {
                displayingBalance = false;
            }
        }
        Logger.Log("DataLayerMessage.Reconnect startButton:" + startButton.gameObject.activeSelf);
        // Outside GS_CONTINUOUS, the score animation and result display still pending from
        // OnBalance are cancelled so that they do not appear after reconnecting.
        if (psd.GameStatus != GAME_STATUS.GS_CONTINUOUS)
        {
            if (IsInvoking("ShowScoreAnimation"))
            {
                CancelInvoke("ShowScoreAnimation");
            }
            if (IsInvoking("ShowGameResult"))
            {
                CancelInvoke("ShowGameResult");
            }
            displayingBalance = false;
            if (psd.GameStatus == GAME_STATUS.GS_NOSTART)
            {
                // The start button appears only when no start clock is running.
                if ( ! psd.ClockActive)
                { 
                    startButton.gameObject.SetActive(true);
                    Logger.Log("DataLayerMessage.Reconnect ---(1)--startButton:true");
                    if (psd.isBreakthroughRoom)
                    {
                        Logger.Log("myCardLevel={0},myLifeStar={1},myRoundCount={2},myPassCount={3}", LocalStorage.chuangGuanPlayerInfo.myCardLevel, LocalStorage.chuangGuanPlayerInfo.myLifeStar, LocalStorage.chuangGuanPlayerInfo.myRoundCount, LocalStorage.chuangGuanPlayerInfo.myPassCount);
                        // For a breakthrough room waiting for a player, the level panel is shown
                        // only if no hand is raised and the anchor "competition/levelCardPanelPos"
                        // exists; the start button is then moved to (0, -50). Otherwise the level
                        // panel is hidden.
                        if (LevelPanelType.Wait_For_Find_Player == LevelPanel._currentType)
                        {
                            bool isOneHandUp = false;
                            for (int i = 0; i < hands.Length; i++)
                            {
                                if (hands[i] != null && hands[i].gameObject.activeInHierarchy)
                                {
                                    isOneHandUp = true;
                                    break;
                                }
                            }
                            Logger.Log("DataLayerMessage.Reconnect, isOneHandUp=" + isOneHandUp);
                            Transform ParentCoinParent = transform.FindChild("competition/levelCardPanelPos");
                            if (!isOneHandUp && ParentCoinParent != null)
                            {
                                //更新startBtn的位置信息
                                startButton.transform.localPosition = new Vector3(0, -50f, 0);
                                UIManager.GetInstance().ShowWindow(WindowID.WindowID_LevelCardsPanel, ParentCoinParent, LocalStorage.chuangGuanPlayerInfo.myCardLevel, LevelPanelType.Wait_For_Find_Player, false);
                            }
                            else
                            {
                                UIManager.GetInstance().HideWindow(WindowID.WindowID_LevelCardsPanel);
                            }

                        }
                        Logger.Log("DataLayerMessage.Reconnect ---(1)--ChuangGuan--_currentType={0}--startButton:{1}", LevelPanel._currentType, startButton.activeSelf);
                    }
                }
            }
            else if (psd.isBreakthroughRoom && LevelPanelType.Wait_For_Find_Player == LevelPanel._currentType && psd.GameStatus != GAME_STATUS.GS_NOSTART)
            {
                // A breakthrough level panel still open after the game has started is hidden.
                UIManager.GetInstance().HideWindow(WindowID.WindowID_LevelCardsPanel);
            }
        }
        else
        {
            if (!displayingBalance)
            {
                startButton.gameObject.SetActive(!psd.ClockActive);
                Logger.Log("DataLayerMessage.Reconnect ---(2)--startButton:" + !psd.ClockActive);
            }
        }

        // Runs last and overrides the branches above: in any status other than GS_NOSTART, the
        // start button is hidden.
        if (psd.GameStatus != GAME_STATUS.GS_NOSTART)
        {
            startButton.gameObject.SetActive(false);
            Logger.Log("DataLayerMessage.Reconnect--(3), startButton:false");
        }
    }

    public void SetChuangGuanStartUI()
    {
        //更新startBtn的位置信息
        if (psd.isBreakthroughRoom)
        {
            // Same layout rule as the reconnect path, with one addition: the level panel is shown
            // only while the start button is active and no hand is raised.
            bool isOneHandUp = false;
            for (int i = 0; i < hands.Length; i++)
            {
                if (hands[i].gameObject.activeInHierarchy)
                {
                    isOneHandUp = true;
                    break;
                }
            }
            Logger.Log("[SetChuangGuanStartUI] isOneHandUp=" + isOneHandUp);
            Transform ParentCoinParent = transform.FindChild("competition/levelCardPanelPos");
            if (!isOneHandUp && ParentCoinParent != null && startButton.gameObject.activeInHierarchy)
            {
                startButton.transform.localPosition = new Vector3(0, -50f, 0);
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_LevelCardsPanel, ParentCoinParent, LocalStorage.chuangGuanPlayerInfo.myCardLevel, LevelPanelType.Wait_For_Find_Player, false);
            }
            else
            {
                UIManager.GetInstance().HideWindow(WindowID.WindowID_LevelCardsPanel);
            }
        }
    }
}
