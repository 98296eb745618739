/*
 * Holds the client-side state of one card table and turns server notifications into that state.
 * Each Notify method copies a server message into fields, converts server seat numbers into local
 * ones, restarts the CounterTimer countdown for the new phase and raises OnDataLayerMessage so
 * views can redraw. GameExecute methods go the other way and send the player's choices through
 * GameMsgCenter or the TSDK manager. Awake publishes the object through Instance, and InitData
 * wires PlayerDataMgr events that OnDestroy unwires. Seats are kept as raw server numbers in
 * private fields, with 4 meaning nobody, and read back through properties as local seats, where 1
 * is the local player and 3 the partner; every timer expiry returns through CounterTimerCallBack,
 * which acts by timer type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Config.Match;
using ValviDor;
using ValviDor.Logic;
using ValviDor.Model;
using ValviDor.Prompt;
using ValviDor.Report;
using ZalnoMex;
using Rules2.Adapter;
using RenviNor;
using UnityEngine;
using Olympic;

namespace ValviDor.Model
{
    /// <summary>
    /// 游戏主界面主场景的数据
    /// </summary>
    public class PlaySceneData : MonoBehaviour
    {
        /// <summary>
        ///  单例
        /// </summary>
        private static PlaySceneData instance;

        /// <summary>
        /// One start-soon reminder built in InitData: the match's Volatile data, the moment the
        /// reminder falls due (match start minus one alert offset) and the configured match name.
        /// </summary>
        public class MatchTipsInfo
        {
            public Volatile V;
            public DateTime StartTipsTime;
            public string MatchName;
        }

        /// <summary>
        /// Filled only by InitData, with reminders whose due time is still in the future, then
        /// sorted so the latest due time comes first.
        /// </summary>
        public List<MatchTipsInfo> matchTipsList = new List<MatchTipsInfo>();

        /// <summary>
        /// Raw server seat taken from NotifyFriendNoExit; FriendNoExitSeatID reports any value of 4
        /// or more as 4 without converting it.
        /// </summary>
        private int friendNoExitSeatID = 0x04;

        /// <summary>
        /// Level number the banker side plays, backing bankerTrumpNumber; that getter rewrites a
        /// stored 14 to 1 the first time it is read, so code reading this public field directly can
        /// still see 14.
        /// </summary>
        public int bTrumpNumber = 0x02;

        /// <summary>
        /// Copied from the server settings in NotifyBaseInfo and not read anywhere else in this
        /// class.
        /// </summary>
        public int m_SetofCards;

        /// <summary>
        /// Both levels start at 2 and are set from the server in NotifyBaseInfo and
        /// UpdateOurOtherLevel; ChangeTable and StartOrContinue put 2 back when the table changes.
        /// </summary>
        private int ourLevel = 2;

        private int otherLevel = 2;

        /// <summary>
        /// Filled at settlement from OurLevel and OtherLevel before the next round's trump numbers
        /// are read, so they keep the level at which the finished round was played.
        /// </summary>
        private int ourLastLevel = 2; // 上轮底牌

        private int otherLastLevel = 2; // 上轮底牌

        /// <summary>
        /// This field and the seat fields after it hold raw server seats 0..3, with 4 meaning
        /// nobody; their properties convert them with GetLocalSeatFrom.
        /// </summary>
        private int whoisfirst = 0x04; // 本轮该谁先出牌(服务器AA)

        private int whoisorder = 0x04; // 本轮获得叫牌权的玩家(服务器AA)

        private int whoisantibeneath = 0x04; // 本轮反底权(服务器AA)

        private int lastAntibeneath = 0x04; // 上一个反底权(服务器AA)

        private int whoislastorder = 0x04; // 本轮上一个获得叫牌权的玩家(服务器AA)

        private int whoisbanker = 0x04; // 本轮谁是庄家(服务器AA)

        private int whohasdipai = 0x04; // 谁拿到了底牌(服务器AA,用于显示叫牌动画)

        private int whopreviousbanker = 0x04; // 上轮庄家(服务器AA,用于显示结算奖杯用)

        private int whoisexit = 0x04; // 谁离开了房间(服务器AA)

        private int whoisleaveroom = 0x04; // 谁离开了房间(服务器AA)

        /// <summary>
        /// Set when cards are dealt or a reconnect lands mid-game, cleared at settlement and in
        /// InitNextRoundData; ExitGame reads it to switch on trust before leaving.
        /// </summary>
        public bool m_IsInGameing;

        /// <summary>
        /// Indexed by local seat; true means the seat counts as empty. Starts all true and is
        /// replaced with all false when cards are dealt or a reconnect lands mid-game.
        /// </summary>
        public bool[] isUserExit = { true, true, true, true };

        /// <summary>
        /// Ready flags indexed by local seat, set in NotifyUserReady and cleared on dealing, exits
        /// and table changes; five entries, though only local seats 0..3 are ever set.
        /// </summary>
        public bool[] isHandUp = new bool[5];

        /// <summary>
        /// Unlike most seat fields, this one is read through WhoIsGiveThisCards with no check for
        /// 4, so it must hold a real seat before it is read.
        /// </summary>
        public int whossgivetthiscards = 0x04; // 谁出的牌(服务器AA)

        public int whoisonturn = 0x04; // 该谁出牌(服务器AA)

        /// <summary>
        /// Cards as the player tried to play them; after a failed multi-card play ShuaiPaiFailed
        /// shows these for one second before m_RealGiveCards replaces them.
        /// </summary>
        public int[] m_GiveCards;

        /// <summary>
        /// Cards that actually count in the trick; NotifyGiveCards puts them in m_CurrentOutCards
        /// and m_GetBigRealCards.
        /// </summary>
        public int[] m_RealGiveCards;

        /// <summary>
        /// Built in ShuaiPaiFailed as the hand minus the real cards, and copied back into
        /// m_MySelfCards by ShuaiPaiFailedCallback.
        /// </summary>
        public int[] m_MySelfCardsBak; // 若甩牌不成功此时应该把牌还回去

        /// <summary>
        /// Copy of the real cards made in ShuaiPaiFailed; ShuaiPaiFailedCallback shows it as the
        /// giver's current play.
        /// </summary>
        public int[] m_RealGiveCardsMyBak; // 若甩牌不成功此时应该把牌还回去

        public OneType[] m_CardsType;

        /// <summary>
        /// Points collected in the round: reset when cards are dealt, raised at the end of each
        /// trick when the server asks, and recomputed from the score cards on reconnect.
        /// </summary>
        public int TotalScore;

        public List<byte> m_ListRealGiveCardsInRound = new List<byte>();

        public int firstSendCardsLength;

        /// <summary>
        /// Dealt cards as bytes, rebuilt on each deal and on reconnect from the player's card list.
        /// </summary>
        public List<byte> m_ListFirstSendCards = new List<byte>();

        /// <summary>
        /// Local player's hand, null before dealing and after InitNextRoundData. CardDataLogic
        /// helpers add beneath or cross cards and remove played or buried ones, and each result is
        /// assigned back here.
        /// </summary>
        public int[] m_MySelfCards;

        /// <summary>
        /// Indexed by local seat: the cards each seat played in the current trick, null for a seat
        /// that has not played. NewGiveRoundInit moves them to m_LastOutCards.
        /// </summary>
        public int[][] m_CurrentOutCards;

        /// <summary>
        /// Previous trick's plays per local seat, filled by NewGiveRoundInit or by a reconnect.
        /// </summary>
        public int[][] m_LastOutCards;

        /// <summary>
        /// Real cards per local seat for the current trick, compared by DaPaiMarkCalc to track the
        /// winning seat; cleared when a new trick starts.
        /// </summary>
        public int[][] m_GetBigRealCards;

        public int Beneath_TimeOfSetBeneath;

        /// <summary>
        /// Number of valid entries in Beneath_BeneathCards; the array can be longer than this
        /// count.
        /// </summary>
        public int Beneath_BeneathCardsNum;

        public int[] Beneath_BeneathCards;

        /// <summary>
        /// 是否是彩豆场，默认false为积分场
        /// </summary>
        public bool m_IsMoneyScene = false;

        /// <summary>
        /// Result per local seat, score or money as m_IsMoneyScene says; written by
        /// NotifyMoneyScore, private-room records and find-friend settlement, and read by IsWinner.
        /// </summary>
        public int[] m_ScoreMoney;

        /// <summary>
        /// Running total per player uin over all recorded rounds of the private room, rebuilt in
        /// NotifyPrivateRoomInfo.
        /// </summary>
        public Dictionary<uint, int> m_AllScore; // 总分

        /// <summary>
        /// Scratch list for NotifyNewRound, which fills it from the beneath cards, scores it and
        /// clears it again.
        /// </summary>
        public List<byte> m_ResultBeneathCardsList = new List<byte>();

        /// <summary>
        /// This field and the sbyte flags below are raw copies of the last NotifyOrder, NotifyTrust
        /// and NotifyAntiBeneath messages.
        /// </summary>
        public int iValue;

        public sbyte chBIsAntiBeneath = 0;

        public int iSeatID;

        public sbyte chBTrust;

        /// <summary>
        /// Raw server seat; CurrentAntichair converts it with no check for 4.
        /// </summary>
        private int currentantichair = 0x04;

        public int iNtimelong;

        public sbyte chBCanAnti;

        public sbyte chBIsAnti;

        /// <summary>
        /// Raw server seat set by NotifyQuiteAnti and read back as a local seat through
        /// QuiteAntiChair.
        /// </summary>
        public int quiteantichair = 0x04;

        private int whoisescape = 0x04;

        private int whoisgameovercontinue = 0x04;

        /// <summary>
        /// Per-seat ready flags, set only from the reconnect card-info message.
        /// </summary>
        public sbyte[] LianDaOtherPlayerReady;

        /// <summary>
        /// Indexed by server seat, as sent in reconnect messages; ReconnectResetData turns both
        /// arrays into the local-seat arrays above.
        /// </summary>
        public CardInfo[] CurrLastRoundCards;

        public CardInfo[] CurrRoundCards;

        /// <summary>
        /// Local player's trust state: set by the trust notifications and by the trust entry in
        /// play messages, reset to off each round and on reconnect.
        /// </summary>
        private TrustState myTrustState = TrustState.TRUST_OFF;

        /// <summary>
        /// Cards the player has selected; handed to auto-play on a play timeout so that play can
        /// use the selection.
        /// </summary>
        public int[] m_SelectedCards;

        int _breakthroughMatchResult = 0;

        /// <summary>
        /// 闯关比赛结束自己的奖励物品
        /// </summary>
        public TChuanGuanReward m_MyChuanGuanReward;

        /// <summary>
        /// 闯关比赛庄家块准备倒计时
        /// </summary>
        public int m_iChuangGuanArrangeSecond;

        //声明状态:TCMD_NOTIFY_ORDER_SCORE_START 声明变量
        public short[] m_OrderScoreList;

        /// <summary>
        /// Number of valid entries in m_OrderScoreList.
        /// </summary>
        public short m_nOrderScoreLen;

        /// <summary>
        /// Seconds for each bid; OrderScoreProgress reuses it every time it restarts the countdown,
        /// and a reconnect sets it from reconnectStatusTotalTime.
        /// </summary>
        public float m_nOrderScoreTime;

        public short m_nNextSeatID;

        /// <summary>
        /// Bid levels at which OrderScoreProgress sets the ratio to 2 (this one) or 4
        /// (m_nOrderScoreQuad) when the current bid equals them.
        /// </summary>
        public short m_nOrderScoreDouble;

        public short m_nOrderScoreQuad;

        public short m_nCurSeatID; //最后叫牌者

        public short m_nStartSeatID;

        /// <summary>
        /// Current bid; a quit bid passes 0 and leaves it unchanged.
        /// </summary>
        public short m_nScore;

        //申报底牌 TCMD_NOTIFY_SET_BENEATH_START 声明变量
        public short[] m_BeneathCardList;

        /// <summary>
        /// Number of valid entries in m_BeneathCardList.
        /// </summary>
        public short m_nBeneathCardLen;

        //设置伴侣牌: TCMD_NOTIFY_SET_FRIEND_START 声明变量
        public short m_nSetFriendCardLen;

        public short[] m_SetFriendCardList;

        public short m_nSetFriendTotalSecond;

        public short m_nSeatID;

        /// <summary>
        /// Running total from the last NotifyAddScoreSF, reset to 0 when cards are dealt.
        /// </summary>
        public short m_nTotalScore;

        public short m_nAddScore;

        public short m_nBankLose;

        public short m_nFriendSeatID;

        /// <summary>
        /// Grows by nAddScore when NotifyAddScoreSF reports seat -1, and is replaced by the totals
        /// carried by the friend-appear, settlement and replay messages.
        /// </summary>
        public short m_nNonBankerTotalScore;

        //声明结算数据:TCMD_NOTIFY_SETTLE_RESULT_SF
        public short m_nSfWinner;

        public TCMD_NOTIFY_SETTLE_RESULT_SF m_sfResultData;

        /// <summary>
        /// Cleared on deal and bidding start, set when the friend is revealed; at settlement, if
        /// still false, the banker is taken as the friend.
        /// </summary>
        public bool m_bFriendAppear = false;

        public bool m_bPoAnimationIsShow = false;

        /// <summary>
        /// Per local seat change after settlement or the bid reward.
        /// </summary>
        public int[] m_DonerChange;

        public int[] m_PlayerScore;

        //加倍情况
        public int[] m_LoseDoubleRatio;

        public int m_iTicketSf;

        public int m_iScoreToMoney;

        public int m_iMaxWinLose; //此场最大倍率

        /// <summary>
        /// Raw server seat of the bid reward receiver; NotifyOrderScoreReward compares its local
        /// form with each local seat.
        /// </summary>
        public int m_nReceiver;

        public int m_iEachReward;

        public short nEndGameSeatID;

        public short nAgree;

        public short nVoteEnd;

        public ReconnectMainsvrStatus MainsvrStatus;

        /// <summary>
        /// 玩家数据管理模块
        /// </summary>
        private PlayerDataMgr playerDataMgr;

        public int score;

        public int score_beneath_;

        public int bufScore;

        /// <summary>
        /// Seconds left in the current phase as sent by a reconnect message; ReconnectResetData
        /// restarts the countdown with it.
        /// </summary>
        public float reconnectTimeLeft;

        /// <summary>
        /// Full length of the reconnected phase, used as the bid time when the reconnect lands in
        /// bidding.
        /// </summary>
        public float reconnectStatusTotalTime; //断线重连状态总时间

        /// <summary>
        /// 声明牌
        /// </summary>
        public int[] masterNumAll = new int[6];
        /// <summary>
        /// 声明副牌
        /// </summary>
        public int[,] deputyShapeNum = new int[4, 1];
        /// <summary>
        /// 声明状态能否叫主
        /// </summary>
        public bool[] canCall = new bool[5];

        /// <summary>
        /// Handle for the one-second ShuaiPaiFailed delay, so a later failure or
        /// ShuaiPaiFailedCallback can cancel a pending run.
        /// </summary>
        private vp_Timer.Handle m_FailShuaiPaiTimerHandle = new vp_Timer.Handle();

        /// <summary>
        /// Handle for the 1.5-second pause before NewGiveRoundInit at the end of a trick; the next
        /// play message cancels it and runs NewGiveRoundInit at once if it arrives first.
        /// </summary>
        private vp_Timer.Handle m_GiveIsRoundOverTimerHandle = new vp_Timer.Handle();

        /// <summary>
        /// Last message of each kind, kept as received and cleared in InitData.
        /// </summary>
        private TCMD_NOTIFY_BASE_INFO m_BaseInfo;

        private TCMD_NOTIFY_USER_READY m_UserReadyInfo;

        private TCMD_NOTIFY_FIRSTSENDCARDS m_FirstSendCardsInfo;

        private TCMD_NOTIFY_SHOW_BENEATH m_ShowBeneathInfo;

        private TCMD_NOTIFY_SET_BENEATH_CONFIRM m_SetBeneathConfirmInfo;

        private TCMD_NOTIFY_GIVE_CARDS m_GiveCardsInfo;

        private TCMD_NOTIFY_MONEY_SCORE m_MoneyScoreInfo;

        private TCMD_NOTIFY_NEW_ROUND m_NewRoundInfo;

        private TCMD_NOTIFY_ORDER m_OrderInfo;

        private TCMD_NOTIFY_TRUST m_TrustInfo;

        private TCMD_NOTIFY_ANTI_BENEATH m_AntiBeneathInfo;

        private TCMD_NOTIFY_QUITE_ANTI m_QuiteAntiInfo;

        private TCMD_NOTIFY_CURRENT_CARDINFO m_CurrentCardInfo;

        private TCMD_NOTIFY_SCENE_INFO m_SceneInfo;

        private TCMD_NOTIFY_ANTIBENEATH_START m_AntiBeneathStartInfo;

        private TCMD_NOTIFY_CONTINUOUS_EVENT m_ContinuousEventInfo;

        /// <summary>
        /// 记牌器
        /// </summary>
        public int[] m_MyselfRemeberCards;

        /// <summary>
        /// Like the other remember arrays, holds every card a seat has played so far, from
        /// NotifyRemeberCardInfo; local seat 3 goes here, 1 to myself, 2 to left and 0 to right.
        /// </summary>
        public int[] m_PartnerRemeberCards;

        public int[] m_LeftRemeberCards;

        public int[] m_RightRemeberCards;

        /// <summary>
        /// Doubling factor per local seat, 1 by default; reset at each round, taken from the server
        /// on each doubling result or reconnect.
        /// </summary>
        public int[] multipleNums = new int[4] { 1, 1, 1, 1 };

        /// <summary>
        /// Copy of multipleNums made at the same moments, left untouched by InitNextRoundData.
        /// </summary>
        public int[] lastMultipleNums = new int[4] { 1, 1, 1, 1 };

        /// <summary>
        /// Per local seat, 1 once that seat has answered the doubling prompt; a reconnect counts
        /// these to decide which wait to restart.
        /// </summary>
        public int[] ishasdouble = new int[4];

        /// <summary>
        /// 记录游戏计时器状态
        /// </summary>
        public enum GamingTimerType
        {
            /// <summary>
            /// TimerNumType falls back to 0, which is this member, when no CounterTimer exists.
            /// </summary>
            GamingTimerType_None,

            WAIT_FIND_USER_TIME, //等待撮合用户超时

            TIMER_BEGIN, //游戏开始计数器

            GAIN_BANKER_TIME, //抢庄时间

            PLAY_CARD_TIME, //出牌超时计时器

            PLAY_CARD_TIME_HINTTOUT, // 出牌超时提示计时器

            KOUDI_TIME, //叫底牌超时计时器

            CHAODIPI_TIME, //超底牌等待计时器Timer

            FRIEND_NO_EXIT_FIND_TIME, // 好友不离开超时计时器

            CROSS_TIME, // 十字架等待超时器

            TIMER_OUT_AUTO_CROSS, // 十字架超时处理

            NORMAL_MULTIPLE_TIME, // 常规加倍处理

            NON_MULTIPLE_TIMEL,   //自发加倍处理

            ORDER_SCORE_TIME,     //决定底牌叫分

            ORDER_TRUMP_TIME,     //决定底牌主花色

            SET_FRIEND_TIME,      //决定底牌选择朋友牌
        }


        /// <summary>
        /// 计时器类型对应的计时时间值
        /// </summary>
        public enum GamingTimerTypeValue
        {

            /// <summary>
            /// Seconds per timer type; most StartTimer calls in this class pass literal seconds
            /// (30, 9, 15, 7) instead of these members, and only the two play-card values are read
            /// from here.
            /// </summary>
            WAIT_FIND_USER_TIME_Value = 30, //等待撮合用户时间

            TIMER_BEGIN_Value = 0, //游戏开始计数器时间

            GAIN_BANKER_TIME_Value = 9, //抢庄时间

            /// <summary>
            /// Play timeout used by NotifyGiveCards and NotifyGiveCardSf when the message carries
            /// no timeout of its own.
            /// </summary>
            PLAY_CARD_TIME_Value = 15, //出牌超时计时器时间

            /// <summary>
            /// Shorter timeout chosen when Deal.Force marks exactly as many cards as the leader
            /// played, meaning the player has a single legal reply.
            /// </summary>
            PLAY_CARD_TIME_ONLYCHOICE_Value = 5, //只要出牌超时计时器时间

            KOUDI_TIME_Value = 30, //叫底牌超时计时器时间

            CHAODIPI_TIME_Value = 7, //超底牌等待Timer时间时间

            NORMAL_MULTIPLE_Value = 5, //普通加倍时间

            NON_MULTIPLE_Value = 2     //自发加倍时间
        };

        /// <summary>
        /// 设置万能牌主花色和级数
        /// </summary>
        /// <param name="cardValue"></param>
        public void UpdateMasterNumAndJudgeCall(int cardValue)
        {
            // Sets GS_ORDER so JudgeCall reads whoIsOrderer. Counts are added to, not cleared, so
            // each dealt card must be passed in only once.
            GameStatus = GAME_STATUS.GS_ORDER;
            //更新 masterNumAll
            UpdateMasterNum(cardValue);
            //声明判断
            JudgeCall();
        }


        /// <summary>
        /// 更新 Master
        /// </summary>
        /// <param name="cardValue"></param>
        public void UpdateMasterNum(int cardValue)
        {
            // Splits the card into shape (high nibble) and number (low nibble).
            byte[] strShapeAndValue = GetShapeAndNumFromValue(cardValue);
            // A level stored as 14 is compared against card number 1.
            int lvl = bankerTrumpNumber;
            if (lvl == 14)
            {//A=1
                lvl = 1;
            }
            // Numbers 14 and 15 are counted in slots 4 and 5 whatever their shape.
            if (strShapeAndValue[1] == 14)
            {
                masterNumAll[4]++;
            }
            else if (strShapeAndValue[1] == 15)
            {
                masterNumAll[5]++;
            }
            else if (strShapeAndValue[1] == lvl && strShapeAndValue[0] - 1 >= 0 && strShapeAndValue[0] - 1 < 4)
            {
                masterNumAll[strShapeAndValue[0] - 1]++;
            }
        }

        /// <summary>
        /// 更新 Master
        /// </summary>
        /// <param name="cardArray"></param>
        public void UpdateMasterAllNum(int[] cardArray)
        {
            // Null or empty input returns before the clear, so earlier counts stay as they were.
            if (cardArray == null || cardArray.Length == 0)
            {
                return;
            }
            // Recounts from zero so the counts match exactly the cards passed in.
            ClearMasterNum();
            Logger.Log("PlaySceneData.cs UpdateMasterAllNum");
            for (int i = 0; i < cardArray.Length; i++)
            {
                UpdateMasterNum(cardArray[i]);
            }
        }

        /// <summary>
        /// 清空主牌数, 重新统计用
        /// </summary>
        public void ClearMasterNum()
        {
            // All six slots: four suits plus the two numbers counted in slots 4 and 5.
            for (int i = 0; i < 6; i++)
            {
                masterNumAll[i] = 0;
            }
        }

        /// <summary>
        /// 初始化可以声明
        /// </summary>
        public void ClearCanCall()
        {
            for (int i = 0; i < canCall.Length; i++)
            {
                canCall[i] = false;
            }
        }


        /// <summary>
        /// 声明主牌判断
        /// </summary>
        public void JudgeCall()
        {
            // Permissions are cleared first, so nothing from an earlier call survives a return
            // below.
            ClearCanCall();
            int currentCallSeat = -1;
            // The caller whose rights are judged depends on the phase; in any other phase the
            // method returns with every slot false.
            if (GameStatus == GAME_STATUS.GS_ORDER)
            {
                currentCallSeat = whoIsOrderer;
            }
            else if (GameStatus == GAME_STATUS.GS_ANTIBENEATH)
            {
                currentCallSeat = whoIsAntiBeneath;
            }
            else
            {
                Logger.Log("JudgeCall Error whoIsOrderer" + currentCallSeat);
                return;
            }

            // m_OrderCardNum is how many cards back the current declaration, with 0 meaning none
            // yet.
            switch (m_OrderCardNum)
            {
                case 0:
                    //单打判断
                    for (int i = 0; i < 4; i++)
                    {
                        if (masterNumAll[i] >= 1)
                        {
                            canCall[i] = true;
                        }
                    }
                    break;
                case 1:
                    //对打判断
                    for (int i = 0; i < 4; i++)
                    {
                        if (masterNumAll[i] == 2)
                        {
                            if (currentCallSeat == 1)
                            {//自己只能反相同花色的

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
                    break;
                case 2:
                    // A pair of number 15 cannot be answered at all.
                    if (m_OrderValue == 15)
                    {//已经无法再声明
                        return;
                    }
                    //王炸判断
                    if (m_OrderValue == 14 && masterNumAll[5] == 2 && currentCallSeat != 1)
                    {
                        canCall[4] = true;
                        return;
                    }
                    // In the anti-beneath phase a pair of a lower-numbered suit may answer a pair.
                    // Example: m_OrderShape 3 allows pairs in slots 0 and 1.
                    if (GameStatus == GAME_STATUS.GS_ANTIBENEATH)
                    {
                        //反底花色判断
                        for (int i = 0; i < 4; i++)
                        {
                            if (masterNumAll[i] == 2 && (i + 1) < m_OrderShape)
                            {
                                canCall[i] = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            //王判断
            if (masterNumAll[5] == 2 && m_OrderValue != 15 && currentCallSeat != 1)
            {
                canCall[4] = true;
            }
            //小王判断
            if (masterNumAll[4] == 2 && m_OrderValue != 15 && m_OrderValue != 14 && currentCallSeat != 1)
            {
                canCall[4] = true;
            }

        }

        /// <summary>
        /// 获得传出来的值数组
        /// </summary>
        /// <returns></returns>
        public int[] GetMasterNumAll()
        {
            // Returns the live array, so callers see later recounts.
            return masterNumAll;
        }

        /// <summary>
        /// 计算是否可以叫主
        /// </summary>
        /// <returns></returns>
        public bool[] GetCanCall()
        {
            return canCall;
        }

        /// <summary>
        /// 更新副牌数
        /// </summary>
        /// <param name="cardValue"></param>
        public void UpdateDeputyShapeNum(int cardValue)
        {
            byte[] strShapeAndValue = GetShapeAndNumFromValue(cardValue);
            // Counts a card for its suit when it has a shape and is not a level card; shape 0
            // cards are skipped. Example: at level 5, card 0x37 adds one to suit row 2.
            if (strShapeAndValue[0] != 0 && strShapeAndValue[1] != bankerTrumpNumber)
            {
                deputyShapeNum[strShapeAndValue[0] - 1, 0]++;
            }
        }

        /// <summary>
        /// 更新副牌数
        /// </summary>
        /// <param name="cardArray"></param>
        public void UpdateDeputyShapeNum(int[] cardArray)
        {
            // Null or empty input returns before the reset, keeping the earlier counts.
            if (cardArray == null || cardArray.Length == 0)
            {
                return;
            }
            Logger.Log("PlaySceneData.cs UpdateDeputyShapeNum");
            ResetDeputyShapeNum();
            for (int i = 0; i < cardArray.Length; i++)
            {
                UpdateDeputyShapeNum(cardArray[i]);
            }
        }

        /// <summary>
        /// 清空副牌数, 重新统计用
        /// </summary>
        public void ResetDeputyShapeNum()
        {
            // Length is 4 for the [4,1] array, so this clears the single column of each suit row.
            for (int i = 0; i < deputyShapeNum.Length; i++)
            {
                deputyShapeNum[i, 0] = 0;
            }
        }

        public List<byte> GetListFirstSendCards()
        {
            return m_ListFirstSendCards;
        }

        public int[][][] Get_LVL()
        {
            // Passes the level table through from CardDataLogic.
            return CardDataLogic.Instance.Get_LVL();
        }

        public int GetCardValueFromShapeAndNum(byte shape, byte number)
        {
            // Packs shape into the high nibble and number into the low one: shape 3 and number 5
            // give 0x35, which is 53. A number above 15 would spill into the shape bits.
            return ((shape << 4) | number);
        }

        public byte[] GetShapeAndNumFromValue(int shapeAndvalue)
        {
            // Inverse of GetCardValueFromShapeAndNum: 0x2B gives [2, 11]; bits above the low byte
            // are dropped.
            byte[] tmp = new byte[2];
            tmp[0] = (byte)((shapeAndvalue >> 4) & 0x0f);
            tmp[1] = (byte)(shapeAndvalue & 0x0f);
            return tmp;
        }

        /// <summary>
        /// 服务器座位号转换为本地座位号
        /// </summary>
        public int GetLocalSeatFrom(int seatId)
        {
            // Seat conversion is owned by PlayerDataMgr; every seat property in this class goes
            // through these two methods.
            return PlayerDataMgr.Instance.GetLocalSeatFrom(seatId);
        }

        /// <summary>
        /// 本地座位号转换为服务器座位号
        /// </summary>
        public int GetServerSeatFrom(int localSeatID)
        {
            return PlayerDataMgr.Instance.GetServerSeatFrom(localSeatID);
        }

        #region properties

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check, even before any
        /// view subscribes.
        /// </summary>
        public event Action<DataLayerMessage> OnDataLayerMessage = x => { };

        /// <summary>
        /// 消息中心
        /// </summary>
        public GameMsgCenter gameMsgCenter { get; private set; }

        public PlayerDataVO friendRoomPlayerDataItem { get; private set; }
        /// <summary>
        /// Each room check reads LocalStorage.RoomType on every access, so the answers follow any
        /// change to it.
        /// </summary>
        public bool isNormalRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.NORMAL;
            }
        }
        public bool isFriendRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.FRIEND_ROOM;
            }
        }
        /// <summary>
        /// Counts challenge, breakthrough, Olympic, TST and speed rooms together; this changes how
        /// CanChangeTable, NotifyUserReady, NotifyUserExit and Awake behave.
        /// </summary>
        public bool isMatchRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.CHALLENGE_MATCH
                    || LocalStorage.RoomType == ROOM_TYPE.BREAKTHROUGH_MATCH
                        || LocalStorage.RoomType == ROOM_TYPE.OLYMPIC_MATCH
                        || LocalStorage.RoomType == ROOM_TYPE.TST_ROOM
                        || LocalStorage.RoomType == ROOM_TYPE.SPEED_MATCH;
            }
        }

        public bool isChallengeRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.CHALLENGE_MATCH;
            }
        }

        public bool isBreakthroughRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.BREAKTHROUGH_MATCH;
            }
        }

        public bool isOlympicRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.OLYMPIC_MATCH;
            }
        }

        public bool isSpeedRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.SPEED_MATCH;
            }
        }

        public bool IsFindFriendRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.FINE_FRIEND;
            }
        }

        public bool isTstRoom
        {
            get
            {
                return LocalStorage.RoomType == ROOM_TYPE.TST_ROOM;
            }
        }

        /// <summary>
        /// 好友房不离开的提示
        /// </summary>
        public string FriendNoExitTips { get; private set; }
        /// <summary>
        /// 好友房不离开的座位ID
        /// </summary>
        public int FriendNoExitSeatID
        {
            get
            {
                // Any stored value of 4 or more is reported as 4 without conversion.
                if (friendNoExitSeatID >= 4)
                {
                    return 4;
                }
                return GetLocalSeatFrom(friendNoExitSeatID);
            }
            private set
            {
                friendNoExitSeatID = value;
            }
        }

        /// <summary>
        /// 本轮庄家打几
        /// </summary>
        public int bankerTrumpNumber
        {
            get
            {
                // Rewrites the stored 14 to 1 on read, so every later read, including reads of the
                // public field, sees 1.
                if (bTrumpNumber == 14)
                {
                    bTrumpNumber = 1;
                }
                return bTrumpNumber;
            }
            private set
            {
                bTrumpNumber = value;
            }
        }

        /// <summary>
        /// 本轮非庄家打几
        /// </summary>
        public int otherTrumpNumber { get; private set; }

        /// <summary>
        /// 游戏状态
        /// </summary>
        public GAME_STATUS GameStatus { get; private set; }

        /// <summary>
        /// 我们的打几
        /// </summary>
        public int OurLevel
        {
            get
            {
                return ourLevel;
            }
            private set
            {
                ourLevel = value;
            }
        }

        /// <summary>
        /// 他们的打几
        /// </summary>
        public int OtherLevel
        {
            get
            {
                return otherLevel;
            }
            private set
            {
                otherLevel = value;
            }
        }

        /// <summary>
        /// 上轮底牌
        /// </summary>
        public int OurLastLevel
        {
            get
            {
                return ourLastLevel;
            }
            private set
            {
                ourLastLevel = value;
            }
        }

        /// <summary>
        /// 上轮底牌
        /// </summary>
        public int OtherLastLevel
        {
            get
            {
                return otherLastLevel;
            }
            private set
            {
                otherLastLevel = value;
            }
        }

        /// <summary>
        /// 本轮谁先出牌
        /// </summary>
        public int whoIsFirst
        {
            get
            {
                // Only exactly 4 is passed through unconverted; whoIsOrderer and whoIsBanker below
                // treat anything of 4 or more as 4.
                if (whoisfirst == 0x04)
                {
                    return whoisfirst;
                }
                return GetLocalSeatFrom(whoisfirst);
            }
            private set
            {
                whoisfirst = value;
            }
        }

        /// <summary>
        /// 本轮获得叫牌权的玩家
        /// </summary>
        public int whoIsOrderer
        {
            get
            {
                if (whoisorder >= 0x04)
                {
                    return 0x04;
                }
                return GetLocalSeatFrom(whoisorder);
            }
            private set
            {
                whoisorder = value;
            }
        }
        /// <summary>
        /// 本次反底权玩家
        /// </summary>
        public int whoIsAntiBeneath
        {
            get
            {
                if (whoisantibeneath == 0x04)
                {
                    return whoisantibeneath;
                }
                return GetLocalSeatFrom(whoisantibeneath);
            }
            private set
            {
                whoisantibeneath = value;
            }
        }
        /// <summary>
        /// 上一次反底权玩家
        /// </summary>
        public int LastAntibeneath
        {
            get
            {
                if (lastAntibeneath == 0x04)
                {
                    return lastAntibeneath;
                }
                return GetLocalSeatFrom(lastAntibeneath);
            }
            private set
            {
                lastAntibeneath = value;
            }
        }
        /// <summary>
        /// 本轮上一个获得叫牌权的玩家
        /// </summary>
        public int whoIsLastOrderer
        {
            get
            {
                if (whoislastorder == 0x04)
                {
                    return whoislastorder;
                }
                return GetLocalSeatFrom(whoislastorder);
            }
            private set
            {
                whoislastorder = value;
            }
        }

        /// <summary>
        /// 本轮谁是庄家(本地座位ID [0,3])
        /// </summary>
        public int whoIsBanker
        {
            get
            {
                if (whoisbanker >= 0x04)
                {
                    return 0x04;
                }
                return GetLocalSeatFrom(whoisbanker);
            }
            private set
            {
                whoisbanker = value;
            }
        }

        /// <summary>
        /// 谁拿到了底牌(用于显示叫牌动画)
        /// </summary>
        public int whoHasDiPai
        {
            get
            {
                if (whohasdipai == 0x04)
                {
                    return whohasdipai;
                }
                return GetLocalSeatFrom(whohasdipai);
            }
            private set
            {
                whohasdipai = value;
            }
        }

        /// <summary>
        /// 上轮庄家
        /// </summary>
        public int whoPreviousBanker
        {
            get
            {
                if (whopreviousbanker == 0x04)
                {
                    return whopreviousbanker;
                }
                return GetLocalSeatFrom(whopreviousbanker);
            }
            private set
            {
                whopreviousbanker = value;
            }
        }

        /// <summary>
        /// 谁离开了房间
        /// </summary>
        public int whoIsExit
        {
            get
            {
                if (whoisexit == 0x04)
                {
                    return whoisexit;
                }
                return GetLocalSeatFrom(whoisexit);
            }
            private set
            {
                whoisexit = value;
            }
        }
        /// <summary>
        /// 谁离开了房间
        /// </summary>
        public int whoIsLeaveRoom
        {
            get
            {
                if (whoisleaveroom == 0x04)
                {
                    return whoisleaveroom;
                }
                return GetLocalSeatFrom(whoisleaveroom);
            }
            private set
            {
                whoisleaveroom = value;
            }
        }
        /// <summary>
        /// 计时器显示开关
        /// </summary>
        public bool ClockActive { get; set; }
        #endregion
        #region 叫主

        public int m_OrderShape { get; private set; }

        public int m_OrderValue { get; private set; }

        public int m_OrderCardNum { get; private set; }

        public int m_LastOrderShape { get; private set; }

        public int m_LastOrderValue { get; private set; }

        public int m_LastOrderCardNum { get; private set; }

        /// <summary>
        /// 是否上台(true上台)
        /// </summary>
        public bool OnTable { get; private set; }

        /// <summary>
        /// 反底倍率
        /// </summary>
        public float m_OrderAntiRatio { get; private set; }

        /// <summary>
        /// 加倍后的最新倍数（m_OrderAntiRatio）
        /// </summary>
        public float MultipleNow { get { return m_OrderAntiRatio; } }

        /// <summary>
        /// 是否是翻倍
        /// </summary>
        public bool m_OrderIsDouble { get; private set; }

        public int m_UseReadyLocalID { get; private set; }

        public int m_UseReadyResultCode { get; private set; }

        #endregion

        #region 扣底

        public int WhoIsGiveThisCards
        {
            get
            {
                // Converts with no check for 4, unlike the seat properties above.
                return GetLocalSeatFrom(whossgivetthiscards);
            }
            private set
            {
                whossgivetthiscards = value;
            }
        }  // 谁出的牌(服务器AA)

        public int whoisOnTurn
        {
            get
            {
                // Also converts with no check for 4; callers compare the result with 1 to test
                // whether the local player is on turn.
                return GetLocalSeatFrom(whoisonturn);
            }
            private set
            {
                whoisonturn = value;
            }
        }// 该谁出牌(服务器AA)

        /// <summary>
        /// True from the last play of a trick until NewGiveRoundInit runs.
        /// </summary>
        public bool IsFinishThisLound { get; set; }

        /// <summary>
        /// Set from the play message; while true, the next play first runs ShuaiPaiFailedCallback
        /// to restore the backups.
        /// </summary>
        public bool IsFailShuaiPai { get; set; }

        public bool IsNeedAddScore { get; set; }

        public int GiveCardsNum { get; set; }

        public int RealGiveCardsNum { get; set; }

        /// <summary>
        /// Becomes true after the first completed trick, and on reconnect when all four last-trick
        /// plays are present.
        /// </summary>
        public bool HasPastOneTurn { get; set; }

        /// <summary>
        /// True while the local player has one legal reply, which also shortens the play countdown
        /// to 5 seconds.
        /// </summary>
        public bool MyOnlyChoice { get; set; }

        /// <summary>
        /// Cards the local player may not choose, recomputed after every play; empty when nothing
        /// is restricted or the rules call throws.
        /// </summary>
        public int[] UnableToChoose { get; set; }

        /// <summary>
        /// Local seat currently winning the trick, -1 before any comparison; LastBigLocalSeatID
        /// keeps the winner it replaced.
        /// </summary>
        public int BigLocalSeatID { get; set; }

        public int LastBigLocalSeatID { get; set; }

        /// <summary>
        /// 0 normally, 1 or 2 depending on the trump checks DaPaiMarkCalc makes when a non-trump
        /// lead is beaten.
        /// </summary>
        public int BeKilledNum { get; set; }

        public int ResultMultyOfBeneathScore { get; set; }

        public int BeneathScore { get; set; }

        /// <summary>
        /// Compared with the server's minimum level on replay, set from settlement results, and
        /// forced true after a private-room settlement.
        /// </summary>
        public bool IsReachLianDaLever { get; set; }

        /// <summary>
        /// 当前反底权的人
        /// </summary>
        public int CurrentAntichair
        {
            get
            {
                // Converts with no check for 4.
                return GetLocalSeatFrom(currentantichair);
            }
            private set
            {
                currentantichair = value;
            }

        }

        /// <summary>
        /// 不要反底权的人
        /// </summary>
        public int QuiteAntiChair
        {

            get
            {
                return GetLocalSeatFrom(quiteantichair);
            }
            private set
            {
                quiteantichair = value;
            }
        }

        public int SceneInfoID { get; set; }

        public int ContinuousEventChair { get; set; }

        public int ContinuousEventID { get; set; }

        public int ContinuousEventCoin { get; set; }

        public int WhoIsEscape
        {
            get
            {
                return GetLocalSeatFrom(whoisescape);
            }
            private set
            {
                whoisescape = value;
            }
        }

        public int WhoIsGameOverContinue
        {
            get
            {
                return GetLocalSeatFrom(whoisgameovercontinue);
            }
            private set
            {
                whoisgameovercontinue = value;
            }
        }

        public int EscapeAwardOtherCoin { get; set; }

        public bool OtherEscaped { get; set; }

        public bool ContinueSelCionBeansLack { get; set; }

        public short ContinueSelCionBeansLackSeatID { get; set; }

        public int WaitTimeForBuyBeans { get; set; }

        /// <summary>
        /// Consecutive play timeouts of the local player; the third in a row also switches on
        /// trust.
        /// </summary>
        public int continueTimeOutNums { get; set; }

        /// <summary>
        /// 我的闯关类型
        /// </summary>
        public int m_MyBreakthroughMatchResult
        {
            get
            {
                return _breakthroughMatchResult;
            }
            set
            {
                _breakthroughMatchResult = value;
            }
        }
        public int m_FriendOrderShape { get; set; }

        public int m_FriendOrderValue { get; set; }

        #endregion

        #region 换桌

        public bool CanChangeTable
        {
            get
            {
                // Only before a game or after a settlement, and never in match rooms.
                return ((GameStatus == GAME_STATUS.GS_NOSTART || GameStatus == GAME_STATUS.GS_SETTLE || GameStatus == GAME_STATUS.GS_SETTLE_SF) && (isMatchRoom == false));
            }
        }

        public bool ChangeTableClicked { get; set; }

        public int ResultTotal
        {
            get
            {
                // Trick points plus the beneath points times their multiplier. Example: TotalScore
                // 80, beneath cards worth 15, multiplier 2 give 110.
                return (TotalScore + this.ResultMultyOfBeneathScore * this.BeneathScore);
            }
        }
        #endregion

        /// <summary>
        /// 当前对局是否胜利,0~3表示玩家在桌位的座位号
        /// </summary>
        public bool IsWinner(int localSeatId)
        {
            // Olympic, TST and speed rooms judge by MatchScore; other rooms by the settled score
            // or money. Seats outside 0..3 are never winners.
            if (isOlympicRoom || isTstRoom || isSpeedRoom)
            {
                if (localSeatId < 0 || localSeatId > 3)
                {
                    return false;
                }

                return MatchScore[localSeatId] > 0;
            }
            return GetResultScoreOrMoneyByLocalSeatID(localSeatId) > 0;
        }

        /// <summary>
        /// 自己加入房间的结果
        /// </summary>
        public int SitDownResultCode { get; private set; }

        /// <summary>
        /// 战胜了多少百分比的玩家
        /// </summary>
        public int PlayerExceedPercent { get; private set; }

        /// <summary>
        /// 当前时间
        /// </summary>
        public float TimerNum
        {
            get
            {
                // 0 when no CounterTimer exists, which OnApplicationPause takes as nothing to
                // save.
                return CounterTimer.Instance != null ? (CounterTimer.Instance.TimerNum) : 0f;
            }
        }
        /// <summary>
        /// 当前计数器类型
        /// </summary>
        public GamingTimerType TimerNumType
        {
            get
            {
                return CounterTimer.Instance != null ? CounterTimer.Instance.TimerNumType : 0;
            }
        }
        /// <summary>
        /// 暂停的时间，用于切到后台又切回来
        /// </summary>
        private float TimerNumPause { get; set; }
        /// <summary>
        /// 暂停的系统时间戳
        /// </summary>
        private System.DateTime TimerNumPauseDT { get; set; }

        /// <summary>
        /// 重连一局打完的回放
        /// </summary>
        public TCMD_NOTIFY_REPLAY_INFO m_RelayInfo { get; private set; }

        /// <summary>
        /// 用于获得每局积分底数
        /// </summary>
        public int ScoreBaseNumber { get; private set; }

        /// <summary>
        /// 用于获得每局游戏底数
        /// </summary>
        public int GameBaseNumber { get; private set; }

        /// <summary>
        /// 抽过奖后桌子号数的起始位置
        /// </summary>
        public int ScoreRangeStart { get; private set; }

        /// <summary>
        /// 抽过奖后桌子号数的结束位置
        /// </summary>
        public int ScoreRangeEnd { get; private set; }

        /// <summary>
        /// 结算原因（数组）
        /// </summary>
        public int[] SettleReason { get; private set; }

        /// <summary>
        /// 上局结算结果（数组）
        /// </summary>
        public int[] LastSettleReason { get; private set; }

        #region 比赛场

        /// <summary>
        /// 玩家分数变化
        /// </summary>
        public int[] MatchScore { get; private set; }

        /// <summary>
        /// 玩家分数变化倍数
        /// </summary>
        public int MatchScoreRatio { get; private set; }

        /// <summary>
        /// 该局赢得比赛的票数
        /// </summary>
        public int MatchTicket { get; private set; }
        #endregion

        #region MonoBehaviour function

        public static PlaySceneData Instance
        {
            get
            {
                return instance;
            }
        }

        private void Awake()
        {
            Logger.Log("++++++PlaySceneData Awake++++++");
            // Instance keeps the first object that awoke; InitData, InitUI and component enabling
            // still run for every object.
            if (instance == null) {
                instance = this;
            }
            InitData();
            InitUI();
            // Friend and match rooms switch on their extra UI components here, after the data has
            // been set up.
            if (isFriendRoom)
            {
                GetComponent<FriendGameUI>().enabled = true;
            }
            if (isMatchRoom)
            {
                GetComponent<CompetitionGameUI>().enabled = true;
            }
        }

        private void Start()
        {
            Logger.Log("++++++PlaySceneData Start++++++");
        }

        private void OnDisable()
        {
            // Runs vp_Timer's CancelAll and DestroyAll when this component is disabled.
            vp_Timer.CancelAll();
            vp_Timer.DestroyAll();
        }

        /// <summary>
        /// 场景中的脚本关闭时,自动调用这里，用于场景被卸载（销毁）时释放内存，取消事件注册
        /// </summary>
        public void OnDestroy()
        {
            Logger.Log("PlaySceneData.cs OnDestroy");
            
            // Undoes the two subscriptions made in InitData, then clears Instance and asks
            // PlayerDataMgr to tear itself down.
            playerDataMgr.UserEnterEvent -= UpdateUserEnterInfo;
            playerDataMgr.UserListEvent -= UpdateUserListInfo;
            instance = null;

            PlayerDataMgr.Instance.Destory();
        }
        /// <summary>
        /// Logs when the garbage collector finalizes the object, after Unity has destroyed it.
        /// </summary>
        ~PlaySceneData()
        {
            Logger.Log("PlayScene Data Actually Destroied");
        }

        #endregion

        #region 私有方法
        private void InitUI()
        {
            // Captures the message center used by every GameExecute call; then raises Initialize,
            // which only handlers attached before Awake can hear.
            gameMsgCenter = GameMsgCenter.Instance;

            // 初始化完成
            OnDataLayerMessage(DataLayerMessage.Initialize);
        }

        private void InitData()
        {
            // Drops every stored message so nothing from an earlier table is read back.
            m_BaseInfo = null;
            m_RelayInfo = null;
            m_UserReadyInfo = null;
            m_FirstSendCardsInfo = null;
            m_ShowBeneathInfo = null;
            m_SetBeneathConfirmInfo = null;
            m_GiveCardsInfo = null;
            m_MoneyScoreInfo = null;
            m_NewRoundInfo = null;
            m_OrderInfo = null;
            m_TrustInfo = null;
            m_AntiBeneathInfo = null;
            m_QuiteAntiInfo = null;
            m_CurrentCardInfo = null;
            m_SceneInfo = null;
            m_AntiBeneathStartInfo = null;
            m_ContinuousEventInfo = null;
            m_SelectedCards = null;

            m_IsInGameing = false;
            IsFailShuaiPai = false;
            OnTable = false;
            ChangeTableClicked = false;
            isUserExit = new bool[] { true, true, true, true };
            GameStatus = GAME_STATUS.GS_NOSTART;

            // Paired with the unsubscriptions in OnDestroy.
            playerDataMgr = PlayerDataMgr.Instance;
            playerDataMgr.UserEnterEvent += UpdateUserEnterInfo;
            playerDataMgr.UserListEvent += UpdateUserListInfo;

            m_ListFirstSendCards = new List<byte>();
            m_ListRealGiveCardsInRound = new List<byte>();
            m_ResultBeneathCardsList = new List<byte>();

            m_CurrentOutCards = new int[4][];
            m_LastOutCards = new int[4][];
            m_GetBigRealCards = new int[4][];
            m_ScoreMoney = new int[4];
            m_DonerChange = new int[4];
            SettleReason = new int[4];
            m_AllScore = new Dictionary<uint, int>();

            for (int i = 0; i < 4; i++)
            {
                m_CurrentOutCards[i] = null;
                m_LastOutCards[i] = null;
                m_GetBigRealCards[i] = null;
            }

            BeKilledNum = 0;

            // -1 means no winning seat has been compared yet.
            BigLocalSeatID = -1;
            LastBigLocalSeatID = -1;

            // -1 means nothing declared; InitNextRoundData resets these the same way each round.
            m_OrderShape = -1;
            m_OrderValue = -1;
            m_OrderAntiRatio = 1f;

            m_MyBreakthroughMatchResult = 0;

            m_MyChuanGuanReward = null;

            publicMultiple = 1;
            lastPublicMultiple = 1;


            multipleNums = new int[4] { 1, 1, 1, 1 };
            lastMultipleNums = new int[4] { 1, 1, 1, 1 };
            MultipleWaitTime = 0;
            ishasdouble = new int[4];
            multipleRespondTime = 0;
            SuperDoubleCardsNum = 0;

            ContinueSelCionBeansLack = false;
            ContinueSelCionBeansLackSeatID = -1;
            WaitTimeForBuyBeans = 10;
            TimerNumPause = 0;
            TimerNumPauseDT = default(DateTime);

            //解析比赛介绍
            try
            {
                // Builds start-soon reminders for the other matches the player has joined, so they
                // can be prompted during this game.
                Root config = GameManager.GetConfigManager().GetConfig<Root>();

                for (int i = 0; i < config.OlympicMatch.Length; ++i)
                {
                    // The Olympic series being played right now is skipped.
                    if (LocalStorage.SeriesID == config.OlympicMatch[i].SeriesId.Value
                        && LocalStorage.MatchID == config.OlympicSettings.OverallMatchId.Value)
                    {
                        continue;
                    }

                    int seriesId = config.OlympicMatch[i].SeriesId.Value;
                    // Each alert offset is seconds before the start; only reminders whose due time
                    // is still ahead are kept. Example: offsets 300 and 60 for a start ten minutes
                    // away give reminders five minutes and nine minutes from now; four minutes
                    // before the start, neither would be kept.
                    Volatile steadyVolatile = VolatileProvider.Get(seriesId);
                    if (steadyVolatile != null && steadyVolatile.Joined)
                    {
                        for (int ii = 0; ii < steadyVolatile.StartSoonAlerts.Length; ++ii)
                        {
                            MatchTipsInfo item = new MatchTipsInfo();

                            item.StartTipsTime = steadyVolatile.StartTime.AddSeconds(-steadyVolatile.StartSoonAlerts[ii]);
                            if ((item.StartTipsTime - System.DateTime.Now).TotalSeconds > 0)
                            {
                                item.V = steadyVolatile;
                                item.MatchName = config.OlympicMatch[i].Name;
                                matchTipsList.Add(item);
                                Logger.Log("MatchName:{0}, StartTipsTime:{1}, StartSoonAlerts:{2}", item.MatchName, item.StartTipsTime, steadyVolatile.StartSoonAlerts[ii]);
                            }
                        }
                    }
                }

                for (int i = 0; i < config.TstMatch.Length; ++i)
                {
                    // The TST series being played right now is skipped, the same way.
                    if (LocalStorage.SeriesID == config.TstMatch[i].SeriesId.Value
                        && LocalStorage.MatchID == config.RollType.TypeOfRoll.Tst.Value)
                    {
                        Logger.Log("TstMatch LocalStorage.SeriesID = {0}   LocalStorage.MatchID = {1}", LocalStorage.SeriesID, LocalStorage.MatchID);
                        continue;
                    }

                    int seriesId = config.TstMatch[i].SeriesId.Value;
                    Volatile v = Tst.VolatileProvider.Get(seriesId);

                    // A series without volatile data is logged and skipped.
                    if (v == null)
                    {
                        Logger.Log("TstMatch    v == null");
                        continue;
                    }
                    else if (v != null && v.Joined)
                    {
                        for (int ii = 0; ii < v.StartSoonAlerts.Length; ++ii)
                        {
                            MatchTipsInfo item = new MatchTipsInfo();

                            item.StartTipsTime = v.StartTime.AddSeconds(-v.StartSoonAlerts[ii]);
                            if ((item.StartTipsTime - System.DateTime.Now).TotalSeconds > 0)
                            {
                                item.V = v;
                                item.MatchName = config.TstMatch[i].Name;
                                matchTipsList.Add(item);
                                Logger.Log("MatchName:{0}, StartTipsTime:{1}, StartSoonAlerts:{2}", item.MatchName, item.StartTipsTime, v.StartSoonAlerts[ii]);
                            }
                        }
                    }
                    else
                    {
                        Logger.Log("TstMatch   v.Joined  = {0}", v.Joined.ToString());
                    }
                }

                if (matchTipsList.Count > 0)
                {
                    // The comparison is negated, so the list runs from the latest due time to the
                    // earliest.
                    matchTipsList.Sort((v1, v2) =>
                    {
                        return -(v1.StartTipsTime.CompareTo(v2.StartTipsTime));
                    });
                }
            }
            catch (Exception e)
            {
                // Any failure while reading the config is logged; reminders added before it are
                // kept.
                Logger.Log("PlaySceneData.cs InitConfigProvider.try>>>" + e.Message);
            }
            // Read outside the try; the two record-saving methods use it to turn room options into
            // labels.
            friendCreatOp = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().friendCreateOption;
        }

        /// <summary>
        /// 通知登录游戏后任何玩家的基本信息
        /// </summary>
        /// <param name="info"></param>
        public void NotifyBaseInfo(TCMD_NOTIFY_BASE_INFO info)
        {
            Logger.Log("PlaySceneData.cs NotifyBaseInfo");
            this.m_BaseInfo = info;
            // Both sides start at the table's base number, and OurLevel and OtherLevel follow
            // before UpdateOurOtherLevel arranges them by banker.
            this.bankerTrumpNumber = info.stM_server_setting.iBaseTrumpNumber;
            this.otherTrumpNumber = info.stM_server_setting.iBaseTrumpNumber;
            m_SetofCards = info.stM_server_setting.iSetofCards;
            OurLevel = bankerTrumpNumber;
            OtherLevel = otherTrumpNumber;
            gameMsgCenter.requestGetSceneTableID();
            UpdateOurOtherLevel();
            Logger.Log("PlaySceneData  NotifyBaseInfo bankerTrumpNumber=" + bankerTrumpNumber + " otherTrumpNumber=" + otherTrumpNumber);
        }

        /// <summary>
        /// 重连一局打完的回放
        /// </summary>
        /// <param name="info"></param>
        public void NotifyReplayInfo(TCMD_NOTIFY_REPLAY_INFO info)
        {
            Logger.Log("PlaySceneData.cs NotifyReplayInfo");
            m_RelayInfo = info;
            // Rebuilds the whole table from a reconnect replay; the seat setters store the server
            // numbers as they arrive.
            GameStatus = (GAME_STATUS)info.dwGame_status;
            whoIsOrderer = info.iWhoisorder;
            whoisOnTurn = info.iWhoisonturn;
            whoIsBanker = info.iWhoisbanker;
            whoIsFirst = info.iWhoisfirst;
            bankerTrumpNumber = info.iTrumpNumber;
            otherTrumpNumber = info.iOtherTrumpNum;
            m_OrderAntiRatio = info.iNAntiRatio;
            publicMultiple = info.iNAntiRatio;
            lastPublicMultiple = publicMultiple;
            m_CardsType = info.astM_CurCardType;
            m_OrderShape = info.iTrumpshape;
            m_OrderCardNum = info.iNOrderCardNum;
            // Shape 0 keeps the whole trump value; any other shape keeps only its low nibble.
            // Example: iTrump 0x35 with shape 3 gives 5.
            m_OrderValue = (info.iTrumpshape == 0x00) ? info.iTrump : (info.iTrump & 0x0f);

            Beneath_BeneathCardsNum = info.iM_beneathcardslen;

            Beneath_BeneathCards = info.m_beneathcards;

            CurrLastRoundCards = info.astLastRoundCards;

            CurrRoundCards = info.astCurRoundCards;

            // When the seat on turn is not the leader, a trick is in progress, and the last real
            // play is rebuilt from seat (whoisonturn + 1) % 4 in raw numbering, e.g. 3 gives 0.
            if (whoisOnTurn != whoIsFirst)
            {
                WhoIsGiveThisCards = (whoisonturn + 1) % 4;
                int whosgivetthiscards = GetServerSeatFrom(WhoIsGiveThisCards);
                Logger.Log("WhoIsGiveThisCards=" + WhoIsGiveThisCards + ", whoisOnTurn=" + whoisOnTurn);
                RealGiveCardsNum = CurrRoundCards[whosgivetthiscards].nCardsLength;
                m_RealGiveCards = new int[RealGiveCardsNum];
                for (int j = 0; j < RealGiveCardsNum; j++)
                {
                    m_RealGiveCards[j] = CurrRoundCards[whosgivetthiscards].Cards[j];
                    Logger.Log("m_RealGiveCards[{0}] = {1}", j, UpCardTools.ByteToCard((byte)m_RealGiveCards[j]));
                }
            }

            // Example: levels 10 and 8 against a minimum of 9 give true.
            IsReachLianDaLever = Mathf.Max(bankerTrumpNumber, otherTrumpNumber) > info.iNMinLever;

            if (IsReachLianDaLever)
            {
                Logger.Log("IsReachLianDaLever  bankerTrumpNumber = {0}, otherTrumpNumber = {1}, iNMinLever = {2}", bankerTrumpNumber, otherTrumpNumber, info.iNMinLever);
            }
            reconnectTimeLeft = info.iNTimeLeft;

            int whoisOnAntiChair = GetLocalSeatFrom(info.iNOnturnStatus);
            // The anti-beneath seat is taken as the seat after the server's on-turn status, e.g. 3
            // gives 0, stored raw in both fields.
            whoIsAntiBeneath = lastAntibeneath = (info.iNOnturnStatus + 1) % 4;
            TotalScore = 0;
            // Between rounds, a level-limited table sends a continue request while the level is
            // not reached, then falls back to empty defaults and clears the round.
            if (GameStatus == GAME_STATUS.GS_NOSTART)
            {
                bool limitPublicRatio = (info.chBIsLimitLevel != 0);
                if (limitPublicRatio)
                {
                    if (!IsReachLianDaLever)
                    {
                        GameExecuteContinusReady();
                    }
                    GameStatus = GAME_STATUS.GS_NOSTART;
                    whoIsOrderer = 0x04;
                    m_OrderShape = 0x00;
                    whoisOnTurn = 0x04;
                    whoIsFirst = 0x04;
                    m_OrderValue = 0x02;
                    m_OrderCardNum = 0;
                }
                InitNextRoundData();
            }
            else
            {
                // A reconnect during the continue phase clears the round first, then restores the
                // hand and timers.
                if (GameStatus == GAME_STATUS.GS_CONTINUOUS)
                {
                    InitNextRoundData();
                }
                ReconnectResetData(reconnectTimeLeft, info.m_playercards, info.iM_playercardslenth,
                            info.m_scorecards, info.iScorecardslen, whoisOnAntiChair, info.nTLVNum, info.astTLVInfo);
            }

            OnDataLayerMessage(DataLayerMessage.Reconnect);
        }

        /// <summary>
        /// 获得重连消息,整个牌桌的玩家牌情况
        /// </summary>
        /// <param name="info"></param>
        public void NotifyCurrentCardInfo(TCMD_NOTIFY_CURRENT_CARDINFO info)
        {
            Logger.Log("PlaySceneData.cs NotifyCurrentCardInfo");
            m_CurrentCardInfo = info;
            GameStatus = (GAME_STATUS)info.dwGame_status;
            whoIsOrderer = info.iWhoisorder;
            whoisOnTurn = info.iWhoisonturn;
            whoIsBanker = info.iWhoisbanker;
            whoIsFirst = info.iWhoisfirst;
            m_OrderShape = info.iTrumpshape;
            m_OrderCardNum = info.iNOrderCardNum;
            bankerTrumpNumber = info.iTrumpNumber;
            otherTrumpNumber = info.iOtherTrumpNum;
            m_OrderAntiRatio = info.iNAntiRatio;
            publicMultiple = info.iNAntiRatio;
            lastPublicMultiple = publicMultiple;
            m_CardsType = info.astM_CurCardType;
            Beneath_BeneathCardsNum = info.iM_beneathcardslen;
            Beneath_BeneathCards = info.m_beneathcards;
            LianDaOtherPlayerReady = info.szBOtherPlayerReady;
            CurrLastRoundCards = info.astLastRoundCards;
            CurrRoundCards = info.astCurRoundCards;
            reconnectTimeLeft = info.iNTimeLeft;

            int whoisOnAntiChair = GetLocalSeatFrom(info.iNOnturnStatus);
            whoIsAntiBeneath = lastAntibeneath = (info.iNOnturnStatus + 1) % 4;
            TotalScore = 0;

            ReconnectResetData(reconnectTimeLeft, info.m_playercards, info.iM_playercardslenth,
                            info.m_scorecards, info.iScorecardslen, whoisOnAntiChair, info.nTLVNum, info.astTLVInfo);
            OnDataLayerMessage(DataLayerMessage.Reconnect);
        }

        /// <summary>
        /// 通知记牌器
        /// </summary>
        /// <param name="cardInfo"></param>
        public void NotifyRemeberCardInfo(TCMD_NOTIFY_CARDS_RECORD cardInfo)
        {
            Logger.Log("NotifyRemeberCardInfo beyond cardsRecord.nTLVNum:" + cardInfo.nTLVNum);
            for (int i = 0; i < cardInfo.nTLVNum; i++)
            {
                // Only the first TLV entry of type 10004 is used; the break at its end stops the
                // scan.
                if (cardInfo.astTLVInfo[i].nType == 10004)
                {
                    Logger.Log("receive beyond EM_DOWN_TLV_NOTIFY_CARDS_RECORDS");
                    // A record list of any length other than 4 aborts without changing the
                    // remember arrays or raising a message.
                    if (cardInfo.astTLVInfo[i].stValue.stCardsRecords.astRecords.Length != 4)
                    {
                        Logger.Log("beyond Length != 4");
                        return;
                    }
                    TCardsRecord[] records = new TCardsRecord[4];
                    records = cardInfo.astTLVInfo[i].stValue.stCardsRecords.astRecords;
                    // Records are indexed by server seat; every play of that seat, in order, is
                    // flattened into one array and stored under its local seat.
                    for (int j = 0; j < records.Length; j++)
                    {
                        int givetimes = records[j].iGiveCount;
                        int giveLength = 0;
                        System.Collections.ArrayList givecards = new System.Collections.ArrayList();
                        int seatID = PlaySceneData.Instance.GetLocalSeatFrom(j);
                        TGiveCards[] szGiveCards = records[j].astGiveCards;
                        Logger.Log("beyond give " + givetimes + " times card");
                        for (int m = 0; m < givetimes; m++)
                        {
                            int len = szGiveCards[m].iCardsNum;
                            giveLength = giveLength + len;
                            int[] cards = new int[len];
                            for (int n = 0; n < len; n++)
                            {
                                cards[n] = szGiveCards[m].Cards[n];
                                byte shape = (byte)((cards[n] & 0xF0) >> 4);
                                byte num = (byte)(cards[n] & 0x0F);
                                Logger.Log("beyond:" + n + "------------- shape:" + shape + " num:" + num);
                                givecards.Add(cards[n]);
                            }
                            Logger.Log("beyond add end seatID:" + seatID);
                        }
                        switch (seatID)
                        {
                            case 0:
                                m_RightRemeberCards = (int[])givecards.ToArray(typeof(int));
                                break;
                            case 1:
                                m_MyselfRemeberCards = (int[])givecards.ToArray(typeof(int));
                                break;
                            case 2:
                                m_LeftRemeberCards = (int[])givecards.ToArray(typeof(int));
                                break;
                            case 3:
                                m_PartnerRemeberCards = (int[])givecards.ToArray(typeof(int));
                                break;
                            default:
                                break;
                        }
                    }
                    OnDataLayerMessage(DataLayerMessage.RemeberCardInfoList);
                    break;
                }
            }
        }

        /// <summary>
        /// 更新我和他的打几值
        /// </summary>
        private void UpdateOurOtherLevel()
        {
            Logger.Log("whoIsBanker=" + whoIsBanker + " bankerTrumpNumber=" + bankerTrumpNumber + " otherTrumpNumber=" + otherTrumpNumber);
            // Local seats 1 and 3 are the local player's side, so with the banker there our level
            // is the banker's. Example: banker at local seat 2 gives OurLevel = otherTrumpNumber.
            // With no banker yet, the banker's number is used for us.
            if (whoIsBanker < 4)
            {
                if (whoIsBanker == 1 || whoIsBanker == 3)
                {
                    OurLevel = this.bankerTrumpNumber;
                    OtherLevel = this.otherTrumpNumber;
                }
                else
                {
                    OurLevel = this.otherTrumpNumber;
                    OtherLevel = this.bankerTrumpNumber;
                }
            }
            else
            {
                OurLevel = this.bankerTrumpNumber;
                OtherLevel = this.otherTrumpNumber;
            }

            // Breakthrough matches also keep the player's level in LocalStorage.
            if (isBreakthroughRoom)
            {
                LocalStorage.chuangGuanPlayerInfo.myCardLevel = this.OurLevel;
                Logger.Log("isBreakthroughRoom , myCardLevel = " + LocalStorage.chuangGuanPlayerInfo.myCardLevel);
            }
        }

        /// <summary>
        /// 内部处理逻辑,通知进入游戏获得游戏数据
        /// </summary>
        public void GameExecuteGetGameInfo()
        {
            Logger.Log("PlaySceneData.cs GameExecuteGetGameInfo");
            // Find-friend rooms use the capitalised GameMsgCenter methods and other rooms the
            // lowercase ones; the same split appears in trust, auto-play, set-beneath, give-card
            // and doubling.
            if (IsFindFriendRoom)
            {
                gameMsgCenter.RequestGetGameInfo();
            }
            else
            {
                gameMsgCenter.requestGetGameInfo();
            }
        }

        /// <summary>
        /// 汇报客户端信息
        /// </summary>
        public void ReportClientInfo()
        {
            gameMsgCenter.reportClientInfo();
        }

        /// <summary>
        /// 内部处理逻辑,通知服务器说准备开始游戏
        /// </summary>
        public void GameExecuteStartGame()
        {
            Logger.Log("PlaySceneData.cs GameExecuteStartGame");
            // Starting a game means looking for a table, so this runs the full table change.
            ChangeTable();
        }
        public void GameExecuteOrder(int indexCanCall, int chair)
        {
            Logger.Log("PlaySceneData.cs GameExecuteOrder indexCanCall=" + indexCanCall + " chair=" + chair);
            //声明主处理
            if (canCall[indexCanCall])
            {
                byte shape = 0x00, val = 0, cardNum = 0;
                if (indexCanCall < 4)
                {
                    // A suit slot declares that suit with as many level cards as are held, at the
                    // banker's level; a level of 14 is sent as 1.
                    shape = (byte)(indexCanCall + 1);
                    cardNum = (byte)masterNumAll[indexCanCall];
                    val = (byte)((bankerTrumpNumber == 14) ? 1 : bankerTrumpNumber);

                }
                else
                {
                    // Slot 4 always declares a pair with shape 0, using 15 when a pair of 15 is
                    // held and 14 otherwise.
                    shape = 0x00;
                    cardNum = 2;
                    val = (byte)((masterNumAll[5] == 2) ? 15 : 14);
                }
                // The card is packed before sending: shape 2 at level 5 sends 0x25.
                gameMsgCenter.requestOrder(GetCardValueFromShapeAndNum(shape, val), cardNum, chair);
            }
        }

        public void GameExecuteTrust(TrustState trustState)
        {
            Logger.Log("PlaySceneData.cs GameExecuteTrust trustState=" + trustState);

            if (IsFindFriendRoom)
            {
                gameMsgCenter.RequestTrust(trustState);
            }
            else
            {
                gameMsgCenter.requestTrust(trustState);
            }
        }

        /// <summary>
        /// 托管出牌
        /// </summary>
        /// <param name="selectedCards">玩家手动选择的牌</param>
        public void GameExecuteAutoPlay(int[] selectedCards = null)
        {
            Logger.Log("PlaySceneData.cs GameExecuteAutoPlay");
            if (IsFindFriendRoom)
            {
                gameMsgCenter.RequestTrustOnGiveCardsSf(selectedCards);
            }
            else
            {
                gameMsgCenter.requestAutoPlay(selectedCards);
            }
        }

        /// <summary>
        /// 通知服务器说继续第下一局
        /// </summary>
        public void GameExecuteContinusReady()
        {
            Logger.Log("PlaySceneData.cs GameExecuteContinusReady");
            gameMsgCenter.requestContinusPlay();
        }

        /// <summary>
        /// 放弃回底
        /// </summary>
        public void GameExecuteGiveUpBeneath()
        {
            Logger.Log("PlaySceneData.cs GameExecuteGiveUpBeneath");
            gameMsgCenter.requestGiveUpBeneath();

        }

        /// <summary>
        /// 发牌完成，开始抢庄计时
        /// </summary>
        public void GameExecuteDealFinish()
        {
            Logger.Log("PlaySceneData.cs GameExecuteDealFinish");
            // Nine-second countdown; when it ends, CounterTimerCallBack sends requestDealFinish.
            CounterTimer.Instance.StartTimer(1f, 1f, 9f, PlaySceneData.GamingTimerType.GAIN_BANKER_TIME, new vp_Timer.Callback(CounterTimerCallBack));
        }

        public void GameExecuteQuitContinousBuy(int chair)
        {
            Logger.Log("PlaySceneData.cs GameExecuteQuitContinousBuy");
            gameMsgCenter.requestQuitContinous(chair);
        }

        /// <summary>
        /// 扣底牌
        /// </summary>
        /// <param name="dCards"></param>
        /// <param name="chair">从0开始</param>
        public void GameExecuteSetBeneath(int[] dCards, int chair)
        {
            Logger.Log("PlaySceneData.cs GameExecuteSetBeneath chair = " + chair);
            if (IsFindFriendRoom)
            {
                gameMsgCenter.RequestSetBeneath(dCards, chair);
            }
            else
            {
                gameMsgCenter.requestSetBeneath(dCards, chair);
            }
        }

        /// <summary>
        /// 出牌
        /// </summary>
        /// <param name="dCards"></param>
        /// <param name="remainCardNum"></param>
        public void GameExecuteGiveCard(int[] dCards, int remainCardNum)
        {
            Logger.Log("PlaySceneData.cs GameExecuteGiveCard remainCardNum = " + remainCardNum);
            if (IsFindFriendRoom)
            {
                // Find-friend rooms send cards as shorts and the count left after this play.
                // Example: 25 cards held and 3 played send 22.
                short[] cards = new short[dCards.Length];
                for (int i = 0; i < dCards.Length; i++)
                {
                    cards[i] = ((short)dCards[i]);
                }
                gameMsgCenter.RequestGiveCard(cards, (short)(remainCardNum - cards.Length));
            }
            else
            {
                gameMsgCenter.requestGiveCard(dCards, remainCardNum);
            }
        }

        /// <summary>
        /// 显示底牌结束，开始扣底计时
        /// </summary>
        public void GameExecuteDelayShowBeneathFinish()
        {
            Logger.Log("PlaySceneData.cs GameExecuteDelayShowBeneathFinish");
            // Thirty-second countdown; on expiry CounterTimerCallBack asks the view to bury
            // automatically if the local player is the one burying.
            CounterTimer.Instance.StartTimer(1f, 1f, 30f, PlaySceneData.GamingTimerType.KOUDI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
        }

        /// <summary>
        /// 玩家坐下
        /// </summary>
        /// <param name="seatID">从0开始</param>
        public void GameExecuteUserSitDown(int seatID)
        {
            Logger.Log("PlaySceneData.cs GameExecuteUserSitDown");
            // The reply handler is registered before the query is sent; the room id is packed into
            // 16 bytes for the query.
            GameManager.GetTsdkManager().RegisterMessageHandler<CRspQueryDateByID>(TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID, true, OnUserSitDownQuery);
            ReqQueryDateInfoByID req = new ReqQueryDateInfoByID();
            req.cmdId = (int)UnityToTSDK.ReqQueryDateInfoByID;
            req.nDateStrLen = (short)LocalStorage.FriendRoomInfo.RoomId.Length;
            req.szDateStr = TSDKWrapper.GetBytes(LocalStorage.FriendRoomInfo.RoomId, 16);
            GameManager.GetTsdkManager().OnRenviNor(req);
        }

        private void OnUserSitDownQuery(int ILen, CRspQueryDateByID message)
        {
            Logger.Log("OnUserSitDownQuery nResultID = {0}", message.nResultID);
            // A nonzero result or an empty room closes the game and returns to the room-selection
            // scene.
            if (message.nResultID != 0)
            {
                UIManager.GetInstance().ShowMessageBox("房间已关闭！", delegate
                {
                    ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                }, false);
            }
            else
            {
                Logger.Log("OnUserSitDownQuery  message.iPlayerNum = {0}", message.iPlayerNum);
                if (message.iPlayerNum == 0)
                {
                    UIManager.GetInstance().ShowMessageBox("房间已关闭！", delegate
                    {
                        ExitGame();
                        ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                    }, false);
                }
                else
                {
                    // Marks the sit-down so UpdateUserEnterInfo treats the next enter event as
                    // this player's own; the room id is packed into 30 bytes here.
                    isClickSitDown = true;
                    GameManager.GetTsdkManager().UserSitDown(LocalStorage.FriendRoomInfo.RoomKey, LocalStorage.FriendRoomInfo.RoomKeyLength, TSDKWrapper.GetBytes(LocalStorage.FriendRoomInfo.RoomId, 30), LocalStorage.FriendRoomInfo.RoomIdLength);
                }
            }
        }

        public void GameExecuteStandUpActive()
        {
            Logger.Log("PlaySceneData.cs GameExecuteStandUpActive");
            // The room owner cannot stand up, and others only between games or after settlement.
            if (PlayerDataMgr.Instance.MySeatId == LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId)
            {
                return;
            }

            if (GameStatus == GAME_STATUS.GS_NOSTART || GameStatus == GAME_STATUS.GS_SETTLE)
            {
                GameManager.GetTsdkManager().StandUpActive();
            }
        }

        public void GameExecuteInviteOnlineFriend(uint uiDestUin, int nSceneID, int nTipsIndex, short shAlbumURLLen, byte[] abAlbumURL)
        {
            Logger.Log(string.Format("PlaySceneData.cs GameExecuteInviteOnlineFriend.uiDestUin:{0} nSceneID:{1} nTipsIndex:{2} shAlbumURLLen:{3} abAlbumURL:{4}",
                uiDestUin, nSceneID, nTipsIndex, shAlbumURLLen, abAlbumURL));
            GameManager.GetTsdkManager().InviteFriendToPlay(uiDestUin, nSceneID, nTipsIndex, shAlbumURLLen, abAlbumURL);
        }

        /// <summary>
        /// 是否只剩最后一手牌需要自动打出
        /// </summary>
        private bool AutoGiveCardEndRound()
        {
            // At the end of a trick, the local player is the next leader; auto-play applies when
            // it is their turn, trust is off and one card is left.
            if (IsFinishThisLound)
            {
                if (whoisOnTurn == 1 && myTrustState == TrustState.TRUST_OFF && m_MySelfCards != null && m_MySelfCards.Length == 1)
                {
                    return true;
                }
            }
            else if (whoisOnTurn == 1 && whoIsFirst != 1 && m_MySelfCards != null && m_MySelfCards.Length == m_GetBigRealCards[whoIsFirst].Length)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 离开游戏
        /// </summary>
        public void ExitGame()
        {
            Logger.Log("PlaySceneData.cs ExitGame");
            // Leaving mid-game reports the absence and switches on trust before leaving the room.
            if (m_IsInGameing)
            {
                if (GameManager.GetTsdkManager())
                {
                    UserBehavior.AFKReport(UserBehavior.AFKType.AFK_QuitRoom);
                    GameExecuteTrust(TrustState.TRUST_ON);
                    GameManager.GetTsdkManager().LeaveRoom();
                }
            }
            else if (GameManager.GetTsdkManager())
            {
                GameManager.GetTsdkManager().LeaveRoom();
            }
        }

        public bool IsInGame()
        {
            return m_IsInGameing;
        }

        public bool IsTrust()
        {
            return myTrustState == TrustState.TRUST_ON;
        }

        /// <summary>
        /// 换桌
        /// </summary>
        public void ChangeTable()
        {
            Logger.Log("PlaySceneData.cs ChangeTable");
            // Puts the table back to empty, drops all player data, starts the 30-second matching
            // countdown and asks for a new table.
            GameStatus = GAME_STATUS.GS_NOSTART;
            for (int i = 0; i < isHandUp.Length; i++)
            {
                isHandUp[i] = false;
            }
            for (int i = 0; i < isUserExit.Length; i++)
            {
                isUserExit[i] = true;
            }
            whoisbanker = 0x04;
            OurLevel = otherTrumpNumber = 2;
            OtherLevel = bankerTrumpNumber = 2;
            playerDataMgr.ResetAllPlayerData();
            CounterTimer.Instance.StartTimer(1f, 1f, 30f, PlaySceneData.GamingTimerType.WAIT_FIND_USER_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            if (GameManager.GetTsdkManager())
            {
                GameManager.GetTsdkManager().ChangeTable(1);
            }
            MissionSystemController.Instance.PassOneDayGetAllMission();
        }

        /// <summary>
        /// 比赛房、好友房准备
        /// </summary>
        public void MatchAndFriendRoomReady()
        {
            // Keeps levels and banker when still seated; a fresh table starts at level 2. Only
            // friend rooms and breakthrough matches send the ready request here.
            Logger.Log("PlaySceneData.cs MatchAndFriendRoomReady");
            GameStatus = GAME_STATUS.GS_NOSTART;
            if (!OnTable)
            {
                whoisbanker = 0x04;
                OurLevel = otherTrumpNumber = 2;
                OtherLevel = bankerTrumpNumber = 2;
            }
            if (!isMatchRoom || isBreakthroughRoom)
            {
                GameExecuteContinusReady();
            }
        }

        /// <summary>
        /// 开始或继续游戏
        /// </summary>
        public void StartOrContinue()
        {
            Logger.Log("PlaySceneData.cs StartOrContinue");
            GameStatus = GAME_STATUS.GS_NOSTART;
            // Still seated: just ask to continue.
            if (OnTable)
            {
                GameExecuteContinusReady();
            }
            else
            {
                if (!isBreakthroughRoom)
                {
                    // Outside breakthrough matches, if the local seat or partner seat is empty,
                    // all ready flags are cleared.
                    if (isUserExit[3] || isUserExit[1])
                    {
                        for (int i = 0; i < isHandUp.Length; i++)
                        {
                            isHandUp[i] = false;
                        }
                    }
                }
                whoisbanker = 0x04;
                OurLevel = otherTrumpNumber = 2;
                OtherLevel = bankerTrumpNumber = 2;
                // With both local and partner seats filled, the empty opponent seats are cleared
                // and a continue request is sent; otherwise the table is dropped and a new one is
                // requested through ChangeTable(0).
                if (isBreakthroughRoom && !isUserExit[1])
                {
                    GameExecuteContinusReady();
                }
                else if (!isUserExit[3] && !isUserExit[1])
                {
                    for (int i = 0; i < isUserExit.Length; i++)
                    {
                        if (isUserExit[i])
                        {
                            playerDataMgr.ResetPlayerDataByID(i);
                        }
                    }
                    GameExecuteContinusReady();
                }
                else if (GameManager.GetTsdkManager())
                {
                    playerDataMgr.ResetAllPlayerData();
                    CounterTimer.Instance.StartTimer(1f, 1f, 30f, PlaySceneData.GamingTimerType.WAIT_FIND_USER_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    GameManager.GetTsdkManager().ChangeTable(0);
                }
            }
            MissionSystemController.Instance.PassOneDayGetAllMission();
        }

        #region 游戏进行时发送的消息

        public int[] GetBeneathCards()
        {
            return Beneath_BeneathCards;
        }

        public int[] GetGiveCards()
        {
            return m_GiveCards;
        }

        public int[] GetRealGiveCards()
        {
            return m_RealGiveCards;
        }

        /// <summary>
        /// 得到积分数组，列表成员0, 1, 2, 3对应玩家所在的位置
        /// </summary>
        /// <returns></returns>
        public int[] GetMoneyOrScore()
        {
            return m_ScoreMoney;
        }

        public int GetThisRoundScore(List<byte> list)
        {
            // Low-nibble 5 is worth 5 points, 0x0a and 0x0d are worth 10 and the rest 0. Example:
            // 0x15, 0x2a, 0x3d and 0x43 give 25.
            int score = 0;
            for (int i = 0; i < list.Count; i++)
            {
                byte num = (byte)(list[i] & 0x0f);

                if (num == 0x05)
                {
                    score += 5;
                }
                else if (num == 0x0a || num == 0x0d)
                {
                    score += 10;
                }
            }
            return score;
        }

        public int GetThisRoundScore(int[] list)
        {
            // Same counting for an int array; a null array is not handled.
            int score = 0;
            for (int i = 0; i < list.Length; i++)
            {
                byte num = (byte)(list[i] & 0x0f);

                if (num == 0x05)
                {
                    score += 5;
                }
                else if (num == 0x0a || num == 0x0d)
                {
                    score += 10;
                }
            }
            return score;
        }

        public int GetResultScoreOrMoneyByLocalSeatID(int localSeatID)
        {
            // Seats outside 0..3 give 0 rather than throwing.
            if (localSeatID < 0 || localSeatID > 3)
            {
                return 0;
            }
            return m_ScoreMoney[localSeatID];
        }

        public int[][] GetCurrentOutCards()
        {
            return m_CurrentOutCards;
        }

        public int[][] GetLastOutCards()
        {
            return m_LastOutCards;
        }

        public int[] GetMySelfCards()
        {
            return m_MySelfCards;
        }

        public int GetBeneathCardsNum()
        {
            return Beneath_BeneathCardsNum;
        }

        public bool GetIsLastTurn()
        {
            // No hand counts as the last turn; with no leader it is not.
            if (m_MySelfCards == null)
            {
                return true;
            }
            if (whoIsFirst < 0 || whoIsFirst > 3)
            {
                return false;
            }
            // True when the leader's play is exactly as long as the local hand plus what the
            // player has put out this trick. Example: a 3-card lead with 2 cards held and 1
            // already out.
            int layerToolLen = m_CurrentOutCards[1] != null ? m_CurrentOutCards[1].Length : 0;
            int layerLen = m_GetBigRealCards[whoIsFirst] != null ? m_GetBigRealCards[whoIsFirst].Length : 0;
            if (layerLen == m_MySelfCards.Length + layerToolLen)
            {
                return true;
            }
            return false;
        }

        public bool GetIsShuaiPaiSuccess()
        {
            if (IsFailShuaiPai)
            {//甩牌失败
                return false;
            }
            // Only judged when the leader made the last play and it had cards.
            if (whoIsFirst >= 0 && whoIsFirst <= 3 && WhoIsGiveThisCards >= 0 && WhoIsGiveThisCards <= 3 &&
                whoIsFirst == WhoIsGiveThisCards && RealGiveCardsNum > 0)
            {
                //甩牌
                for (int i = RealGiveCardsNum; i < m_RealGiveCards.Length; i++)
                {
                    m_RealGiveCards[i] = 0;
                }
                List<ValviDor.Logic.Pattern> result = ValviDor.Logic.Facade.Patterns(m_RealGiveCards, (byte)m_OrderShape, (byte)bankerTrumpNumber);
                if (result.Count > 1)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// 一局结束后初始化数据
        /// </summary>
        public void InitNextRoundData()
        {
            Logger.Log("PlaySceneData.cs InitNextRoundData");
            // Leaves lastMultipleNums, TotalScore and the beneath cards as they were.
            ClearCanCall();
            ClearMasterNum();

            multipleNums = new int[4] { 1, 1, 1, 1 };
            m_MySelfCards = null;
            myTrustState = TrustState.TRUST_OFF;
            whoIsLastOrderer = 0x04;
            HasPastOneTurn = false;

            BigLocalSeatID = -1;
            LastBigLocalSeatID = -1;
            BeKilledNum = 0;

            IsFinishThisLound = false;
            m_OrderAntiRatio = 1f;
            publicMultiple = 1;
            m_IsInGameing = false;

            for (int i = 0; i < 4; i++)
            {
                m_LastOutCards[i] = null;
                m_GetBigRealCards[i] = null;
                m_CurrentOutCards[i] = null;
            }

            m_OrderCardNum = 0;
            m_OrderValue = -1;
            m_OrderShape = -1;
            m_LastOrderShape = -1;
            m_LastOrderValue = -1;
            m_LastOrderCardNum = 0;

            whoIsOrderer = 0x04;
        }


        /// <summary>
        /// 重连接需要重置数据时的方法
        /// </summary>
        public void ReconnectResetData(float timeLeft, int[] myPlayerCards, int myPlayerCardsLength,
                                    int[] scoreCards, int scoreCardsLength, int turnStatus, int nTLVNum, TSOTLVUNIT[] astTLVInfo)
        {
            Logger.Log("ReconnectResetData GameStatus =" + GameStatus);

            int getReconnectNumOfCards = 0;

            // The hand list is rebuilt from the reconnect's own cards.
            m_ListFirstSendCards.Clear();

            for (int i = 0; i < myPlayerCardsLength; i++)
            {
                m_ListFirstSendCards.Add((byte)myPlayerCards[i]);
            }

            Logger.Log("ReconnectResetData iM_playercardslenth =" + myPlayerCardsLength);

            Logger.Log("ReconnectResetData m_playercards.Length" + myPlayerCards.Length);

            for (int i = 0; i < 4; i++)
            {
                // For each local seat, reads its server slot, counts seats that have played, and
                // rebuilds the current, winning and last-trick arrays.
                int whosgiventhiscards = GetServerSeatFrom(i);
                if (CurrRoundCards[whosgiventhiscards].nCardsLength > 0)
                {
                    getReconnectNumOfCards++;
                }
                m_CurrentOutCards[i] = null;
                Logger.Log("#{0},CurrRoundCards[{1}].nCardsLength = {2}", i, whosgiventhiscards, CurrRoundCards[whosgiventhiscards].nCardsLength);
                m_CurrentOutCards[i] = CardDataLogic.Instance.CDL_AddCardList(m_CurrentOutCards[i], CurrRoundCards[whosgiventhiscards].Cards, CurrRoundCards[whosgiventhiscards].nCardsLength);

                m_GetBigRealCards[i] = null;
                m_GetBigRealCards[i] = CardDataLogic.Instance.CDL_AddCardList(m_GetBigRealCards[i], CurrRoundCards[whosgiventhiscards].Cards, CurrRoundCards[whosgiventhiscards].nCardsLength);
                m_LastOutCards[i] = null;
                m_LastOutCards[i] = CardDataLogic.Instance.CDL_AddCardList(m_LastOutCards[i], CurrLastRoundCards[whosgiventhiscards].Cards, CurrLastRoundCards[whosgiventhiscards].nCardsLength);
            }

            m_MySelfCards = null;
            m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, myPlayerCards, myPlayerCardsLength);

            if (m_OrderShape == 0x00)
            {//级数转换
                // With shape 0, two raw values are rewritten to 15 and 14, the numbers JudgeCall
                // and GameExecuteOrder compare against.
                if (m_OrderValue == 0x24)
                {
                    m_OrderValue = 0x0f;
                }
                if (m_OrderValue == 0x1b)
                {
                    m_OrderValue = 0x0e;
                }
            }

            //一圈之内的重连直接进行大牌标志计算
            if (getReconnectNumOfCards >= 2 && getReconnectNumOfCards < 4)
            {
                if (BigLocalSeatID == -1)
                {
                    BigLocalSeatID = whoIsFirst;
                }

                int next = (BigLocalSeatID + 3) % 4;
                while (m_GetBigRealCards[BigLocalSeatID] != null && m_GetBigRealCards[next] != null)
                {
                    DaPaiMarkCalc(m_GetBigRealCards[BigLocalSeatID], m_GetBigRealCards[next], next);
                    next = (next + 3) % 4;
                }

            }

            myTrustState = TrustState.TRUST_OFF;
            // The level table is rebuilt before any later step compares cards.
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            UpdateOurOtherLevel();

            //正处于游戏中断线重连的话载入场景后直接显示以前的状态,无论什么阶段
            if ((GameStatus > GAME_STATUS.GS_NOSTART && GameStatus <= GAME_STATUS.GS_GIVE)
                || GameStatus == GAME_STATUS.GS_CROSS
                || GameStatus == GAME_STATUS.GS_DOUBLE
                || (GameStatus >= GAME_STATUS.GS_DEAL_SF && GameStatus <= GAME_STATUS.GS_GIVE_CARD_SF))
            {
                m_IsInGameing = true;
                OnTable = true;
                isUserExit = new bool[] { false, false, false, false };
            }
            switch (GameStatus)
            {
                case GAME_STATUS.GS_ORDER:     //游戏发牌阶段(抢主)
                    CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.GAIN_BANKER_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    break;
                case GAME_STATUS.GS_ANTIBENEATH:   //游戏反底阶段(反底)
                case GAME_STATUS.GS_ANTIBENEATH_GETBENEATH:   //反底方处理底牌阶段	
                    // On reconnect during anti-beneath, the declaration rights are recomputed from
                    // the restored hand.
                    if (GameStatus == GAME_STATUS.GS_ANTIBENEATH)
                    {
                        //反底判断
                        UpdateMasterAllNum(m_MySelfCards);
                        JudgeCall();
                        UpdateDeputyShapeNum(m_MySelfCards);
                    }
                    CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, GameStatus == GAME_STATUS.GS_ANTIBENEATH ? PlaySceneData.GamingTimerType.CHAODIPI_TIME : PlaySceneData.GamingTimerType.KOUDI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    break;
                case GAME_STATUS.GS_ORDER_GETBENEATH: //游戏抓底阶段		
                case GAME_STATUS.GS_SET_BENEATH:
                    // In the beneath phases the banker both leads and is on turn.
                    whoIsFirst = whoisbanker;
                    whoisOnTurn = whoisbanker;
                    CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.KOUDI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    break;
                case GAME_STATUS.GS_GIVE:      //游戏进行出牌阶段
                case GAME_STATUS.GS_GIVE_CARD_SF:
                    Logger.Log("reconnect give card GameStatus == GAME_STATUS.GS_GIVE");
                    // Four empty plays mean the last trick has just ended.
                    if (CurrRoundCards[0].nCardsLength == 0
                        && CurrRoundCards[1].nCardsLength == 0
                        && CurrRoundCards[2].nCardsLength == 0
                        && CurrRoundCards[3].nCardsLength == 0)
                    {
                        Logger.Log("CurrRoundCards all is 0, IsFinishThisLound");
                        this.IsFinishThisLound = true;//每轮结束
                    }
                    if (scoreCardsLength > 0)
                    {
                        TotalScore = GetThisRoundScore(scoreCards);
                    }
                    if (CurrLastRoundCards[0].nCardsLength > 0
                        && CurrLastRoundCards[1].nCardsLength > 0
                        && CurrLastRoundCards[2].nCardsLength > 0
                        && CurrLastRoundCards[3].nCardsLength > 0)
                    {
                        HasPastOneTurn = true;
                    }

                    // Repeats the start-of-trick work of NewGiveRoundInit without moving plays to
                    // the last trick or raising its message.
                    if (IsFinishThisLound)
                    {
                        if (m_GiveIsRoundOverTimerHandle.Active)
                        {
                            m_GiveIsRoundOverTimerHandle.Cancel();
                        }
                        if (m_GiveIsRoundOverTimerHandle.Active)
                        {

                            m_GiveIsRoundOverTimerHandle.Cancel();
                        }
                        whoIsFirst = whoisonturn;

                        if (m_MySelfCards != null)
                        {
                            if (!AutoGiveCardEndRound())
                            {
                                CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                            }
                            else
                            {
                                GameExecuteAutoPlay(null);
                                continueTimeOutNums = 0;
                            }
                        }

                        for (int i = 0; i < 4; i++)
                        {
                            m_GetBigRealCards[i] = null;
                        }
                        BigLocalSeatID = -1;
                        LastBigLocalSeatID = -1;
                        BeKilledNum = 0;
                        IsFinishThisLound = false;
                    }
                    else
                    {
                        CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    }


                    for (int i = 0; i < nTLVNum; i++)
                    {

                        // The double replay entry (type 10006) restores the doubling state during
                        // play too. The ratio is public × own × (seat 0 + seat 2) / 2: public 2,
                        // own 2, opponents 1 and 2 give 6.
                        if (astTLVInfo[i].nType == 10006)
                        {
                            Logger.Log("PlaySceneData:ReconnectResetData:NOT GS_DOUBLE");
                            TDoubleReplayInfo info = astTLVInfo[i].stValue.stDoubleReplayInfo;
                            MultipleWaitTime = info.iDoubleFinishWaitSecond;
                            Logger.Log("PlaySceneData:ReconnectResetData:GS_DOUBLE:iDoubleTimer:{0},iDoubleFinishWaitSecond:{1}", info.iDoubleTimer, info.iDoubleFinishWaitSecond);
                            multiplePointLimit = info.iMinDoubleDoner;
                            publicMultiple = info.iPublicRatio;
                            lastPublicMultiple = publicMultiple;
                            for (int j = 0; j < 4; j++)
                            {
                                Logger.Log("PlaySceneData:ReconnectResetData:NOT GS_DOUBLE:DoubleRatio:" + info.DoubleRatio[GetServerSeatFrom(j)]);
                                multipleNums[j] = info.DoubleRatio[GetServerSeatFrom(j)];
                                lastMultipleNums[j] = multipleNums[j];
                                ishasdouble[j] = info.szHasDoubled[GetServerSeatFrom(j)];
                            }
                            MultipleState = info.iSkipReason;

                            SuperDoubleCardsNum = info.SuperDoubleCardNumber[GetServerSeatFrom(1)];

                            m_OrderAntiRatio = publicMultiple * multipleNums[1] * (multipleNums[0] + multipleNums[2]) / 2f;
                        }
                    }
                    break;
                case GAME_STATUS.GS_CROSS:
                    {
                        // Rebuilds the cross exchange from its replay entry; WhoIsCross stays -1
                        // if there is none.
                        StringBuilder sb = new StringBuilder();
                        float timer = -1;
                        WhoIsCross = -1;
                        for (int i = 0; i < nTLVNum; i++)
                        {
                            if (astTLVInfo[i].nType == 10005)
                            {
                                //十字架部分
                                TCrossReplayInfo info = astTLVInfo[i].stValue.stCrossReplayInfo;
                                m_OrderAntiRatio = info.iRatio;
                                publicMultiple = info.iRatio;
                                lastPublicMultiple = publicMultiple;

                                CrossGiveCardSecond = info.nGiveCardSecond;
                                CrossReceiveCardSecond = info.nReceiveCardSecond;
                                CrossSkipReason = info.nSkipReason;
                                SelfCrossStage = (CROSS_PLAYER_STATUS)info.nPlayerStatus;
                                QuitPlayerNum = info.nQuitPlayerNum;
                                MatchPlayerNum = info.nMatchPlayerNum;

                                // When server seat 0 sits on the local side (local 1 or 3), its
                                // pair's status fills stages 1 and 3 and the timer; otherwise it
                                // fills stages 0 and 2. Server seat 1 is handled the same way.
                                int whoisOnCrossChair = GetLocalSeatFrom(0);
                                if (whoisOnCrossChair == 1 || whoisOnCrossChair == 3)
                                {
                                    timer = info.stACCrossStatus.nTimer;
                                    CrossStage[1] = CrossStage[3] = (SJ_CROSS_STAGE)info.stACCrossStatus.nStage;
                                    WhoIsCross = (CrossStage[1] != SJ_CROSS_STAGE.STAGE_GIVE_CARDS ? GetLocalSeatFrom(info.stACCrossStatus.nSeatID) : 1);
                                }
                                else
                                {
                                    CrossStage[0] = CrossStage[2] = (SJ_CROSS_STAGE)info.stACCrossStatus.nStage;
                                }

                                whoisOnCrossChair = GetLocalSeatFrom(1);
                                if (whoisOnCrossChair == 1 || whoisOnCrossChair == 3)
                                {
                                    timer = info.stBDCrossStatus.nTimer;
                                    CrossStage[1] = CrossStage[3] = (SJ_CROSS_STAGE)info.stBDCrossStatus.nStage;
                                    WhoIsCross = (CrossStage[1] != SJ_CROSS_STAGE.STAGE_GIVE_CARDS ? GetLocalSeatFrom(info.stBDCrossStatus.nSeatID) : 1);
                                }
                                else
                                {
                                    CrossStage[0] = CrossStage[2] = (SJ_CROSS_STAGE)info.stBDCrossStatus.nStage;
                                }

                                CrossSetCards = new int[info.iReceivedCardNum];
                                for (int j = 0; j < CrossSetCards.Length; j++)
                                {
                                    CrossSetCards[j] = info.ReceivedCards[j];
                                    sb.Append(CrossSetCards[j]);
                                    sb.Append(",");
                                }
                                break;
                            }
                        }
                        // The give countdown runs while the local side is still giving and the
                        // player has not quit; the auto countdown runs when the partner is
                        // receiving.
                        if (CrossStage[1] == SJ_CROSS_STAGE.STAGE_GIVE_CARDS && SelfCrossStage != CROSS_PLAYER_STATUS.STATUS_QUITED)
                        {
                            CounterTimer.Instance.StartTimer(1f, 1f, timer, PlaySceneData.GamingTimerType.CROSS_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                        }
                        if (CrossStage[1] == SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS && WhoIsCross == 3)
                        {
                            CounterTimer.Instance.StartTimer(1f, 1f, timer, PlaySceneData.GamingTimerType.TIMER_OUT_AUTO_CROSS, new vp_Timer.Callback(CounterTimerCallBack));
                        }
                        Logger.Log("PlaySceneData.cs ReconnectResetData.WhoIsSetCross:{0}, CrossStage:{1}, CrossSetCards.Length:{2}, CrossSetCards:{3}",
                            WhoIsCross, CrossStage[1], CrossSetCards.Length, sb);
                    }
                    break;

                case GAME_STATUS.GS_DOUBLE:
                    // Each seat that has answered adds one; once all four have answered, the
                    // finish wait runs instead of the remaining doubling time.
                    multipleRespondTime = 0;
                    StringBuilder januaryCrossSb = new StringBuilder();
                    for (int i = 0; i < nTLVNum; i++)
                    {
                        if (astTLVInfo[i].nType == 10006)
                        {
                            Logger.Log("PlaySceneData:ReconnectResetData:GS_DOUBLE");
                            TDoubleReplayInfo info = astTLVInfo[i].stValue.stDoubleReplayInfo;
                            MultipleWaitTime = info.iDoubleFinishWaitSecond;
                            Logger.Log("PlaySceneData:ReconnectResetData:GS_DOUBLE:iDoubleTimer:{0},iDoubleFinishWaitSecond:{1}", info.iDoubleTimer, info.iDoubleFinishWaitSecond);
                            multiplePointLimit = info.iMinDoubleDoner;
                            publicMultiple = info.iPublicRatio;
                            lastPublicMultiple = publicMultiple;
                            for (int j = 0; j < 4; j++)
                            {
                                Logger.Log("PlaySceneData:ReconnectResetData:GS_DOUBLE:DoubleRatio:" + info.DoubleRatio[GetServerSeatFrom(j)]);
                                multipleNums[j] = info.DoubleRatio[GetServerSeatFrom(j)];
                                lastMultipleNums[j] = multipleNums[j];
                                ishasdouble[j] = info.szHasDoubled[GetServerSeatFrom(j)];
                                if (info.szHasDoubled[GetServerSeatFrom(j)] == 1)
                                {
                                    multipleRespondTime += 1;
                                }
                            }
                            Logger.Log("PlaySceneData:ReconnectResetData:GS_DOUBLE: multipleRespondTime:" + multipleRespondTime);
                            if (multipleRespondTime >= 4)
                            {
                                CounterTimer.Instance.StartTimer(1f, 1f, info.iDoubleFinishWaitSecond, PlaySceneData.GamingTimerType.NON_MULTIPLE_TIMEL, new vp_Timer.Callback(CounterTimerCallBack));
                            }
                            else
                            {
                                CounterTimer.Instance.StartTimer(1f, 1f, info.iDoubleTimer, PlaySceneData.GamingTimerType.NON_MULTIPLE_TIMEL, new vp_Timer.Callback(CounterTimerCallBack));
                            }
                            MultipleState = info.iSkipReason;

                            SuperDoubleCardsNum = info.SuperDoubleCardNumber[GetServerSeatFrom(1)];

                            m_OrderAntiRatio = publicMultiple * multipleNums[1] * (multipleNums[0] + multipleNums[2]) / 2f;
                        }
                    }
                    break;

                case GAME_STATUS.GS_CONTINUOUS:
                    {//续费
                        for (int i = 0; i < nTLVNum; i++)
                        {
                            // Only a continue entry with status 1 restores the wait to buy beans.
                            if (astTLVInfo[i].nType == 10007)
                            {
                                TContinuousReplayInfo infos = astTLVInfo[i].stValue.stContinuousReplayInfo;
                                if (infos != null && infos.iCurStatus == 1)
                                {
                                    WaitTimeForBuyBeans = (int)timeLeft;
                                    ContinuousEventID = 1;
                                    Logger.Log("WaitTimeForBuyBeans=" + WaitTimeForBuyBeans);
                                }
                                else
                                {
                                    Logger.Log("infos=null");
                                }
                            }
                        }
                    }
                    break;

                case GAME_STATUS.GS_ORDER_SCORE:
                    {   //叫分状态,用于断线重连
                        for (int i = 0; i < nTLVNum; i++)
                        {
                            // Restores the bidding state from entry type 20000; the next seat is
                            // set to 0.
                            if (astTLVInfo[i].nType == 20000)
                            {
                                m_bFriendAppear = false;
                                TOrderScoreReplayInfo info = astTLVInfo[i].stValue.stOrderScoreReplayInfo;
                                whoIsOrderer = info.nCurSeatID;

                                m_nStartSeatID = info.nStartSeatID;
                                m_nOrderScoreDouble = info.nOrderScoreDouble;
                                m_nOrderScoreQuad = info.nOrderScoreQuad;

                                m_nOrderScoreLen = info.nOrderScoreLen;
                                m_OrderScoreList = info.OrderScoreList;

                                //当前分数
                                m_nScore = info.nLastOrderScore;
                                m_nNextSeatID = 0;
                                break;
                            }
                        }
                        m_nOrderScoreTime = reconnectStatusTotalTime;
                        CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.ORDER_SCORE_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    }

                    break;
                case GAME_STATUS.GS_ORDER_TRUMP:
                    UpdateDeputyShapeNum(m_MySelfCards);
                    CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.ORDER_TRUMP_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    break;
                case GAME_STATUS.GS_SET_FRIEND:
                    {
                        for (int i = 0; i < nTLVNum; i++)
                        {
                            if (astTLVInfo[i].nType == 20001)
                            {
                                TSetFriendReplayInfo info = astTLVInfo[i].stValue.stSetFriendReplayInfo;
                                m_nSetFriendCardLen = info.nSetFriendCardLen;
                                m_SetFriendCardList = info.SetFriendCardList;

                                break;
                            }
                        }
                        m_nSetFriendTotalSecond = (short)timeLeft;
                        CounterTimer.Instance.StartTimer(1f, 1f, (float)timeLeft, PlaySceneData.GamingTimerType.SET_FRIEND_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    }
                    break;
                default:
                    break;
            }

            // Always recomputed, even outside the play phases, where it ends up empty.
            CalcUnableToChoose();

            for (int i = 0; i < nTLVNum; i++)
            {
                // Stores the round id from entry type 10008.
                if (astTLVInfo[i].nType == 10008)
                {
                    string GameRoundID = TSDKWrapper.GetString(astTLVInfo[i].stValue.stRoundID.szRoundID, 0);
                    LocalStorage.GameRoundID = GameRoundID;
                    Logger.Log("EM_DOWN_TLV_NOTIFY_ROUNDID szNum:" + GameRoundID + " uGameRoundID:" + LocalStorage.GameRoundID);
                    break;
                }
            }
        }

        /// <summary>
        /// 设置选择的牌
        /// </summary>
        /// <param name="cards"></param>
        public void SetSelectedCards(int[] cards)
        {
            m_SelectedCards = cards;
        }
        public void GameExecuteSetCross(int[] cards)
        {
            // Sends the local seat's current stage with the chosen cards.
            gameMsgCenter.requestSetCross(((int)CrossStage[1]), cards);
        }
        public void GameExecuteQuitCross()
        {
            gameMsgCenter.requestQuitCross();
        }

        public CROSS_PLAYER_STATUS SelfCrossStage { get; private set; }

        public short CrossGiveCardSecond { get; private set; }
        public short CrossReceiveCardSecond { get; private set; }

        public int[] CrossSetCards { get; private set; }

        public short CrossSkipReason { get; private set; }

        public short QuitPlayerNum { get; private set; }

        public short MatchPlayerNum { get; private set; }

        /// <summary>
        /// 玩家状态
        /// </summary>
        public SJ_CROSS_STAGE[] CrossStage = new SJ_CROSS_STAGE[4];

        /// <summary>
        /// Local seat of the last cross action; -1 when a reconnect found no cross entry.
        /// </summary>
        public int WhoIsCross { get; private set; }

        public void NotifyCrossStart(TCMD_NOTIFY_CROSS_START cmd)
        {
            GameStatus = GAME_STATUS.GS_CROSS;

            CrossSkipReason = cmd.nSkipReason;
            CrossGiveCardSecond = cmd.nGiveCardSecond;
            CrossReceiveCardSecond = cmd.nReceiveCardSecond;
            Logger.Log("PlaySceneData.cs NotifyCrossStart.CrossGiveCardSecond:{0}, CrossReceiveCardSecond:{1}, CrossSkipReason:{2}",
                CrossGiveCardSecond, CrossReceiveCardSecond, CrossSkipReason);
            // A nonzero skip reason only shows tips; no stage or timer is set.
            if (CrossSkipReason != 0)
            {
                OnDataLayerMessage(DataLayerMessage.CrossTips);
                return;
            }
            // All seats start giving, with the local player first and the give countdown running.
            WhoIsCross = 1;
            for (int i = 0; i < CrossStage.Length; i++)
            {
                CrossStage[i] = SJ_CROSS_STAGE.STAGE_GIVE_CARDS;
            }

            CounterTimer.Instance.StartTimer(1f, 1f, CrossGiveCardSecond, PlaySceneData.GamingTimerType.CROSS_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            OnDataLayerMessage(DataLayerMessage.UpdateCrossStatus);
        }

        public void NotifyQuitCross(TCMD_NOTIFY_QUIT_CROSS cmd)
        {
            WhoIsCross = GetLocalSeatFrom(cmd.iSeatID);
            // A quit by the local player is ignored once they have left the giving stage.
            if (WhoIsCross == 1 && CrossStage[1] != SJ_CROSS_STAGE.STAGE_GIVE_CARDS)
            {
                Logger.Log("PlaySceneData.cs NotifyQuitCross CrossStatus Error return ! CrossStage[1]:{0}", CrossStage[1]);
                return;
            }
            QuitPlayerNum = cmd.nQuitPlayerNum;
            MatchPlayerNum = cmd.nMatchPlayerNum;
            CrossStage[WhoIsCross] = SJ_CROSS_STAGE.STAGE_CROSS_QUIT;
            if (WhoIsCross == 1)
            {
                // The countdown is only stopped for the local player's own quit.
                CounterTimer.Instance.StopTimer();
            }
            OnDataLayerMessage(DataLayerMessage.UpdateCrossStatus);
            Logger.Log("PlaySceneData.cs NotifyQuitCross.WhoIsQuitCross:{0}, QuitPlayerNum:{1}, MatchPlayerNum:{2}",
                WhoIsCross, QuitPlayerNum, MatchPlayerNum);
        }

        public void NotifySetCross(TCMD_NOTIFY_SET_CROSS cmd)
        {
            m_OrderAntiRatio = cmd.iRatio;
            publicMultiple = cmd.iRatio;
            lastPublicMultiple = cmd.iRatio;
            WhoIsCross = GetLocalSeatFrom(cmd.iSeatID);

            // The stage applies to both the seat and its partner (seat + 2) % 4.
            CrossStage[WhoIsCross] = CrossStage[((WhoIsCross + 2) % 4)] = (SJ_CROSS_STAGE)cmd.iStage;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cmd.iCardsNum; i++)
            {
                sb.Append(cmd.Cards[i] + ",");
            }

            if (WhoIsCross == 1 || WhoIsCross == 3)
            {
                CrossSetCards = new int[cmd.iCardsNum];
                for (int i = 0; i < CrossSetCards.Length; i++)
                {
                    CrossSetCards[i] = cmd.Cards[i];
                }
                // Cards set by the local player leave the hand; cards from the partner are added
                // and the hand is resorted, starting the auto countdown while in the receiving
                // stage.
                if (WhoIsCross == 1)
                {
                    CounterTimer.Instance.StopTimer();
                    m_MySelfCards = CardDataLogic.Instance.CDL_DelCards(m_MySelfCards, CrossSetCards, CrossSetCards.Length);
                }
                else if (WhoIsCross == 3)
                {
                    if (CrossStage[WhoIsCross] == SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS)
                    {
                        CounterTimer.Instance.StartTimer(1f, 1f, CrossReceiveCardSecond, PlaySceneData.GamingTimerType.TIMER_OUT_AUTO_CROSS, new vp_Timer.Callback(CounterTimerCallBack));
                    }
                    m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, CrossSetCards, CrossSetCards.Length);
                    m_MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), m_MySelfCards);
                }
            }

            OnDataLayerMessage(DataLayerMessage.UpdateCrossStatus);
            Logger.Log(string.Format("PlaySceneData.cs NotifySetCross.WhoIsCross:{0}, CrossStage:{1}, CrossSetCards.Length:{2}, CrossSetCards:{3}",
                WhoIsCross, CrossStage[WhoIsCross], cmd.iCardsNum, sb));
        }

        /// <summary>
        /// 加倍跳过原因
        /// </summary>
        public int MultipleState { get; private set; }

        /// <summary>
        /// 超级加倍张数
        /// </summary>
        public int SuperDoubleCardsNum { get; private set; }

        /// <summary>
        /// 本次加倍结果
        /// </summary>
        public int PlayerMultipleState { get; private set; }

        /// <summary>
        /// 加倍玩家座位
        /// </summary>
        public int MultipleSeatID { get; private set; }

        /// <summary>
        /// 加倍全部信息
        /// </summary>
        public TDoubleReplayInfo MultipleInfo { get; private set; }

        /// <summary>
        /// 最低加倍分数
        /// </summary>
        public int multiplePointLimit { get; private set; }

        /// <summary>
        /// 4个玩家的加倍
        /// </summary>
        public int[] MultipleNumList
        {
            get
            {
                return multipleNums;
            }
        }
        /// <summary>
        /// 公共倍数
        /// </summary>
        public int publicMultiple { get; private set; }

        public int multipleResult { get; private set; }

        /// <summary>
        /// 上次各玩家加倍
        /// </summary>
        public int[] lastMultipleNumList
        {
            get
            {
                return lastMultipleNums;
            }
        }
        /// <summary>
        /// 各玩家是否已加倍
        /// </summary>
        public int[] isHasDouble
        {
            get
            {
                return ishasdouble;
            }
        }

        /// <summary>
        /// 加倍等待时间
        /// </summary>
        public int MultipleWaitTime { get; private set; }

        /// <summary>
        /// 上次公共倍数
        /// </summary>
        public int lastPublicMultiple { get; private set; }

        /// <summary>
        /// 有几个玩家加过倍了
        /// </summary>
        public int multipleRespondTime { get; private set; }

        public bool isMultipleTimeOut { get; private set; }

        /// <summary>
        /// 加倍开始
        /// </summary>
        /// <param name="cmd"></param>
        public void NotifyMutipleStart(TCMD_NOTIFY_DOUBLE_SECTION_START cmd)
        {
            // Resets per-seat answers and sets isMultipleTimeOut, which GameExecuteMultiple clears
            // once the local player answers.
            ishasdouble = new int[] { 0, 0, 0, 0 };
            isMultipleTimeOut = true;
            MultipleState = cmd.iDoubleSkipReason;
            multiplePointLimit = cmd.iMinDoubleDoner;
            SuperDoubleCardsNum = cmd.SuperDoubleCardsNum[GetServerSeatFrom(1)];
            MultipleWaitTime = cmd.nDoubleFinishWaitSecond;
            Logger.Log("PlaySceneDate：NotifyMutipleStart:MultipleState:{0},multiplePointLimit:{1},SuperDoubleCardsNum:{2},MultipleWaitTime:{3}",
                MultipleState, multiplePointLimit, SuperDoubleCardsNum, MultipleWaitTime);

            multipleRespondTime = 0;

            // Skip reason 1 stops after the reset, leaving the phase and timer unchanged.
            if (cmd.iDoubleSkipReason == 1)
            {
                return;
            }

            GameStatus = GAME_STATUS.GS_DOUBLE;
            // A doubling time of zero or less starts the countdown with no callback, so
            // multipleEnd is not run by the timer.
            if (cmd.nDoubleSecond <= 0)
            {
                CounterTimer.Instance.StartTimer(1f, 1f, cmd.nDoubleSecond, PlaySceneData.GamingTimerType.NON_MULTIPLE_TIMEL, null);
            }
            else
            {
                CounterTimer.Instance.StartTimer(1f, 1f, cmd.nDoubleSecond, PlaySceneData.GamingTimerType.NON_MULTIPLE_TIMEL, new vp_Timer.Callback(CounterTimerCallBack));
            }
            OnDataLayerMessage(DataLayerMessage.LibertyMultipleStart);
        }

        /// <summary>
        /// 有某个玩家的加倍
        /// </summary>
        /// <param name="cmd"></param>
        public void NotifyMulitiple(TCMD_NOTIFY_DOUBLE_RESULT cmd)
        {
            // Counts one answer per message; duplicate messages for a seat would be counted twice.
            multipleRespondTime += 1;

            lastPublicMultiple = cmd.iPublicRatio;
            PlayerMultipleState = cmd.DoubleRatio[cmd.nSeatID];

            multipleResult = cmd.nResult;

            MultipleSeatID = GetLocalSeatFrom(cmd.nSeatID);

            ishasdouble[GetLocalSeatFrom(cmd.nSeatID)] = 1;
            for (int i = 0; i < 4; i++)
            {
                multipleNums[i] = cmd.DoubleRatio[GetServerSeatFrom(i)];
                lastMultipleNums[i] = multipleNums[i];
            }
            // Same ratio rule as in reconnect; the float casts keep an odd opponent sum from being
            // truncated, e.g. 1 × 1 × (1 + 2) / 2 = 1.5.
            m_OrderAntiRatio = cmd.iPublicRatio * (float)cmd.DoubleRatio[GetServerSeatFrom(1)] * (cmd.DoubleRatio[GetServerSeatFrom(0)] + (float)cmd.DoubleRatio[GetServerSeatFrom(2)]) / 2f;
            Logger.Log("PlaySceneData：NotifyMulitiple:multipleRespondTime：{0}，MultipleSeatID：{1}，lastPublicMultiple：{2}，PlayerMultipleState：{3}，multipleResult：{4}，m_OrderAntiRatio：{5}",
                multipleRespondTime, MultipleSeatID, lastPublicMultiple, PlayerMultipleState, multipleResult, m_OrderAntiRatio);
            OnDataLayerMessage(DataLayerMessage.ProcessLibertyMultiple);
        }

        public void multipleEnd()
        {
            Logger.Log("PlaySceneData:multipleEnd:multipleRespondTime:{0}", multipleRespondTime);
            // When the countdown ends with fewer than four answers and the local player never
            // answered, a default answer of 1 is sent.
            if (multipleRespondTime < 4 && isMultipleTimeOut)
            {
                gameMsgCenter.requestMultiple(1);
            }
            OnDataLayerMessage(DataLayerMessage.LibertyMultipleEnd);
        }

        /// <summary>
        ///加倍
        /// </summary>
        /// <param name="multipleType"></param>
        public void GameExecuteMultiple(int multipleType)
        {
            Logger.Log("PlaySceneData:GameExecuteMultiple:multipleType:{0}", multipleType);
            // Clearing the flag stops multipleEnd from sending a default answer for this player.
            isMultipleTimeOut = false;
            if (IsFindFriendRoom)
            {
                gameMsgCenter.RequestDoubleSf(multipleType);
            }
            else
            {
                gameMsgCenter.requestMultiple(multipleType);
            }
        }
        #endregion

        #region 二期 比赛逻辑代码
        #region 好友房业务逻辑处理方法

        /// <summary>
        /// 应用暂停
        /// </summary>
        /// <param name="isPause"></param>
        private void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                // Saves the seconds left and a UTC timestamp, and stops the countdown; normal and
                // find-friend rooms also tell the server about the interruption.
                if (TimerNum > 0f)
                {
                    TimerNumPause = TimerNum;
                    TimerNumPauseDT = System.DateTime.UtcNow;
                }
                CounterTimer.Instance.StopTimer();
                if (isNormalRoom || IsFindFriendRoom)
                {
                    GameManager.GetTsdkManager().EnterInterrupt(8);
                }
            }
            else
            {
                if (TimerNumPause > 0f)
                {
                    // Resumes with the time left minus the time away. Example: 12 seconds left and
                    // 5 seconds away resume with 7; after 15 seconds away nothing restarts.
                    float pauseTimeLeft = TimerNumPause - (float)(System.DateTime.UtcNow - TimerNumPauseDT).TotalSeconds;
                    if (pauseTimeLeft > 0f)
                    {
                        CounterTimer.Instance.StartTimer(1f, 1f, pauseTimeLeft, TimerNumType, new vp_Timer.Callback(CounterTimerCallBack));
                    }
                }
                if (isNormalRoom || IsFindFriendRoom)
                {
                    GameManager.GetTsdkManager().LeaveInterrupt();
                }
            }
            // Voice chat is paused and resumed together with the game.
            GameManager.GetCloudVoiceManager().ApplicationPause(isPause);
        }
        private void OnApplicationQuit()
        {
            // Quitting the app leaves the room the same way as leaving the game.
            ExitGame();
        }

        public void OnInitSelfEvent()
        {
            // Replays the enter handling for the local player if their data already exists.
            if (PlayerDataMgr.Instance.PlayerMe != null)
            {
                UpdateUserEnterInfo(PlayerDataMgr.Instance.PlayerMe, false);
            }
        }

        /// <summary>
        /// 通知游戏房间结算
        /// </summary>
        public void NotifyPrivateRoomSettleResult(TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT result)
        {
            Logger.Log("NotifyPrivateRoomSettleResult nRoomEndReson = {0}", result.nRoomEndReson);
            // Reason 3 or no rounds played closes the room: the pending close warning is cancelled
            // and the player is sent back to room selection.
            if (result.nRoomEndReson == 3 || result.nRoundNum == 0)
            {
                if (IsInvoking("PromptRoomColseSoon"))
                {
                    CancelInvoke("PromptRoomColseSoon");
                }
                UIManager.GetInstance().ShowMessageBox("房间已关闭！", delegate
                {
                    ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                }, false);
                return;
            }

            if (result.nRoomEndReson == 1 || result.nRoomEndReson == 2)
            {
                if (IsInvoking("PromptRoomColseSoon"))
                {
                    CancelInvoke("PromptRoomColseSoon");
                }
            }

            // The levels are arranged and stored as last levels before the record replaces the
            // trump numbers.
            m_IsInGameing = false;
            whoPreviousBanker = whoisbanker;
            UpdateOurOtherLevel();
            OurLastLevel = this.OurLevel;
            OtherLastLevel = this.OtherLevel;
            if (result.nRoundNum > 0)
            {
                // Only the latest round's record is applied.
                TSmallRoundRecord curRecord = result.astRoundRecord[result.nRoundNum - 1];
                PrivateRoomRoundRecord(curRecord);
            }
            Logger.Log("nRoundNum = {0}  chMaxRound = {1}", result.nRoundNum, result.chMaxRound);

            Beneath_BeneathCardsNum = result.nBeneathCardLen;
            m_BeneathCardList = result.BeneathCard;
            // Copies into the existing Beneath_BeneathCards array rather than replacing it.
            for (int i = 0; i < Beneath_BeneathCardsNum; i++)
            {
                Beneath_BeneathCards[i] = m_BeneathCardList[i];
            }

            SaveFriendRecordRankData(result);

            LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum = result.chMaxRound;
            LocalStorage.FriendPrivateRoomTableInfo.RoundNum = result.nRoundNum;

            // Forced true after a private-room settlement, whatever the levels are.
            IsReachLianDaLever = true;
            GameStatus = GAME_STATUS.GS_SETTLE;
            CounterTimer.Instance.StopTimer();

            OnDataLayerMessage(DataLayerMessage.Balance);
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            UpdateOurOtherLevel();
            // Ends by clearing the round, after the balance view has read the results.
            InitNextRoundData();
        }

        /// <summary>
        /// 好友房通知客户端游戏房间记录
        /// </summary>
        /// <param name="curRecord"></param>
        private void PrivateRoomRoundRecord(TSmallRoundRecord curRecord)
        {
            if (curRecord == null)
            {
                Logger.Log("-----PrivateRoomRoundRecord 好友房对局记录空------");
                return;
            }

            for (int i = 0; i != 4; i++)
            {
                // Per local seat, reads the server slot for settle reason and score.
                SettleReason[i] = curRecord.Reason[GetServerSeatFrom(i)];
                m_ScoreMoney[i] = curRecord.Score[GetServerSeatFrom(i)];
            }
            ScoreBaseNumber = curRecord.iScoreToBean;
            GameBaseNumber = curRecord.nScoreRatio;
            ScoreRangeStart = curRecord.nScoreRangeStart;
            ScoreRangeEnd = curRecord.nScoreRangeEnd;
            MatchScoreRatio = curRecord.nPublicRatio;
            // The next round's banker and trump numbers come from this record.
            whoIsBanker = curRecord.chNextRoundBanker;
            bankerTrumpNumber = curRecord.chNextRoundBankerTrump;
            otherTrumpNumber = curRecord.chNextRoundNonBankerTrump;
            ResultMultyOfBeneathScore = curRecord.nBeneathRatio;
            BeneathScore = curRecord.nBeneathScore;
        }

        public void InitFriendRecordPlayerInfo(short nRoundNum, TSmallRoundRecord[] astRoundRecord, short nPlayerNum, TPrivateRoomPlayerInfo[] astPlayerInfoArray)
        {
            string info_name = string.Empty;
            string info_Url = string.Empty;

            if (LocalStorage.FriendRecordPlayerInfoList == null)
            {
                LocalStorage.FriendRecordPlayerInfoList = new Dictionary<uint, FriendRecordRankInfo.PlayerInfo>();
            }

            // Collects names and avatars for every player in every round; the first entry for a
            // uin is kept.
            for (int i = 0; i < nRoundNum; i++)
            {
                TSmallRoundRecord recordItem = astRoundRecord[i];
                for (int j = 0; j < 4; j++)
                {
                    uint playerUin = recordItem.Uin[j];
                    if (LocalStorage.FriendRecordPlayerInfoList.ContainsKey(playerUin))
                    {
                        continue;
                    }

                    info_name = string.Empty;
                    info_Url = string.Empty;
                    short accountType = recordItem.szAccountType[j];

                    // Account type 3 gets "V" followed by the uin, with no lookup.
                    if (accountType == 3)
                    {
                        info_name = "V" + recordItem.Uin[j].ToString();
                    }
                    else
                    {
                        // Other players take nick and avatar from the player list when lengths are
                        // positive; a player not found gets empty strings.
                        for (int k = 0; k < nPlayerNum; k++)
                        {
                            TPrivateRoomPlayerInfo playerInfo = astPlayerInfoArray[k];
                            if (playerUin == playerInfo.dwUin)
                            {
                                if (playerInfo.nNickLen > 0)
                                {
                                    info_name = TSDKWrapper.GetString(playerInfo.szNick, playerInfo.nNickLen, 0);
                                }

                                if (playerInfo.nAlblumLen > 0)
                                {
                                    info_Url = TSDKWrapper.GetString(playerInfo.szAlblum, playerInfo.nAlblumLen, 0);
                                }

                                break;
                            }
                        }
                    }

                    Logger.Log("playerUin={0},szName={1},accountType={2},Url={3}", playerUin, info_name, accountType, info_Url);
                    FriendRecordRankInfo.PlayerInfo info = new FriendRecordRankInfo.PlayerInfo
                    {
                        uin = playerUin,
                        accountType = accountType,
                        name = info_name,
                        avatarURL = info_Url
                    };

                    LocalStorage.FriendRecordPlayerInfoList.Add(info.uin, info);

                }
            }
        }

        /// <summary>
        /// Reused by InitFriendRecordRankInfo and cleared at the start of each call.
        /// </summary>
        private readonly Dictionary<uint, FriendRecordRankInfo.AllScoreRankItem> _allScoreDic = new Dictionary<uint, FriendRecordRankInfo.AllScoreRankItem>();

        public void InitFriendRecordRankInfo(int nRoundNum, TSmallRoundRecord[] astRoundRecord)
        {
            _allScoreDic.Clear();
            for (int i = 0; i < nRoundNum; i++)
            {
                TSmallRoundRecord recordItem = astRoundRecord[i];

                DateTime time = Helper.GetTime(recordItem.dwEndTime.ToString());

                Logger.Log("time = " + time.ToString("yyyy/MM/dd HH:mm:ss"));

                // Writes into recordItemInfo, which the caller must size to at least nRoundNum
                // before calling.
                LocalStorage.FriendRecordRankInfo.recordItemInfo[i] = new FriendRecordRankInfo.RecordItem
                {
                    endTime = time,
                    playerScore = new Dictionary<uint, int>()
                };

                for (int j = 0; j < 4; j++)
                {
                    int score = recordItem.Score[j];
                    uint playerUin = recordItem.Uin[j];

                    LocalStorage.FriendRecordRankInfo.recordItemInfo[i].playerScore.Add(playerUin, score);

                    // A uin seen for the first time adds one player and starts totals at zero,
                    // copying name and avatar if known.
                    if (!_allScoreDic.ContainsKey(playerUin))
                    {
                        LocalStorage.FriendRecordRankInfo.playerNum += 1;
                        _allScoreDic.Add(playerUin, new FriendRecordRankInfo.AllScoreRankItem());
                        _allScoreDic[playerUin].uin = playerUin;
                        _allScoreDic[playerUin].accountType = 0;
                        _allScoreDic[playerUin].name = string.Empty;
                        _allScoreDic[playerUin].avatarURL = string.Empty;
                        _allScoreDic[playerUin].round = 0;
                        _allScoreDic[playerUin].isOwner = false;
                        _allScoreDic[playerUin].winRoundCount = 0;
                        _allScoreDic[playerUin].allScore = 0;

                        if (LocalStorage.FriendRecordPlayerInfoList.ContainsKey(playerUin))
                        {
                            var playerInfo = LocalStorage.FriendRecordPlayerInfoList[playerUin];  //玩家信息
                            _allScoreDic[playerUin].accountType = playerInfo.accountType;
                            _allScoreDic[playerUin].name = playerInfo.name;
                            _allScoreDic[playerUin].avatarURL = playerInfo.avatarURL;
                        }
                    }

                    // The owner is the one named in the last round.
                    if (playerUin == astRoundRecord[nRoundNum - 1].dwOwnerUin)
                    {
                        _allScoreDic[playerUin].isOwner = true;
                    }

                    // Each round adds one to the count, one to wins if the score is positive, and
                    // the score to the total. Example: rounds of 10, -5 and 3 give 3 rounds, 2
                    // wins and 8.
                    _allScoreDic[playerUin].round += 1;

                    if (score > 0)
                    {
                        _allScoreDic[playerUin].winRoundCount += 1;
                    }

                    _allScoreDic[playerUin].allScore += score;
                }
            }

            LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo = new FriendRecordRankInfo.AllScoreRankItem[_allScoreDic.Count];
            int index = 0;
            foreach (KeyValuePair<uint, FriendRecordRankInfo.AllScoreRankItem> kvp in _allScoreDic)
            {
                LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[index++] = kvp.Value;
            }
        }

        public void SaveFriendRecordRankData(TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT result)
        {
            // Player info is gathered even when no rounds were played; the rank data is only
            // rebuilt when there are rounds.
            InitFriendRecordPlayerInfo(result.nRoundNum, result.astRoundRecord, result.nPlayerNum, result.astPlayerInfo);

            if (result.nRoundNum <= 0)
            {
                return;
            }

            LocalStorage.FriendRecordRankInfo = new FriendRecordRankInfo
            {
                maxRound = result.chMaxRound,
                roomEndReson = result.nRoomEndReson,
                roundNum = result.nRoundNum,
                recordItemInfo = new FriendRecordRankInfo.RecordItem[result.nRoundNum],
                playerNum = 0,
                playMethod = new FriendRecordRankInfo.PlayMethod(),
                expirationTime = LocalStorage.FriendPrivateRoomTableInfo.ExpirationTime
            };

            InitFriendRecordRankInfo(result.nRoundNum, result.astRoundRecord);

            // Play mode, cross, random start and maximum score are matched against the room
            // creation options in this order, to find the labels for the record.
            int[] valueArray = { result.chPlayMode, result.chIsCross, result.chRandomStart, result.nMaxScore };

            string[] keyNameArray = { string.Empty, string.Empty, string.Empty, string.Empty };

            int valueIdx = 0;
            int arrayIdx = 0;
            for (int i = 0; friendCreatOp != null && friendCreatOp.friendCreateRoomType != null && i < friendCreatOp.friendCreateRoomType.Length; i++)
            {
                // A room type matches when its ID equals the next value; its name fills the first
                // label.
                if (valueIdx < valueArray.Length && valueArray[valueIdx] == Convert.ToInt16(friendCreatOp.friendCreateRoomType[i].RoomTypeID))
                {
                    valueIdx++;
                    if (!string.IsNullOrEmpty(friendCreatOp.friendCreateRoomType[i].RoomTypeName))
                    {
                        keyNameArray[0] = friendCreatOp.friendCreateRoomType[i].RoomTypeName;
                    }

                    string[] limit = friendCreatOp.friendCreateRoomType[i].OptionLimit.Split(',');
                    // OptionLimit lists option indices separated by commas; as k rises each is
                    // matched in turn, so they must be in ascending order to all be reached, and
                    // only indices below 3 are used.
                    for (int k = 0; friendCreatOp.friendCreateRoomOptions != null && arrayIdx < limit.Length && k < friendCreatOp.friendCreateRoomOptions.Length; k++)
                    {
                        int index = int.Parse(limit[arrayIdx]);

                        if (index == k && index < 3)
                        {
                            // An option with one choice is a switch: the label is used when the
                            // next value is 1. Otherwise the label whose argument equals the next
                            // value fills slot index + 1.
                            if (friendCreatOp.friendCreateRoomOptions[index].optionsInfo != null && friendCreatOp.friendCreateRoomOptions[index].optionsInfo.Length == 1)
                            {
                                if (valueArray[valueIdx++] == 1)
                                {
                                    keyNameArray[index + 1] = friendCreatOp.friendCreateRoomOptions[index].optionsInfo[0].OptionsInfoLab;
                                }
                            }
                            else
                            {
                                for (int n = 0; friendCreatOp.friendCreateRoomOptions[index].optionsInfo != null && n < friendCreatOp.friendCreateRoomOptions[index].optionsInfo.Length; n++)
                                {
                                    if (valueIdx < valueArray.Length && valueArray[valueIdx] == int.Parse(friendCreatOp.friendCreateRoomOptions[index].optionsInfo[n].OptionsInfoArg))
                                    {
                                        keyNameArray[index + 1] = friendCreatOp.friendCreateRoomOptions[index].optionsInfo[n].OptionsInfoLab;
                                        valueIdx++;
                                    }
                                }
                            }

                            arrayIdx++;
                        }
                    }
                }
            }

            LocalStorage.FriendRecordRankInfo.playMethod.modle = keyNameArray[0];
            LocalStorage.FriendRecordRankInfo.playMethod.extraModele = keyNameArray[1];
            LocalStorage.FriendRecordRankInfo.playMethod.mainCardRule = keyNameArray[2];
            LocalStorage.FriendRecordRankInfo.playMethod.maxScore = keyNameArray[3];
        }

        public void SaveRecordData(TCMD_NOTIFY_SMALL_ROOM_INFO roomInfo)
        {
            // Builds the record header first, then the same player, rank and label steps as
            // SaveFriendRecordRankData, and finally the owner's nickname.
            LocalStorage.FriendRecordRankInfo = new FriendRecordRankInfo
            {
                maxRound = roomInfo.chMaxRound,
                roundNum = roomInfo.nRoundNum,
                recordItemInfo = new FriendRecordRankInfo.RecordItem[roomInfo.nRoundNum],
                playerNum = 0,
                playMethod = new FriendRecordRankInfo.PlayMethod(),
                expirationTime = LocalStorage.FriendPrivateRoomTableInfo.ExpirationTime
            };

            InitFriendRecordPlayerInfo(roomInfo.nRoundNum, roomInfo.astRoundRecord, roomInfo.nPlayerNum, roomInfo.astPlayerInfo);
            InitFriendRecordRankInfo(roomInfo.nRoundNum, roomInfo.astRoundRecord);

            int[] valueArray = { roomInfo.chPlayMode, roomInfo.chIsCross, roomInfo.chRandomStart, roomInfo.nMaxScore };

            string[] keyNameArray = { string.Empty, string.Empty, string.Empty, string.Empty };

            int valueIdx = 0;
            int arrayIdx = 0;
            for (int i = 0; friendCreatOp != null && friendCreatOp.friendCreateRoomType != null && i < friendCreatOp.friendCreateRoomType.Length; i++)
            {
                if (valueIdx < valueArray.Length && valueArray[valueIdx] == Convert.ToInt16(friendCreatOp.friendCreateRoomType[i].RoomTypeID))
                {
                    valueIdx++;
                    if (!string.IsNullOrEmpty(friendCreatOp.friendCreateRoomType[i].RoomTypeName))
                    {
                        keyNameArray[0] = friendCreatOp.friendCreateRoomType[i].RoomTypeName;
                    }

                    string[] limit = friendCreatOp.friendCreateRoomType[i].OptionLimit.Split(',');
                    for (int k = 0; friendCreatOp.friendCreateRoomOptions != null && arrayIdx < limit.Length && k < friendCreatOp.friendCreateRoomOptions.Length; k++)
                    {
                        int index = int.Parse(limit[arrayIdx]);

                        if (index == k && index < 3)
                        {
                            if (friendCreatOp.friendCreateRoomOptions[index].optionsInfo != null && friendCreatOp.friendCreateRoomOptions[index].optionsInfo.Length == 1)
                            {
                                if (valueArray[valueIdx++] == 1)
                                {
                                    keyNameArray[index + 1] = friendCreatOp.friendCreateRoomOptions[index].optionsInfo[0].OptionsInfoLab;
                                }
                            }
                            else
                            {
                                for (int n = 0; friendCreatOp.friendCreateRoomOptions[index].optionsInfo != null && n < friendCreatOp.friendCreateRoomOptions[index].optionsInfo.Length; n++)
                                {
                                    if (valueIdx < valueArray.Length && valueArray[valueIdx] == int.Parse(friendCreatOp.friendCreateRoomOptions[index].optionsInfo[n].OptionsInfoArg))
                                    {
                                        keyNameArray[index + 1] = friendCreatOp.friendCreateRoomOptions[index].optionsInfo[n].OptionsInfoLab;
                                        valueIdx++;
                                    }
                                }
                            }

                            arrayIdx++;
                        }
                    }
                }
            }

            LocalStorage.FriendRecordRankInfo.playMethod.modle = keyNameArray[0];
            LocalStorage.FriendRecordRankInfo.playMethod.extraModele = keyNameArray[1];
            LocalStorage.FriendRecordRankInfo.playMethod.mainCardRule = keyNameArray[2];
            LocalStorage.FriendRecordRankInfo.playMethod.maxScore = keyNameArray[3];
            PlayerDataVO PlayerData = PlayerDataMgr.Instance.GetPlayerByUin(roomInfo.dwCurOwner);
            LocalStorage.FriendRecordRankInfo.playMethod.ownerNickName = PlayerData.nickString;
        }

        /// <summary>
        /// 解散
        /// </summary>
        /// <param name="endGame"></param>
        public void NotifyEndGame(TCMD_NOTIFY_REQUEST_END_GAME endGame)
        {
            nEndGameSeatID = endGame.nSeatID;
            // Opens the dismiss vote window with the vote time.
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Dismiss, new object[] { endGame.nVoteSecond });
        }

        /// <summary>
        /// 房间解散
        /// </summary>
        /// <param name="result"></param>
        public void NotifyVoteResult(TCMD_NOTIFY_VOTE_RESULT result)
        {
            nEndGameSeatID = result.nSeatID;
            nAgree = result.nAgree;
            nVoteEnd = result.nVoteEnd;
            OnDataLayerMessage(DataLayerMessage.FriendRoomVoteResult);
        }

        public void NotifyKickPlayer(TCMD_NOTIFY_KICK_PLAYER cmd)
        {
            int localSeatID = GetLocalSeatFrom(cmd.nKickPlayerSeatID);
            // A kick of the local player returns to room selection; a kick by the local player
            // shows nothing; other kicks show a notice naming the kicked seat.
            if (localSeatID == 1)
            {
                UIManager.GetInstance().ShowMessageBox("房主请您离开房间!", delegate
                {
                    ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                }, false);
            }
            else
            {
                if (GetLocalSeatFrom(cmd.nSeatID) == 1)
                {
                    return;
                }
                PlayerDataVO[] list = PlayerDataMgr.Instance.M_PlayerData;
                Top.Show(string.Format("{0} 被房主踢出房间", list[localSeatID].nickString));
                return;
            }
        }

        public void NotifyRoomClose(TCMD_NOTIFY_ROOM_CLOSE close)
        {
            string info = string.Empty;

            // Each known reason picks its own message; an unknown reason shows an empty message
            // before leaving.
            if (close.iReason == 4)
            {
                info = "好友房长时间没有开始游戏，去跟其他玩家游戏吧！";
            }
            else if (close.iReason == 5)
            {
                info = "房主关闭了房间！";
            }
            else if (close.iReason == 2)
            {
                info = "对局时间到，房间关闭！";
                if (IsInvoking("PromptRoomColseSoon"))
                {
                    CancelInvoke("PromptRoomColseSoon");
                }
            }
            else if (close.iReason == 6)
            {
                info = "玩家全部离开，房间关闭！";
            }

            UIManager.GetInstance().ShowMessageBox(info, delegate
                {
                    ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                }, false);
        }

        public void NotifyRoomOwnerChange(TCMD_NOTIFY_ROOM_OWNER_CHANGE change)
        {
            Logger.Log("NotifyRoomOwnerChange OwnerSeatId = {0}", change.nNewOwner);
            // Creates the table info if missing, so the owner can still be stored.
            if (LocalStorage.FriendPrivateRoomTableInfo == null)
            {
                LocalStorage.FriendPrivateRoomTableInfo = new FriendPrivateRoomTabInfo();
            }
            LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId = change.nNewOwner;

            this.OnDataLayerMessage(DataLayerMessage.FriendRoomOwnerChange);
        }

        public void NotifyPrivateRoomInfo(TCMD_NOTIFY_SMALL_ROOM_INFO info)
        {
            //查询通知房间消息中的房主
            PlayerDataVO curOwner = PlayerDataMgr.Instance.GetPlayerByUin(info.dwCurOwner);

            if (LocalStorage.FriendPrivateRoomTableInfo == null)
            {
                LocalStorage.FriendPrivateRoomTableInfo = new FriendPrivateRoomTabInfo();
            }
            LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId =
                curOwner.seatId;
            LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum = info.chMaxRound;
            LocalStorage.FriendPrivateRoomTableInfo.RoundNum = info.nRoundNum;
            LocalStorage.FriendPrivateRoomTableInfo.LeftPlayTime = info.iLeftSecond;
            LocalStorage.FriendPrivateRoomTableInfo.ExpirationTime = System.DateTime.Now.AddSeconds(info.iLeftSecond);
			// Re-queries the room; if it no longer exists or is empty the player is sent back to
			// room selection.
			if(LocalStorage.FriendRoomInfo != null)
			{
				//重新查询房间信息，判断房间是否还存在
				GameManager.GetTsdkManager().RegisterMessageHandler<CRspQueryDateByID>(TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID, true, delegate(int ILen, CRspQueryDateByID message)
				{
					if (message.nResultID != 0)
					{
						UIManager.GetInstance().ShowMessageBox("房间已关闭！", delegate
                        {
                            ExitGame();
                            ToolScene.LoadSceneAnsy(SceneNames.XuanChang, true, 0);
                        }, false);
					}
					else
					{
						if (message.iPlayerNum == 0)
						{
							UIManager.GetInstance().ShowMessageBox("房间已关闭！", delegate
                            {
                                ExitGame();
                                ToolScene.LoadSceneAnsy(SceneNames.XuanChang, true, 0);
                            }, false);
						}
					}
				});
				ReqQueryDateInfoByID req = default(ReqQueryDateInfoByID);
				req.cmdId = (int)UnityToTSDK.ReqQueryDateInfoByID;
				req.nDateStrLen = (short)LocalStorage.FriendRoomInfo.RoomId.Length;
				req.szDateStr = TSDKWrapper.GetBytes(LocalStorage.FriendRoomInfo.RoomId, 16);
				GameManager.GetTsdkManager().OnRenviNor(req);
			} 

            // Warns when the room's remaining time runs out.
            Invoke("PromptRoomColseSoon", info.iLeftSecond);

            Logger.Log("NotifyPrivateRoomInfo  nRoundNum = {0}, LeftPlayTime = {1}", LocalStorage.FriendPrivateRoomTableInfo.RoundNum, LocalStorage.FriendPrivateRoomTableInfo.LeftPlayTime);
            Logger.Log("NotifyPrivateRoomInfo  ExpirationTime = {0}", LocalStorage.FriendPrivateRoomTableInfo.ExpirationTime.ToString("yyyy/MM/dd HH:mm:ss"));

            SaveRecordData(info);
            m_AllScore.Clear();
            // Adds each round's score per uin. Example: rounds of 10 and -4 for the same player
            // give 6.
            for (int i = 0; i < info.nRoundNum; i++)
            {
                var e = (LocalStorage.FriendRecordRankInfo.recordItemInfo[i].playerScore).GetEnumerator();
                while (e.MoveNext())
                {
                    var item = e.Current;
                    uint uin = item.Key;
                    if (!this.m_AllScore.ContainsKey(uin)) { m_AllScore.Add(uin, 0); }
                    m_AllScore[uin] = (m_AllScore[uin] += e.Current.Value);
                }
            }
            this.OnDataLayerMessage(DataLayerMessage.FriendRoomInfo);
        }

        /// <summary>
        /// 好友房关闭通知
        /// </summary>
        private void PromptRoomColseSoon()
        {
            // Cancels any further queued warnings before showing this one.
            if (IsInvoking("PromptRoomColseSoon"))
            {
                CancelInvoke("PromptRoomColseSoon");
            }
            Top.Show("房间有效期结束，房间即将关闭");
        }

        public void NotifyEnterPlayerScore(TCMD_NOTIFY_ENTER_PLAYER_SCORE playerScore)
        {
            Logger.Log("++++++++++++++++NotifyEnterPlayerScore++++++++++++++++++");
            PlayerDataVO[] list = PlayerDataMgr.Instance.M_PlayerData;
            for (int i = 0; i < list.Length; ++i)
            {
                // Updates the score of the player in the reported server seat; empty seats (uin 0)
                // are skipped.
                if (list[i].playerUin == 0u || list[i].seatId != playerScore.nSeatID)
                    continue;

                list[i].score = playerScore.iScore;
                break;
            }

            this.OnDataLayerMessage(DataLayerMessage.PrivateTableInfo);
        }

        public void NotifySettleConfig(TCMD_NOTIFY_SETTLE_CONFIG config)
        {
            m_iTicketSf = config.iTicket;
            m_iScoreToMoney = config.iScoreToMoney;
            m_iMaxWinLose = config.iMaxWinLose;

            OnDataLayerMessage(DataLayerMessage.SettleConfig);
        }

        public void NotifyChuangGuanLackBean(TCMD_NOTIFY_CHUANG_GUAN_LACK_BEAN info)
        {
            Logger.Log("[NotifyChuangGuanLackBean] nSeatID={0},iMinBean={1},nBuySecond={2}", info.nSeatID, info.iMinBean, info.nBuySecond);
            int minBean = 0;
            // The lack flag only lives inside this call: the local player sees the store with the
            // required beans, and others see a waiting prompt.
            ContinueSelCionBeansLackSeatID = info.nSeatID;
            if (PlayerDataMgr.Instance.PlayerMe.seatId == ContinueSelCionBeansLackSeatID)
            {
                ContinueSelCionBeansLack = true;
            }
            minBean = info.iMinBean;
            WaitTimeForBuyBeans = info.nBuySecond;
            if (ContinueSelCionBeansLack)
            {
                LianDaStore.ShowMatchStoreWithMinBean(delegate
                {
                    ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false, 0);
                }, minBean);
            }
            ContinueSelCionBeansLack = false;

            if (PlayerDataMgr.Instance.PlayerMe.seatId != ContinueSelCionBeansLackSeatID)
            {
                global::Prompt.Show("小伙伴豆子不足，请耐心等待", WaitTimeForBuyBeans, global::Prompt.PromptPosition.CENTER);
            }
        }

        public void NotifyChuangGuanReArrange(TCMD_NOTIFY_CHUANG_GUAN_RE_ARRANGE reArrange)
        {
            Logger.Log("NotifyChuangGuanReArrange");
            m_iChuangGuanArrangeSecond = reArrange.iArrangeSecond;
        }
        #endregion

        #region 找朋友玩法

        /// <summary>
        /// 找朋友玩法发牌
        /// </summary>
        public void NotifySendCards(TCMD_NOTIFY_SEND_CARDS_SF cards)
        {
            Logger.Log("PlaySceneData.cs NotifySendCards");
            int[] sendCards = cards.m_cards;
            // Find-friend dealing: takes the trump numbers, resets the friend and score state, and
            // builds the hand from the dealt cards.
            firstSendCardsLength = cards.iM_cardlenth;
            bankerTrumpNumber = cards.iNBankerTrumpNum;
            otherTrumpNumber = cards.iNOtherTrumpNum;
            m_bFriendAppear = false;
            m_nTotalScore = 0;
            m_bPoAnimationIsShow = false;
            TotalScore = 0;
            m_MySelfCards = null;
            Logger.Log("firstSendCardsLength: " + firstSendCardsLength);
            for (int i = 0; i < isHandUp.Length; i++)
            {
                isHandUp[i] = false;
            }
            m_ListFirstSendCards.Clear();
            for (int i = 0; i < firstSendCardsLength; i++)
            {
                m_ListFirstSendCards.Add((byte)sendCards[i]);
            }
            m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, cards.m_cards, firstSendCardsLength);
            Logger.Log(string.Format("zhuangjia give:{0}   xianjia give:{1}  {2}is zhuangjia   iM_cardlenth:{3}"
                , bankerTrumpNumber, otherTrumpNumber, whoIsBanker, firstSendCardsLength));
            m_IsInGameing = true;
            OnTable = true;
            isUserExit = new bool[4];
            // The deal phase is passed straight through into bidding.
            GameStatus = GAME_STATUS.GS_DEAL;
            GameStatus = GAME_STATUS.GS_ORDER;
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            UpdateOurOtherLevel();
            UIManager.GetInstance().HideMessageBox();
            CounterTimer.Instance.StopTimer();
            for (int i = 0; i < cards.nTLVNum; i++)
            {
                if (cards.astTLVInfo[i].nType == 10008)
                {
                    string GameRoundID = TSDKWrapper.GetString(cards.astTLVInfo[i].stValue.stRoundID.szRoundID, 0);
                    LocalStorage.GameRoundID = GameRoundID;
                    break;
                }
            }
            OnDataLayerMessage(DataLayerMessage.GameStart);
        }

        /// <summary>
        /// 叫分开始
        /// </summary>
        public void NotifyOrderScoreStart(TCMD_NOTIFY_ORDER_SCORE_START scoreStart)
        {
            Logger.Log("+++++++++++++++NotifyOrderScoreStart+++++++++++++++++");
            GameStatus = GAME_STATUS.GS_ORDER_SCORE;
            m_bFriendAppear = false;
            // Bidding starts with the next seat as the orderer and the server's start score.
            whoIsOrderer = scoreStart.nNextSeatID;
            m_nStartSeatID = scoreStart.nStartSeatID;
            m_nNextSeatID = scoreStart.nNextSeatID;
            m_nOrderScoreTime = scoreStart.nOrderScoreTotalSecond;
            m_nOrderScoreDouble = scoreStart.nOrderScoreDouble;
            m_nOrderScoreQuad = scoreStart.nOrderScoreQuad;
            m_nOrderScoreLen = scoreStart.nOrderScoreLen;
            m_OrderScoreList = scoreStart.OrderScoreList;
            m_nScore = scoreStart.nStartScore;
            CounterTimer.Instance.StartTimer(1f, 1f, m_nOrderScoreTime, PlaySceneData.GamingTimerType.ORDER_SCORE_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            Logger.Log(" m_nOrderScoreDouble = {0},   m_nOrderScoreQuad = {1} ", m_nOrderScoreDouble, m_nOrderScoreQuad);
            OnDataLayerMessage(DataLayerMessage.OrderScoreStart);
        }

        public void NotifyOrderScore(TCMD_NOTIFY_ORDER_SCORE score)
        {
            // A normal bid and a quit both go through OrderScoreProgress; a quit passes 0 so the
            // current bid stays.
            OrderScoreProgress(score.nCurSeatID, score.nNextSeatID, score.nScore, score.nBanker);
        }

        public void NotifyQuitOrderScore(TCMD_NOTIFY_QUIT_ORDER_SCORE score)
        {
            OrderScoreProgress(score.nCurSeatID, score.nNextSeatID, 0, score.nBanker);
        }

        /// <summary>
        /// 叫分进度
        /// </summary>
        private void OrderScoreProgress(short nCurSeatID, short nNextSeatID, short nScore, short nBanker)
        {
            GameStatus = GAME_STATUS.GS_ORDER_SCORE;
            // The previous orderer is kept raw before the next one is stored.
            whoIsLastOrderer = whoisorder;
            whoIsOrderer = nNextSeatID;
            m_nCurSeatID = nCurSeatID;
            m_nNextSeatID = nNextSeatID;
            if (nScore > 0)
            {
                m_nScore = nScore;
            }
            // A next seat of -1 ends bidding: the banker becomes the orderer and no countdown
            // runs.
            if (m_nNextSeatID != -1)
            {
                CounterTimer.Instance.StartTimer(1f, 1f, m_nOrderScoreTime, PlaySceneData.GamingTimerType.ORDER_SCORE_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            }
            else
            {
                whoIsBanker = nBanker;
                whoIsOrderer = nBanker;
            }
            // A bid equal to the double level sets the ratio to 2, and one equal to the quad level
            // sets 4; otherwise the ratio stays.
            if (m_nOrderScoreDouble == m_nScore)
            {
                m_OrderAntiRatio = 2f;
            }
            else if (m_nOrderScoreQuad == m_nScore)
            {
                m_OrderAntiRatio = 4f;
            }
            Logger.Log("m_nCurSeatID = {0} , m_nNextSeatID = {1}, nScore = {2} nBanker = {3}", m_nCurSeatID, m_nNextSeatID, nScore, nBanker);
            // The message type tells the view whether a bid was made or passed.
            OnDataLayerMessage(nScore != 0 ? DataLayerMessage.OrderScore : DataLayerMessage.QuitOrderScore);
        }

        /// <summary>
        /// 叫主开始
        /// </summary>
        public void NotifyOrderTrumpStart(TCMD_NOTIFY_ORDER_TRUMP_START trump)
        {
            GameStatus = GAME_STATUS.GS_ORDER_TRUMP;
            whoIsBanker = trump.nBanker;
            whoIsOrderer = trump.nBanker;
            Logger.Log("+++++++++++++++NotifyOrderTrumpStart+++++++ whoIsBanker = {0} nOrderTrumpTotalSecond = {1}", whoIsBanker, trump.nOrderTrumpTotalSecond);
            CounterTimer.Instance.StartTimer(1f, 1f, trump.nOrderTrumpTotalSecond, PlaySceneData.GamingTimerType.ORDER_TRUMP_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            OnDataLayerMessage(DataLayerMessage.OrderTrumpStart);
        }

        public void NotifyOrderTrump(TCMD_NOTIFY_ORDER_TRUMP trump)
        {
            // The trump card is split into shape and value; its value becomes the banker's level
            // and the level table is rebuilt.
            m_OrderShape = (trump.nTrumpCard >> 4) & 0x0f;
            m_OrderValue = trump.nTrumpCard & 0x0f;
            m_OrderCardNum = 1;
            bankerTrumpNumber = m_OrderValue;
            whoIsLastOrderer = whoisorder;
            m_LastOrderValue = m_OrderValue;
            m_LastOrderShape = m_OrderShape;
            Logger.Log("+++++++++++++++NotifyOrderTrump+++++++ shape = {0} value={1}", m_OrderShape, m_OrderValue);
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            OnDataLayerMessage(DataLayerMessage.OrderTrump);
        }

        /// <summary>
        /// 扣底开始
        /// </summary>
        public void NotifySetBeneathStart(TCMD_NOTIFY_SET_BENEATH_START beneath)
        {
            GameStatus = GAME_STATUS.GS_SET_BENEATH;
            m_nBeneathCardLen = beneath.nBeneathCardLen;
            m_BeneathCardList = beneath.BeneathCardList;
            Logger.Log("+++++++++++++++NotifySetBeneathStart++++++ nBeneathCardLen = {0}", m_nBeneathCardLen);
            Beneath_BeneathCardsNum = m_nBeneathCardLen;
            // The beneath array is only reallocated when too short, so it may keep extra old
            // entries past the count.
            if (Beneath_BeneathCards == null || Beneath_BeneathCards.Length < Beneath_BeneathCardsNum)
            {
                Beneath_BeneathCards = new int[Beneath_BeneathCardsNum];
            }
            for (int i = 0; i < Beneath_BeneathCardsNum; i++)
            {
                Beneath_BeneathCards[i] = m_BeneathCardList[i];
            }
            Beneath_TimeOfSetBeneath = beneath.nSetBeneathTotalSecond;
            // The local banker takes the beneath cards into the hand, sorted by the current level
            // table.
            if (whoIsBanker == 1)
            {
                m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, m_BeneathCardList, m_nBeneathCardLen);
                m_MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), m_MySelfCards);
            }
            CounterTimer.Instance.StartTimer(1f, 1f, beneath.nSetBeneathTotalSecond, PlaySceneData.GamingTimerType.KOUDI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            OnDataLayerMessage(DataLayerMessage.SetBeneathStart);
        }

        public void NotifySetBeneath(TCMD_NOTIFY_SET_BENEATH_SF beneath)
        {
            Logger.Log("PlaySceneData.cs NotifyBeneathConfirm");
            whoIsBanker = beneath.iNBankerchair;
            whoIsOrderer = beneath.iOrdererchair;
            whoHasDiPai = beneath.iOrdererchair;
            Beneath_TimeOfSetBeneath = beneath.iNtimelong;
            Beneath_BeneathCardsNum = beneath.iCardnum;
            Beneath_BeneathCards = beneath.Card;
            // During setting the beneath, the banker becomes the anti-beneath seat; if that is the
            // local player, the buried cards leave the hand and the counts are redone.
            if (GameStatus == GAME_STATUS.GS_SET_BENEATH)
            {
                whoIsAntiBeneath = lastAntibeneath = whoisbanker;
            }
            if (whoIsAntiBeneath == 1)
            {
                m_MySelfCards = CardDataLogic.Instance.CDL_DelCards(m_MySelfCards, Beneath_BeneathCards, Beneath_BeneathCardsNum);
                UpdateMasterAllNum(m_MySelfCards);
                UpdateDeputyShapeNum(m_MySelfCards);
            }
            CounterTimer.Instance.StartTimer(1f, 1f, 30f, PlaySceneData.GamingTimerType.KOUDI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            OnDataLayerMessage(DataLayerMessage.SetBeneath);
        }

        /// <summary>
        /// 选朋友牌开始
        /// </summary>
        public void NotifySetFriendStart(TCMD_NOTIFY_SET_FRIEND_START friend)
        {
            Logger.Log("+++++++++++++++NotifySetFriendStart++++++++++++++++++++");
            GameStatus = GAME_STATUS.GS_SET_FRIEND;
            whoIsBanker = friend.nBanker;
            m_nSetFriendCardLen = friend.nSetFriendCardLen;
            m_SetFriendCardList = friend.SetFriendCardList;
            m_nSetFriendTotalSecond = friend.nSetFriendTotalSecond;
            // The countdown is only shown to players who are not the banker, using the
            // ORDER_TRUMP_TIME type, whose expiry the callback leaves to the server.
            if (whoIsBanker != 1)
            {
                CounterTimer.Instance.StartTimer(1f, 1f, friend.nSetFriendTotalSecond, PlaySceneData.GamingTimerType.ORDER_TRUMP_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            }
            OnDataLayerMessage(DataLayerMessage.SetFriendStart);
        }

        public void NotifySetFriend(TCMD_NOTIFY_SET_FRIEND friend)
        {
            Logger.Log("+++++++++++++++NotifySetFriend++++++++++++++++++++");
            whoIsBanker = friend.nBanker;
            // The friend card is split into shape and value like the trump card.
            m_FriendOrderShape = (friend.nSetFriendCard >> 4) & 0x0f;
            m_FriendOrderValue = friend.nSetFriendCard & 0x0f;
            OnDataLayerMessage(DataLayerMessage.SetFriend);
        }

        /// <summary>
        /// 出牌开始
        /// </summary>
        public void NotifyGiveCardSfStart(TCMD_NOTIFY_GIVE_CARD_SF_START card)
        {
            Logger.Log("+++++++++++++++NotifyGiveCardSfStart++++++++++++++++++++");
            // The banker leads the first trick with a 15-second countdown.
            GameStatus = GAME_STATUS.GS_GIVE_CARD_SF;
            whoIsBanker = card.nBanker;
            whoisOnTurn = whoisbanker;
            whoIsFirst = whoisbanker;
            CounterTimer.Instance.StartTimer(1f, 1f, 15f, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            OnDataLayerMessage(DataLayerMessage.GiveCardStartSf);
        }

        /// <summary>
        /// 有玩家出牌
        /// </summary>
        public void NotifyGiveCardSf(TCMD_NOTIFY_GIVE_CARD_SF card)
        {
            Logger.Log("+++++++++++++++NotifyGiveCardSf++++++++++++++++++++");
            m_sfGiveCardsInfo = card;
            // Plays outside the play phase are logged and dropped.
            if (GameStatus != GAME_STATUS.GS_GIVE_CARD_SF)
            {
                Logger.Log("Error !!! NotifyGiveCards GameStatus =" + GameStatus);
                return;
            }

            // A play after the end of a trick first runs the start of the new trick, cancelling
            // the pending delay.
            if (IsFinishThisLound)
            {
                m_GiveIsRoundOverTimerHandle.Cancel();
                NewGiveRoundInit(15f);
            }

            GiveCardsNum = m_sfGiveCardsInfo.nCardLen;
            whoisOnTurn = m_sfGiveCardsInfo.nNextTurnSeatID;
            WhoIsGiveThisCards = m_sfGiveCardsInfo.nSeatID;
            IsFinishThisLound = m_sfGiveCardsInfo.nCurRoundEnd > 0;
            Logger.Log("NotifyGiveCardSf  nSeatID = {0} nNextTurnSeatID = {1}", m_sfGiveCardsInfo.nSeatID, m_sfGiveCardsInfo.nNextTurnSeatID);
            RealGiveCardsNum = GiveCardsNum;
            Logger.Log("WhoIsGiveThisCards = {0} , whoisOnTurn = {1}", WhoIsGiveThisCards, whoisOnTurn);
            CounterTimer.Instance.StopTimer();

            int isTrust = -1;
            int? timeOutLimit = null;
            // Trust (type 10000) for the local seat and a custom timeout (type 10001) are read
            // from the optional entries.
            for (int i = 0; i < m_sfGiveCardsInfo.nTLVNum; i++)
            {
                switch (m_sfGiveCardsInfo.astTLVInfo[i].nType)
                {
                    case 10000:
                        isTrust = m_sfGiveCardsInfo.astTLVInfo[i].stValue.stTrustInfo.Trust[PlayerDataMgr.Instance.PlayerMe.seatId];
                        break;
                    case 10001:
                        timeOutLimit = m_sfGiveCardsInfo.astTLVInfo[i].stValue.iPlayTimeOut;
                        break;
                    default:
                        break;
                }
            }

            Logger.Log("NotifyGiveCardSf   isTrust = {0}", isTrust);
            if (isTrust == 1)
            {
                myTrustState = TrustState.TRUST_ON;
            }

            // The play is stored for the giver; the local player's cards leave the hand.
            m_CurrentOutCards[WhoIsGiveThisCards] = null;
            m_CurrentOutCards[WhoIsGiveThisCards] = CardDataLogic.Instance.CDL_AddCardList(m_CurrentOutCards[WhoIsGiveThisCards], m_sfGiveCardsInfo.CardList, m_sfGiveCardsInfo.nCardLen);
            m_RealGiveCards = m_CurrentOutCards[WhoIsGiveThisCards];

            Logger.Log("m_CurrentOutCards[WhoIsGiveThisCards].Length =" + m_CurrentOutCards[WhoIsGiveThisCards].Length);
            for (int i = 0; i < m_CurrentOutCards[WhoIsGiveThisCards].Length; i++)
            {
                Logger.Log("m_CurrentOutCards[WhoIsGiveThisCards][i] " + m_CurrentOutCards[WhoIsGiveThisCards][i]);
            }

            if (WhoIsGiveThisCards == 1)
            {
                m_MySelfCards = CardDataLogic.Instance.CDL_DelCards(m_MySelfCards, m_CurrentOutCards[WhoIsGiveThisCards], m_CurrentOutCards[WhoIsGiveThisCards].Length);
            }

            m_GetBigRealCards[WhoIsGiveThisCards] = null;
            m_GetBigRealCards[WhoIsGiveThisCards] = CardDataLogic.Instance.CDL_AddCardList(m_GetBigRealCards[WhoIsGiveThisCards], m_sfGiveCardsInfo.CardList, m_sfGiveCardsInfo.nCardLen);

            // Every follower's play is compared with the current winner, which starts as the
            // leader.
            if (whoIsFirst != WhoIsGiveThisCards)
            {
                if (BigLocalSeatID == -1)
                {
                    BigLocalSeatID = whoIsFirst;
                }

                DaPaiMarkCalc(m_GetBigRealCards[BigLocalSeatID], m_GetBigRealCards[WhoIsGiveThisCards], WhoIsGiveThisCards);
            }
            Logger.Log("m_GetBigRealCards[whoIsFirst] whoIsFirst = {0}, Length = {1}", whoIsFirst, m_GetBigRealCards[whoIsFirst].Length);

            bool onlyChoice = false;
            // When following with trust off and more than one card, checks whether the rules force
            // a single reply; a forced reply shortens the countdown to 5 seconds.
            if (whoisOnTurn == 1 && whoIsFirst != 1 && myTrustState == TrustState.TRUST_OFF
                && !IsFinishThisLound && m_MySelfCards != null && m_MySelfCards.Length > 1)
            {
                try
                {
                    bool[] onlyChoicePattern = ValviDor.Rules.Adapter.Tip.Deal.Force(m_GetBigRealCards[whoIsFirst], m_MySelfCards, (byte)m_OrderShape, (byte)bankerTrumpNumber);
                    int selectCount = onlyChoicePattern.Count(t => t);

                    int giveCard = 0;
                    for (int i = 0; i < m_GetBigRealCards[whoIsFirst].Length; i++)
                    {
                        if (m_GetBigRealCards[whoIsFirst][i] != 0)
                        {
                            giveCard++;
                        }
                    }

                    if (selectCount == giveCard)
                    {
                        timeOutLimit = (int)GamingTimerTypeValue.PLAY_CARD_TIME_ONLYCHOICE_Value;
                        onlyChoice = true;
                    }
                }
                catch (Exception e)
                {
                    Logger.Log("only choice: psd error" + e.Message);
                }
            }
            MyOnlyChoice = onlyChoice;
            CalcUnableToChooseSf();
            Logger.Log("PlaySceneData.cs NotifyGiveCards end");

            // The end of a trick waits 1.5 seconds before starting the next.
            if (IsFinishThisLound)
            {
                Logger.Log("PlaySceneData.cs IsFinishThisLound");
                HasPastOneTurn = true;
                CounterTimer.Instance.StopTimer();

                vp_Timer.In(1.5f, delegate ()
                {
                    NewGiveRoundInit(15f);
                }, m_GiveIsRoundOverTimerHandle);
            }
            else
            {
                Logger.Log("PlaySceneData.cs UNIsFinishThisLound");
                // Otherwise the countdown uses the custom timeout or 15 seconds, or plays
                // automatically when the remaining cards must all go.
                int timeOut = timeOutLimit == null ? (int)GamingTimerTypeValue.PLAY_CARD_TIME_Value : (int)timeOutLimit;
                if (!AutoGiveCardEndRound())
                {
                    CounterTimer.Instance.StartTimer(1f, 1f, timeOut, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                }
                else
                {
                    GameExecuteAutoPlay(null);
                    continueTimeOutNums = 0;
                }
            }
            OnDataLayerMessage(DataLayerMessage.GiveCardSf);
        }

        public void NotifyAddScoreSF(TCMD_NOTIFY_ADD_SCORE_SF score)
        {
            m_nSeatID = score.nSeatID;
            m_nTotalScore = score.nTotalScore;
            m_nAddScore = score.nAddScore;
            m_nBankLose = score.nBankLose;
            // Seat -1 adds to the non-banker total.
            if (m_nSeatID == -1)
            {
                m_nNonBankerTotalScore += m_nAddScore;
            }
            OnDataLayerMessage(DataLayerMessage.AddScoreSf);
        }

        public void NotifyFriendAppearSF(TCMD_NOTIFY_FRIEND_APPEAR_SF friend)
        {
            m_nFriendSeatID = friend.nFriendSeatID;
            m_nNonBankerTotalScore = friend.nNonBankerTotalScore;
            m_nBankLose = friend.nBankLose;
            m_bFriendAppear = true;
            OnDataLayerMessage(DataLayerMessage.FriendAppearSF);
        }

        public void NotifySettleResuleSF(TCMD_NOTIFY_SETTLE_RESULT_SF result)
        {
            GameStatus = GAME_STATUS.GS_SETTLE_SF;
            m_nNonBankerTotalScore = result.nNonBankerScore;
            m_nSfWinner = result.nWinner;
            m_sfResultData = result;
            m_IsInGameing = false;
            whoPreviousBanker = whoisbanker;
            // If the friend never appeared, the banker is counted as their own friend.
            if (!m_bFriendAppear)
            {
                m_nFriendSeatID = (short)whoisbanker;
                m_bFriendAppear = true;
            }
            m_LoseDoubleRatio = new int[4];
            // Per local seat: settle reason, coin change, result and lose ratio from the server
            // slots.
            for (int i = 0; i != 4; i++)
            {
                SettleReason[i] = m_sfResultData.DonerSettleReason[GetServerSeatFrom(i)];
                m_DonerChange[i] = m_sfResultData.DonerChange[GetServerSeatFrom(i)];
                m_ScoreMoney[i] = m_DonerChange[i];
                m_LoseDoubleRatio[i] = m_sfResultData.LoseDoubleRatio[GetServerSeatFrom(i)];
            }
            CounterTimer.Instance.StopTimer();
            InitNextRoundData();
            OnDataLayerMessage(DataLayerMessage.SettleResuleSF);
        }

        /// <summary>
        /// 找朋友玩法重连回放
        /// </summary>
        public void NotifyReplayInfoSF(TCMD_NOTIFY_REPLAY_INFO_SF info)
        {
            Logger.Log("PlaySceneData.cs NotifyReplayInfoSF");
            GameStatus = (GAME_STATUS)info.dwGame_status;
            whoIsOrderer = info.iBanker;
            whoisOnTurn = info.iOnTurn;
            whoIsBanker = info.iBanker;
            whoIsFirst = info.iFirstTurn;
            // Keeps the last public ratio as it was, since this replay carries none.
            lastPublicMultiple = publicMultiple;
            byte[] shapeAndVal = GetShapeAndNumFromValue(info.iTrumpCard);
            m_OrderShape = shapeAndVal[0];
            m_OrderValue = shapeAndVal[1];
            m_OrderCardNum = 1;
            shapeAndVal = GetShapeAndNumFromValue(info.iSetFriendCard);
            m_FriendOrderShape = shapeAndVal[0];
            m_FriendOrderValue = shapeAndVal[1];
            Beneath_BeneathCardsNum = info.iBeneathCardsLen;
            Beneath_BeneathCards = info.BeneathCards;
            CurrLastRoundCards = info.astLastRoundCards;
            CurrRoundCards = info.astCurRoundCards;
            m_nOrderScoreDouble = info.nOrderScoreDouble;
            m_nOrderScoreQuad = info.nOrderScoreQuad;
            reconnectTimeLeft = info.iLeftSecond;
            reconnectStatusTotalTime = info.iTotalSecond;
            m_nNonBankerTotalScore = (short)info.iNonBankerTotalScore;
            m_nFriendSeatID = (short)info.iFriend;
            // A negative friend seat means the friend is not known yet.
            m_bFriendAppear = m_nFriendSeatID >= 0;
            m_nScore = (short)info.iOrderScore;
            m_PlayerScore = new int[4];
            for (int i = 0; i < 4; i++)
            {
                m_PlayerScore[i] = info.PlayerScore[GetServerSeatFrom(i)];
            }
            TotalScore = 0;
            // Between rounds it resets to defaults; otherwise it restores with no score cards and
            // status 0.
            if (GameStatus == GAME_STATUS.GS_NOSTART)
            {
                GameStatus = GAME_STATUS.GS_NOSTART;
                whoIsOrderer = 0x04;
                m_OrderShape = 0x00;
                whoisOnTurn = 0x04;
                whoIsFirst = 0x04;
                m_OrderValue = 0x02;
                m_OrderCardNum = 0;
                InitNextRoundData();
            }
            else
            {
                ReconnectResetData(reconnectTimeLeft, info.PlayerCards, info.iPlayerCardsLen, null, 0, 0, info.nTLVNum, info.astTLVInfo);
            }
            OnDataLayerMessage(DataLayerMessage.ReconnectSF);
        }

        public void NotifyTrustSF(TCMD_NOTIFY_TRUST_SF trust)
        {
            Logger.Log("PlaySceneData.cs NotifyTrustSF");
            iSeatID = trust.iSeatID;
            chBTrust = trust.chBTrust;

            int localSeatID = GetLocalSeatFrom(trust.iSeatID);
            Logger.Log(localSeatID + " tuoguan le chBTrust = " + chBTrust);
            // Only the local player's trust changes state and raises a message.
            if (localSeatID == 1)
            {
                myTrustState = chBTrust == 0 ? TrustState.TRUST_OFF : TrustState.TRUST_ON;
                OnDataLayerMessage(DataLayerMessage.EnterTrust);
            }
        }

        public void NotifySettleConfigSf(TCMD_NOTIFY_SETTLE_CONFIG_SF config)
        {
            m_iTicketSf = config.iTicket;
            m_iScoreToMoney = config.iScoreToMoney;
            m_iMaxWinLose = config.iMaxWinLose;

            OnDataLayerMessage(DataLayerMessage.SettleConfig);
        }

        public void NotifyOrderScoreReward(TCMD_NOTIFY_ORDER_SCORE_REWARD_SF reward)
        {
            m_nReceiver = reward.nReceiver;
            m_iEachReward = reward.iEachReward;
            // The receiver gets the total reward and every other seat loses the per-player reward.
            // Example: reward 10 each gives receiver 30 and others -10.
            for (int i = 0; i < 4; i++)
            {
                if (i == GetLocalSeatFrom(m_nReceiver))
                {
                    m_DonerChange[i] = reward.iTotalReward;
                }
                else
                {
                    m_DonerChange[i] = -m_iEachReward;
                }
            }
            OnDataLayerMessage(DataLayerMessage.OrderScoreReward);
            PlayerDataMgr.Instance.OrderScoreRewardSf(reward.AfterDoner);
        }
        #endregion

        #region 扣底犒赏逻辑

        /// <summary>
        /// Last find-friend play message, read by NotifyGiveCardSf.
        /// </summary>
        public TCMD_NOTIFY_GIVE_CARD_SF m_sfGiveCardsInfo;

        /// <summary>
        /// Set before sitting down in a friend room; the next enter event clears it and marks all
        /// other seats empty.
        /// </summary>
        private bool isClickSitDown = false;

        public int whoIsEnter { get; private set; }
        private IOSPrivateConfig.FriendCreateOption friendCreatOp = null;

        public void UpdateUserEnterInfo(PlayerDataVO m_playerData, bool isAllReady)
        {
            // Marks the entering seat as filled.
            whoIsEnter = m_playerData.localSeatId;
            isUserExit[whoIsEnter] = false;
            if (isFriendRoom)
            {
                if (isClickSitDown)
                {
                    isClickSitDown = false;
                    for (int i = 0; i < 4; i++)
                    {
                        if (whoIsEnter != i)
                        {
                            isUserExit[i] = true;
                        }
                    }

                    // After the player's own sit-down, only their seat stays filled until others
                    // enter again.
                    this.OnDataLayerMessage(DataLayerMessage.FriendRoomResetPlayerInfo);
                }
                friendRoomPlayerDataItem = m_playerData;
                this.OnDataLayerMessage(DataLayerMessage.FriendRoomUpdatePlayerInfo);
            }
            else
            {
                // Outside friend rooms, only a full table counts as seated.
                if (isAllReady)
                {
                    Logger.Log("PlaySceneData.cs UpPlayerInfo");
                    OnTable = true;
                    ChangeTableClicked = false;
                    this.OnDataLayerMessage(DataLayerMessage.PlayerInfoChanged);
                }
            }
        }

        public void UpdateUserListInfo()
        {
            // Only friend rooms show the player list.
            if (isFriendRoom)
            {
                this.OnDataLayerMessage(DataLayerMessage.UpdateUserListInfo);
            }
        }

        public void NotifyUserReady(TCMD_NOTIFY_USER_READY info)
        {
            Logger.Log("PlaySceneData.cs NotifyUserReady");
            m_UserReadyInfo = info;

            Logger.Log("PlaySceneData  NotifyUserReady info.iNChair=" + info.iNChair + " info.iNResult=" + info.iNResult);
            m_UseReadyLocalID = GetLocalSeatFrom(info.iNChair);
            m_UseReadyResultCode = info.iNResult;

            // Ready marks count only before dealing or after settlement.
            if (GameStatus < GAME_STATUS.GS_DEAL || GameStatus == GAME_STATUS.GS_SETTLE || GameStatus == GAME_STATUS.GS_SETTLE_SF)
            {
                Logger.Log("player hand up" + m_UseReadyLocalID);
                playerDataMgr.SetPlayerStatusByLocalSeatID(m_UseReadyLocalID, ClientPlayerStatus.Ready);
                isHandUp[m_UseReadyLocalID] = true;

                if (isFriendRoom || isMatchRoom)
                {
                    //好友房、比赛房
                    OnDataLayerMessage(DataLayerMessage.FriendAndMatchRoomHandUp);
                }
                else
                {
                    // In normal rooms, when the local side is ready and alone, a 30-second wait
                    // starts; on expiry the table is emptied.
                    if (isHandUp[1] && isHandUp[3] && !isUserExit[1] && !isUserExit[3] && isUserExit[0] && isUserExit[2])
                    {
                        CounterTimer.Instance.StartTimer(1f, 1f, 30f, PlaySceneData.GamingTimerType.FRIEND_NO_EXIT_FIND_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                    }
                    OnDataLayerMessage(DataLayerMessage.HandUp);
                }
            }
        }

        /// <summary>
        /// 获得起牌,接叫牌
        /// </summary>
        /// <param name="info"></param>
        public void NotifyFirstSendCards(TCMD_NOTIFY_FIRSTSENDCARDS info)
        {
            Logger.Log("PlaySceneData.cs NotifyFirstSendCards");
            m_FirstSendCardsInfo = info;
            int[] cards = info.m_cards;
            firstSendCardsLength = info.iM_cardlenth;

            bankerTrumpNumber = info.iNBankerTrumpNum;
            otherTrumpNumber = info.iNOtherTrumpNum;
            whoIsBanker = info.iNWhoIsBanker;

            // A new breakthrough round clears the earlier result.
            if (isBreakthroughRoom)
            {
                m_MyBreakthroughMatchResult = 0;
            }
            TotalScore = 0;

            m_MySelfCards = null;
            Logger.Log("firstSendCardsLength: " + firstSendCardsLength);
            StringBuilder tempSB = new StringBuilder();
            // Dealing clears all ready flags and rebuilds the hand from the dealt cards.
            for (int i = 0; i < isHandUp.Length; i++)
            {
                isHandUp[i] = false;
            }

            m_ListFirstSendCards.Clear();
            for (int i = 0; i < firstSendCardsLength; i++)
            {
                m_ListFirstSendCards.Add((byte)cards[i]);
                tempSB.Append(cards[i] + ",");
            }

            m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, info.m_cards, firstSendCardsLength);

            Logger.Log(string.Format("zhuangjia give:{0}   xianjia give:{1}  {2}is zhuangjia   iM_cardlenth:{3}"
                , bankerTrumpNumber, otherTrumpNumber, whoIsBanker, firstSendCardsLength));

            m_IsInGameing = true;
            OnTable = true;
            isUserExit = new bool[4];
            // The deal phase is passed straight through into ordering.
            GameStatus = GAME_STATUS.GS_DEAL;
            GameStatus = GAME_STATUS.GS_ORDER;
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            UpdateOurOtherLevel();

            UIManager.GetInstance().HideMessageBox();
            CounterTimer.Instance.StopTimer();

            this.OnDataLayerMessage(DataLayerMessage.GameStart);

            Logger.Log("TCMD_NOTIFY_FIRSTSENDCARDS info.nTLVNum=" + info.nTLVNum);
            // Takes the round id from entry type 10008.
            for (int i = 0; info != null && i < info.nTLVNum; i++)
            {
                if (info.astTLVInfo[i].nType == 10008)
                {
                    string GameRoundID = TSDKWrapper.GetString(info.astTLVInfo[i].stValue.stRoundID.szRoundID, 0);
                    LocalStorage.GameRoundID = GameRoundID;
                    Logger.Log("EM_DOWN_TLV_NOTIFY_ROUNDID szNum:" + GameRoundID + " uGameRoundID:" + LocalStorage.GameRoundID);
                    break;
                }
            }
        }

        /// <summary>
        /// 底牌相关,对其他玩家展示你所选择的牌
        /// </summary>
        /// <param name="info"></param>
        public void NotifyShowBeneath(TCMD_NOTIFY_SHOW_BENEATH info)
        {
            Logger.Log("PlaySceneData.cs NotifyShowBeneath");
            m_ShowBeneathInfo = info;

            // The phase comes from the message; the trump is split into shape and value.
            GameStatus = (GAME_STATUS)info.iGameStatus;
            whoIsOrderer = info.iWhoIsOrderer;
            whoIsBanker = info.iBankerChair;
            Beneath_TimeOfSetBeneath = info.iTimeOfSetBeneath;
            m_OrderAntiRatio = info.chAntiRatio;
            publicMultiple = info.chAntiRatio;
            lastPublicMultiple = publicMultiple;
            Beneath_BeneathCardsNum = info.iBeneathCardsNum;
            Beneath_BeneathCards = info.BeneathCards;
            m_OrderShape = ((info.chTrump >> 4) & 0x0f);
            m_OrderValue = info.chTrump & 0x0f;
            m_OrderCardNum = info.chTrumpCount;
            Logger.Log("NotifyShowBeneath GameStatus=" + GameStatus);
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            // The player picking up the beneath cards takes them into the hand: the banker while
            // ordering, or the orderer during anti-beneath.
            if ((GameStatus == GAME_STATUS.GS_ORDER_GETBENEATH && whoIsBanker == 1)
                || (GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH && whoIsOrderer == 1))
            {
                m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, Beneath_BeneathCards, Beneath_BeneathCardsNum);
                m_MySelfCards = CardDataLogic.Instance.CDL_SortCards(CardDataLogic.Instance.Get_LVL(), m_MySelfCards);
                Logger.Log("NotifyShowBeneath m_MySelfCards.Length=" + m_MySelfCards.Length);
            }
            // A beneath countdown runs only in the two pick-up phases.
            if (GameStatus == GAME_STATUS.GS_ORDER_GETBENEATH || GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
            {
                CounterTimer.Instance.StartTimer(1f, 1f, Beneath_TimeOfSetBeneath, PlaySceneData.GamingTimerType.KOUDI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            }
            this.OnDataLayerMessage(DataLayerMessage.SelectOpponentCard);
        }

        /// <summary>
        /// 服务器对玩家拿到底牌,扣底牌进行确认
        /// </summary>
        /// <param name="info"></param>
        public void NotifyBeneathConfirm(TCMD_NOTIFY_SET_BENEATH_CONFIRM info)
        {
            Logger.Log("PlaySceneData.cs NotifyBeneathConfirm GameStatus=" + GameStatus);
            m_SetBeneathConfirmInfo = info;

            whoIsBanker = info.iNBankerchair;
            whoIsOrderer = info.iOrdererchair;
            whoHasDiPai = info.iOrdererchair;

            Beneath_TimeOfSetBeneath = info.iNtimelong;

            Beneath_BeneathCardsNum = info.iCardnum;
            Beneath_BeneathCards = info.Card;

            // The seat that buried becomes the anti-beneath seat; the phase then moves to
            // anti-beneath.
            if (GameStatus == GAME_STATUS.GS_ORDER_GETBENEATH)
            {
                whoIsAntiBeneath = lastAntibeneath = whoisbanker;
            }
            else if (GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH)
            {
                whoIsAntiBeneath = lastAntibeneath = whoisorder;
            }
            GameStatus = GAME_STATUS.GS_ANTIBENEATH;

            // The burying player loses the buried cards from the hand.
            if (whoIsAntiBeneath == 1)
            {//手牌减去扣下的底牌
                m_MySelfCards = CardDataLogic.Instance.CDL_DelCards(m_MySelfCards, Beneath_BeneathCards, Beneath_BeneathCardsNum);
            }
            //反底判断
            if (m_MySelfCards != null)
            {
                UpdateMasterAllNum(m_MySelfCards);
                UpdateDeputyShapeNum(m_MySelfCards);
            }
            //声明判断
            JudgeCall();
            CounterTimer.Instance.StartTimer(1f, 1f, 7f, PlaySceneData.GamingTimerType.CHAODIPI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            OnDataLayerMessage(DataLayerMessage.ConfirmBeneath);
        }

        /// <summary>
        /// 一轮出牌结束后的初始化
        /// </summary>
        public void NewGiveRoundInit(float playCardTimerValue = 15f)
        {
            Logger.Log("PlaySceneData.cs NewGiveRoundInit");
            // Cancels the pending delay so the start of a trick runs once.
            if (m_GiveIsRoundOverTimerHandle.Active)
            {
                m_GiveIsRoundOverTimerHandle.Cancel();
            }
            // The last trick's winner, sent as on turn, leads the next.
            whoIsFirst = whoisonturn;

            if (m_MySelfCards != null)
            {
                if (!AutoGiveCardEndRound())
                {
                    CounterTimer.Instance.StartTimer(1f, 1f, (float)playCardTimerValue, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                }
                else
                {
                    GameExecuteAutoPlay(null);
                    continueTimeOutNums = 0;
                }
            }

            // The current plays become the last trick's and the winning state is cleared.
            for (int i = 0; i < 4; i++)
            {
                m_LastOutCards[i] = m_CurrentOutCards[i];
                m_CurrentOutCards[i] = null;
            }

            for (int i = 0; i < 4; i++)
            {
                m_GetBigRealCards[i] = null;
            }
            BigLocalSeatID = -1;
            LastBigLocalSeatID = -1;
            BeKilledNum = 0;
            IsFinishThisLound = false;

            OnDataLayerMessage(DataLayerMessage.NewGiveRound);
        }

        /// <summary>
        /// 甩牌失败，恢复
        /// </summary>
        public void ShuaiPaiFailed()
        {
            Logger.Log("PlaySceneData.cs ShuaiPaiFailed");
            // A new failure cancels any pending restore.
            if (m_FailShuaiPaiTimerHandle.Active)
            {
                m_FailShuaiPaiTimerHandle.Cancel();
            }
            m_RealGiveCardsMyBak = null;
            m_RealGiveCardsMyBak = CardDataLogic.Instance.CDL_AddCardList(m_RealGiveCardsMyBak, m_RealGiveCards, RealGiveCardsNum);
            // For the local player, the backup hand is the hand minus the real cards only, made
            // before the play is removed.
            if (WhoIsGiveThisCards == 1)
            {
                m_MySelfCardsBak = null;
                m_MySelfCardsBak = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCardsBak, m_MySelfCards, m_MySelfCards.Length);
                m_MySelfCardsBak = CardDataLogic.Instance.CDL_DelCards(m_MySelfCardsBak, m_RealGiveCards, RealGiveCardsNum);
            }

            // For one second the attempted cards are shown; the callback then shows the real cards
            // and restores the hand.
            m_CurrentOutCards[WhoIsGiveThisCards] = null;
            m_CurrentOutCards[WhoIsGiveThisCards] = CardDataLogic.Instance.CDL_AddCardList(m_CurrentOutCards[WhoIsGiveThisCards], m_GiveCards, GiveCardsNum);

            vp_Timer.In(1.0f, delegate ()
                {
                    ShuaiPaiFailedCallback();
                }, m_FailShuaiPaiTimerHandle);
        }

        private void ShuaiPaiFailedCallback()
        {
            // Can also run early from NotifyGiveCards when the next play arrives first.
            m_FailShuaiPaiTimerHandle.Cancel();

            m_CurrentOutCards[WhoIsGiveThisCards] = null;
            m_CurrentOutCards[WhoIsGiveThisCards] = CardDataLogic.Instance.CDL_AddCardList(m_CurrentOutCards[WhoIsGiveThisCards], m_RealGiveCardsMyBak, m_RealGiveCardsMyBak.Length);
            if (WhoIsGiveThisCards == 1)
            {
                m_MySelfCards = null;
                m_MySelfCards = CardDataLogic.Instance.CDL_AddCardList(m_MySelfCards, m_MySelfCardsBak, m_MySelfCardsBak.Length);
            }

            OnDataLayerMessage(DataLayerMessage.GiveCard);

            IsFailShuaiPai = false;
        }

        public void DaPaiMarkCalc(int[] bigRealCards, int[] currentRealCard, int whoiscurrent)
        {
            Logger.Log("PlaySceneData.cs DaPaiMarkCalc");
            // A negative result is taken as the new cards beating the current winner.
            BeKilledNum = 0;
            if (Facade.DealCompare(bigRealCards, currentRealCard, (byte)m_OrderShape, (byte)bankerTrumpNumber) < 0)
            {
                LastBigLocalSeatID = BigLocalSeatID;
                BigLocalSeatID = whoiscurrent;

                // When the lead was not trump, a trump beating a non-trump sets 1, and a trump
                // beating a trump sets 2.
                if (!Facade.IsTrump(m_GetBigRealCards[whoIsFirst], (byte)m_OrderShape, (byte)bankerTrumpNumber))
                {
                    //毙了
                    if (Facade.IsTrump(currentRealCard[0], (byte)m_OrderShape, (byte)bankerTrumpNumber) && !Facade.IsTrump(bigRealCards[0], (byte)m_OrderShape, (byte)bankerTrumpNumber))
                    {
                        BeKilledNum = 1;
                    }
                    //压毙了
                    if (Facade.IsTrump(currentRealCard[0], (byte)m_OrderShape, (byte)bankerTrumpNumber) && Facade.IsTrump(bigRealCards[0], (byte)m_OrderShape, (byte)bankerTrumpNumber))
                    {
                        BeKilledNum = 2;
                    }
                }
            }
            Logger.Log("BigLocalSeatID" + BigLocalSeatID);
        }

        /// <summary>
        /// 有玩家出牌
        /// </summary>
        /// <param name="info"></param>
        public void NotifyGiveCards(TCMD_NOTIFY_GIVE_CARDS info)
        {
            Logger.Log("PlaySceneData.cs NotifyGiveCards");
            m_GiveCardsInfo = info;

            // Plays outside the play phase are logged and dropped.
            if (GameStatus != GAME_STATUS.GS_GIVE)
            {
                Logger.Log("Error !!! NotifyGiveCards GameStatus =" + GameStatus);
                return;
            }

            // A play after the end of a trick starts the next trick first.
            if (IsFinishThisLound)
            {
                m_GiveIsRoundOverTimerHandle.Cancel();
                NewGiveRoundInit(15f);
            }

            // A pending failed play is restored before the new play is applied.
            if (IsFailShuaiPai)
            {//甩牌失败，恢复
                ShuaiPaiFailedCallback();
            }

            GiveCardsNum = info.iCardnum;//玩家出牌牌的数量 
            m_GiveCards = info.m_cards;//玩家出牌牌的数组 
            m_CardsType = info.astM_cardtype;
            m_RealGiveCards = info.m_realcards;//玩家出牌牌的数组 
            RealGiveCardsNum = info.iM_realcardsnum;//玩家出牌牌的数量 
            whoisOnTurn = info.iWhoisonturn;
            WhoIsGiveThisCards = info.iWhogivethiscards;
            IsNeedAddScore = info.chBNeedAddScore > 0;
            IsFinishThisLound = info.chBFinishThisLound > 0;
            IsFailShuaiPai = info.chBfailshuaipai > 0;

            Logger.Log("WhoIsGiveThisCards = " + WhoIsGiveThisCards);

            Logger.Log("info.chBFinishThisLound = " + info.chBFinishThisLound);
            CounterTimer.Instance.StopTimer();

            int isTrust = -1;
            int? timeOutLimit = null;
            for (int i = 0; i < info.nTLVNum; i++)
            {
                switch (info.astTLVInfo[i].nType)
                {
                    case 10000:
                        isTrust = info.astTLVInfo[i].stValue.stTrustInfo.Trust[PlayerDataMgr.Instance.PlayerMe.seatId];
                        break;
                    case 10001:
                        timeOutLimit = info.astTLVInfo[i].stValue.iPlayTimeOut;
                        break;
                    default:
                        break;
                }
            }

            if (isTrust == 1)
            {
                myTrustState = TrustState.TRUST_ON;
            }

            m_CurrentOutCards[WhoIsGiveThisCards] = null;
            m_CurrentOutCards[WhoIsGiveThisCards] = CardDataLogic.Instance.CDL_AddCardList(m_CurrentOutCards[WhoIsGiveThisCards], m_RealGiveCards, RealGiveCardsNum);

            Logger.Log("m_CurrentOutCards[WhoIsGiveThisCards].Length =" + m_CurrentOutCards[WhoIsGiveThisCards].Length);
            for (int i = 0; i < m_CurrentOutCards[WhoIsGiveThisCards].Length; i++)
            {
                Logger.Log("m_CurrentOutCards[WhoIsGiveThisCards][i] " + m_CurrentOutCards[WhoIsGiveThisCards][i]);
            }

            // ShuaiPaiFailed runs before the hand is cut, so its backup hand still holds the
            // played cards.
            if (IsFailShuaiPai)
            {//甩牌失败，需要展示一个动画
                ShuaiPaiFailed();
            }

            // The hand loses the cards now in the current play: the attempted cards after a
            // failure, the real ones otherwise.
            if (WhoIsGiveThisCards == 1)
            {
                m_MySelfCards = CardDataLogic.Instance.CDL_DelCards(m_MySelfCards, m_CurrentOutCards[WhoIsGiveThisCards], m_CurrentOutCards[WhoIsGiveThisCards].Length);
            }

            m_GetBigRealCards[WhoIsGiveThisCards] = null;
            m_GetBigRealCards[WhoIsGiveThisCards] = CardDataLogic.Instance.CDL_AddCardList(m_GetBigRealCards[WhoIsGiveThisCards], m_RealGiveCards, RealGiveCardsNum);

            if (whoIsFirst != WhoIsGiveThisCards)
            {
                if (BigLocalSeatID == -1)
                {
                    BigLocalSeatID = whoIsFirst;
                }

                DaPaiMarkCalc(m_GetBigRealCards[BigLocalSeatID], m_GetBigRealCards[WhoIsGiveThisCards], WhoIsGiveThisCards);
            }

            bool onlyChoice = false;
            // Checks for a single forced reply only when following with trust off and with cards
            // to choose from.
            if (whoisOnTurn == 1 && whoIsFirst != 1 && myTrustState == TrustState.TRUST_OFF
                && !IsFinishThisLound && !AutoGiveCardEndRound())
            {
                try
                {
                    var onlyChoicePattern = ValviDor.Rules.Adapter.Tip.Deal.Force(m_GetBigRealCards[whoIsFirst], m_MySelfCards, (byte)m_OrderShape, (byte)bankerTrumpNumber);
                    int selectCount = 0;
                    for (int i = 0; i < onlyChoicePattern.Length; i++)
                    {
                        if (onlyChoicePattern[i])
                        {
                            selectCount++;
                        }
                    }

                    int giveCard = 0;
                    for (int i = 0; i < m_GetBigRealCards[whoIsFirst].Length; i++)
                    {
                        if (m_GetBigRealCards[whoIsFirst][i] != 0)
                        {
                            giveCard++;
                        }
                    }

                    if (selectCount == giveCard)
                    {
                        timeOutLimit = (int)GamingTimerTypeValue.PLAY_CARD_TIME_ONLYCHOICE_Value;
                        onlyChoice = true;
                    }
                }
                catch (Exception)
                {
                    Logger.Log("only choice: psd error");
                }
            }
            MyOnlyChoice = onlyChoice;
            CalcUnableToChoose();
            Logger.Log("PlaySceneData.cs NotifyGiveCards end");

            if (IsFinishThisLound)
            {//判断是否该轮已经结束
                Logger.Log("PlaySceneData.cs IsFinishThisLound");
                // When the server asks, the points in all four plays are added to the round total.
                if (IsNeedAddScore)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        TotalScore += GetThisRoundScore(m_CurrentOutCards[i]);
                    }
                }
                HasPastOneTurn = true;
                //每轮结束后把当前计时器先关闭
                CounterTimer.Instance.StopTimer();

                vp_Timer.In(1.5f, delegate ()
                {
                    NewGiveRoundInit(15f);
                }, m_GiveIsRoundOverTimerHandle);
            }
            else
            {
                Logger.Log("PlaySceneData.cs UNIsFinishThisLound");
                // Otherwise the countdown uses the custom timeout or 15 seconds, or plays
                // automatically when all remaining cards must go.
                int timeOut = timeOutLimit == null ? (int)GamingTimerTypeValue.PLAY_CARD_TIME_Value : (int)timeOutLimit;
                if (!AutoGiveCardEndRound())
                {
                    CounterTimer.Instance.StartTimer(1f, 1f, timeOut, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
                }
                else
                {
                    GameExecuteAutoPlay(null);
                    continueTimeOutNums = 0;
                }
            }
            OnDataLayerMessage(DataLayerMessage.GiveCard);
        }

        /// <summary>
        /// 计算不能选择的牌
        /// </summary>
        private void CalcUnableToChoose()
        {
            int[] nextChairList = new int[0];

            int[] turnList = new int[4];
            // Lists seats in turn order from the leader, stepping down by one. Example: leader 2
            // gives [2, 1, 0, 3].
            for (int i = 0; i < 4; i++)
            {
                var v = whoIsFirst - i;
                turnList[i] = (v < 0 ? v + 4 : v);
            }

            // The positions of the local player and the seat on turn in that order.
            int whichSeat = Array.FindIndex(turnList, x => x == 1);
            int currentChair = Array.FindIndex(turnList, x => x == whoisOnTurn);

            if (GameStatus == GAME_STATUS.GS_GIVE || GameStatus == GAME_STATUS.GS_GIVE_CARD_SF)
            {
                // Restrictions apply only while the local player follows and has not yet played in
                // the trick.
                if (whoIsFirst != 1 && currentChair <= whichSeat && !IsFinishThisLound && !AutoGiveCardEndRound())
                {
                    try
                    {
                        nextChairList = Rules2.Adapter.UnableToChoose.Int(m_MySelfCards, m_GetBigRealCards[whoIsFirst], (byte)m_OrderShape, (byte)bankerTrumpNumber);
                    }
                    catch (Exception)
                    {
                        Logger.Log("card unable to choose: psd error");
                    }
                }
            }

            UnableToChoose = nextChairList;
        }

        private void CalcUnableToChooseSf()
        {
            // Same as CalcUnableToChoose for find-friend rooms, requiring more than one card in
            // hand instead of the auto-play check.
            int[] nextChairList = new int[0];

            int[] turnList = new int[4];
            for (int i = 0; i < 4; i++)
            {
                var v = whoIsFirst - i;
                turnList[i] = (v < 0 ? v + 4 : v);
            }

            int whichSeat = Array.FindIndex(turnList, x => x == 1);
            int currentChair = Array.FindIndex(turnList, x => x == whoisOnTurn);

            if (GameStatus == GAME_STATUS.GS_GIVE_CARD_SF)
            {
                if (whoIsFirst != 1 && currentChair <= whichSeat && !IsFinishThisLound
                    && m_MySelfCards != null && m_MySelfCards.Length > 1)
                {
                    try
                    {
                        nextChairList = Rules2.Adapter.UnableToChoose.Int(m_MySelfCards, m_GetBigRealCards[whoIsFirst], (byte)m_OrderShape, (byte)bankerTrumpNumber);
                    }
                    catch (Exception)
                    {
                        Logger.Log("card unable to choose: psd error");
                    }
                }
            }

            UnableToChoose = nextChairList;
        }

        public void NotifyMoneyScore(TCMD_NOTIFY_MONEY_SCORE info)
        {
            Logger.Log("PlaySceneData.cs NotifyMoneyScore");
            m_MoneyScoreInfo = info;
            // Value 2 selects money; any other value selects score.
            m_IsMoneyScene = (info.iIs_score_or_money == 2);
            for (int i = 0; i < 4; i++)
            {
                //本地对应服务器的转换
                if (m_IsMoneyScene)
                {
                    m_ScoreMoney[i] = info.m_money[GetServerSeatFrom(i)];
                }
                else
                {
                    m_ScoreMoney[i] = info.m_score[GetServerSeatFrom(i)];
                }
            }
        }

        /// <summary>
        /// 一局结算
        /// </summary>
        /// <param name="info"></param>
        public void NotifyNewRound(TCMD_NOTIFY_NEW_ROUND info)
        {
            Logger.Log("PlaySceneData.cs NotifyNewRound");
            this.m_NewRoundInfo = info;

            // Stores the bases, ranges, ratio and ticket for the settlement view, and each seat's
            // reason and match score.
            ScoreBaseNumber = m_NewRoundInfo.iScoreToBean;
            GameBaseNumber = m_NewRoundInfo.iGameScore;
            ScoreRangeStart = m_NewRoundInfo.iScoreRangeStart;
            ScoreRangeEnd = m_NewRoundInfo.iScoreRangeEnd;
            MatchScoreRatio = m_NewRoundInfo.iMatchScoreRatio;

            MatchScore = new int[4];
            MatchTicket = info.iTicket;
            //本地对应服务器时候的转换
            for (int i = 0; i != 4; i++)
            {
                SettleReason[i] = info.SettleReason[GetServerSeatFrom(i)];

                MatchScore[i] = info.MatchScore[GetServerSeatFrom(i)];
                Logger.Log("PlaySceneData:NotifyNewRound:LocalSeat:{0} SettleReason:{1}", i, info.SettleReason[GetServerSeatFrom(i)]);
            }

            // The levels are stored as last levels before the new trump numbers are read.
            m_IsInGameing = false;
            whoPreviousBanker = whoisbanker;
            UpdateOurOtherLevel();
            OurLastLevel = this.OurLevel;
            OtherLastLevel = this.OtherLevel;

            Beneath_BeneathCardsNum = info.iBeneathcardnum;

            Beneath_BeneathCards = info.beneathcards;

            ResultMultyOfBeneathScore = info.iNMultyOfBeneathScore;

            bankerTrumpNumber = info.iBankerTrumpNum;
            otherTrumpNumber = info.iOtherTrumpNum;

            whoIsBanker = info.iWhoisbanker;

            IsReachLianDaLever = (info.iBBeReachLever == 1);

            // Breakthrough matches store the local player's lives, rounds, result and reward.
            if (isBreakthroughRoom)
            {
                LocalStorage.chuangGuanPlayerInfo.myLifeStar = info.LifStar[GetServerSeatFrom(1)];
                LocalStorage.chuangGuanPlayerInfo.myRoundCount = info.ChuanGuanRoundCount[GetServerSeatFrom(1)];
                m_MyBreakthroughMatchResult = info.ChuanGuanResult[GetServerSeatFrom(1)];
                m_MyChuanGuanReward = info.astChuanGuanReward[GetServerSeatFrom(1)];
            }

            GameStatus = GAME_STATUS.GS_SETTLE;
            CounterTimer.Instance.StopTimer();
            // Scores the beneath cards, then clears the scratch list.
            for (int i = 0; i < info.iBeneathcardnum; i++)
            {
                m_ResultBeneathCardsList.Add((byte)info.beneathcards[i]);
            }
            BeneathScore = GetThisRoundScore(m_ResultBeneathCardsList);
            Logger.Log("积分倍数 = {0} , 底牌总分数 = {1}", ResultMultyOfBeneathScore, BeneathScore);
            m_ResultBeneathCardsList.Clear();
            this.OnDataLayerMessage(DataLayerMessage.Balance);

            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            UpdateOurOtherLevel();
            InitNextRoundData();

            // -1 means no percentage yet; the fuzzy rank reply sets it when the result is 0.
            PlayerExceedPercent = -1;
            if (!isFriendRoom && IOSFunctionConfig.Enabled("fuzzyrank"))
            {
                GameManager.GetTsdkManager().RegisterMessageHandler<T2UFuzzyRank>(TSDKToUnity.OnNotifyFuzzyRank, true,
                    delegate (int ILen, T2UFuzzyRank message)
                    {
                        Logger.Log("超越百分比：result = " + message.result + " percent = " + message.percent);
                        if (message.result == 0)
                        {
                            this.PlayerExceedPercent = message.percent;
                        }
                    });
                //发消息获得超越百分比
                var testFuzzyRank = new U2TMsgCommon
                {
                    cmdId = (int)UnityToTSDK.ReqFuzzyRank
                };
                GameManager.GetTsdkManager().OnRenviNor(testFuzzyRank);
            }
        }

        public void NotifyOrder(TCMD_NOTIFY_ORDER info)
        {
            Logger.Log("PlaySceneData.cs NotifyOrder");
            m_OrderInfo = info;

            //保存上一次叫主
            whoIsLastOrderer = whoisorder;
            m_LastOrderValue = m_OrderValue;
            m_LastOrderShape = m_OrderShape;
            m_LastOrderCardNum = m_OrderCardNum;
            whoIsOrderer = info.iWhoeschair;
            iValue = info.iValue;
            chBIsAntiBeneath = info.chBIsAntiBeneath;

            byte[] shapeAndVal = GetShapeAndNumFromValue(info.iCharcard);
            m_OrderShape = shapeAndVal[0];
            m_OrderValue = shapeAndVal[1];


            m_OrderCardNum = info.iNum;
            m_OrderAntiRatio = info.iNAntiRatio;
            publicMultiple = info.iNAntiRatio;
            lastPublicMultiple = publicMultiple;
            m_OrderIsDouble = info.chBIsDouble == 1;
            // Rights are judged before the level table is rebuilt for the new trump shape.
            JudgeCall();
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            this.OnDataLayerMessage(DataLayerMessage.CallOrder);
        }

        public void NotifyTrust(TCMD_NOTIFY_TRUST info)
        {
            Logger.Log("PlaySceneData.cs NotifyTrust");
            m_TrustInfo = info;
            iSeatID = info.iSeatID;
            chBTrust = info.chBTrust;

            int localSeatID = GetLocalSeatFrom(info.iSeatID);
            Logger.Log(localSeatID + " tuoguan le chBTrust = " + chBTrust);
            // Only the local player's trust changes state and raises a message.
            if (localSeatID == 1)
            {
                myTrustState = chBTrust == 0 ? TrustState.TRUST_OFF : TrustState.TRUST_ON;
                this.OnDataLayerMessage(DataLayerMessage.EnterTrust);
            }

        }

        public void NotifyAntiBeneath(TCMD_NOTIFY_ANTI_BENEATH info)
        {
            Logger.Log("PlaySceneData.cs NotifyAntiBeneath");
            m_AntiBeneathInfo = info;
            currentantichair = info.iNAntichair;
            iNtimelong = info.iNtimelong;
            chBCanAnti = info.chBCanAnti;
            chBIsAnti = info.chBIsAnti;

            // The anti seat is stored raw in both fields.
            whoIsAntiBeneath = lastAntibeneath = info.iNAntichair;
            this.OnDataLayerMessage(DataLayerMessage.AntiBeneath);
        }
        public void NotifyGive()
        {
            Logger.Log("PlaySceneData.cs NotifyGive");
            // The banker leads the first trick with a 15-second countdown.
            whoisOnTurn = whoisbanker;
            whoIsFirst = whoisbanker;
            WhoIsGiveThisCards = whoisfirst;
            GameStatus = GAME_STATUS.GS_GIVE;
            CounterTimer.Instance.StartTimer(1f, 1f, 15f, PlaySceneData.GamingTimerType.PLAY_CARD_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            this.OnDataLayerMessage(DataLayerMessage.StartOutCard);
        }

        public void NotifyQuiteAnti(TCMD_NOTIFY_QUITE_ANTI info)
        {
            Logger.Log("PlaySceneData.cs NotifyQuiteAnti");
            m_QuiteAntiInfo = info;
            quiteantichair = info.iNChair;
            Logger.Log("PlaySceneData.cs NotifyQuiteAnti QuiteAntiChair =" + QuiteAntiChair);
            whoIsAntiBeneath = info.iNChair;

            // Example: last anti seat 2 ends the round of anti choices when seat 3 quits; any
            // other seat restarts the 7-second wait.
            if (QuiteAntiChair != (LastAntibeneath + 1) % 4)//若不是最后一个玩家则启动计时器
            {
                CounterTimer.Instance.StartTimer(1f, 1f, 7f, PlaySceneData.GamingTimerType.CHAODIPI_TIME, new vp_Timer.Callback(CounterTimerCallBack));
            }
            else
            {
                CounterTimer.Instance.StopTimer();
            }

            this.OnDataLayerMessage(DataLayerMessage.QuitAnti);
        }

        public void NotifySceneInfo(TCMD_NOTIFY_SCENE_INFO info)
        {
            Logger.Log("PlaySceneData.cs NotifySceneInfo");
            m_SceneInfo = info;
            SceneInfoID = info.iNID;
        }

        public void NotifyAntiBeneathStart(TCMD_NOTIFY_ANTIBENEATH_START info)
        {
            Logger.Log("PlaySceneData.cs NotifyAntiBeneathStart");
            m_AntiBeneathStartInfo = info;
            // The banker leads; the level table is rebuilt and the phase moves to anti-beneath.
            whoIsBanker = info.iBankerChair;
            whoisOnTurn = info.iBankerChair;
            whoIsFirst = info.iBankerChair;
            WhoIsGiveThisCards = whoIsFirst;
            CardDataLogic.Instance.Makelvl(bankerTrumpNumber, m_OrderShape, false);
            GameStatus = GAME_STATUS.GS_ANTIBENEATH;
        }

        public void NotifyContinousEvent(TCMD_NOTIFY_CONTINUOUS_EVENT info)
        {
            Logger.Log(string.Format("PlaySceneData.cs NotifyContinousEvent, Event ID={0}", info.nEventID));
            m_ContinuousEventInfo = info;

            ContinuousEventChair = info.iChair;
            ContinuousEventID = info.nEventID;
            // Events 2 and 4 carry a coin amount; event 1 marks bean shortage with a buy wait,
            // event 2 an escape, event 3 a continue.
            if (info.nEventID == 2 || info.nEventID == 4)
            {
                ContinuousEventCoin = info.Value[0];
            }

            if (info.nEventID == 1)
            {
                if (PlayerDataMgr.Instance.PlayerMe.seatId == info.iChair)
                {
                    ContinueSelCionBeansLack = true;
                }
                WaitTimeForBuyBeans = info.Value[1];
                Logger.Log("NotifyContinousEvent WaitTimeForBuyBeans=" + WaitTimeForBuyBeans);
            }
            else if (info.nEventID == 2)
            {
                WhoIsEscape = info.iChair;
                EscapeAwardOtherCoin = info.Value[0];
                OtherEscaped = true;
            }
            else if (info.nEventID == 3)
            {
                WhoIsGameOverContinue = info.iChair;
            }
            else if (info.nEventID == 4)
            {
                EscapeAwardOtherCoin = info.Value[0];
            }
            this.OnDataLayerMessage(DataLayerMessage.ContinuousEvent);
        }

        #endregion

        /// <summary>
        /// 坐下通知
        /// </summary>
        public void NotifySitDownResult(int result)
        {
            Logger.Log("PlaySceneData.cs NotifySitDownResult: OnTable=" + OnTable);

            // Only a player not yet seated is affected; a failure keeps them unseated.
            if (!OnTable)
            {
                CounterTimer.Instance.StopTimer();
                if (result != 0)
                {
                    OnTable = false;
                }
                SitDownResultCode = result;
                this.OnDataLayerMessage(DataLayerMessage.SitDown);
            }
        }

        /// <summary>
        /// 玩家退出的消息
        /// </summary>
        /// <param name="playerID"></param>
        /// <param name="seatID"></param>
        public void NotifyUserExit(int playerID, int seatID)
        {
            OnTable = false;
            // Seat -1 means the local player.
            whoIsExit = (seatID != -1) ? seatID : playerDataMgr.MySeatId;
            int userExitCount = 0;
            int curWhoIsExit = whoIsExit;
            if (isFriendRoom || isMatchRoom)
            {//好友房退出房间
                // In friend and match rooms the seat is emptied and all ready flags cleared; a
                // breakthrough elimination empties every seat.
                isUserExit[curWhoIsExit] = true;
                //退出后所有玩家状态需要重置为未准备
                for (int i = 0; i < isHandUp.Length; i++)
                {
                    isHandUp[i] = false;
                }
                if (isBreakthroughRoom && seatID == -1)
                {   //闯关比赛被淘汰
                    for (int i = 0; i < isUserExit.Length; i++)
                    {
                        isUserExit[i] = true;
                    }
                }

                for (int i = 0; i < isUserExit.Length; i++)
                {
                    if (isUserExit[i])
                    {
                        userExitCount++;
                    }
                }
                this.OnDataLayerMessage(DataLayerMessage.FriendAndMatchRoomStandUp);
            }
            else//普通房
            {
                // In normal rooms, the local player leaving empties all seats; otherwise only that
                // seat.
                if (LocalStorage.PlayerId == playerID)
                {
                    for (int i = 0; i < isUserExit.Length; i++)
                    {
                        isUserExit[i] = true;
                    }
                }
                else if (curWhoIsExit < 4)
                {
                    isUserExit[curWhoIsExit] = true;
                }

                userExitCount = 0;
                for (int i = 0; i < isUserExit.Length; i++)
                {
                    if (isUserExit[i])
                    {
                        userExitCount++;
                    }
                }

                // One or four empty seats clear all ready flags. Otherwise an opponent leaving
                // clears only the opponents' flags, and anyone else clears all.
                switch (userExitCount)
                {
                    case 1:
                    case 4:
                        for (int i = 0; i < isHandUp.Length; i++)
                        {
                            isHandUp[i] = false;
                        }
                        break;
                    default:
                        if (curWhoIsExit == 0 || curWhoIsExit == 2)
                        {
                            isHandUp[0] = false;
                            isHandUp[2] = false;
                        }
                        else
                        {
                            for (int i = 0; i < isHandUp.Length; i++)
                            {
                                isHandUp[i] = false;
                            }
                        }
                        break;
                }
                OnDataLayerMessage(DataLayerMessage.UserExit);
            }
            Logger.Log(string.Format("PlaySceneData.cs NotifyUserExit.curWhoIsExit:{0}--playerID:{1}--LocalStorage.PlayerId:{2}--userExitCount:{3}", curWhoIsExit, playerID, LocalStorage.PlayerId, userExitCount));
        }

        /// <summary>
        /// 玩家离开房间
        /// </summary>
        /// <param name="playerID"></param>
        /// <param name="seatID"></param>
        public void NotifyUserLeaveRoom(int playerID, int seatID)
        {
            // Stored raw; the property converts it.
            whoIsLeaveRoom = seatID;
            Logger.Log(string.Format("PlaySceneData.cs NotifyUserLeaveRoom.whoIsLeaveRoom:{0}--playerID:{1}", whoIsLeaveRoom, playerID));
            this.OnDataLayerMessage(DataLayerMessage.UserLeaveRoom);
        }

        /// <summary>
        /// 玩家准备开始游戏坐下通知
        /// </summary>
        /// <param name="result"></param>
        public void NotifyUserReadyListResult(int result)
        {
            Logger.Log("PlaySceneData.cs NotifyUserReadyListResult");
            SitDownResultCode = result;

            // A breakthrough player not yet seated stops the countdown.
            if (isBreakthroughRoom && !OnTable)
            {
                CounterTimer.Instance.StopTimer();
            }

            this.OnDataLayerMessage(DataLayerMessage.SitDown);
        }
        #endregion

        /// <summary>
        /// 刷新好友房私有房间信息
        /// </summary>
        /// <param name="tableInfo"></param>
        public void NotifyPrivateTableInfo(RenviNor.T2UMsgPrivateTableInfo tableInfo)
        {
            if (LocalStorage.FriendPrivateRoomTableInfo == null)
            {
                LocalStorage.FriendPrivateRoomTableInfo = new FriendPrivateRoomTabInfo();
            }
            LocalStorage.FriendPrivateRoomTableInfo.OwnerSeatId = tableInfo.nOwnerSeatID;
            LocalStorage.FriendPrivateRoomTableInfo.LeftPlayTime = tableInfo.dwLeftPlayTime;
            LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum = tableInfo.iReqRoundNum;
            LocalStorage.FriendPrivateRoomTableInfo.ExpirationTime = System.DateTime.Now.AddSeconds(tableInfo.dwLeftPlayTime);
            // Rounds played is requested minus left. Example: 8 requested and 3 left give 5.
            LocalStorage.FriendPrivateRoomTableInfo.RoundNum = LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum - tableInfo.iLeftRoundNum;
            PlayerDataVO[] players = PlayerDataMgr.Instance.M_PlayerData;
            int i;
            for (i = 0; i < players.Length; ++i)
            {
                if (players[i].playerUin == 0u)
                {
                    continue;
                }
                // A score is applied only when the player's server seat matches their slot.
                if (GetServerSeatFrom(i) == players[i].seatId)
                {
                    players[i].score = tableInfo.playerScoreInfo[players[i].seatId];
                    Logger.Log("NotifyPrivateTableInfo  iScore = {0}", players[i].score);
                }
            }

            Logger.Log("NotifyPrivateTableInfo  nRoundNum = {0}, LeftPlayTime = {1}", LocalStorage.FriendPrivateRoomTableInfo.RoundNum, LocalStorage.FriendPrivateRoomTableInfo.LeftPlayTime);
            Logger.Log("NotifyPrivateTableInfo  ExpirationTime = {0}", LocalStorage.FriendPrivateRoomTableInfo.ExpirationTime.ToString("yyyy/MM/dd HH:mm:ss"));

            this.OnDataLayerMessage(DataLayerMessage.PrivateTableInfo);
        }

        /// <summary>
        ///  重连主服务器
        /// </summary>
        public void GameExecuteReconnectMainsvr()
        {
            GameManager.GetTsdkManager().ReconnectMainsvr();
        }

        public void NotifyReconnectMainsvrStatus(ReconnectMainsvrStatus status)
        {
            MainsvrStatus = status;
            Logger.Log("MainsvrStatus = " + MainsvrStatus);
            switch (this.MainsvrStatus)
            {
                case ReconnectMainsvrStatus.eStartRecon:
                    break;
                case ReconnectMainsvrStatus.inteEndRecon:
                    break;
                // Reconnecting outside a game resets the table; reconnecting into a game asks for
                // the game state.
                case ReconnectMainsvrStatus.eReconSuccess:
                    OnTable = false;
                    isUserExit = new bool[] { true, true, true, true };
                    GameStatus = GAME_STATUS.GS_NOSTART;
                    InitNextRoundData();
                    break;
                case ReconnectMainsvrStatus.eReconSuccessInGame:
                    GameExecuteGetGameInfo();
                    break;
            }
            this.OnDataLayerMessage(DataLayerMessage.ReconnectMainServer);
        }

        #region 好友房

        public void NotifyFriendNoExit(TCMD_NOTIFY_CLIENT_MSG friendNoExitMsg)
        {
            FriendNoExitSeatID = friendNoExitMsg.iChair;
            for (int i = 0; i < friendNoExitMsg.nTLVNum; i++)
            {
                // The no-exit tips come from entry type 10002, copied byte by byte.
                if (friendNoExitMsg.astTLVInfo[i].nType == 10002)
                {
                    byte[] szBuffer = new byte[friendNoExitMsg.astTLVInfo[i].stValue.stTransBuffer.iBufferLen];
                    for (int j = 0; j < szBuffer.Length; j++)
                    {
                        szBuffer[j] = (byte)friendNoExitMsg.astTLVInfo[i].stValue.stTransBuffer.szBuffer[j];
                    }

                    FriendNoExitTips = TSDKWrapper.GetString(szBuffer, 0);
                    break;
                }
            }
            Logger.Log("PlaySceneData.cs NotifyFriendNoExit");

            this.OnDataLayerMessage(DataLayerMessage.FriendNoExit);
        }

        public int LogoutReasonID { get; private set; }

        public void NotifyLogoutReason(int nReason)
        {
            LogoutReasonID = nReason;
            this.OnDataLayerMessage(DataLayerMessage.LogoutReason);
            Logger.Log("PlaySceneData.cs NotifyLogoutReason.LogoutReasonID:" + LogoutReasonID);
        }
        #endregion

        #region Timer
        /// <summary>
        /// 在到时间了之后的回调方法，不同计数器类型的回调与状态有关
        /// </summary>
        public void CounterTimerCallBack()
        {
            Logger.Log("PlaySceneData.cs CounterTimerCallBack TimerNumType" + this.TimerNumType + " TimerNum=" + this.TimerNum);
            // The countdown stops before acting, so each expiry acts once.
            CounterTimer.Instance.StopTimer();
            switch (this.TimerNumType)
            {
                case PlaySceneData.GamingTimerType.ORDER_SCORE_TIME: //超时由服务器处理
                    break;
                case PlaySceneData.GamingTimerType.ORDER_TRUMP_TIME: //超时由服务器处理
                    break;
                case PlaySceneData.GamingTimerType.WAIT_FIND_USER_TIME://等待撮合用户时间 超时操作
                    // Matching fails only while unseated: the message box offers the quick game
                    // button again.
                    if (!OnTable)
                    {
                        if (isBreakthroughRoom)
                        {
                            UIManager.GetInstance().HideWindow(WindowID.WindowID_LevelCardsPanel, null);
                        }
                        UIManager.GetInstance().ShowMessageBox("撮合失败，请重新开始游戏。", delegate
                        {
                            ShowQuickGameButton(true);
                            transform.Find("Label(TextTip)").gameObject.SetActive(false);
                            if (isBreakthroughRoom)
                            {
                                GetComponent<MainGameViewController>().SetChuangGuanStartUI();
                            }
                        }, false);
                    }
                    break;
                case PlaySceneData.GamingTimerType.TIMER_BEGIN://游戏开始计数器
                    break;
                case PlaySceneData.GamingTimerType.GAIN_BANKER_TIME://抢庄时间 发送发牌完成
                    gameMsgCenter.requestDealFinish();
                    break;


                case PlaySceneData.GamingTimerType.PLAY_CARD_TIME://出牌超时计时器 发送托管出牌消息
                    // Only the local player's turn counts. The first two timeouts auto-play; the
                    // third auto-play also turns on trust and resets the count.
                    if (whoisOnTurn == 1)
                    {
                        if (continueTimeOutNums == 2)
                        {
                            continueTimeOutNums = 0;
                            GameExecuteAutoPlay(m_SelectedCards);
                            GameExecuteTrust(TrustState.TRUST_ON);
                            UserBehavior.AFKReport(UserBehavior.AFKType.AFK_OutTime);
                        }
                        else
                        {
                            GameExecuteAutoPlay(m_SelectedCards);
                            continueTimeOutNums = continueTimeOutNums + 1;
                        }
                    }
                    break;
                case PlaySceneData.GamingTimerType.PLAY_CARD_TIME_HINTTOUT://出牌超时提示计时器
                    break;
                case PlaySceneData.GamingTimerType.KOUDI_TIME://叫底牌超时计时器
                    // Auto-burying is requested only for the local player picking up the beneath
                    // cards.
                    if ((GameStatus == GAME_STATUS.GS_ORDER_GETBENEATH && whoIsBanker == 1)
                        || (GameStatus == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH && whoIsOrderer == 1)
                        || (GameStatus == GAME_STATUS.GS_SET_BENEATH && whoIsBanker == 1))
                    {
                        OnDataLayerMessage(DataLayerMessage.TimerOutAutoKouDi);
                    }
                    break;
                case PlaySceneData.GamingTimerType.CHAODIPI_TIME://超底牌等待计时器
                    // Only the local anti-beneath seat gives up.
                    if (GameStatus == GAME_STATUS.GS_ANTIBENEATH && whoIsAntiBeneath == 1)
                    {//超时处理 有反底权才响应
                        GameExecuteGiveUpBeneath();
                    }
                    break;
                case PlaySceneData.GamingTimerType.FRIEND_NO_EXIT_FIND_TIME://好友不离开超时计时器
                    // The wait for a fourth player ends by emptying the table.
                    for (int i = 0; i < isHandUp.Length; i++)
                    {
                        isHandUp[i] = false;
                    }
                    isUserExit = new bool[] { true, true, true, true };
                    OnDataLayerMessage(DataLayerMessage.FriendNoExitStartTimeOut);
                    break;
                case PlaySceneData.GamingTimerType.TIMER_OUT_AUTO_CROSS:
                    OnDataLayerMessage(DataLayerMessage.TimerOutAutoCross);
                    break;
                case PlaySceneData.GamingTimerType.CROSS_TIME:// 十字架超时计时器
                    GameExecuteQuitCross();
                    break;
                case GamingTimerType.NON_MULTIPLE_TIMEL://自发加倍处理
                    multipleEnd();
                    break;
            }
        }

        #endregion

        public void ShowQuickGameButton(bool show)
        {
            // Looks up the button by its child name under this object.
            transform.Find("QuickGameButton").gameObject.SetActive(show);
            Logger.Log("--set--startButton---" + (show));
        }
    }
}
