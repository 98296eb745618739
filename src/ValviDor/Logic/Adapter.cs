using System.Collections.Generic;
using ValviDor.Logic.Routine;

namespace ValviDor.Logic
{
    /// <summary>
    /// Card codes (shape &lt;&lt; 4 | point) in, rule results out: each call builds Cards or Shape
    /// under the given trump shape and point and hands on to Deal and Hint.
    /// </summary>
    public static class Adapter
    {
        /// <summary>
        /// &gt;0 the first play stays ahead, &lt;0 the follow beats it.
        /// </summary>
        public static int DealCompare(int[] first, int[] follow, byte trumpShp, byte trumpPt)
        {
            return Deal.Compare(new Cards(first, trumpShp, trumpPt), new Cards(follow, trumpShp, trumpPt));
        }

        /// <summary>
        /// True when there are cards and every one of them is trump.
        /// </summary>
        public static bool IsTrump(int[] ics, byte trumpShp, byte trumpPt)
        {
            Cards cards = new Cards(ics, trumpShp, trumpPt);
            return cards.Card.Count > 0 && cards.Shape[(int)AShape.TRUMP].CardCount == cards.Card.Count;
        }

        public static bool IsTrump(int ic, byte trumpShp, byte trumpPt)
        {
            return new Card(ic, (AShape)trumpShp, trumpPt).AShape == AShape.TRUMP;
        }

        /// <summary>
        /// The patterns of every shape, trump first.
        /// </summary>
        public static List<Pattern> Patterns(int[] cards, byte trumpShp, byte trumpPt)
        {
            Cards cs = new Cards(cards, trumpShp, trumpPt);
            List<Pattern> patterns = new List<Pattern>();
            for (int i = 0; i < (int)AShape.None; i++) patterns.AddRange(cs.Shape[i].Patterns);
            return patterns;
        }

        public static Hint.Solutions Hint_Lead_Multiple(int[] hand, byte trumpShp, byte trumpPt)
        {
            return Hint.Lead.Solve(new Cards(hand, trumpShp, trumpPt));
        }

        public static Hint.Solutions Hint_Follow_Multiple(int[] hand, byte trumpShp, byte trumpPt, int[] lead)
        {
            return Hint.Follow.Solve(new Cards(hand, trumpShp, trumpPt), new Shape(lead, trumpShp, trumpPt));
        }
    }
}
