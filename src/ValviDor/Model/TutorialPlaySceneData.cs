/*
 * Runs a scripted tutorial hand by loading a JSON list of steps from streaming assets and
 * executing them one at a time from a per-frame coroutine. Each step updates the shared table
 * fields (hand, trump call, bottom cards, current trick, score, levels) and raises
 * OnDataLayerMessage so listeners can refresh. A step either advances at once through NextStep or
 * calls PauseStep, which leaves StepPending set until the player action method matching that step
 * type, or a timed Invoke, moves on. Card values pack the suit in bits 4–7 and the rank in bits
 * 0–3, and masterNumAll and canCall record which trump calls are currently open. TutorialRules
 * checks a player's card selection against the cards a step expects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ValviDor.Model
{
    /// <summary>
    /// MonoBehaviour holding the tutorial table state; seats are 0–3 and seat 1 is treated as the
    /// local player throughout (its cards leave m_MySelfCards and it gets the shorter turn timer).
    /// </summary>
    public class TutorialPlaySceneData : MonoBehaviour
    {
        public ZalnoMex.GAME_STATUS GameStatus;
        public bool ClockActive;
        public int m_OrderCardNum;
        public int m_LastOrderCardNum;
        public bool m_IsInGameing;
        public bool OnTable;
        public bool m_OrderIsDouble;
        public int[] m_GiveCards;
        public int[] m_RealGiveCards;
        public int[] m_MySelfCardsBak;
        public int[] m_RealGiveCardsMyBak;
        public ZalnoMex.OneType[] m_CardsType;
        public int TotalScore;
        public List<byte> m_ListRealGiveCardsInRound;
        public int firstSendCardsLength;
        public List<byte> m_ListFirstSendCards;
        public int[] m_MySelfCards;
        public int[][] m_CurrentOutCards;
        public int[][] m_LastOutCards;
        public int[][] m_GetBigRealCards;
        public int Beneath_TimeOfSetBeneath;
        public int[] Beneath_BeneathCards;
        public bool m_IsMoneyScene;
        public int[] m_ScoreMoney;
        public List<byte> m_ResultBeneathCardsList;
        public int iValue;
        public sbyte chBIsAntiBeneath;
        public int iSeatID;
        public sbyte chBTrust;
        public int iNtimelong;
        public sbyte chBCanAnti;
        public sbyte chBIsAnti;
        public ZalnoMex.CardInfo[] CurrLastRoundCards;
        public ZalnoMex.CardInfo[] CurrRoundCards;
        private TrustState myTrustState;
        public int[] m_SelectedCards;
        public int score;
        public int score_beneath_;
        public int bufScore;
        /// <summary>
        /// Parsed step objects, each a MiniJSON dictionary keyed by "type" plus step-specific
        /// fields; stays null until LoadRawJSONText finishes, which is why LaunchTutorial waits on
        /// it.
        /// </summary>
        private List<Dictionary<string, object>> Steps;
        /// <summary>
        /// Index of the current step; NextStep stops increasing it at the last entry and then only
        /// clears StepPending.
        /// </summary>
        public int StepIndex;
        /// <summary>
        /// True while the current step waits for a player action or a timer; TutorialPolling skips
        /// DoStep while it is set.
        /// </summary>
        public bool StepPending;
        /// <summary>
        /// Cards listed by the current ROUND_START step, replaced at the start of each round.
        /// </summary>
        public int[] ExpectedCards;
        /// <summary>
        /// Set by GameExecuteDealFinish whenever it is called, so the call may come before the
        /// ENSURE_FIRSTHAND_SHOWN step and that step then passes straight through.
        /// </summary>
        private bool firstHandShown;
        private int ourLevel = 2;
        private int otherLevel = 2;
        private int ourLastLevel = 2;
        private int otherLastLevel = 2;
        /// <summary>
        /// Seat fields start at 4, a value outside the 0–3 seat range that indexes the per-seat
        /// arrays.
        /// </summary>
        public int whoIsFirst = 1;
        public int whoIsOrderer = 4;
        public int whoIsAntiBeneath = 4;
        public int whoIsLastOrderer = 4;
        public int whoIsBanker = 4;
        public int whoHasDiPai = 4;
        public int whoPreviousBanker = 4;
        public int whoIsExit = 4;
        /// <summary>
        /// Suit and rank of the current trump call stay -1 until a SHOW_TRUMP step sets them from
        /// its first card.
        /// </summary>
        public int m_OrderShape = -1;
        public int m_OrderValue = -1;
        public int m_LastOrderShape = -1;
        public int m_LastOrderValue = -1;
        /// <summary>
        /// Score multiplier; doubled by each SHOW_TRUMP step whose "double" flag is true and reset
        /// to 1 in InitData and DoWinning.
        /// </summary>
        public int m_OrderAntiRatio = 1;
        public int WhoIsGiveThisCards = 4;
        public int whoisOnTurn = 4;
        public int CurrentAntichair = 4;
        public int QuiteAntiChair = 4;
        /// <summary>
        /// Indices 0–3 count trump-rank cards of suits 1–4, index 4 counts rank-14 cards and index
        /// 5 counts rank-15 cards.
        /// </summary>
        public int[] masterNumAll = new int[6];
        /// <summary>
        /// One counter per suit 1–4 for cards whose rank is not the trump rank.
        /// </summary>
        public int[,] deputyShapeNum = new int[4, 1];
        /// <summary>
        /// Indices 0–3 allow a call in suits 1–4; index 4 allows a call with a pair of rank-14 or
        /// rank-15 cards.
        /// </summary>
        public bool[] canCall = new bool[5];
        /// <summary>
        /// -1 before the first ROUND_START step; Round reports it plus one.
        /// </summary>
        private int m_Round = -1;
        /// <summary>
        /// -1 means no tip; DoTip also treats -10 as a signal to enter the bottom-card phase.
        /// </summary>
        public int TipIndex = -1;

        /// <summary>
        /// Raised from the step handlers and Start without a listener check, so a subscriber must
        /// be attached before Start runs.
        /// </summary>
        public event Action<DataLayerMessage> OnDataLayerMessage;

        /// <summary>
        /// Rank used as trump: set to 2 by DoGameStart and to 3 by DoWinning, and compared with the
        /// low four bits of card values.
        /// </summary>
        public int bankerTrumpNumber { get; private set; }

        public int otherTrumpNumber { get; private set; }

        public int OurLevel
        {
            get { return ourLevel; }
            private set { ourLevel = value; }
        }

        public int OtherLevel
        {
            get { return otherLevel; }
            private set { otherLevel = value; }
        }

        public int OurLastLevel
        {
            get { return ourLastLevel; }
            private set { ourLastLevel = value; }
        }

        public int OtherLastLevel
        {
            get { return otherLastLevel; }
            private set { otherLastLevel = value; }
        }

        public bool IsInGame()
        {
            return m_IsInGameing;
        }

        public int MultipleNow
        {
            get { return m_OrderAntiRatio; }
        }

        public bool IsFinishThisLound { get; set; }

        public bool IsFailShuaiPai { get; set; }

        public bool IsNeedAddScore { get; set; }

        public int GiveCardsNum { get; set; }

        /// <summary>
        /// Length of the cards from the most recent DEAL step.
        /// </summary>
        public int RealGiveCardsNum
        {
            get { return m_RealGiveCards.Length; }
        }

        public bool HasPastOneTurn { get; set; }

        public List<byte> GetListFirstSendCards()
        {
            return m_ListFirstSendCards;
        }

        public int[] GetMySelfCards()
        {
            return m_MySelfCards;
        }

        public int[][] GetCurrentOutCards()
        {
            return m_CurrentOutCards;
        }

        public int[][] GetLastOutCards()
        {
            return m_LastOutCards;
        }

        public int BigLocalSeatID { get; set; }

        public int LastBigLocalSeatID { get; set; }

        public int[] GetRealGiveCards()
        {
            return m_RealGiveCards;
        }

        public int BeKilledNum { get; set; }

        public int GetBeneathCardsNum()
        {
            return Beneath_BeneathCards.Length;
        }

        public int[] GetBeneathCards()
        {
            return Beneath_BeneathCards;
        }

        public int ResultMultyOfBeneathScore { get; set; }

        public int BeneathScore { get; set; }

        public bool IsReachLianDaLever { get; set; }

        public int SceneInfoID { get; set; }

        public int continueTimeOutNums { get; set; }

        public void SetSelectedCards(int[] cards)
        {
            m_SelectedCards = cards;
        }

        public int SitDownResultCode { get; private set; }

        public bool[] GetCanCall()
        {
            return canCall;
        }

        /// <summary>
        /// Returns the level table last built by one of the CardDataLogic.Makelvl calls in the step
        /// handlers.
        /// </summary>
        public int[][][] Get_LVL()
        {
            return CardDataLogic.Instance.Get_LVL();
        }

        public bool IsTrust()
        {
            return false;
        }

        public bool GetIsLastTurn()
        {
            return false;
        }

        /// <summary>
        /// Returns the seat unchanged, so local and server seat numbers are the same in the
        /// tutorial.
        /// </summary>
        public int GetServerSeatFrom(int localSeatID)
        {
            return localSeatID;
        }

        public float TimerNum
        {
            get
            {
                // Reads 0 when no TutorialCounterTimer instance exists.
                return TutorialCounterTimer.Instance != null ? TutorialCounterTimer.Instance.TimerNum : 0f;
            }
        }

        public GamingTimerType TimerNumType
        {
            get
            {
                return TutorialCounterTimer.Instance != null ? TutorialCounterTimer.Instance.TimerNumType : default(GamingTimerType);
            }
        }

        private Dictionary<string, object> Step
        {
            get { return Steps[StepIndex]; }
        }

        public int Round
        {
            get { return m_Round + 1; }
        }

        /// <summary>
        /// Only a pending PAUSE step is resumed; the tip is cleared first so the next step starts
        /// with no tip showing.
        /// </summary>
        public void Continue()
        {
            if (StepPending && Step["type"] as string == "PAUSE")
            {
                TipIndex = -1;
                NextStep();
            }
        }

        /// <summary>
        /// Any call index or chair advances a pending SHOW_TRUMP_WAITACTION step; the actual call
        /// comes from the script's own SHOW_TRUMP steps.
        /// </summary>
        public void GameExecuteOrder(int indexCanCall, int chair)
        {
            if (StepPending && Step["type"] as string == "SHOW_TRUMP_WAITACTION")
            {
                int expected = (int)(long)Step["expected"];
                NextStep();
            }
        }

        /// <summary>
        /// The bottom cards come from the step's "expected" list rather than dCards, so the stored
        /// bottom always matches the script.
        /// </summary>
        public void GameExecuteSetBeneath(int[] dCards, int chair)
        {
            if (StepPending && Step["type"] as string == "KOUDI_WAITACTION")
            {
                List<object> expected = Step["expected"] as List<object>;
                List<int> beneathCards = new List<int>(expected.Count);
                for (int i = 0; i < expected.Count; i++)
                {
                    // MiniJSON returns whole numbers boxed as long, so each value is unboxed as
                    // long before narrowing to int.
                    beneathCards.Add((int)(long)expected[i]);
                }
                Beneath_BeneathCards = beneathCards.ToArray();
                NextStep();
            }
        }

        /// <summary>
        /// The flag is set even when no step is pending, for DoEnsureFirstHandShown to see later.
        /// </summary>
        public void GameExecuteDealFinish()
        {
            firstHandShown = true;
            if (StepPending && Step["type"] as string == "ENSURE_FIRSTHAND_SHOWN")
            {
                NextStep();
            }
        }

        public void GameExecuteGiveUpBeneath()
        {
        }

        /// <summary>
        /// dCards is not stored; the trick and hand change only when a DEAL step runs in DoDeal.
        /// </summary>
        public void GameExecuteGiveCard(int[] dCards, int remainCardNum)
        {
            if (StepPending && Step["type"] as string == "DEAL_WAITACTION")
            {
                NextStep();
            }
        }

        public void ExitGame()
        {
        }

        public int GetResultScoreOrMoneyByLocalSeatID(int localSeatID)
        {
            return 0;
        }

        /// <summary>
        /// Counts non-trump-rank cards per suit, skipping suit 0; for 0x23 with trump rank 2, suit
        /// 2 and rank 3 increment deputyShapeNum[1, 0].
        /// </summary>
        public void UpdateDeputyShapeNum(int cardValue)
        {
            byte[] shapeAndNum = GetShapeAndNumFromValue(cardValue);
            if (shapeAndNum[0] != 0 && shapeAndNum[1] != bankerTrumpNumber)
            {
                deputyShapeNum[shapeAndNum[0] - 1, 0]++;
            }
        }

        public void ResetDeputyShapeNum()
        {
            // Length of the 4×1 array is 4, so the loop clears each suit row.
            for (int i = 0; i < deputyShapeNum.Length; i++)
            {
                deputyShapeNum[i, 0] = 0;
            }
        }

        /// <summary>
        /// Splits a packed card value into suit and rank; 0x3A (58) gives [3, 10].
        /// </summary>
        public byte[] GetShapeAndNumFromValue(int shapeAndvalue)
        {
            byte[] result = new byte[2];
            result[0] = (byte)(shapeAndvalue >> 4 & 15);
            result[1] = (byte)(shapeAndvalue & 15);
            return result;
        }

        public void UpdateMasterNumAndJudgeCall(int cardValue)
        {
            Logger.Log("PlaySceneData.cs UpdateMasterNum");
            UpdateMasterNum(cardValue);
            JudgeCall();
        }

        /// <summary>
        /// Adds one card to masterNumAll; a bankerTrumpNumber of 14 is matched against rank 1, and
        /// with trump rank 2 a card 0x12 increments masterNumAll[0].
        /// </summary>
        public void UpdateMasterNum(int cardValue)
        {
            Logger.Log("PlaySceneData.cs UpdateMasterNum");
            byte[] shapeAndNum = GetShapeAndNumFromValue(cardValue);
            int trumpNumber = bankerTrumpNumber;
            if (trumpNumber == 14)
            {
                trumpNumber = 1;
            }
            if (shapeAndNum[1] == 14)
            {
                masterNumAll[4]++;
            }
            else if (shapeAndNum[1] == 15)
            {
                masterNumAll[5]++;
            }
            else if (shapeAndNum[1] == trumpNumber && shapeAndNum[0] - 1 >= 0 && shapeAndNum[0] - 1 < 4)
            {
                masterNumAll[shapeAndNum[0] - 1]++;
            }
        }

        /// <summary>
        /// Recounts from zero; a null or empty array returns early and keeps the previous counts.
        /// </summary>
        public void UpdateMasterAllNum(int[] cardArray)
        {
            if (cardArray == null || cardArray.Length == 0)
            {
                return;
            }
            ClearMasterNum();
            Logger.Log("PlaySceneData.cs UpdateMasterAllNum");
            for (int i = 0; i < cardArray.Length; i++)
            {
                UpdateMasterNum(cardArray[i]);
            }
        }

        private void ClearMasterNum()
        {
            for (int i = 0; i < 6; i++)
            {
                masterNumAll[i] = 0;
            }
        }

        public void ClearCanCall()
        {
            Logger.Log("PlaySceneData.cs ClearCanCall");
            for (int i = 0; i < canCall.Length; i++)
            {
                canCall[i] = false;
            }
        }

        /// <summary>
        /// Rebuilds canCall from masterNumAll and the current call (m_OrderCardNum cards of
        /// m_OrderShape/m_OrderValue); in states other than GS_ORDER and GS_ANTIBENEATH everything
        /// stays false.
        /// </summary>
        public void JudgeCall()
        {
            Logger.Log("PlaySceneData.cs JudgeCall");
            ClearCanCall();
            int caller = -1;
            if (GameStatus == ZalnoMex.GAME_STATUS.GS_ORDER)
            {
                // caller is the seat that made the current call, so caller == 1 means the local
                // seat holds the standing call.
                caller = whoIsOrderer;
            }
            else if (GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH)
            {
                caller = whoIsAntiBeneath;
            }
            else
            {
                Logger.Log("JudgeCall Error whoIsOrderer" + caller);
                return;
            }

            // Against a two-card call: a rank-15 pair cannot be beaten, a rank-14 pair can only be
            // topped with two rank-15 cards, and in GS_ANTIBENEATH a suit pair may counter only in
            // a lower-numbered suit.
            if (m_OrderCardNum == 2)
            {
                if (m_OrderValue == 15)
                {
                    return;
                }
                if (m_OrderValue == 14 && masterNumAll[5] == 2 && caller != 1)
                {
                    canCall[4] = true;
                    return;
                }
                if (GameStatus == ZalnoMex.GAME_STATUS.GS_ANTIBENEATH)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // With the standing pair in suit 3, pairs in suits 1 or 2 enable
                        // canCall[0] or canCall[1].
                        if (masterNumAll[i] == 2 && i + 1 < m_OrderShape)
                        {
                            canCall[i] = true;
                        }
                    }
                }
            }
            else if (m_OrderCardNum == 1)
            {
                // Against a single-card call any suit pair may overcall, but when seat 1 made the
                // call it may only strengthen its own suit to a pair.
                for (int i = 0; i < 4; i++)
                {
                    if (masterNumAll[i] == 2)
                    {
                        if (caller == 1)
                        {
                            if (i + 1 == m_OrderShape)
                            {
                                canCall[i] = true;
                            }
                        }
                        else
                        {
                            canCall[i] = true;
                        }
                    }
                }
            }
            else if (m_OrderCardNum == 0)
            {
                // With no call yet, any single trump-rank card allows its suit; masterNumAll
                // {1,0,2,0,0,0} enables canCall[0] and canCall[2].
                for (int i = 0; i < 4; i++)
                {
                    if (masterNumAll[i] >= 1)
                    {
                        canCall[i] = true;
                    }
                }
            }

            // A rank-15 pair opens index 4 unless the call is already rank 15 or seat 1 made it.
            if (masterNumAll[5] == 2 && m_OrderValue != 15 && caller != 1)
            {
                canCall[4] = true;
            }
            // A rank-14 pair opens index 4 only while the call is below rank 14 and was not made
            // by seat 1.
            if (masterNumAll[4] == 2 && m_OrderValue != 15 && m_OrderValue != 14 && caller != 1)
            {
                canCall[4] = true;
            }
        }

        /// <summary>
        /// Unknown step types just advance, so unrecognised entries in the script are skipped.
        /// </summary>
        private void DoStep()
        {
            switch (Step["type"] as string)
            {
                case "PAUSE":
                    DoPause();
                    break;
                case "TIP":
                    DoTip();
                    break;
                case "WAIT":
                    DoWait();
                    break;
                case "START_GAME":
                    DoGameStart();
                    break;
                case "SHOW_TRUMP":
                    DoShowTrump();
                    break;
                case "SHOW_TRUMP_WAITACTION":
                    DoShowTrumpWaitAction();
                    break;
                case "ENSURE_FIRSTHAND_SHOWN":
                    DoEnsureFirstHandShown();
                    break;
                case "KOUDI_START":
                    DoKoudiStart();
                    break;
                case "KOUDI_WAITACTION":
                    DoKoudiWaitAction();
                    break;
                case "KOUDI_END":
                    DoKoudiEnd();
                    break;
                case "START_DEALS":
                    DoDealsStart();
                    break;
                case "ROUND_START":
                    DoRoundStart();
                    break;
                case "DEAL_WAITACTION":
                    DoDealWaitAction();
                    break;
                case "DEAL":
                    DoDeal();
                    break;
                case "WINNING":
                    DoWinning();
                    break;
                default:
                    NextStep();
                    break;
            }
        }

        private void PauseStep()
        {
            StepPending = true;
        }

        /// <summary>
        /// Also called by name through Invoke in DoWait, so renaming it stops WAIT steps from ever
        /// finishing.
        /// </summary>
        private void NextStep()
        {
            if (StepIndex + 1 < Steps.Count)
            {
                StepIndex++;
            }
            StepPending = false;
        }

        private void DoPause()
        {
            PauseStep();
            // Missing "tipindex" gives -1; present values are longs from MiniJSON.
            TipIndex = (int)(Step.ContainsKey("tipindex") ? (long)Step["tipindex"] : -1L);
            OnDataLayerMessage(DataLayerMessage.TutorialShowTip);
        }

        private void DoTip()
        {
            TipIndex = (int)(Step.ContainsKey("tipindex") ? (long)Step["tipindex"] : -1L);
            // Tip -10 also puts the table in the bottom-card phase with seat 1 as banker.
            if (TipIndex == -10)
            {
                GameStatus = ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH;
                whoIsBanker = 1;
            }
            OnDataLayerMessage(DataLayerMessage.TutorialShowTip);
            NextStep();
        }

        /// <summary>
        /// Pauses, then resumes after the step's "time" seconds, or 2 seconds when none is given.
        /// </summary>
        private void DoWait()
        {
            PauseStep();
            float time;
            if (Step.ContainsKey("time"))
            {
                time = ObjectToFloat(Step["time"]);
            }
            else
            {
                time = 2f;
            }
            Invoke("NextStep", time);
        }

        /// <summary>
        /// Sets up a new hand: trump rank 2 for both sides, table status left at GS_ORDER, and a
        /// level table built with no suit yet (m_OrderShape is -1 here).
        /// </summary>
        private void DoGameStart()
        {
            bankerTrumpNumber = 2;
            otherTrumpNumber = 2;
            OnTable = true;
            m_IsInGameing = true;
            GameStatus = ZalnoMex.GAME_STATUS.GS_DEAL;
            GameStatus = ZalnoMex.GAME_STATUS.GS_ORDER;
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            List<object> cards = Step["cards"] as List<object>;
            // The dealt hand is kept both as bytes for GetListFirstSendCards and as ints for
            // m_MySelfCards.
            m_ListFirstSendCards = new List<byte>(cards.Count);
            for (int i = 0; i < cards.Count; i++)
            {
                m_ListFirstSendCards.Add((byte)(long)cards[i]);
            }
            m_MySelfCards = new int[cards.Count];
            for (int i = 0; i < cards.Count; i++)
            {
                m_MySelfCards[i] = (int)(long)cards[i];
            }
            firstHandShown = false;
            OnDataLayerMessage(DataLayerMessage.GameStart);
            NextStep();
        }

        /// <summary>
        /// Saves the standing call into the m_Last fields before replacing it with the step's call,
        /// whose suit and rank come from its first card.
        /// </summary>
        private void DoShowTrump()
        {
            whoIsLastOrderer = whoIsOrderer;
            m_LastOrderValue = m_OrderValue;
            m_LastOrderShape = m_OrderShape;
            m_LastOrderCardNum = m_OrderCardNum;
            whoIsOrderer = (int)(long)Step["player"];
            List<object> cards = Step["cards"] as List<object>;
            int firstCard = (int)(long)cards[0];
            byte[] shapeAndNum = GetShapeAndNumFromValue(firstCard);
            m_OrderShape = shapeAndNum[0];
            m_OrderValue = shapeAndNum[1];
            // The number of shown cards decides the JudgeCall branch: 1 for a single, 2 for a
            // pair.
            m_OrderCardNum = cards.Count;
            bool isDouble = (bool)Step["double"];
            if (isDouble)
            {
                // Two doubled calls in a row take the multiplier from 1 to 4.
                m_OrderAntiRatio *= 2;
            }
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            JudgeCall();
            OnDataLayerMessage(DataLayerMessage.CallOrder);
            NextStep();
        }

        /// <summary>
        /// Recomputes the open calls before pausing so they are current while waiting for
        /// GameExecuteOrder.
        /// </summary>
        private void DoShowTrumpWaitAction()
        {
            JudgeCall();
            PauseStep();
        }

        private void DoEnsureFirstHandShown()
        {
            if (firstHandShown)
            {
                NextStep();
            }
            else
            {
                PauseStep();
            }
        }

        /// <summary>
        /// Starts the bottom-card phase: the step's "dipai_get" cards join the hand, which is
        /// re-sorted with the level table rebuilt for the called suit, and a 30-second KOUDI_TIME
        /// timer starts.
        /// </summary>
        private void DoKoudiStart()
        {
            GameStatus = ZalnoMex.GAME_STATUS.GS_ORDER_GETBENEATH;
            Beneath_TimeOfSetBeneath = 12;
            List<object> dipai = Step["dipai_get"] as List<object>;
            List<int> beneathCards = new List<int>(dipai.Count);
            for (int i = 0; i < dipai.Count; i++)
            {
                beneathCards.Add((int)(long)dipai[i]);
            }
            Beneath_BeneathCards = beneathCards.ToArray();
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, Beneath_BeneathCards, GetBeneathCardsNum());
            m_MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), m_MySelfCards);
            TutorialCounterTimer.Instance.StartTimer(1f, 1f, 30f, GamingTimerType.KOUDI_TIME, null, true);
            OnDataLayerMessage(DataLayerMessage.SelectOpponentCard);
            NextStep();
        }

        private void DoKoudiWaitAction()
        {
            PauseStep();
        }

        /// <summary>
        /// Stops the bottom-card timer started in DoKoudiStart.
        /// </summary>
        private void DoKoudiEnd()
        {
            TutorialCounterTimer.Instance.StopTimer();
            NextStep();
        }

        /// <summary>
        /// Replaces the whole hand with the step's card list instead of deriving it from earlier
        /// steps.
        /// </summary>
        private void DoDealsStart()
        {
            GameStatus = ZalnoMex.GAME_STATUS.GS_GIVE;
            List<object> cards = Step["cards"] as List<object>;
            m_MySelfCards = new int[cards.Count];
            for (int i = 0; i < cards.Count; i++)
            {
                m_MySelfCards[i] = (int)(long)cards[i];
            }
            OnDataLayerMessage(DataLayerMessage.StartOutCard);
            NextStep();
        }

        /// <summary>
        /// Opens a trick: clears each seat's played and winning cards, makes the "first" seat the
        /// one on turn and reads the cards this round expects.
        /// </summary>
        private void DoRoundStart()
        {
            m_Round = (int)(long)Step["index"];
            whoIsFirst = (int)(long)Step["first"];
            whoisOnTurn = whoIsFirst;
            BigLocalSeatID = -1;
            for (int i = 0; i < 4; i++)
            {
                m_CurrentOutCards[i] = null;
                m_GetBigRealCards[i] = null;
            }
            IsFinishThisLound = false;
            List<object> expected = Step["expected"] as List<object>;
            List<int> expectedCards = new List<int>(expected.Count);
            for (int i = 0; i < expected.Count; i++)
            {
                expectedCards.Add((int)(long)expected[i]);
            }
            ExpectedCards = expectedCards.ToArray();
            // Passing false always restarts the timer for the leading seat.
            ToggleDealTimer(whoisOnTurn, false);
            OnDataLayerMessage(DataLayerMessage.NewGiveRound);
            NextStep();
        }

        private void DoDealWaitAction()
        {
            PauseStep();
        }

        /// <summary>
        /// Applies one seat's play; turn passes to the next lower seat, wrapping 0 to 3, and the
        /// trick ends when that would return to the leader.
        /// </summary>
        private void DoDeal()
        {
            int player = (int)(long)Step["player"];
            WhoIsGiveThisCards = player;
            int nextPlayer = player - 1 < 0 ? 3 : player - 1;
            // With leader 2 the order is 2, 1, 0, 3; after seat 3 the next seat would be 2, so
            // whoisOnTurn becomes -1 and the trick is finished.
            if (nextPlayer == whoIsFirst)
            {
                nextPlayer = -1;
                IsFinishThisLound = true;
            }
            else
            {
                IsFinishThisLound = false;
            }
            whoisOnTurn = nextPlayer;

            List<object> cardList = Step["cards"] as List<object>;
            int[] cards = new int[cardList.Count];
            for (int i = 0; i < cardList.Count; i++)
            {
                cards[i] = (int)(long)cardList[i];
            }
            // Separate clones keep the three arrays independent of each other and of the local
            // buffer.
            m_CurrentOutCards[player] = (int[])cards.Clone();
            m_GetBigRealCards[player] = (int[])cards.Clone();
            m_RealGiveCards = (int[])cards.Clone();

            if (player == 1)
            {
                List<int> remaining = new List<int>(m_MySelfCards);
                for (int i = 0; i < cardList.Count; i++)
                {
                    // List.Remove drops one occurrence per played card, so a duplicated value
                    // removes just one copy from the hand.
                    remaining.Remove((int)(long)cardList[i]);
                }
                m_MySelfCards = remaining.ToArray();
            }

            // The leader starts as the winning seat; later seats take it over only when their step
            // sets "highhand".
            if (player == whoIsFirst)
            {
                BigLocalSeatID = player;
            }
            else if (Step.ContainsKey("highhand") && (bool)Step["highhand"])
            {
                BigLocalSeatID = player;
            }

            int dealScore;
            if (Step.ContainsKey("score"))
            {
                dealScore = (int)(long)Step["score"];
            }
            else
            {
                dealScore = 0;
            }
            // Only a positive "score" adds to TotalScore and flags IsNeedAddScore; a missing or
            // zero score clears the flag.
            if (dealScore > 0)
            {
                IsNeedAddScore = true;
                TotalScore += dealScore;
            }
            else
            {
                IsNeedAddScore = false;
            }

            // When the trick is finished this only stops the timer.
            ToggleDealTimer(whoisOnTurn, IsFinishThisLound);
            OnDataLayerMessage(DataLayerMessage.GiveCard);
            NextStep();
        }

        /// <summary>
        /// Ends the hand with a fixed outcome: seat 3 becomes banker, levels move to 3 against 2,
        /// and the step stays pending because none of this class's action methods resumes a WINNING
        /// step.
        /// </summary>
        private void DoWinning()
        {
            PauseStep();
            m_IsInGameing = false;
            whoPreviousBanker = whoIsBanker;
            OurLastLevel = OurLevel;
            OtherLastLevel = OtherLevel;
            whoIsBanker = 3;
            OurLevel = 3;
            OtherLevel = 2;
            bankerTrumpNumber = 3;
            otherTrumpNumber = 2;
            m_OrderAntiRatio = 1;
            GameStatus = ZalnoMex.GAME_STATUS.GS_SETTLE;
            TutorialCounterTimer.Instance.StopTimer();
            OnDataLayerMessage(DataLayerMessage.Balance);
        }

        /// <summary>
        /// InitData must run before the Initialize message so listeners read reset state; the
        /// tutorial then loads and launches in parallel coroutines.
        /// </summary>
        private void Start()
        {
            InitData();
            OnDataLayerMessage(DataLayerMessage.Initialize);
            StartCoroutine(LoadRawJSONText());
            StartCoroutine(LaunchTutorial());
        }

        private void InitData()
        {
            GameStatus = ZalnoMex.GAME_STATUS.GS_NOSTART;
            m_SelectedCards = null;
            m_IsInGameing = false;
            IsFailShuaiPai = false;
            OnTable = false;
            GameStatus = ZalnoMex.GAME_STATUS.GS_NOSTART;
            m_ListFirstSendCards = new List<byte>();
            m_ListRealGiveCardsInRound = new List<byte>();
            m_ResultBeneathCardsList = new List<byte>();
            m_CurrentOutCards = new int[4][];
            m_LastOutCards = new int[4][];
            m_GetBigRealCards = new int[4][];
            m_ScoreMoney = new int[4];
            for (int i = 0; i < 4; i++)
            {
                m_CurrentOutCards[i] = null;
                m_LastOutCards[i] = null;
                m_GetBigRealCards[i] = null;
            }
            BeKilledNum = 0;
            BigLocalSeatID = -1;
            LastBigLocalSeatID = -1;
            m_OrderShape = -1;
            m_OrderValue = -1;
            m_OrderAntiRatio = 1;
        }

        /// <summary>
        /// Restarts the turn timer: 12 seconds when seat 1 is on turn, 15 seconds otherwise, and
        /// none after the last play of a trick.
        /// </summary>
        private void ToggleDealTimer(int playerOnTurn, bool isLastDealOfRound)
        {
            TutorialCounterTimer.Instance.StopTimer();
            if (!isLastDealOfRound)
            {
                bool isMyTurn = playerOnTurn == 1;
                float duration = isMyTurn ? 12f : 15f;
                TutorialCounterTimer.Instance.StartTimer(1f, 1f, duration, GamingTimerType.PLAY_CARD_TIME, null, isMyTurn);
            }
        }

        /// <summary>
        /// Checks every 0.2 seconds for Steps and hands over to TutorialPolling once it is loaded.
        /// </summary>
        private IEnumerator LaunchTutorial()
        {
            while (true)
            {
                if (Steps != null)
                {
                    StartCoroutine(TutorialPolling());
                    yield break;
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Runs at most one step per frame and only while nothing is pending.
        /// </summary>
        private IEnumerator TutorialPolling()
        {
            while (true)
            {
                if (!StepPending && StepIndex < Steps.Count)
                {
                    DoStep();
                }
                yield return null;
            }
        }

        private IEnumerator LoadRawJSONText()
        {
            string jsonText = string.Empty;
            string filePath = Path.Combine(Application.streamingAssetsPath, "Tutorial/tutorial.min.json");
            // Paths with a scheme such as jar: or http: cannot be read with File APIs, so they are
            // fetched through WWW instead.
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                jsonText = www.text;
            }
            else
            {
                jsonText = File.ReadAllText(filePath);
            }
            Steps = ParseJSONData(jsonText);
        }

        /// <summary>
        /// Expects a root object with a "steps" array; entries that are not objects become null.
        /// </summary>
        private List<Dictionary<string, object>> ParseJSONData(string jsonText)
        {
            Dictionary<string, object> root = MiniJSON.Json.Deserialize(jsonText) as Dictionary<string, object>;
            List<object> steps = root["steps"] as List<object>;
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>(steps.Count);
            for (int i = 0; i < steps.Count; i++)
            {
                result.Add(steps[i] as Dictionary<string, object>);
            }
            return result;
        }

        /// <summary>
        /// MiniJSON boxes fractional numbers as double and whole ones as long, and unboxing needs
        /// the exact type, so 1.5 takes the double path and 3 falls back to the long path, giving
        /// 3f.
        /// </summary>
        private static float ObjectToFloat(object obj)
        {
            float result;
            try
            {
                result = (float)(double)obj;
            }
            catch
            {
                result = (long)obj;
            }
            return result;
        }
    }
}

/// <summary>
/// Rules checks used alongside the tutorial steps.
/// </summary>
public static class TutorialRules
{
    /// <summary>
    /// Succeeds only when the selected cards' server codes equal the expected list as a multiset:
    /// with expected {5, 5}, selecting one 5 leaves {5} and fails, and selecting 5, 5, 7 fails on
    /// the 7.
    /// </summary>
    public static bool SelectionMatchesExpected(ValviDor.Model.UpCard[] cards, int[] expected)
    {
        List<int> expectedList = new List<int>(expected);
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i].bSelect)
            {
                bool removedFromExpected =
                    expectedList.Remove(cards[i].ToServerCardCode());
                if (!removedFromExpected)
                {
                    return false;
                }
            }
        }

        if (expectedList.Count > 0)
        {
            return false;
        }

        return true;
    }
}
