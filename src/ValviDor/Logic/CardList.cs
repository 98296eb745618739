/*
 * Static helpers over lists of Card: ordering, position-wise comparison, lookup by reference and a
 * compact text form; Cards relies on Sort to order a hand before splitting it by shape.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValviDor.Logic
{
    /// <summary>
    /// 牌的列表。
    /// </summary>
    public static class CardList
    {
        /// <summary>
        /// 检查这两个牌列表是否具有完全相同的自然排序。即，对应顺序持有的牌完全相同。
        /// </summary>
        /// <param name="cs1">第一个牌列表。</param>
        /// <param name="cs2">第二个牌列表。</param>
        /// <returns>如果这两个牌列表持有相同的牌则返回true，否则false。</returns>
        public static bool Identical(List<Card> cs1, List<Card> cs2)
        { //已测试。
            if (cs1.Count != cs2.Count)
                return false;
            for (int i = 0; i < cs1.Count; i++)
            {
                // Goes through Card.IdenticalTo, which compares Sequence only, so cards at the
                // same position match even when their Index differs.
                if (!cs1[i].IdenticalTo(cs2[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// 寻找特定牌的索引
        /// </summary>
        /// <param name="cs">目标牌列表。</param>
        /// <param name="c">目标牌。</param>
        /// <returns>指定牌在列表中的索引。</returns>
        public static int FindIndex(List<Card> cs, Card c)
        {
            // Matches by reference, so an equal-looking card elsewhere in the list is not found;
            // List.FindIndex returns -1 when nothing matches.
            return cs.FindIndex((x) => { return ReferenceEquals(c, x); });
        }

        /// <summary>
        /// 将牌排序。
        /// </summary>
        /// <param name="Card">需要排序的牌列表。</param>
        public static void Sort(List<Card> Card)
        { //已测试。
            // The lambda's parameters are swapped, so the order is by descending Sequence with
            // ties in ascending Index; e.g. sequences 934 and 620, 620 at indexes 5 and 2 come out
            // 934, index 2, index 5.
            Card.Sort((b, a) => { int c = a.Sequence.CompareTo(b.Sequence); return c == 0 ? b.Index.CompareTo(a.Index) : c; }); //注意避免为负的情况。
        }

        /// <summary>
        /// 将牌转化为字符串标识。
        /// </summary>
        /// <param name="Card">牌列表。</param>
        /// <returns>字符串标识</returns>
        public static string ToString(List<Card> Card)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Card.Count; i++)
            {
                // Codes are joined with no separator, e.g. a spade ace then a heart king give
                // "SAHK".
                sb.Append(Card[i].Apperal);
            }
            return sb.ToString();
        }
    }
}
