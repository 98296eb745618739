using System.Collections;
using System.Collections.Generic;
using ValviDor.Logic;
using ValviDor.Model;

namespace SingleGame
{
    /// <summary>
    /// 单机游戏的数据处理：叫主统计、亮主、扣底、出牌、一轮结算与一局结算
    /// </summary>
    public static class GameDataFunc
    {
        /// <summary>
        /// 自己的本地座位号
        /// </summary>
        private const int MyLocalSeatId = 1;
        /// <summary>
        /// 攻方（非庄家方）赢下一局所需的分数
        /// </summary>
        private const int WinScore = 80;
        /// <summary>
        /// 每多得（或少得）这么多分，多升一级
        /// </summary>
        private const int LevelScore = 40;
        /// <summary>
        /// 最高级别（A）
        /// </summary>
        private const int MaxLevel = 14;

        #region 叫主统计
        public static void ClearMasterNum()
        {
            for (int i = 0; i < GameData.MasterNumAll.Length; i++)
            {
                GameData.MasterNumAll[i] = 0;
            }
        }

        public static void ClearCanCall()
        {
            for (int i = 0; i < GameData.CanCall.Length; i++)
            {
                GameData.CanCall[i] = false;
            }
        }

        public static void ResetDeputyShapeNum()
        {
            for (int i = 0; i < GameData.DeputyShapeNum.Length; i++)
            {
                GameData.DeputyShapeNum[i, 0] = 0;
            }
        }

        /// <summary>
        /// Counts come first because JudgeCall reads them.
        /// </summary>
        public static void UpdateMasterNumAndJudgeCall(int cardValue)
        {
            UpdateMasterNum(cardValue);
            JudgeCall();
        }

        /// <summary>
        /// A card's value is shape &lt;&lt; 4 | number. Number 14 counts in slot 4, 15 in slot 5,
        /// and a level card of shapes 1 to 4 in slot shape-1. Level A (14) is matched as card
        /// number 1.
        /// </summary>
        private static void UpdateMasterNum(int cardValue)
        {
            byte[] shapeAndNum = GetShapeAndNumFromValue(cardValue);
            int trumpNumber = GameData.BankerTrumpNumber;
            if (trumpNumber == 14)
            {
                trumpNumber = 1;
            }
            if (shapeAndNum[1] == 14)
            {
                GameData.MasterNumAll[4]++;
            }
            else if (shapeAndNum[1] == 15)
            {
                GameData.MasterNumAll[5]++;
            }
            else if (shapeAndNum[1] == trumpNumber && shapeAndNum[0] - 1 >= 0 && shapeAndNum[0] - 1 < 4)
            {
                GameData.MasterNumAll[shapeAndNum[0] - 1]++;
            }
        }

        public static void UpdateDeputyShapeNum(int cardValue)
        {
            byte[] shapeAndNum = GetShapeAndNumFromValue(cardValue);
            if (shapeAndNum[0] != 0 && shapeAndNum[1] != GameData.BankerTrumpNumber)
            {
                GameData.DeputyShapeNum[shapeAndNum[0] - 1, 0]++;
            }
        }

        /// <summary>
        /// 自己能亮哪些主：0到3为花色1到4，4为一对王（无主）
        /// </summary>
        private static void JudgeCall()
        {
            // Every judgement starts from nothing; outside CallOrder nothing can be called.
            ClearCanCall();
            if (GameData.GameStatus != StateEnum.CallOrder)
            {
                return;
            }
            int caller = GameData.WhoIsOrder;
            if (GameData.OrderCardNum == 2)
            {
                if (GameData.OrderValue == 15)
                {
                    return;
                }
                if (GameData.OrderValue == 14 && GameData.MasterNumAll[5] == 2 && caller != MyLocalSeatId)
                {
                    GameData.CanCall[4] = true;
                    return;
                }
            }
            else if (GameData.OrderCardNum == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (GameData.MasterNumAll[i] == 2)
                    {
                        if (caller == MyLocalSeatId)
                        {
                            if (i + 1 == GameData.OrderShape)
                            {
                                GameData.CanCall[i] = true;
                            }
                        }
                        else
                        {
                            GameData.CanCall[i] = true;
                        }
                    }
                }
            }
            else if (GameData.OrderCardNum == 0)
            {
                // With no call yet, one level card of a suit is enough.
                for (int i = 0; i < 4; i++)
                {
                    if (GameData.MasterNumAll[i] >= 1)
                    {
                        GameData.CanCall[i] = true;
                    }
                }
            }
            // A pair of 15s tops anything short of a pair of 15s, a pair of 14s anything short of
            // a pair of 14s or 15s; neither over my own call.
            if (GameData.MasterNumAll[5] == 2 && GameData.OrderValue != 15 && caller != MyLocalSeatId)
            {
                GameData.CanCall[4] = true;
            }
            if (GameData.MasterNumAll[4] == 2 && GameData.OrderValue != 15 && GameData.OrderValue != 14 && caller != MyLocalSeatId)
            {
                GameData.CanCall[4] = true;
            }
        }
        #endregion

        #region 牌值
        /// <summary>
        /// 按当前级别和主花色排好的牌序表
        /// </summary>
        public static int[][][] Get_LVL()
        {
            CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
            return CardDataLogic.Instance.Get_LVL();
        }

        /// <summary>
        /// Shape is the high four bits and number the low four: 0x35 (53) gives shape 3, number 5.
        /// </summary>
        public static byte[] GetShapeAndNumFromValue(int shapeAndvalue)
        {
            byte[] tmp = new byte[2];
            tmp[0] = (byte)((shapeAndvalue >> 4) & 0x0f);
            tmp[1] = (byte)(shapeAndvalue & 0x0f);
            return tmp;
        }

        public static int GetCardValueFromShapeAndNum(byte shape, byte number)
        {
            return (shape << 4) | number;
        }
        #endregion

        #region 亮主
        /// <summary>
        /// 界面上亮主：indexCanCall 0到3为花色1到4，4为无主
        /// </summary>
        public static void GameExecuteOrder(int indexCanCall, int chair)
        {
            if (!GameData.CanCall[indexCanCall])
            {
                return;
            }
            byte shape = 0, val = 0, cardNum = 0;
            // A suit call plays as many level cards as held, with level A sent as number 1: level
            // 14 and index 2 give shape 3, value 1, card 0x31.
            if (indexCanCall < 4)
            {
                shape = (byte)(indexCanCall + 1);
                cardNum = (byte)GameData.MasterNumAll[indexCanCall];
                val = (byte)((GameData.BankerTrumpNumber == 14) ? 1 : GameData.BankerTrumpNumber);
            }
            else
            {
                // No-trump plays the pair of 15s if held, else the pair of 14s.
                shape = 0;
                cardNum = 2;
                val = (byte)((GameData.MasterNumAll[5] == 2) ? 15 : 14);
            }
            RequestOrder(GetCardValueFromShapeAndNum(shape, val), cardNum, chair);
            Player player = SingleGameManager.Instance.GetPlayerManager().GetPlayer(chair);
            if (null != player.OnCallOrder)
            {
                player.OnCallOrder();
            }
        }

        /// <summary>
        /// 记录一次亮主（自己或机器人），之前的亮主存为上一次
        /// </summary>
        public static void RequestOrder(int cardValue, int cardNum, int chair)
        {
            if (GameData.GameStatus != StateEnum.CallOrder)
            {
                return;
            }
            // The current call moves to the Last fields before it is replaced. Only calls during
            // CallOrder count.
            GameData.WhoIsLastOrder = GameData.WhoIsOrder;
            GameData.LastOrderValue = GameData.OrderValue;
            GameData.LastOrderShape = GameData.OrderShape;
            GameData.LastOrderCardNum = GameData.OrderCardNum;

            byte[] shapeAndVal = GetShapeAndNumFromValue(cardValue);
            GameData.WhoIsOrder = chair;
            GameData.OrderShape = shapeAndVal[0];
            GameData.OrderValue = shapeAndVal[1];
            GameData.OrderCardNum = cardNum;
            Logger.Log("[SingleGame] seat {0} calls shape={1} value={2} num={3}", chair, GameData.OrderShape, GameData.OrderValue, cardNum);
            // After every call, a robot's too, my options are judged again and the card order
            // rebuilt for the new trump suit.
            JudgeCall();
            CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
        }
        #endregion

        #region 扣底
        /// <summary>
        /// 亮主的人拿底牌、扣底并坐庄
        /// </summary>
        public static void OnCKBottomConfirm()
        {
            GameData.GameStatus = StateEnum.CKBottomConfirm;
            GameData.WhoIsBanker = GameData.WhoIsOrder;
            GameData.GivePlayerCount = 0;
            GameData.TotalScore = 0;
            GameData.BeneathScore = 0;
            GameData.ResultMultyOfBeneathScore = 0;
            UpdateRemainShapeNumber();
        }
        #endregion

        #region 级别
        /// <summary>
        /// 按庄家所在的一方分配我方和对方的级别
        /// </summary>
        public static void UpdateOurOtherLevel()
        {
            // 0 means the side without the banker has no level yet; it then takes the banker's
            // level.
            if (GameData.OtherTrumpNumber == 0)
            {
                GameData.OtherTrumpNumber = GameData.BankerTrumpNumber;
            }
            // Seats 1 and 3 are our side, as IsSameSide pairs odd seats.
            if (GameData.WhoIsBanker == 1 || GameData.WhoIsBanker == 3)
            {
                GameData.OurLevel = GameData.BankerTrumpNumber;
                GameData.OtherLevel = GameData.OtherTrumpNumber;
            }
            else
            {
                GameData.OurLevel = GameData.OtherTrumpNumber;
                GameData.OtherLevel = GameData.BankerTrumpNumber;
            }
        }
        #endregion

        #region 出牌
        /// <summary>
        /// 处理一次出牌：从手牌中去掉，轮到下一家；一轮出完判大小、计分；手牌出完结算
        /// </summary>
        public static void DealGiveCardData(Player player, StateParam param)
        {
            // Status and MyOnlyChoice are set even when the play is then ignored: an empty play or
            // a seat not on turn changes nothing else.
            GameData.GameStatus = StateEnum.GiveCard;
            GameData.MyOnlyChoice = GameData.WhoIsOnTurn == MyLocalSeatId;
            if (null == param || null == param.param || param.param.Length == 0 || player.SeatId != GameData.WhoIsOnTurn)
            {
                return;
            }
            int seat = player.SeatId;
            int[] cards = new int[param.param.Length];
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i] = (int)param.param[i];
            }
            CardDataLogic.Instance.Makelvl(GameData.BankerTrumpNumber, GameData.OrderShape, false);
            player.MySelfCards = CardDataLogic.Instance.CDL_DelCards(player.MySelfCards, cards, cards.Length);
            GameData.CurrentOutCards[seat] = cards;
            GameData.GetBigRealCards[seat] = cards;
            UpdateRemainShapeNumber();
            GameData.GivePlayerCount++;
            Logger.Log("[SingleGame] seat {0} gives {1}", seat, CardsToString(cards));

            bool isHandOver = false;
            if (GameData.GivePlayerCount < PlayerManager.MaxPlayerNum)
            {
                GameData.IsFinishThisRound = false;
                // Play passes to the next lower seat, wrapping from seat 0 to the highest seat.
                GameData.WhoIsOnTurn = (seat + PlayerManager.MaxPlayerNum - 1) % PlayerManager.MaxPlayerNum;
            }
            else
            {
                FinishRound();
                // Only the hand of the seat that closed the round is checked for emptiness.
                isHandOver = null == player.MySelfCards || player.MySelfCards.Length == 0;
                if (null != player.OnNewGiveRound)
                {
                    player.OnNewGiveRound();
                }
            }
            GameData.WhoIsGiveThisCard = GameData.WhoIsOnTurn;
            GameData.MyOnlyChoice = GameData.WhoIsOnTurn == MyLocalSeatId;

            if (isHandOver)
            {
                FinishHand();
                SingleGameManager.Instance.OnPanelToData(StateEnum.Balance);
            }
            else if (GameData.WhoIsOnTurn != MyLocalSeatId)
            {
                // The robot acts after a delay; RobotGiveCard checks status and turn again, so a
                // timer that fires late does nothing.
                SingleGameManager.Instance.GetTimerManager().AddTimeCallBack((float)GameData.GamingTimerTypeValue.ROBOT_GIVE_CARD_TIME_Value, RobotGiveCard, GameData.WhoIsOnTurn);
            }
        }

        /// <summary>
        /// 轮到的机器人出牌
        /// </summary>
        private static IEnumerator RobotGiveCard(int count, object[] args)
        {
            int seat = (int)args[0];
            if (GameData.GameStatus == StateEnum.GiveCard && GameData.WhoIsOnTurn == seat)
            {
                SingleGameManager.Instance.GetPlayerManager().GetPlayer(seat).ChangeState(StateEnum.GiveCard);
            }
            yield break;
        }

        /// <summary>
        /// 花色剩余数量：一门牌（不算级牌）还在四家手里的张数 n 为1到13时记作 13-n 个，出牌的人自己这门的
        /// 张数加上它满13，就是别家都没有这门牌了；n 为0或多于13时记作14个，谁也凑不成13
        /// </summary>
        private static void UpdateRemainShapeNumber()
        {
            PlayerManager players = SingleGameManager.Instance.GetPlayerManager();
            for (int shape = 0; shape < GameData.RemainShapeNumber.Length; shape++)
            {
                int held = 0;
                for (int seat = 0; seat < PlayerManager.MaxPlayerNum; seat++)
                {
                    int[] cards = players.GetPlayer(seat).MySelfCards;
                    for (int i = 0; null != cards && i < cards.Length; i++)
                    {
                        byte[] shapeAndNum = GetShapeAndNumFromValue(cards[i]);
                        if (shapeAndNum[0] == shape && shapeAndNum[1] != GameData.BankerTrumpNumber)
                        {
                            held++;
                        }
                    }
                }
                // Only the array's length carries the count: 5 cards left gives length 8, none
                // gives 14.
                GameData.RemainShapeNumber[shape] = new int[held > 0 && held <= 13 ? 13 - held : 14];
            }
        }

        /// <summary>
        /// 一轮出完：按规则判出最大的一家，攻方赢得的分数计入总分，最大的一家下一轮先出
        /// </summary>
        private static void FinishRound()
        {
            // The winner is found before CurrentOutCards is cleared below.
            int winner = GetRoundWinner();
            int score = 0;
            for (int i = 0; i < PlayerManager.MaxPlayerNum; i++)
            {
                score += GetScore(GameData.CurrentOutCards[i]);
            }
            // Only points won by the side without the banker count toward TotalScore;
            // ScoreEveryRound credits the winner either way.
            if (!IsSameSide(winner, GameData.WhoIsBanker))
            {
                GameData.TotalScore += score;
            }
            GameData.ScoreEveryRound[winner] += score;
            Logger.Log("[SingleGame] round won by seat {0}, score {1}, total {2}", winner, score, GameData.TotalScore);

            GameData.BigLocalSeatID = winner;
            GameData.LastBigLocalSeatID = winner;
            GameData.IsFinishThisRound = true;
            GameData.GivePlayerCount = 0;
            for (int i = 0; i < PlayerManager.MaxPlayerNum; i++)
            {
                GameData.LastOutCards[i] = GameData.CurrentOutCards[i];
                GameData.CurrentOutCards[i] = null;
                GameData.GetBigRealCards[i] = null;
            }
            GameData.WhoIsFirst = winner;
            GameData.WhoIsOnTurn = winner;
        }

        /// <summary>
        /// 从首家起按出牌顺序比较，后出的大过当前最大的才换人
        /// </summary>
        public static int GetRoundWinner()
        {
            byte trumpShape = (byte)GameData.OrderShape;
            byte trumpNumber = (byte)GameData.BankerTrumpNumber;
            // Ties keep the earlier player, as a later play must compare greater to take over.
            // With four seats and seat 2 first, seats 1, 0, then 3 are compared.
            int big = GameData.WhoIsFirst;
            int seat = GameData.WhoIsFirst;
            for (int i = 1; i < PlayerManager.MaxPlayerNum; i++)
            {
                seat = (seat + PlayerManager.MaxPlayerNum - 1) % PlayerManager.MaxPlayerNum;
                if (Adapter.DealCompare(GameData.CurrentOutCards[big], GameData.CurrentOutCards[seat], trumpShape, trumpNumber) < 0)
                {
                    big = seat;
                }
            }
            return big;
        }

        /// <summary>
        /// 5为5分，10和K为10分
        /// </summary>
        public static int GetScore(int[] cards)
        {
            int score = 0;
            if (null == cards)
            {
                return score;
            }
            for (int i = 0; i < cards.Length; i++)
            {
                // Only the low four bits count, so shape is ignored and 14 and 15 score nothing.
                // 0x15, 0x2A, 0x3D make 25.
                int number = cards[i] & 0x0f;
                if (number == 5)
                {
                    score += 5;
                }
                else if (number == 10 || number == 13)
                {
                    score += 10;
                }
            }
            return score;
        }

        private static bool IsSameSide(int seatA, int seatB)
        {
            // Partners share parity: seats 0 and 2, 1 and 3.
            return (seatA + seatB) % 2 == 0;
        }

        /// <summary>
        /// 一局结束：攻方赢最后一轮时底分翻倍计入；攻方满80分胜，否则庄家方胜，按分差升级
        /// </summary>
        private static void FinishHand()
        {
            GameData.BeneathScore = GetScore(GameData.BeneathCards);
            // WhoIsFirst is the last round's winner, set by FinishRound; the bottom counts double
            // only when that seat is against the banker. Both values are set before ResultTotal is
            // read.
            GameData.ResultMultyOfBeneathScore = IsSameSide(GameData.WhoIsFirst, GameData.WhoIsBanker) ? 0 : 2;
            int total = GameData.ResultTotal;
            bool attackerWin = total >= WinScore;
            int upLevel;
            // Total 125 gives the attackers 1 level and 80 to 119 gives 0; below 80 the banker
            // side gains 1 from 40, 2 from 1, and 3 at 0 or less.
            if (attackerWin)
            {
                upLevel = (total - WinScore) / LevelScore;
            }
            else if (total >= WinScore - LevelScore)
            {
                upLevel = 1;
            }
            else if (total > 0)
            {
                upLevel = 2;
            }
            else
            {
                upLevel = 3;
            }
            bool bankerIsOurs = IsSameSide(GameData.WhoIsBanker, MyLocalSeatId);
            // We win when the banker is ours and the attackers fall short, or the banker is theirs
            // and they reach 80.
            GameData.IsMySelfWin = bankerIsOurs != attackerWin;
            if (GameData.IsMySelfWin)
            {
                GameData.OurLevel = System.Math.Min(GameData.OurLevel + upLevel, MaxLevel);
                // OtherTrumpNumber keeps the losing side's level, which UpdateOurOtherLevel gives
                // to the side without the banker. Levels stop at 14.
                GameData.OtherTrumpNumber = GameData.OtherLevel;
            }
            else
            {
                GameData.OtherLevel = System.Math.Min(GameData.OtherLevel + upLevel, MaxLevel);
                GameData.OtherTrumpNumber = GameData.OurLevel;
            }
            // 赢的一方每家加、输的一方每家减：升的级数（至少一级）乘倍数
            int scoreChange = (int)(System.Math.Max(upLevel, 1) * GameData.MultipleNum);
            // Upleveling 0 with MultipleNum 3 still moves 3 points per player.
            for (int seat = 0; seat < PlayerManager.MaxPlayerNum; seat++)
            {
                Player player = SingleGameManager.Instance.GetPlayerManager().GetPlayer(seat);
                player.Score += IsSameSide(seat, MyLocalSeatId) == GameData.IsMySelfWin ? scoreChange : -scoreChange;
            }
            GameData.GameStatus = StateEnum.Balance;
            Logger.Log("[SingleGame] hand over: banker {0}, score {1} + {2}x{3} = {4}, our side {5}, levels {6}:{7}",
                GameData.WhoIsBanker, GameData.TotalScore, GameData.ResultMultyOfBeneathScore, GameData.BeneathScore, total,
                GameData.IsMySelfWin ? "wins" : "loses", GameData.OurLevel, GameData.OtherLevel);
        }

        /// <summary>
        /// 牌的文字描述，如 SA,HT,rr
        /// </summary>
        public static string CardsToString(int[] cards)
        {
            List<string> list = new List<string>();
            for (int i = 0; null != cards && i < cards.Length; i++)
            {
                list.Add(new Card(cards[i], AShape.TRUMP, 2).Apperal);
            }
            return string.Join(",", list.ToArray());
        }
        #endregion
    }
}
