namespace SingleGame
{
    public class GameData
    {
        #region constants
        /// <summary>
        /// Values for timed phases, such as dealing or a robot playing, used as durations.
        /// </summary>
        public enum GamingTimerTypeValue
        {
            TIMER_BEGIN_Value = 0,
            DEAL_CARD_TIME_Value = 11,
            GAIN_BANKER_TIME_Value = 9,
            KOUDI_TIME_Value = 30,
            ROBOT_KOUDI_TIME_VALUE = 3,
            ROBOT_GIVE_CARD_TIME_Value = 3,
        }
        #endregion

        #region 玩家数据
        /// <summary>
        /// 当前玩家手里拿的牌个数 index:本地座位
        /// </summary>
        public static int[][] PlayerCardsList;
        /// <summary>
        /// 当前正在出的牌
        /// </summary>
        public static int[][] CurrentOutCards;
        /// <summary>
        /// 上一次玩家出的牌
        /// </summary>
        public static int[][] LastOutCards;
        /// <summary>
        /// 玩家真实出牌
        /// </summary>
        public static int[][] GetBigRealCards;
        /// <summary>
        /// 花色剩余数量
        /// </summary>
        public static int[][] RemainShapeNumber;
        #endregion 

        #region 游戏数据
        /// <summary>
        /// 庄主级别，
        /// 1：代表 A级；2代表2级；3代表3级；4代表4级；5代表5级；
        /// 6代表6级；7代表7级；8代表8级；9代表9级；10代表10级；
        /// 11代表J级；12代表Q级；13代表K级．
        /// 1-26代表大小王
        /// </summary>
        private static int _bTrumpNumber = 2;
        /// <summary>
        /// A stored 14 is folded back to 1 on read, so rolling past K reaches A.
        /// </summary>
        public static int BankerTrumpNumber
        {
            get
            {
                // The getter writes the field, so reading it changes state once the level is 14.
                if (_bTrumpNumber == 14)
                {
                    _bTrumpNumber = 1;
                }
                return _bTrumpNumber;
            }
            set
            {
                _bTrumpNumber = value;
            }
        }
        /// <summary>
        /// 本局庄家是些几
        /// </summary>
        private static int _whoIsBanker = -1;
        public static int WhoIsBanker
        {
            get
            {
                return _whoIsBanker;
            }
            set
            {
                _whoIsBanker = value;
            }
        }

        public static int OtherTrumpNumber { get; set; }
        /// <summary>
        /// Fixed sizes: six, four rows of one, and five slots; code that indexes these must stay
        /// within them.
        /// </summary>
        public static int[] MasterNumAll = new int[6];
        public static int[,] DeputyShapeNum = new int[4, 1];
        //大/小王对应座位
        public static bool[] CanCall = new bool[5];
        /// <summary>
        /// 游戏状态（就是上面那一堆东西）
        /// </summary>
        public static StateEnum GameStatus { get; set; }
        /// <summary>
        /// 最大玩家的本地ID
        /// </summary>
        public static int BigLocalSeatID { get; set; }
        /// <summary>
        /// 上次最大玩家的本地ID
        /// </summary>
        public static int LastBigLocalSeatID { get; set; }
        /// <summary>
        /// 我方级数
        /// </summary>
        public static int OurLevel { get; set; }
        /// <summary>
        /// 对方级数
        /// </summary>
        public static int OtherLevel { get; set; }
        /// <summary>
        /// 上轮我方级数
        /// </summary>
        public static int OurLastLevel { get; set; }
        /// <summary>
        /// 上轮对方级数
        /// </summary>
        public static int OtherLastLevel { get; set; }
        /// <summary>
        /// 上一个出牌的人
        /// </summary>
        public static int WhoIsLastOrder { get; set; }
        /// <summary>
        /// 上一个出牌的最大牌值
        /// </summary>
        public static int LastOrderValue { get; set; }
        /// <summary>
        /// 上一个出牌的花色
        /// </summary>
        public static int LastOrderShape { get; set; }
        /// <summary>
        /// 上一个出牌的张数
        /// </summary>
        public static int LastOrderCardNum { get; set; }
        /// <summary>
        /// 本次出牌花色
        /// </summary>
        public static int OrderShape { get; set; }
        /// <summary>
        /// 本次出牌牌值
        /// </summary>
        public static int OrderValue { get; set; }
        /// <summary>
        /// 本次出牌张数
        /// </summary>
        public static int OrderCardNum { get; set; }
        /// <summary>
        /// 甩牌反甩比率
        /// </summary>
        public static int OrderAntiRatio { get; set; }
        /// <summary>
        /// 输赢情况?
        /// </summary>
        public static int WhoIsOrder { get; set; }
        /// <summary>
        /// 是否反抠底
        /// </summary>
        public static bool IsAntiBeneath { get; set; }


        /// <summary>
        /// 抠底的倍数
        /// </summary>
        public static int BeneathTimeOfSet { get; set; }
        /// <summary>
        /// 庄家抠底牌数量（20，16，12，8，4，2）
        /// </summary>
        public static int BeneathCardsNum { get; set; }
        /// <summary>
        /// 该谁出牌了
        /// </summary>
        public static int WhoIsOnTurn { get; set; }
        /// <summary>
        /// 本轮第一个出牌的玩家
        /// </summary>
        public static int WhoIsFirst { get; set; }
        /// <summary>
        /// 本轮出牌总分（计分后清零）
        /// </summary>
        public static int WhoIsGiveThisCard { get; set; }
        /// <summary>
        /// 出牌次数
        /// </summary>
        public static int GivePlayerCount { get; set; }
        /// <summary>
        /// 是否一轮出完？
        /// </summary>
        public static bool IsFinishThisRound { get; set; }
        /// <summary>
        /// 甩牌是否失败？
        /// </summary>
        public static bool IsFailShuaiPai { get; set; }
        /// <summary>
        /// 本轮实际出牌数量
        /// </summary>
        public static int GiveCardsNum { get; set; }
        /// <summary>
        /// 本轮实际出牌的牌
        /// </summary>
        public static int[] GiveCards { get; set; }
        /// <summary>
        /// 本轮实际出牌的牌
        /// </summary>
        public static int[] RealGiveCards { get; set; }
        /// <summary>
        /// 本轮实际出牌的牌的张数
        /// </summary>
        public static int RealGiveCardsNum { get; set; }
        /// <summary>
        /// 本轮实际出牌的牌
        /// </summary>
        public static int[] MySelfCardsBackUp { get; set; }
        /// <summary>
        /// 本轮真正出的是哪几张牌
        /// </summary>
        public static int[] RealGiveCardsBackUp { get; set; }
        /// <summary>
        /// 是否出分？
        /// </summary>
        public static bool IsNeedAddScore { get; set; }
        /// <summary>
        /// 是否只有一种选择被迫出牌
        /// </summary>
        public static bool MyOnlyChoice { get; set; }
        /// <summary>
        /// 记录无法选择的出牌
        /// </summary>
        public static int[] UnableToChoose { get; set; }
        /// <summary>
        /// 被杀牌的张数
        /// </summary>
        public static int BeKilledNum { get; set; }
        /// <summary>
        /// 出牌次数大于等于4 甩失败的情况
        /// </summary>
        public static bool HasPastOneTurn { get; set; }
        /// <summary>
        /// 显示结算？
        /// </summary>
        public static bool DisplayingBalance { get; set; }
        /// <summary>
        /// 翻底牌前的总分（翻底牌前合法）
        /// </summary>
        public static int TotalScore { get; set; }
        /// <summary>
        /// 底牌的倍数（翻底牌前合法）
        /// </summary>
        public static int ResultMultyOfBeneathScore { get; set; }
        /// <summary>
        /// 底牌的分数（翻底牌前合法）
        /// </summary>
        public static int BeneathScore { get; set; }
        /// <summary>
        /// 翻底牌前总分 + 底牌的倍数*底牌分数
        /// </summary>
        public static int ResultTotal
        {
            // Score before the bottom cards are shown plus the multiplier times the bottom score,
            // e.g. 80 + 2*25 = 130.
            get
            {
                // Depends on the three values above being set before it is read.
                return TotalScore + ResultMultyOfBeneathScore * BeneathScore;
            }
        }
        public static bool IsMySelfWin { get; set; }
        #endregion

        public static int[] BeneathCards;
        public static int[] ScoreEveryRound;
        public static float MultipleNum;        //之前霸王补入
        public static float LastMultipleNum;    //之前霸王补入
    }
}
