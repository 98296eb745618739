/*
 * Drives the single-player table UI: the bottom-left action buttons, the suit-calling buttons, the
 * countdown clock, the score and multiple board, and the calling effects. Awake looks up child
 * nodes and wires button clicks. Start subscribes to events on the local player and on every seat,
 * so game-state changes arrive as callbacks such as OnCKBottomStart, OnStartGiveCard,
 * OnNewGiveRound and OnBalance. Button handlers read the selected cards from CardPanel and check
 * them against the shared GameData state. They then hand the cards to the local player as a
 * StateParam of card bytes, or ask SingleGameManager to move to a new state. Timed hiding and the
 * clock ticks run through the manager's timer callbacks, which receive their target through the
 * args array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValviDor.MainGame;
using UnityEngine;

namespace SingleGame
{
    public class GamePanel : MonoBehaviour
    {
        [Header("按钮")]
        public Transform btn_QuickGame;
        public Transform btn_XiaLa;
        public Transform btn_KouDi;
        public Transform btn_PlayCard;
        public Transform btn_KanDiPai;
        public Transform btn_ShangLun;
        public Transform btn_ChongXinFaPai;
        [Header("可变动Lab文案")]
        public Transform lab_LouDiPaiExt;
        public Transform lab_FindInTip;
        [Header("提示")]
        public Transform tip_Scene;
        public Transform tip_OneChoice;
        [Header("标记")]
        public GameObject spr_Beishu;
        public GameObject spr_Ticket;
        [Header("亮主组件")]
        public Transform btns_QiangZhuGroup;

        //系统相关
        SingleGameManager _GameManager;
        UIRoot uiRoot;

        /// <summary>
        /// FindObjectOfType returns the first active instance found, so these refer to whichever
        /// PlayerPanel and CardPanel the scene yields first.
        /// </summary>
        PlayerPanel _PlayerPanel;
        CardPanel _CardPanel;

        // 倒计时
        Transform clockSection;
        Transform clock;
        float ClockTime;
        TweenRotation _clockRotation;
        Animator _clockAni;
        UILabel clockNumberLabel;
        /// <summary>
        /// Last second number written to the clock label; a tick rewrites the text and may play a
        /// sound only when its number differs from this one.
        /// </summary>
        float lastClockNumber;

        // 对局分数面板
        Transform scoreBoard;
        /// <summary>
        /// Index 0 pairs with the Label_w, Label_wofang and Sprite_wofang nodes, and index 1 with
        /// the Label_d, Label_duifang and Sprite_duifang nodes.
        /// </summary>
        UILabel[] sidesLabel;
        UILabel[] sidesLevelLabel;
        UISprite[] sidesMainSuitPattern;
        Transform scoreSection;
        Transform multipleSection;
        Transform btn_MultipleDetail;
        Transform tip_MultipleDetail;
        UILabel lab_PublicMultiple;
        UILabel lab_MineMultiple;
        UILabel lab_RivalMultiple;
        UILabel lab_TotalMultiple;

        float lastMultiple;//上一次倍数
        int lastScore;//上一次分数

        // 亮主面板
        Transform[] btns_CallOrder = new Transform[5];
        /// <summary>
        /// Indexed by GameData.OrderShape, so the shape must be 0 to 4 when the score board picks
        /// the trump suit sprite.
        /// </summary>
        readonly string[] spriteNameArray = { "NT_right", "heitao_right", "hongtao_right", "meihua_right", "fangkuai_right" };
        /// <summary>
        /// The light and gray label for each suit index 0 to 3 always receive the same count text
        /// in RefreshCallOrderUI.
        /// </summary>
        UILabel[] labs_CallOrderShapeNumLight = new UILabel[4];
        UILabel[] labs_CallOrderShapeNumGray = new UILabel[4];

        // 出牌面板
        readonly Vector3[] clockOnDeskOffset = new Vector3[4] { new Vector3(-25, -60, 0), new Vector3(0, -60, 0), new Vector3(25, -60, 0), new Vector3(65, -60, 0) };//0为左，1为上，2为右，3为自己


        /// <summary>
        /// Awake runs before Start, so all lookups and click wiring exist before Start subscribes
        /// to game events. EventDelegate.Set replaces any handlers already on a button's onClick
        /// list, so each button keeps only the handler set here.
        /// </summary>
        private void Awake()
        {
            _GameManager = SingleGameManager.Instance;
            uiRoot = UIManager.GetInstance().uiroot;
            _PlayerPanel = FindObjectOfType<PlayerPanel>();
            _CardPanel = FindObjectOfType<CardPanel>();

            EventDelegate.Set(btn_QuickGame.GetComponent<UIButton>().onClick, ClickGameStart);
            EventDelegate.Set(btn_XiaLa.GetComponent<UIButton>().onClick, ClickXiaLa);
            EventDelegate.Set(btn_KouDi.GetComponent<UIButton>().onClick, ClickKouDi);
            EventDelegate.Set(btn_PlayCard.GetComponent<UIButton>().onClick, ClickPlayCard);
            EventDelegate.Set(btn_KanDiPai.GetComponent<UIButton>().onClick, ClickKanDiPai);
            EventDelegate.Set(btn_ShangLun.GetComponent<UIButton>().onClick, ClickShangLun);
            EventDelegate.Set(btn_ChongXinFaPai.GetComponent<UIButton>().onClick, ClickChongXinFaPai);

            // These initializers cache child nodes by path; a renamed node makes Find return null,
            // and the GetComponent call that follows then throws.
            InitCallOrderUI();
            InitClock();
            InitScoreBoard();
        }

        void Start()
        {
            // The local player's countdown, bottom-start and play events all restart the clock
            // through DrawClock.
            _GameManager.GetPlayerManager().GetMySelf().OnCallCountdown += DrawClock;
            // Delegates run in the order they were added, so on OnCKBottomStart the buttons are
            // updated before DrawClock positions the countdown.
            _GameManager.GetPlayerManager().GetMySelf().OnCKBottomStart += OnCKBottomStart;
            _GameManager.GetPlayerManager().GetMySelf().OnCKBottomStart += DrawClock;
            _GameManager.GetPlayerManager().GetMySelf().OnCallOrder += OnCallOrderTip;
            _GameManager.GetPlayerManager().GetMySelf().OnGiveCard += DrawClock;

            // Only the local player's OnBalance is subscribed, so the end-of-hand refresh is
            // attached once.
            _GameManager.GetPlayerManager().GetMySelf().OnBalance += OnBalance;
            // The robots' calls and plays reach the panel as well as mine, and so do everyone's
            // start of play and tricks.
            for (int i = 0; i < PlayerManager.MaxPlayerNum; i++)
            {
                Player player = _GameManager.GetPlayerManager().GetPlayer(i);
                // The local player's OnCallOrder and OnGiveCard were added above, so here only
                // seats that are Robot instances add them.
                if (player is Robot)
                {
                    player.OnCallOrder += OnCallOrderTip;
                    player.OnGiveCard += DrawClock;
                }
                // Every seat adds these two handlers, so they run for each seat that raises the
                // event.
                player.OnStartGiveCard += OnStartGiveCard;
                player.OnNewGiveRound += OnNewGiveRound;
            }
        }

        #region 左下角按钮处理

        /// <summary>
        /// Hides the start button and asks the manager to begin a game; OnBalance shows the button
        /// again when the hand ends.
        /// </summary>
        void ClickGameStart()
        {
            btn_QuickGame.gameObject.SetActive(false);
            _GameManager.OnPanelToData(StateEnum.GameStart);
        }

        // 下啦
        void ClickXiaLa()
        {
            // The ShangLun button's visibility decides the new state of both buttons, so they
            // toggle together: both hidden become shown, both shown become hidden.
            bool isShow = !btn_ShangLun.gameObject.activeSelf;
            btn_KanDiPai.gameObject.SetActive(isShow);
            btn_ShangLun.gameObject.SetActive(isShow);
        }

        // 扣底
        void ClickKouDi()
        {
            // Requires exactly GameData.BeneathCardsNum selected cards; no selection or any other
            // count shows a prompt and leaves the button visible.
            ValviDor.Model.UpCard[] selectCards = UpCardTools.GetSelectingCard(_CardPanel.MyCards);
            if (selectCards == null || selectCards.Length != GameData.BeneathCardsNum)
            {
                Prompt.Show(string.Format("请选择{0}张牌扣底", GameData.BeneathCardsNum));
                return;
            }
            // The button is hidden and GameDataFunc.OnCKBottomConfirm runs before the local player
            // changes state with the chosen cards as bytes.
            btn_KouDi.gameObject.SetActive(false);
            GameDataFunc.OnCKBottomConfirm();
            _GameManager.GetPlayerManager().GetMySelf().ChangeState(StateEnum.CKBottomConfirm, ToStateParam(selectCards));
        }

        // 出牌
        void ClickPlayCard()
        {
            // Ignored unless GameStatus is GiveCard and the turn seat equals the local player's
            // seat.
            MySelf me = _GameManager.GetPlayerManager().GetMySelf();
            if (GameData.GameStatus != StateEnum.GiveCard || GameData.WhoIsOnTurn != me.SeatId)
                return;
            ValviDor.Model.UpCard[] myCards = _CardPanel.MyCards;
            ValviDor.Model.UpCard[] selectCards = UpCardTools.GetSelectingCard(myCards);
            if (selectCards == null)
            {
                Prompt.Show("请选择要出的牌");
                return;
            }
            bool isValid;
            // 首家出牌只看所选的牌，跟牌要按首家的牌
            if (GameData.WhoIsFirst == me.SeatId)
            {
                isValid = ValviDor.Rules.Facade.Deal.Valid(myCards, (byte)GameData.OrderShape, (byte)GameData.BankerTrumpNumber);
            }
            else
            {
                // A follower is checked against the first player's cards, stored as ints in
                // GetBigRealCards and turned back into UpCard through a byte cast, so each value
                // must fit 0 to 255 to survive the cast.
                int[] firstCards = GameData.GetBigRealCards[GameData.WhoIsFirst];
                ValviDor.Model.UpCard[] realGiveCards = new ValviDor.Model.UpCard[firstCards.Length];
                for (int i = 0; i < firstCards.Length; i++)
                {
                    realGiveCards[i] = UpCardTools.ByteToCard((byte)firstCards[i]);
                }
                isValid = ValviDor.Rules.Facade.Deal.Valid(realGiveCards, myCards, (byte)GameData.OrderShape, (byte)GameData.BankerTrumpNumber);
            }
            if (!isValid)
            {
                Prompt.Show("所选的牌不符合出牌规则");
                return;
            }
            // On success the cards go to the local player as a GiveCard state change, then the
            // hand is redrawn and DrawClock recomputes the countdown from the updated GameData.
            me.ChangeState(StateEnum.GiveCard, ToStateParam(selectCards));
            _CardPanel.RefreshMyCards();
            DrawClock();
        }

        // 看底牌
        void ClickKanDiPai()
        {
            // 底牌只给扣底的人看，结算时大家都能看
            if (GameData.BeneathCards == null || (GameData.WhoIsOrder != _GameManager.GetPlayerManager().GetMySelf().SeatId && GameData.GameStatus != StateEnum.Balance))
                return;
            // Shows the bottom cards as text and hides them again after 3 seconds through HideTip,
            // which receives the label transform as args[0].
            lab_LouDiPaiExt.GetComponent<UILabel>().text = GameDataFunc.CardsToString(GameData.BeneathCards);
            lab_LouDiPaiExt.gameObject.SetActive(true);
            _GameManager.GetTimerManager().AddTimeCallBack(3f, HideTip, lab_LouDiPaiExt);
        }
        // 上论
        void ClickShangLun()
        {
            // Does nothing while GameData.LastOutCards is null.
            if (GameData.LastOutCards == null)
                return;
            // Builds one "name:cards" entry per seat, from 0 to MaxPlayerNum - 1, and joins them
            // with spaces into a single tip that hides after 2 seconds.
            string[] lastCards = new string[PlayerManager.MaxPlayerNum];
            for (int i = 0; i < lastCards.Length; i++)
            {
                lastCards[i] = _GameManager.GetPlayerManager().GetPlayer(i).Name + ":" + GameDataFunc.CardsToString(GameData.LastOutCards[i]);
            }
            lab_FindInTip.GetComponent<UILabel>().text = string.Join(" ", lastCards);
            lab_FindInTip.gameObject.SetActive(true);
            _GameManager.GetTimerManager().AddTimeCallBack(2f, HideTip, lab_FindInTip);
        }
        // 看底牌、上轮的提示到时关闭
        IEnumerator HideTip(int count, object[] args)
        {
            ((Transform)args[0]).gameObject.SetActive(false);
            // The coroutine shape matches the timer callback signature; it hides the transform
            // passed in args[0] and finishes at once.
            yield break;
        }
        // 重新洗牌
        void ClickChongXinFaPai()
        {
            // Hides the action buttons that may still be showing from the current hand, then
            // requests a new GameStart; OnCKBottomStart also calls this when nobody called.
            btn_ChongXinFaPai.gameObject.SetActive(false);
            btn_KouDi.gameObject.SetActive(false);
            btn_PlayCard.gameObject.SetActive(false);
            _GameManager.OnPanelToData(StateEnum.GameStart);
        }

        /// <summary>
        /// Packs the cards into a StateParam as boxed byte values, keeping selection order; an
        /// empty array gives an empty param list, and a null array throws on Length.
        /// </summary>
        StateParam ToStateParam(ValviDor.Model.UpCard[] cards)
        {
            StateParam param = new StateParam();
            param.param = new object[cards.Length];
            for (int i = 0; i < cards.Length; i++)
            {
                param.param[i] = UpCardTools.CardToByte(cards[i]);
            }
            return param;
        }
        #endregion

        #region 阶段
        // 叫主结束：亮主的人拿底扣底，没人亮主就重新发牌
        void OnCKBottomStart()
        {
            // Calling has ended, so the suit buttons are hidden before the bottom is handled.
            ChangeCallOrderUI(false);
            _CardPanel.RefreshMyCards();
            // 只有自己扣底、轮到自己出牌时才能选牌
            GameData.MyOnlyChoice = GameData.WhoIsOrder == _GameManager.GetPlayerManager().GetMySelf().SeatId;
            // WhoIsOrder -1 means nobody called: a prompt shows and ClickChongXinFaPai redeals.
            // When the local seat called, the KouDi button appears and waits for ClickKouDi. For
            // any other seat the panel asks the data side to go straight to CKBottomConfirm.
            if (GameData.WhoIsOrder == -1)
            {
                Prompt.Show("没有人亮主，重新发牌");
                ClickChongXinFaPai();
            }
            else if (GameData.WhoIsOrder == _GameManager.GetPlayerManager().GetMySelf().SeatId)
            {
                btn_KouDi.gameObject.SetActive(true);
            }
            else
            {
                _GameManager.OnPanelToData(StateEnum.CKBottomConfirm);
            }
        }

        // 开始出牌
        void OnStartGiveCard()
        {
            // Play opens: the play button appears, the hand is redrawn, and the score board is
            // reset from GameData before it is drawn.
            btn_PlayCard.gameObject.SetActive(true);
            _CardPanel.RefreshMyCards();
            ResetScoreBoard();
            DrawScoreBoard();
        }

        // 一轮出完
        void OnNewGiveRound()
        {
            // Uses the default argument, so score and multiple are written directly without the
            // fly-in animation.
            DrawScoreBoard();
        }

        // 一局结束
        void OnBalance()
        {
            // DrawScoreBoard takes its Balance form when GameStatus is Balance, locking the
            // multiple detail button and showing the higher total. Seat scores then refresh, and
            // the start button returns for the next game.
            btn_PlayCard.gameObject.SetActive(false);
            _CardPanel.RefreshMyCards();
            DrawScoreBoard();
            _PlayerPanel.RefreshScore();
            btn_QuickGame.gameObject.SetActive(true);
        }
        #endregion

        //获得玩家元素中心位置
        Vector3 GetPlayerElementCenter(int localSeatId)
        {
            // Local seats 0, 2 and 3 are offset from their player node's local position. Seat 1
            // uses a fixed point, and any other value, such as -1, falls back to the origin.
            switch (localSeatId)
            {
                case 0:
                    return _PlayerPanel.player[0].localPosition + new Vector3(-121f, -90f, 0f);
                case 1:
                    return new Vector3(0f, -22f, 0f);
                case 2:
                    return _PlayerPanel.player[2].localPosition + new Vector3(121f, -90f, 0f);
                case 3:
                    return _PlayerPanel.player[3].localPosition + new Vector3(-168f, -90f, 0f);
            }
            return new Vector3(0, 0, 0);
        }
        #region 亮主相关
        /// <summary>
        /// Finds buttons qiangBtn0 to qiangBtn4 under the group, then the count labels for indices
        /// 0 to 3: a light label inside each button and a gray one under shapeNum.
        /// </summary>
        void InitCallOrderUI()
        {
            for (int i = 0; i < 5; i++)
            {
                btns_CallOrder[i] = btns_QiangZhuGroup.Find("qiangBtn" + i);
            }

            for (int i = 0; i < 4; i++)
            { 
                labs_CallOrderShapeNumLight[i] = btns_CallOrder[i].Find("Label").GetComponent<UILabel>();
                labs_CallOrderShapeNumGray[i] = btns_QiangZhuGroup.Find("shapeNum/Label" + i).GetComponent<UILabel>();
            }

            for (int i = 0; i < btns_CallOrder.Length; i++)
            {
                // The loop variable is copied because a C# for loop shares one variable across
                // iterations; without the copy every button would pass 5, the value left when the
                // loop ends.
                int indexCall = i;
                EventDelegate.Set(btns_CallOrder[i].GetComponent<UIButton>().onClick, () =>
                {
                    // A click records a call by the local seat with this button's index, then
                    // redraws which buttons are still allowed.
                    int whoIsOrder = _GameManager.GetPlayerManager().GetMySelf().SeatId;
                    GameDataFunc.GameExecuteOrder(indexCall, whoIsOrder);
                    RefreshCallOrderUI();
                });
            }
        }

        /// <summary>
        /// Showing refreshes the buttons from GameData first; hiding leaves their state untouched.
        /// </summary>
        public void ChangeCallOrderUI(bool isShow)
        {
            btns_QiangZhuGroup.gameObject.SetActive(isShow);
            if (isShow)
                RefreshCallOrderUI();
        }

        public void RefreshCallOrderUI()
        {
            // Button i is shown only while GameData.CanCall[i] is true; the counts read column 0
            // of DeputyShapeNum for rows 0 to 3.
            for (int i = 0; i < 5; i++)
            {
                btns_CallOrder[i].gameObject.SetActive(GameData.CanCall[i]);
            }

            for (int i = 0; i < 4; i++)
            {
                labs_CallOrderShapeNumLight[i].text = GameData.DeputyShapeNum[i, 0].ToString();
                labs_CallOrderShapeNumGray[i].text = GameData.DeputyShapeNum[i, 0].ToString();
            }
        }

        #endregion

        #region  倒计时
        // 初始化倒计时界面
        void InitClock()
        {
            // The clock sits at Timer/Timer under this panel, with its number in the Timer(Label)
            // child.
            clockSection = transform.Find("Timer");
            clock = clockSection.Find("Timer");
            clockNumberLabel = clock.Find("Timer(Label)").GetComponent<UILabel>();
            _clockRotation = clock.GetComponent<TweenRotation>();
            _clockAni = clock.GetComponent<Animator>();

            ResetClock();
        }

        /// <summary>
        /// Hides the clock and returns the shake tween and the time-over animator flag to their
        /// starting state.
        /// </summary>
        void ResetClock()
        {
            clockSection.gameObject.SetActive(false);
            _clockRotation.ResetToBeginning();
            _clockRotation.enabled = false;
            _clockAni.SetBool("isTimeOver", false);
        }

        /// <summary>
        /// SetClockState places the clock for the current GameStatus and returns its length in
        /// seconds. A positive length starts a per-second timer with time + 1, which
        /// RefreshTimerLabel reduces by one before subtracting the tick count. A length of 0 hides
        /// the clock.
        /// </summary>
        public void DrawClock()
        {
            Logger.Log("Time Now:");
            int time = SetClockState(StateEnum.CallOrder);
            if (time > 0)
                _GameManager.GetTimerManager().AddCountTimeCallBack(1, RefreshTimerLabel, time + 1);
            else
            {
                ResetClock();
            }
        }

        public IEnumerator RefreshTimerLabel(int count, object[] args)
        {
            // The clock appears on a tick when the total exceeds 1. The shown number is args[0] -
            // 1 - count: with args[0] = 10, count 0 shows 09, count 4 shows 05, count 9 shows 00,
            // and count 10 hides the clock.
            if (!clockSection.gameObject.activeSelf && (int)args[0] > 1) clockSection.gameObject.SetActive(true);
            Logger.Log("Time:" + (((int)args[0] - 1) - count));
            if (count > ((int)args[0] - 1))
            {
                clockSection.gameObject.SetActive(false);
            }
            else
            {
                int showTimeNum = ((int)args[0] - 1) - count;
                // From 5 down the clock shakes; above 5 the tween is stopped and rewound. The
                // time-over flag is true only from 5 to 1, so it clears at 0.
                if (showTimeNum <= 5)
                {
                    _clockRotation.enabled = true;
                }
                else
                {
                    _clockRotation.enabled = false;
                    _clockRotation.ResetToBeginning();
                }
                _clockAni.SetBool("isTimeOver", showTimeNum <= 5 && showTimeNum > 0);

                //5秒提示渐变播放倒计时音效
                clockNumberLabel.text = showTimeNum.ToString("00");
                // Compares against the last shown number, so the label rewrite and sounds happen
                // once per new number even if a tick repeats a value.
                if (Math.Abs(lastClockNumber - showTimeNum) > 0.0001)
                {
                    clockNumberLabel.text = string.Format("{0:D2}", showTimeNum);
                    lastClockNumber = showTimeNum;
                    // Sounds play only during GiveCard while WhoIsOnTurn is 1: one sound at 5, and
                    // another at each of 4 down to 1.
                    if (showTimeNum == 5)
                    {
                        if ((GameData.GameStatus == StateEnum.GiveCard) && (GameData.WhoIsOnTurn == 1))
                        {
                            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Clock);
                        }
                    }
                    else if ((showTimeNum > 0) && showTimeNum < 5)
                    {
                        if ((GameData.GameStatus == StateEnum.GiveCard) && (GameData.WhoIsOnTurn == 1))
                        {
                            GameTools.PlaySound(TSoundKindType.kSoundKind_Game, TSoundType.kGameSound_Remind);
                        }
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Returns the seconds to count down. It gives 9 during CallOrder, at a fixed position. It
        /// gives 3 when the seat in WhoIsOrder (CKBottomConfirm) or WhoIsGiveThisCard (GiveCard) is
        /// not 1, and 0 otherwise. Those seat values index the four-entry clockOnDeskOffset array,
        /// so they must be 0 to 3.
        /// </summary>
        int SetClockState(StateEnum gameState)
        {
            if (GameData.GameStatus == StateEnum.CallOrder)
            {
                clockSection.localPosition = new Vector3(-337, -72, 0);
                return 9;
            }
            else if (GameData.GameStatus == StateEnum.CKBottomConfirm)
            {
                if (GameData.WhoIsOrder != 1)// 我不是庄家
                {
                    clockSection.localPosition = GetPlayerElementCenter(GameData.WhoIsOrder) + clockOnDeskOffset[GameData.WhoIsOrder];
                    return 3;
                }
                return 0;
            }
            else if (GameData.GameStatus == StateEnum.GiveCard)
            {
                if (GameData.WhoIsGiveThisCard != 1)
                {
                    clockSection.localPosition = GetPlayerElementCenter(GameData.WhoIsGiveThisCard) + clockOnDeskOffset[GameData.WhoIsGiveThisCard];
                    return 3;
                }
                return 0;
            }
            // In any other state the clock is still moved beside WhoIsGiveThisCard, but the 0
            // returned makes DrawClock hide it.
            clockSection.localPosition = GetPlayerElementCenter(GameData.WhoIsGiveThisCard) + clockOnDeskOffset[GameData.WhoIsGiveThisCard];
            return 0;
        }

        #endregion
        /// <summary>
        /// Plays an effect beside the seat that just called, then refreshes the call buttons. The
        /// position starts at GetPlayerElementCenter(whoIsOrder) and moves by card widths: seat 0
        /// left by 2.8, seat 2 right by 2.8, seat 3 left by 2.0. Seat 1 moves up 180 units instead.
        /// </summary>
        public void OnCallOrderTip()
        {
            int whoIsOrder = GameData.WhoIsOrder;
            int orderShape = GameData.OrderShape;
            int lastOrderShape = GameData.LastOrderShape;
            int lastPair = GameData.LastOrderCardNum;
            int whoIsLastOrder = GameData.WhoIsLastOrder;
            int x, y;
            GameObject effectPrefab = null, effect;

            Vector3 position = GetPlayerElementCenter(whoIsOrder);
            x = (int)position.x;
            y = (int)GetPlayerElementCenter(whoIsOrder).y;
            if (whoIsOrder == 1)
                y += 180;

            if (whoIsOrder == 0)
                x += (int)(-2.8f * OutCardGameObject.cardWidth);
            if (whoIsOrder == 2)
                x += (int)(2.8f * OutCardGameObject.cardWidth);
            if (whoIsOrder == 3)
                x += (int)(-2.0f * OutCardGameObject.cardWidth);

            // The prefab is chosen from LastOrderCardNum and OrderShape: count 0 with a non-zero
            // shape; count 1 from the same seat as the last caller; count 1 from a different seat;
            // or shape 0. Any other mix, such as count 2 with a non-zero shape, shows no effect.
            if ((lastPair == 0) && (orderShape != 0))
            {
                effectPrefab = Resources.Load<GameObject>("Prefabs/Prefabs_effects/liangzhu");
            }
            else if ((lastPair == 1) && (whoIsLastOrder == whoIsOrder) && (orderShape != 0))
            {
                effectPrefab = Resources.Load<GameObject>("Prefabs/Prefabs_effects/zibao");
            }
            else if ((lastPair == 1) && (whoIsLastOrder != whoIsOrder) && (orderShape != 0))
            {
                effectPrefab = Resources.Load<GameObject>("Prefabs/Prefabs_effects/fanzhu");
            }
            else if (orderShape == 0)
            {
                effectPrefab = Resources.Load<GameObject>("Prefabs/Prefabs_effects/wuzhu");
            }
            if (effectPrefab != null)
            {
                // The new effect is placed at (x, y) in this panel's local space with unit scale.
                effect = NGUITools.AddChild(gameObject, effectPrefab);
                effect.transform.parent = transform;
                effect.transform.localPosition = new Vector3(x, y, 0);
                effect.transform.localScale = Vector3.one;
            }
            RefreshCallOrderUI();
            // Both card pools of CardPanel's sjPoolManager are emptied after each call.
            _CardPanel.sjPoolManager.ClearOutCardPool();
            _CardPanel.sjPoolManager.ClearSCardPool();
        }


        #region  折扣分数相关
        // 初始化面板
        void InitScoreBoard()
        {
            // The multiple label is the Label child of chaodi/beishu; the beishu node itself is
            // the button that toggles DetailTip.
            multipleSection = transform.Find("chaodi/beishu/Label");
            btn_MultipleDetail = transform.Find("chaodi/beishu");
            tip_MultipleDetail = btn_MultipleDetail.Find("DetailTip");
            lab_PublicMultiple = btn_MultipleDetail.Find("DetailTip/Lab_PublicMultiple").GetComponent<UILabel>();
            lab_MineMultiple = btn_MultipleDetail.Find("DetailTip/Lab_MineMultiple").GetComponent<UILabel>();
            lab_RivalMultiple = btn_MultipleDetail.Find("DetailTip/Lab_RivalMultiple").GetComponent<UILabel>();
            lab_TotalMultiple = btn_MultipleDetail.Find("DetailTip/Lab_TotalMultiple").GetComponent<UILabel>();

            // onClick.Add appends rather than replaces. Each click refills the detail labels, with
            // the total equal to GameData.MultipleNum times 1. Opening the tip schedules
            // AutoClosed for 5 seconds later; a click while it is open hides it at once.
            btn_MultipleDetail.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                lab_PublicMultiple.text = GameData.MultipleNum + string.Empty;
                lab_MineMultiple.text = "1";
                lab_RivalMultiple.text = "(1+1)/2";
                var rivalScore = GameData.MultipleNum * 1;
                lab_TotalMultiple.text = rivalScore.ToString();
                bool isShowSelf = tip_MultipleDetail.gameObject.activeSelf;
                if (isShowSelf)
                {
                    tip_MultipleDetail.gameObject.SetActive(false);
                }
                else
                {
                    tip_MultipleDetail.gameObject.SetActive(true);
                    //隐藏倍数详情
                    var delayTime = 5f;
                    _GameManager.GetTimerManager().AddTimeCallBack(delayTime, AutoClosed, null);
                }
            }));

            scoreBoard = transform.Find("DuiJuBox");
            // The arrays are built in our-side, other-side order, matching the 0 and 1 indices
            // DrawScoreBoard uses.
            sidesLabel = new[]{
                scoreBoard.Find("Label_w").GetComponent<UILabel>(),
                scoreBoard.Find("Label_d").GetComponent<UILabel>()
            };
            sidesLevelLabel = new[]{
                scoreBoard.Find("Label_wofang").GetComponent<UILabel>(),
                scoreBoard.Find("Label_duifang").GetComponent<UILabel>()
            };
            sidesMainSuitPattern = new[]{
                scoreBoard.Find("Sprite_wofang").GetComponent<UISprite>(),
                scoreBoard.Find("Sprite_duifang").GetComponent<UISprite>()
            };
            scoreSection = scoreBoard.Find("Label_this_score");

            // The board stays hidden until OnStartGiveCard draws it.
            scoreBoard.gameObject.SetActive(false);
        }
        /// <summary>
        /// 关闭详情
        /// </summary>
        IEnumerator AutoClosed(int count, object[] args)
        {
            // Hides the detail tip when the 5-second timer fires, whatever its state at that
            // moment.
            tip_MultipleDetail.gameObject.SetActive(false);
            yield break;
        }

        //重置
        void ResetScoreBoard()
        {
            // Hides the board, writes the current multiple, and seeds lastMultiple from
            // GameData.LastMultipleNum, so an animated draw compares against that value.
            scoreBoard.gameObject.SetActive(false);
            multipleSection.GetComponent<UILabel>().text = GameData.MultipleNum.ToString();
            Logger.Log("[ResetScoreBoard] multipleSection.text=" + GameData.MultipleNum.ToString());
            lastMultiple = GameData.LastMultipleNum;
        }

        // 绘制
        void DrawScoreBoard(bool shouldPlayScoreAndMultipleAnimation = false)     //接收参数（决定是否给当前局得分和倍数数字指定DoTween动画）
        {
            // In Balance the detail labels all show 1 and the detail button is disabled. Otherwise
            // the labels are refilled from GameData.MultipleNum and the button is re-enabled.
            scoreBoard.gameObject.SetActive(true);
            if (GameData.GameStatus == StateEnum.Balance)
            {
                lab_PublicMultiple.text = 1 + string.Empty;
                lab_MineMultiple.text = 1 + string.Empty;
                lab_RivalMultiple.text = 1 + string.Empty;
                lab_TotalMultiple.text = 1 + string.Empty;
                tip_MultipleDetail.gameObject.SetActive(false);
                btn_MultipleDetail.GetComponent<UIButton>().enabled = false;
            }
            else
            {
                btn_MultipleDetail.GetComponent<UIButton>().enabled = true;
                lab_PublicMultiple.text = GameData.MultipleNum.ToString();
                lab_MineMultiple.text = "1";
                lab_RivalMultiple.text = "(1+1)/2";
                lab_TotalMultiple.text = GameData.MultipleNum.ToString();
            }

            // 是否我方
            bool ourSideIsAttacker = GameData.WhoIsBanker == 1 || GameData.WhoIsBanker == 3;
            // Our side is taken to hold the banker when WhoIsBanker is 1 or 3, which decides below
            // which side's sprite shows the trump suit. Both gradients are on unless WhoIsBanker
            // is 4.
            bool[] colorSides = { GameData.WhoIsBanker != 4, GameData.WhoIsBanker != 4 };
            for (int i = 0; i < colorSides.Length; i++)
            {
                sidesLabel[i].applyGradient = colorSides[i];
                sidesLevelLabel[i].applyGradient = colorSides[i];
            }

            Vector3 pos;

            if (shouldPlayScoreAndMultipleAnimation)        //播放得分和倍数动画
            {
                Logger.Log("[DrawScoreBoard] lastMultiple={0},psd.MultipleNow={1}", lastMultiple, GameData.MultipleNum);
                // Animates only when a previous multiple is known and differs. The fly-in shows
                // the ratio: 8 over 4 gives "×2", while 6 over 4 gives 1.5 and "×1.5".
                if (lastMultiple != 0 && lastMultiple != GameData.MultipleNum)      //上一次的倍数和当前倍数不一致，说明需要播放倍数动画
                {
                    pos = new Vector3(0, 121, 0);
                    float div = GameData.MultipleNum / lastMultiple;
                    string str = ((int)div == div ? div.ToString() : div.ToString("0.0"));
                    ShowScoreOrMultipleChange(multipleSection, "×" + str, GameData.MultipleNum.ToString(), pos);
                }
            }
            else
            {
                Logger.Log("DrawScoreBoard() psd.GameStatus = " + GameData.GameStatus + " psd.TotalScore = " + GameData.TotalScore + " psd.ResultTotal = " + GameData.ResultTotal);
                // 绘制得分、出分、反底文字
                if (GameData.GameStatus == StateEnum.Balance)
                {
                    // At Balance the label shows the larger of TotalScore and ResultTotal, so 80
                    // and 120 show 120; during play it shows TotalScore.
                    scoreSection.GetComponent<UILabel>().text = GameData.TotalScore < GameData.ResultTotal ? GameData.ResultTotal.ToString() : GameData.TotalScore.ToString();
                }
                else
                {
                    scoreSection.GetComponent<UILabel>().text = GameData.TotalScore.ToString();
                }
                Logger.Log("multipleSection.text=" + GameData.MultipleNum.ToString());
                multipleSection.GetComponent<UILabel>().text = GameData.MultipleNum.ToString();
                multipleSection.Find("douzi_jia").gameObject.SetActive(true);
                // 绘制级别
                Logger.Log("Level wofang={0}, duifang={1}, bankerTrumpNumber={2}, otherTrumpNumber={3}, whoIsBanker={4}", GameData.OurLevel, GameData.OtherLevel, GameData.BankerTrumpNumber, GameData.OtherTrumpNumber, GameData.WhoIsBanker);
            }

            // Saved after every draw so the next animated draw can compare against them.
            lastScore = GameData.TotalScore;
            lastMultiple = GameData.MultipleNum;

            sidesLevelLabel[0].text = NumberToCard(GameData.OurLevel);
            sidesLevelLabel[1].text = NumberToCard(GameData.OtherLevel);

            // 绘制主花色
            sidesMainSuitPattern[0].gameObject.SetActive(false);
            sidesMainSuitPattern[1].gameObject.SetActive(false);
            Logger.Log("[DrawScoreBoard] psd.GameStatus = " + GameData.GameStatus);

            // The suit sprite shows only once calling has ended and a call exists. OrderValue 14
            // uses its own sprite name; otherwise OrderShape indexes spriteNameArray.
            if (GameData.OrderValue != -1 && GameData.GameStatus != StateEnum.CallOrder)
            {
                string spriteName = GameData.OrderValue == 14 ? "NT_rights" : spriteNameArray[GameData.OrderShape];

                int who = ourSideIsAttacker ? 0 : 1;
                sidesMainSuitPattern[who].gameObject.SetActive(true);
                sidesMainSuitPattern[who].spriteName = spriteName;
            }
        }
        // 展示加分或加倍数
        void ShowScoreOrMultipleChange(Transform label, string str, string number, Vector3 pos)
        {
            Logger.Log("ShowScoreOrMultipleChange  begin");
            // Spawns the jiafen_Label prefab at pos, with its TweenTransform aimed at the target
            // label. When the tween finishes, the douzi_jia child is shown, the number is written
            // half a second later, and the spawned object is destroyed.
            GameObject temp = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("Prefabs/Prefabs_effects/jiafen_Label"));
            temp.transform.localPosition = pos;
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<TweenTransform>().to = label;

            temp.transform.Find("GameObject/jiafen_Label").GetComponent<UILabel>().text = str;
            //动画结束时.
            TweenTransform script = temp.GetComponent<TweenTransform>();
            EventDelegate.Set(script.onFinished, () =>
            {
                label.Find("douzi_jia").gameObject.SetActive(true);
                StartCoroutine(ChangeScoreOrMultiple(label, number));
                Destroy(temp);
                temp = null;
            });

            Logger.Log("ShowScoreOrMultipleChange  end");
        }

        IEnumerator ChangeScoreOrMultiple(Transform label, string number)
        {
            // Started from the tween's finish handler, so the final number is written 0.5 seconds
            // after the fly-in ends.
            yield return new WaitForSeconds(0.5f);
            label.GetComponent<UILabel>().text = number;
            Logger.Log("[ChangeScoreOrMultiple] multipleSection.text=" + number);
        }
        #endregion
        private string NumberToCard(int number)
        {
            // Maps 1 to A and 11 to 13 to J, Q, K; any other value, such as 10 or 2, is shown as
            // its digits.
            switch (number)
            {
                case 1:
                    return "A";
                case 11:
                    return "J";
                case 12:
                    return "Q";
                case 13:
                    return "K";
            }
            return number.ToString();
        }
    }
}
