/*****************************************************************************
 * OutCardAI 单机出牌算法
 *****************************************************************************/
using System.Collections.Generic;
using ValviDor.Logic;
using ValviDor.Logic.Hint;

namespace SingleGame
{
    /// <summary>
    /// 出牌的AI 
    /// </summary>
    public class OutCardAI
    {
        /// <summary>
        /// The seat whose hand is searched and compared with GameData.WhoIsFirst to decide between
        /// leading and following.
        /// </summary>
        private Player _owner;
        /// <summary>
        /// Rebuilt by SolutionsByOutCards on every SelectOutCard call.
        /// </summary>
        private Solutions _solutions = null;

        public OutCardAI(Player owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// 出牌
        /// </summary>
        /// <returns></returns>
        public List<Card> SelectOutCard()
        {
            byte bankerTrump = (byte)SingleGame.GameData.BankerTrumpNumber;

            // Folds the trump number into 1..13: for example 14 gives 1, 15 gives 2, and 26 gives
            // 13.
            if (bankerTrump % 13 != 0)
            {
                bankerTrump = (byte)(bankerTrump % 13);
            }
            else
            {
                // Multiples of 13 map to 13 rather than 0.
                bankerTrump = 13;
            }
            
            // Must run before either branch reads _solutions; when following, a failing hint call
            // is logged and rethrown.
            SolutionsByOutCards(bankerTrump);
            //自己出牌
            if (GameData.WhoIsFirst == _owner.SeatId)
            {
                Cards mCard = new Cards(_owner.MySelfCards, (byte)GameData.OrderShape, (byte) GameData.BankerTrumpNumber);
                // Checks shapes 1 to 4, skipping the current OrderShape.
                for (int shape = 1; shape < 5 && shape < mCard.Shape.Length; shape++)
                {
                    if (GameData.OrderShape == shape)
                        continue;
                    Shape mOneShape = mCard.Shape[shape];
                    // Adds what GameData.RemainShapeNumber holds for this shape to the count in
                    // hand. When the sum is exactly 13, for example 9 plus 4, every card of that
                    // shape in hand is led.
                    int surplusCount = GameData.RemainShapeNumber[shape].Length + mOneShape.CardCount;
                    if (surplusCount == 13)
                    {
                        return mCard.Shape[shape].Card;
                    }
                }
                //如果有AAK出AAK
                List<Card> aak = ComputerAAK(mCard, bankerTrump);
                if (aak != null)
                    return aak;
                //如果有4跑优先选择
                for (int index = 0; index < _solutions.Solution.Count; index++)
                {
                    // Takes the first hint with four or more cards, checked in the order the
                    // adapter returned them.
                    if (_solutions.Solution[index].Count >= 4)
                        return _solutions.Solution[index];
                }
                // This assumes the adapter gave at least one hint.
                return _solutions.Solution[0];
            }
            //跟牌
            else
            {
                // Following always takes the first hint; a failing hint call never reaches here.
                return _solutions.Solution[0];
            }
        }

        /// <summary>
        /// 计算出牌
        /// </summary>
        /// <param name="bankerTrumpNumber">principal show value</param>
        private void SolutionsByOutCards(byte bankerTrumpNumber)
        {
            // The lead hint uses only the hand. The follow hint also needs the real cards played
            // by the seat that led the round.
            if (GameData.WhoIsFirst == _owner.SeatId)
            {
                //第一个出的人
                _solutions = Adapter.Hint_Lead_Multiple(_owner.MySelfCards, (byte) GameData.OrderShape,
                    bankerTrumpNumber);
            }
            else
            {
                // An exception is logged and rethrown, so no earlier _solutions is used.
                try
                {
                    //选择出牌方式之一：游戏过程中跟牌，打提示
                    _solutions = Adapter.Hint_Follow_Multiple(_owner.MySelfCards, (byte) GameData.OrderShape,
                        bankerTrumpNumber, GameData.GetBigRealCards[GameData.WhoIsFirst]);
                }
                catch (System.Exception e)
                {
                    Logger.Log("OutCardAI ComputerOutCard Exception:" + e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// 出AAK
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="bankerNumber"></param>
        /// <returns></returns>
        private List<Card> ComputerAAK(Cards cards, int bankerNumber)
        {
            int aPoint = 1;
            int kPoint = 13;
            if (bankerNumber == 1)
            {
                // With banker rank 1, the rank points searched for move to 13 and 12, because 1 is
                // the level rank here.
                aPoint = 13;
                kPoint = 12;
            }
            else if (bankerNumber == 13)
            {
                // With banker rank 13, the search uses 1 and 12 instead of 1 and 13.
                aPoint = 1;
                kPoint = 12;
            }
            List<Card> mSelectCards = new List<Card>();//选中的组合
            // Unlike the loop in SelectOutCard, this one is bounded only by the array length.
            for (int shape = 1; shape < cards.Shape.Length; shape++)
            {
                if (GameData.OrderShape == shape)
                    continue;
                Shape mShape = cards.Shape[shape];
                // The list is cleared for each shape, so a returned list always holds cards of a
                // single shape.
                mSelectCards.Clear();
                for (int j = 0; j < mShape.CardCount; j++)
                {
                    if (mShape.Card[j].APoint == aPoint || mShape.Card[j].APoint == kPoint)
                    {
                        mSelectCards.Add(mShape.Card[j]);
                    }
                }
                // Requires exactly three matches in one shape, for example A, A and K when no
                // banker rank is involved; four or more matches do not count.
                if (mSelectCards.Count == 3)
                {
                    return mSelectCards;
                }
            }
            // Null tells SelectOutCard to fall back to the hint list.
            return null;
        }
    }
}
