/*
 * Holds a card-ordering table and helpers for arrays of card values. A card packs a shape index in
 * bits 4–7 and a number in bits 0–3. m_lvlCard is indexed [shape][number] and holds a rank at [0]
 * and a group at [1]. Makelvl fills the table from the trump number and the ordered shape, and
 * CDL_SortCards reads it, also through CDL_DelCards, so ordering depends on Makelvl having run.
 * Instance creates one shared object on first use, while the public constructor still allows
 * others.
 */
using System;

namespace ValviDor.Model
{
    public class CardDataLogic
    {
        private static CardDataLogic instance;

        /// <summary>
        /// Holds 5 shapes × 16 numbers × {rank, group}. It is all zero until Makelvl runs, and any
        /// entry Makelvl does not write keeps its earlier value.
        /// </summary>
        public int[][][] m_lvlCard = RectangularArrays.ReturnRectangularIntArray(5, 16, 2);

        public bool[] canCall = new bool[5];


        public CardDataLogic()
        {
        }
        public static CardDataLogic Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CardDataLogic();
                }
                return instance;
            }
        }


        /// <summary>
        /// Returns the live table rather than a copy, so callers see later Makelvl changes and can
        /// alter it.
        /// </summary>
        public int[][][] Get_LVL()
        {
            return m_lvlCard;
        }

        public int[] CDL_AddCard(int card, int[] oblist)
        {
            // Allocates a new array one longer than oblist, copies oblist in order and puts card
            // last. [3,5] plus 7 gives [3,5,7], a null oblist gives [7], and oblist itself is
            // unchanged.
            int length = (oblist != null) ? (oblist.Length + 1) : 1;
            int[] result = new int[length];
            result[length - 1] = card;
            if (length - 1 > 0)
            {
                for (int i = 0; i < length - 1; i++)
                {
                    result[i] = oblist[i];
                }
            }
            return result;
        }

        public int[] CDL_AddCardList(int[] ob, int[] add, int length)
        {
            // length must not exceed add.Length. Each card is added by copying the growing array,
            // so n cards make n copies.
            if (add == null || length == 0)
            {
                return ob;
            }
            Logger.Log("add.Length " + length);
            for (int i = 0; i < length; i++)
            {
                ob = this.CDL_AddCard(add[i], ob);
            }
            return ob;
        }

        /// <summary>
        /// Works like the int overload, with each short widened to int and no log line.
        /// </summary>
        public int[] CDL_AddCardList(int[] ob, short[] add, int length)
        {
            if (add == null || length == 0)
            {
                return ob;
            }
            for (int i = 0; i < length; i++)
            {
                ob = this.CDL_AddCard(add[i], ob);
            }
            return ob;
        }

        /// <summary>
        /// For each value in del, the first equal card in ob that is not yet removed is set to -1
        /// in place. Duplicates are therefore removed one per occurrence, and the caller's ob is
        /// changed. Example: ob [17,17,33] with del [17] leaves ob as [-1,17,33] and returns
        /// [17,33]. An entry already equal to -1 is dropped as well, and removing every card
        /// returns null, not an empty array.
        /// </summary>
        public int[] CDL_DelCards(int[] ob, int[] del, int delLength)
        {
            if (del == null || ob == null)
            {
                return ob;
            }
            int num = 0;
            for (int i = 0; i < delLength; i++)
            {
                for (int j = 0; j < ob.Length; j++)
                {
                    if (ob[j] == del[i])
                    {
                        ob[j] = -1;
                        num++;
                        break;
                    }
                }
            }
            if (ob.Length - num > 0)
            {
                int[] array = new int[ob.Length - num];
                num = 0;
                for (int k = 0; k < ob.Length; k++)
                {
                    if (ob[k] != -1)
                    {
                        array[num++] = ob[k];
                    }
                }
                return this.CDL_SortCards(this.Get_LVL(), array);
            }
            return null;
        }

        /// <summary>
        /// 删除指定位置的牌
        /// </summary>
        /// <param name="index">删除的位置</param>
        /// <param name="list">list 数组</param>
        public int[] CDL_DelCardAt(int index,int[] list)
        {
            // A null list or an out-of-range index returns the same reference. Otherwise a new
            // array is built without that position, so index 1 of [4,8,9] gives [4,8].
            if (list != null && index > -1 && index < list.Length)
            {
                int[] array = new int[list.Length - 1];
               
                int num2=0;
                for (int i=0;i<list.Length;i++)
                {
                    if (i!=index)
                    {
                        array[num2++] = list[i];
                    }
                }
                return array;
            }
            return list;
        }

        /// <summary>
        /// Sorts list in place and returns it. Groups are ascending, so group 0 comes first. Within
        /// a group, higher rank comes first. On equal group and rank, the lower shape comes first.
        /// </summary>
        public int[] CDL_SortCards(int[][][] m_lvl, int[] list)
        {
            if (list == null)
            {
                return null;
            }
            if (list.Length == 1)
            {
                return list;
            }
            int[] array = new int[list.Length];
            int[] array2 = new int[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                try
                {
                    // A card whose shape is above 4 indexes past the table. That exception is
                    // swallowed, and the card keeps keys 0 and 0.
                    array[i] = (byte)m_lvl[this.GetCardShape(list[i])][this.GetCardNumber(list[i])][0];
                    array2[i] = (byte)m_lvl[this.GetCardShape(list[i])][this.GetCardNumber(list[i])][1];
                }
                catch (Exception)
                {
                }
            }
            if (list.Length == 1)
            {
                return list;
            }
            for (int j = 1; j < list.Length; j++)
            {
                if (array2[j - 1] > array2[j] || (array2[j - 1] == array2[j] && (array[j - 1] < array[j] || (array[j - 1] == array[j] && this.GetCardShape(list[j - 1]) > this.GetCardShape(list[j])))))
                {
                    int num = list[j - 1];
                    list[j - 1] = list[j];
                    list[j] = num;
                    num = array2[j - 1];
                    array2[j - 1] = array2[j];
                    array2[j] = num;
                    num = array[j - 1];
                    array[j - 1] = array[j];
                    array[j] = num;
                    // Setting j to 0 lets the increment make it 1, so the scan restarts from the
                    // front. Sorting ends only after a full scan with no swap.
                    j = 0;
                }
            }
            return list;
        }

        public int GetCardShape(int cardVule)
        {
            // Precedence makes this (value >> 4) & 15, so 0x23 gives shape 2.
            return cardVule >> 4 & 15;
        }

        public int GetCardNumber(int cardVule)
        {
            // 0x23 gives number 3.
            return cardVule & 15;
        }


        public void Makelvl(int bankerTrumpNumber, int orderShape, bool useNewlvl = false)
        {
            int num = bankerTrumpNumber;
            if (num == 14)
            {
                num = 1;
            }
            int[] array = new int[]
            {
                0,
                1,
                2,
                3,
                4
            };
            // array holds each shape's group. With useNewlvl, or an ordered shape of 0 or 1, it
            // stays {0,1,2,3,4}. For ordered shape 3 it becomes {0,3,4,1,2}: higher shapes count
            // up from 2 and lower shapes count down from 4. The ordered shape's own slot is
            // overridden with 0 below.
            if (!useNewlvl)
            {
                if (orderShape == 2 || orderShape == 3 || orderShape == 4)
                {
                    array[orderShape] = 1;
                    int num2 = orderShape + 1;
                    int num3 = 2;
                    while (num2 <= 4)
                    {
                        array[num2] = num3;
                        num2++;
                        num3++;
                    }
                    num2 = orderShape - 1;
                    num3 = 4;
                    while (num2 >= 1)
                    {
                        array[num2] = num3;
                        num2--;
                        num3--;
                    }
                }
            }
            for (int i = 1; i < 5; i++)
            {
                for (int j = 1; j < 14; j++)
                {
                    if (i == orderShape)
                    {
                        this.m_lvlCard[i][j][1] = 0;
                    }
                    else
                    {
                        this.m_lvlCard[i][j][1] = array[i];
                    }
                    // Ranks skip the trump number. With trump 5, numbers 2–4 get 1–3, 6–13 get
                    // 4–11, and 1 gets 0, which later becomes 12. With trump 1 the +1 shifts
                    // everything up, so 2–13 get 1–12.
                    if (j < num)
                    {
                        this.m_lvlCard[i][j][0] = j - 1;
                    }
                    else
                    {
                        this.m_lvlCard[i][j][0] = j - 2;
                    }
                    if (num == 1)
                    {
                        this.m_lvlCard[i][j][0]++;
                    }
                    // Every card of the trump number joins group 0 with rank 13, or 14 in the
                    // ordered shape.
                    if (j == num)
                    {
                        if (i == orderShape)
                        {
                            this.m_lvlCard[i][j][0] = 14;
                        }
                        else
                        {
                            this.m_lvlCard[i][j][0] = 13;
                        }
                        this.m_lvlCard[i][j][1] = 0;
                    }

                    // For trump numbers 2–13, rank 0 arises only for number 1, and this lifts it
                    // to 12, the top plain rank.
                    if (this.m_lvlCard[i][j][0] == 0)
                    {
                        this.m_lvlCard[i][j][0] = 12;
                    }
                }
            }

            // Shape 0 numbers 14 and 15 are in group 0 with ranks 14 and 15 when the ordered shape
            // is 0. Otherwise they get 15 and 16, above the ordered shape's trump-number card at
            // 14.
            if (orderShape == 0)
            {
                this.m_lvlCard[0][14][0] = 14;
                this.m_lvlCard[0][15][0] = 15;
            }
            else
            {
                this.m_lvlCard[0][14][0] = 15;
                this.m_lvlCard[0][15][0] = 16;
            }
            this.m_lvlCard[0][14][1] = (this.m_lvlCard[0][15][1] = 0);
        }
       

        /// <summary>
        /// Builds jagged arrays with every row allocated up front and zero-filled, so any position
        /// can be indexed without null checks.
        /// </summary>
        public static class RectangularArrays
        {
            public static int[][] ReturnRectangularIntArray(int Size1, int Size2)
            {
                int[][] array = new int[Size1][];
                for (int i = 0; i < Size1; i++)
                {
                    array[i] = new int[Size2];
                }
                return array;
            }

            public static int[][][] ReturnRectangularIntArray(int Size1, int Size2, int Size3)
            {
                int[][][] array = new int[Size1][][];
                for (int i = 0; i < Size1; i++)
                {
                    array[i] = new int[Size2][];
                    for (int j = 0; j < Size2; j++)
                    {
                        array[i][j] = new int[Size3];
                    }
                }
                return array;
            }

            public static byte[][] ReturnRectangularByteArray(int Size1, int Size2)
            {
                byte[][] array = new byte[Size1][];
                for (int i = 0; i < Size1; i++)
                {
                    array[i] = new byte[Size2];
                }
                return array;
            }
        }
    }
}
