/*
 * Turns raw cards, given as UpCard entries or packed integers, into Card objects that carry both
 * their printed appearance and a logical shape and point relative to the trump shape and trump
 * point. Jokers, cards of the trump shape and cards of the trump point all become logical trumps.
 * Weight and Sequence fold shape, point and a wild-card tie-break into one sortable number. Cards
 * keeps a hand sorted by descending Sequence and cut into five Shape groups indexed by logical
 * shape. Follow and Lead pick plays from those groups, falling back to the lowest cards of other
 * shapes or to the pattern holding the highest non-trump card.
 */
using ValviDor.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValviDor.Logic
{
    /// <summary>
    /// 牌对象
    /// </summary>
    public sealed class Card
    {
        /// <summary>
        /// Logical shape: TRUMP for printed shape 0, the trump shape or the trump point, otherwise
        /// the printed shape.
        /// </summary>
        public AShape AShape;
        /// <summary>
        /// Logical rank used for ordering; the constructors map printed numbers onto it relative to
        /// the trump point.
        /// </summary>
        public byte APoint;
        /// <summary>
        /// Position in the source UpCard array, or -1 for integer-built cards; used as the sort
        /// tie-break.
        /// </summary>
        public int Index;

        /// <summary>
        /// Extra rank for wild cards of the trump point outside the trump shape, 5 minus the
        /// printed shape (shape 1 gives 4, shape 4 gives 1); 0 for every other card.
        /// </summary>
        private byte sameWeightSequenceIncrement;

        #region Appearance
        /// <summary>
        /// 外观花色。
        /// </summary>
        private byte ApperalShape;
        /// <summary>
        /// 外观牌点。
        /// </summary>
        private byte ApperalPoint;
        #endregion

        /// <summary>
        /// 构造牌。
        /// </summary>
        /// <param name="ucs">使用的牌数组。</param>
        /// <param name="index">数组中此牌索引。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public Card(UpCard[] ucs, int index, AShape trumpShp, byte trumpPt)
        {
            #region Argument Check
            // The upper bound for the trump shape is 5 here but 4 in the integer constructor.
            if (AShape.TRUMP > trumpShp || (byte)trumpShp > 5) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (1 > trumpPt || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            // An index outside ucs throws IndexOutOfRangeException from this array access.
            UpCard nUc = ucs[index];

            ///确定牌的逻辑花色。已测试。
            if (nUc.m_Shape == 0 || nUc.m_Shape == (byte)trumpShp || nUc.m_Number == trumpPt)
                this.AShape = AShape.TRUMP;
            else
                this.AShape = (AShape)nUc.m_Shape;

            ///确定牌的逻辑牌点。已测试。
            if (nUc.m_Number == 14 || nUc.m_Number == 15) //当大小王时。此方法叠牌可以叠出真正的大小王。
                APoint = (byte)(15 + (nUc.m_Number - 14));
            else if (nUc.m_Number == trumpPt) //出现百搭牌时。
            {
                // A wild card outside the trump shape ranks 13, or 14 when the trump shape is
                // TRUMP itself; the trump-shape wild card ranks 14, just under the jokers at 15
                // and 16.
                if (nUc.m_Shape != (byte)trumpShp)
                { //防止百搭牌带入。
                    if (trumpShp == AShape.TRUMP)
                        APoint = 14;
                    else
                        APoint = 13;
                }
                else
                    APoint = 14; //主要花色的百搭牌最大。
            }
            else //一般情况。
            {
                APoint = nUc.m_Number == 1 ? (byte)12 : (byte)(nUc.m_Number - 2); //将A转为12，0·K转为11·0，便于处理。
                byte etPt = trumpPt == 1 ? (byte)12 : (byte)(trumpPt - 2);
                if (APoint < etPt) //使牌点按比主牌大和比主牌小的顺序排列。
                    APoint += 1;
                // Example with trump point 5, so etPt is 3: a 4 maps to 2, gets +1 then -1 and
                // stays 2; a 6 maps to 4 and drops to 3; an ace drops to 11. Ranks above the trump
                // point close its gap, so ordinary cards span 0 to 11.
                APoint -= 1;
            }

            this.Index = index;

            /// 计算次级排序。已测试
            if (nUc.m_Number == trumpPt && nUc.m_Shape != (byte)trumpShp) //百搭时，叠牌优先级为 黑桃 > 红桃 > 草花 > 方块。
                sameWeightSequenceIncrement = (byte)(4 - nUc.m_Shape + 1);
            else
                sameWeightSequenceIncrement = 0;

            ///确定外观。已测试。
            this.ApperalShape = nUc.m_Shape;
            this.ApperalPoint = nUc.m_Number;
        }

        /// <summary>
        /// 构造牌。将牌用整数形式描述。
        /// </summary>
        /// <param name="ic">牌的整数标识。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public Card(int ic, AShape trumpShp, byte trumpPt)
        {
            #region Argument Check
            if (AShape.TRUMP > trumpShp || (byte)trumpShp > 4) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (1 > trumpPt || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            ///确定牌花样。已测试。
            this.ApperalShape = (byte)((ic >> 4) & 0b_1111);
            // The integer holds the printed shape in bits 4 to 7 and the point in bits 0 to 3, the
            // layout CardToByte produces; e.g. 0x21 gives shape 2, point 1, shown as "HA".
            this.ApperalPoint = (byte)(ic & 0b_1111);

            ///确定花色。已测试。
            if (ApperalShape == 0 || ApperalShape == (byte)trumpShp || ApperalPoint == trumpPt)
                this.AShape = AShape.TRUMP;
            else
                this.AShape = (AShape)ApperalShape;

            ///确定牌点。已测试。
            if (ApperalPoint == 14 || ApperalPoint == 15) //当大小王时。
                if (trumpShp == AShape.TRUMP)
                    APoint = (byte)(2 + (ApperalPoint - 14));
                else APoint = (byte)(15 + (ApperalPoint - 14)); //只能是真的王。
            else if (ApperalPoint == trumpPt) //出现百搭牌时。已测试。
            {
                // Unlike the UpCard constructor, when the trump shape is TRUMP the jokers rank 2
                // and 3 and off-shape wild cards rank 1; otherwise jokers rank 15 and 16,
                // off-shape wild cards 13 and the trump-shape wild card 14.
                if (ApperalShape != (byte)trumpShp)
                { //防止百搭牌带入。
                    if (trumpShp == AShape.TRUMP)
                        APoint = 1;
                    else APoint = 13;
                }
                else
                    APoint = 14; //主要花色的百搭牌最大。
            }
            else //一般情况。已测试。
            {
                // There is no closing -1 here: with trump point 5 a 4 becomes 3, a 6 stays 4 and
                // an ace stays 12, so ordinary ranks span 1 to 12, one above the UpCard
                // constructor's.
                APoint = ApperalPoint == 1 ? (byte)12 : (byte)(ApperalPoint - 2); //将A转为12，0·K转为11·0，便于处理。
                byte etPt = trumpPt == 1 ? (byte)12 : (byte)(trumpPt - 2);
                if (APoint < etPt) //使牌点按比主牌大和比主牌小的顺序排列。
                    APoint += 1;
            }

            // Integer cards have no source position, so they all share Index -1 and the sort
            // tie-break cannot separate them.
            this.Index = -1;

            /// 计算次级排序。已测试
            if (ApperalPoint == trumpPt && ApperalShape != (byte)trumpShp) //百搭时，叠牌优先级为 黑桃 > 红桃 > 草花 > 方块。
                sameWeightSequenceIncrement = (byte)(4 - ApperalShape + 1);
            else
                sameWeightSequenceIncrement = 0;
        }

        /// <summary>
        /// 重量。由花色、主次优先级共同确定。
        /// </summary>
        public byte Weight
        {
            // Shape value v adds (4 - v) * 20, so shape 1 with APoint 11 weighs 71. APoint never
            // reaches 20, so shape bands do not overlap and sorting keeps each logical shape
            // together.
            get { return (byte)((4 - (byte)AShape) * 20 + APoint); }
        }

        /// <summary>
        /// 牌的优先级的整数。
        /// </summary>
        public int Sequence
        {
            // Multiplying by 10 leaves the last digit for the wild-card tie-break 0 to 4; e.g.
            // weight 73 with increment 4 gives 734.
            get { return Weight * 10 + sameWeightSequenceIncrement; }
        }

        /// <summary>
        /// 外貌标识符。如”HA“（红桃A）。
        /// </summary>
        public string Apperal
        {
            get
            {
                string r = string.Empty;
                // A shape outside 1 to 4, such as the jokers' 0, adds no letter, so a joker reads
                // just "rr" for 14 or "RR" for 15; ranks 2 to 9 are written as digits.
                switch (ApperalShape)
                {
                    case 1: r += "S"; break;
                    case 2: r += "H"; break;
                    case 3: r += "C"; break;
                    case 4: r += "D"; break;
                }
                switch (ApperalPoint)
                {
                    case 15: r += "RR"; break;
                    case 14: r += "rr"; break;
                    case 13: r += "K"; break;
                    case 12: r += "Q"; break;
                    case 11: r += "J"; break;
                    case 10: r += "T"; break;
                    case 1: r += "A"; break;
                    default: r += ApperalPoint; break;
                }
                return r;
            }
        }

        /// <summary>
        /// 等值判定。已测试。
        /// </summary>
        /// <param name="c">比较对象。</param>
        /// <returns>相同返回true，否则false。</returns>
        public bool IdenticalTo(Card c)
        { //已测试。
            // Compares logical rank only, so cards from different positions can match; the UpCard
            // and integer overloads compare printed appearance instead.
            return Sequence == c.Sequence;
        }

        /// <summary>
        /// 等值判定。
        /// </summary>
        /// <param name="uc">比较对象。</param>
        /// <returns>相同返回true，否则false。</returns>
        public bool IdenticalTo(UpCard uc)
        {
            return ApperalShape == uc.m_Shape && ApperalPoint == uc.m_Number;
        }

        /// <summary>
        /// 等值判定。
        /// </summary>
        /// <param name="ic">比较的整数形式。</param>
        /// <returns>相同返回true，否则false。</returns>
        public bool IdenticalTo(int ic)
        {
            return ApperalShape == (byte)((ic >> 4) & 0b_1111) && ApperalPoint == (byte)(ic & 0b_1111);
        }

        /// <summary>
        /// 牌转化为整数形式。
        /// </summary>
        /// <returns>对此牌的整数形式的描述。</returns>
        public int CardToByte()
        {
            // Inverse of the integer constructor's decoding: shape 1, point 13 gives 16 + 13 = 29.
            return ApperalShape << 4 | ApperalPoint;
        }
    }

    /// <summary>
    /// 所有牌对象。
    /// </summary>
    public class Cards
    {
        /// <summary>
        /// 花色组。
        /// </summary>
        public Shape[] Shape;
        /// <summary>
        /// 牌的列表。
        /// </summary>
        public List<Card> Card;

        /// <summary>
        /// 构造牌组。
        /// </summary>
        /// <param name="ucs">牌数组。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public Cards(UpCard[] ucs, byte trumpShp, byte trumpPt)
        {
            #region 参数检查 | Argument Check
            if (trumpShp < (byte)AShape.TRUMP || trumpShp > 5) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (trumpPt < 1 || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            //预处理：将每张牌对象化。
            this.Card = UpCardArrayToCardList(ucs, trumpShp, trumpPt);

            //排序牌对象。
            CardList.Sort(this.Card);

            //构造各个花色对象。
            this.Shape = new Shape[5]; //未知 + 4种牌
            // After sorting, each logical shape is one contiguous run. This loop walks run by run,
            // giving each Shape the shared list plus the run's start s and length l; sorted shapes
            // A, A, B, B, C give runs (0,2), (2,2) and (4,1).
            for (int i = 0; i < this.Card.Count;)
            {
                int s = i; int l;
                AShape sam = this.Card[i].AShape; //将逻辑花色相同的牌排列在一起。已测试
                // Empty-bodied loop that only advances i to the first card of another shape or to
                // the end.
                for (; i < this.Card.Count && this.Card[i].AShape == sam; i++) ;
                l = i - s; //已测试。
                this.Shape[(int)sam] = new Shape(this.Card, s, l); //构造此花色。
            }
            // Shapes with no cards, and all five when the list is empty, get an empty Shape, so
            // Follow and Lead can index any slot 0 to 4.
            for (int i = 0; i < 5; i++)
            {
                if (this.Shape[i] == null)
                    this.Shape[i] = new Shape((AShape)i);
            } //构造没有此花色的牌。
        }

        /// <summary>
        /// 构造牌组。
        /// </summary>
        /// <param name="cardList">牌列表。</param>
        public Cards(List<Card> cardList)
        {
            // The caller's list is stored and sorted in place, not copied, so the caller sees the
            // new order and its later edits reach this object.
            this.Card = cardList;

            //排序牌对象。
            CardList.Sort(this.Card);

            //构造各个花色对象。
            this.Shape = new Shape[5]; //未知 + 4种牌
            for (int i = 0; i < this.Card.Count;)
            {
                int s = i; int l;
                AShape sam = this.Card[i].AShape; //将逻辑花色相同的牌排列在一起。已测试
                for (; i < this.Card.Count && this.Card[i].AShape == sam; i++) ;
                l = i - s; //已测试。
                this.Shape[(int)sam] = new Shape(this.Card, s, l); //构造此花色。
            }
            for (int i = 0; i < 5; i++)
            {
                if (this.Shape[i] == null)
                    this.Shape[i] = new Shape((AShape)i);
            } //构造没有此花色的牌。
        }

        /// <summary>
        /// 构造牌组。将牌用整数数组描述。
        /// </summary>
        /// <param name="ics">牌整数的数组。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public Cards(int[] ics, byte trumpShp, byte trumpPt)
        {
            #region Argument Check
            if (trumpShp < (byte)AShape.TRUMP || trumpShp > 5) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (trumpPt < 1 || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            //预处理：将每张牌对象化。
            this.Card = IntArrayToCardList(ics, trumpShp, trumpPt);

            //排序牌对象。
            CardList.Sort(this.Card);

            ///构造各个花色对象。已测试。
            this.Shape = new Shape[5]; //未知 + 4种牌
            // Same run-splitting as the UpCard constructor; IntArrayToCardList drops zero entries,
            // so Card may be shorter than ics.
            for (int i = 0; i < this.Card.Count;)
            {
                int s = i; int l;
                AShape sam = this.Card[i].AShape; //将逻辑花色相同的牌排列在一起。已测试
                for (; i < this.Card.Count && this.Card[i].AShape == sam; i++) ;
                l = i - s; //已测试。
                this.Shape[(int)sam] = new Shape(this.Card, s, l); //构造此花色。
            }
            for (int i = 0; i < 5; i++)
            {
                if (this.Shape[i] == null)
                    this.Shape[i] = new Shape((AShape)i);
            } //构造没有此花色的牌。
        }

        /// <summary>
        /// 设计一次跟牌。
        /// 此方法并不检查是否是最后一手牌，是否应对牌张数作出要求取决于程序员。
        /// </summary>
        /// <param name="leadUpCards">领出需要跟牌的牌。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <returns>一次符合规则跟牌。</returns>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public List<Card> Follow(UpCard[] leadUpCards, byte trumpShp, byte trumpPt)
        {
            #region 参数检查 | Argument Check
            if (trumpShp < (byte)AShape.TRUMP || trumpShp > 5) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (trumpPt < 1 || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            // The led cards are wrapped in their own Shape, whose logical shape and card count
            // drive the reply.
            Shape lead = new Shape(leadUpCards, trumpShp, trumpPt);

            AShape shapeSame = lead.AShape;
            // The hand's group of the led shape supplies the same-shape part of the reply, which
            // can be shorter than the lead.
            List<Card> f = this.Shape[(int)shapeSame].Follow(lead);

            // A shortfall is filled from the end of the sorted hand, skipping the led shape. With
            // three cards led and one same-shape card returned, the two lowest other-shape cards
            // are added; LastNCards throws ArgumentException if fewer exist.
            int needCardCount = lead.CardCount - f.Count;
            if (needCardCount > 0)
            { //如果没有同花色的牌可供选择。
                List<Card> suppliedCards = LastNCards(needCardCount, (x) => { return !(x.AShape == shapeSame); });
                f.AddRange(suppliedCards);
            }

            return f;
        }

        /// <summary>
        /// 设计一次领出。
        /// </summary>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <returns>一次符合规则领出。</returns>
        /// <exception cref="InvalidOperationException">当牌张数和主牌构成异常时。</exception>
        public List<Card> Lead(byte trumpShp, byte trumpPt)
        {
            // True when every card in the hand sits in the trump group.
            bool shapeAllEmpty = this.Card.Count == this.Shape[(byte)AShape.TRUMP].CardCount;
            Pattern maxPt = null;
            if (!shapeAllEmpty)
            { //先取出最大点牌，再取出包含它的牌型。
                // MaxPointCard ranks by APoint only, not Weight, breaking ties toward the lower
                // shape value; trump cards are filtered out.
                Card maxC = MaxPointCard((x) => { return !(x.AShape == AShape.TRUMP); }); //maxPointCard（叠出最大牌）。已测试。
                // Groups 4 down to 1 are tried in turn. An ArgumentException from
                // GetPatternWithCard means the card is not in that group; the first group that
                // returns a pattern ends the search.
                for (int i = 4; i >= 1; i--)
                {
                    try
                    {
                        maxPt = this.Shape[i].GetPatternWithCard(maxC);
                        break;
                    }
                    catch (ArgumentException)
                    {
                        continue; //如果此花色中没有那张牌，继续寻找。
                    }
                } //最大牌只可能在非主副手牌中。
                // Reached when no group from 1 to 4 yielded a pattern holding the card.
                if (maxPt == null)
                    throw new InvalidOperationException();
            }
            else
            { //如果所有牌都是主花色，那么取主花色的最后一个牌型。
                List<Pattern> ps = this.Shape[0].Patterns;
                // GetRange(0, Count) is a shallow copy; the last pattern of the trump group is the
                // one led.
                ps = ps.GetRange(0, ps.Count);
                maxPt = ps[ps.Count - 1];
            }

            List<Card> lead = maxPt.Card;
            // Returns a shallow copy so callers can change the list without altering the pattern's
            // own list.
            return lead.GetRange(0, lead.Count);
        }

        /// <summary>
        /// 将UpCard数组转化为Card列表。
        /// </summary>
        /// <param name="ucs">UpCard数组。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <param name="startFrom">从第几张牌开始转化。</param>
        /// <param name="selectCount">一共转化几张牌。</param>
        /// <returns>Card列表。</returns>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public static List<Card> UpCardArrayToCardList(UpCard[] ucs, byte trumpShp, byte trumpPt, int startFrom = 0, int selectCount = -1)
        {
            #region 参数检查 | Argument Check
            if (trumpShp < (byte)AShape.TRUMP || trumpShp > 5) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (trumpPt < 1 || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            // -1 means every card from startFrom to the end; e.g. 13 cards starting at 3 gives 10.
            if (selectCount == -1)
                selectCount = ucs.Length - startFrom;
            List<Card> cardList = new List<Card>(selectCount);
            for (int i = startFrom; i < startFrom + selectCount; i++)
            {
                // Each Card keeps i, its position in the whole ucs array, as Index, not its
                // position in the returned list.
                cardList.Add(new Card(ucs, i, (AShape)trumpShp, trumpPt));
            }
            return cardList;
        }

        /// <summary>
        /// 将Card整数数组转化为Card列表。
        /// </summary>
        /// <param name="ics">Card整数数组。</param>
        /// <param name="trumpShp">主花色。</param>
        /// <param name="trumpPt">主牌点。</param>
        /// <returns>Card列表。</returns>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        public static List<Card> IntArrayToCardList(int[] ics, byte trumpShp, byte trumpPt)
        {
            #region 参数检查 | Argument Check
            if (trumpShp < (byte)AShape.TRUMP || trumpShp > 5) //主花色不能是未知。已测试。
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            if (trumpPt < 1 || trumpPt > 13) //主牌点不能是大小王。
                throw new ArgumentOutOfRangeException("Trump point out of range");
            #endregion

            List<Card> cardList = new List<Card>(ics.Length);
            for (int i = 0; i < ics.Length; i++)
            {
                // Zero entries are skipped, so the result can be shorter than ics.
                if (ics[i] == 0) continue;
                cardList.Add(new Card(ics[i], (AShape)trumpShp, trumpPt));
            }
            return cardList;
        }

        /// <summary>
        /// 取出最后几张牌。
        /// </summary>
        /// <param name="n">张数。</param>
        /// <param name="filter">进行筛选的匿名函数。</param>
        /// <returns>结果列表。</returns>
        /// <exception cref="ArgumentOutOfRangeException">参数不符合边界要求。</exception>
        /// <exception cref="ArgumentException">牌不足以选取。</exception>
        public List<Card> LastNCards(int n, Func<Card, bool> filter = null)
        {
            if (n <= 0)
                throw new ArgumentOutOfRangeException();

            List<Card> last = new List<Card>(n);
            // Walks backwards from the end, so on a hand sorted by descending Sequence it takes
            // the lowest cards first and returns them lowest first, stopping once n are found.
            for (int i = Card.Count - 1; i >= 0 && last.Count < n; i--)
            {
                if (filter != null && !filter(Card[i])) continue; //进行筛选。
                last.Add(Card[i]); //从尾部开始添加。
            }
            // Throws instead of returning a short list when fewer than n cards pass the filter.
            if (last.Count < n)
                throw new ArgumentException("Cards is not enough");
            return last;
        }

        /// <summary>
        /// 重写ToString方法，输出花色和序号描述。
        /// </summary>
        /// <returns>字符串描述。</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Card.Count; i++)
            {
                // Each entry is appearance, first letter of the AShape name and APoint, then ".k"
                // when the wild-card tie-break k is non-zero, then the Index (-1 for integer
                // cards) and "; ".
                string s = string.Format("{0}={1}+{2}", Card[i].Apperal, Enum.GetName(typeof(AShape), Card[i].AShape).Substring(0, 1), Card[i].APoint);
                int s3 = Card[i].Sequence % 10;
                if (s3 % 10 != 0)
                    s += string.Format(".{0}", s3);
                s += string.Format("(#{0})", Card[i].Index);
                s += "; ";

                sb.Append(s);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 检查两个Cards对象的绝对相等性。
        /// </summary>
        /// <param name="cards">比较目标。</param>
        /// <returns>True if equals, else False.</returns>
        public bool Identical(Cards cards)
        {
            if (cards == null)
                return false;
            if (Card.Count != cards.Card.Count)
                return false;
            // Compares position by position on Sequence, so both hands must be in the same order;
            // every constructor sorts them.
            for (int i = 0; i < Card.Count; i++)
            {
                if (!Card[i].IdenticalTo(cards.Card[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 取出当前牌中的最大牌。
        /// </summary>
        /// <param name="filter">进行筛选的匿名函数。</param>
        /// <returns>最大牌。</returns>
        /// <exception cref="ArgumentException">没有符合条件的输出(小于一张牌)。</exception>
        public Card MaxPointCard(Func<Card, bool> filter = null)
        {
            Card max = null;
            for (int i = 0; i < Card.Count; i++)
            {
                if (filter != null && !filter(Card[i])) continue; //进行筛选。
                // The earliest card wins exact ties, because only a higher APoint, or the same
                // APoint with a lower shape value, replaces it.
                if (max == null ||
                    max.APoint < Card[i].APoint ||
                    max.APoint == Card[i].APoint && max.AShape > Card[i].AShape)
                    max = Card[i];
            }
            // Thrown when the hand is empty or no card passes the filter.
            if (max == null)
                throw new ArgumentException("No card provided");
            return max;
        }
    }
}
