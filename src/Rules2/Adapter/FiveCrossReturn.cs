using System.Collections.Generic;

using ValviDor.Model;
using ValviDor.Rules.Common;

namespace Rules2.Adapter
{
    /// <summary>
    /// The sets of cards a hand may send across: every trump card, filled up with plain cards.
    /// </summary>
    public static class FiveCrossReturn
    {
        /// <summary>
        /// One set of count of the hand's own UpCard objects for each run of adjacent plain cards
        /// that fills it, the run at the end of the hand first; null when the hand holds more
        /// trump cards than count, or fewer cards.
        /// </summary>
        public static UpCard[][] UpCard(UpCard[] hand, int count, byte trumpShp, byte trumpPt)
        {
            if (hand == null || hand.Length < count)
                return null;
            UpCard[] trumps = GetCardsByShape.UpCard(hand, AShape.Trump, trumpShp, trumpPt);
            if (trumps.Length > count)
                return null;
            List<UpCard> plain = new List<UpCard>(hand);
            plain.RemoveAll(c => System.Array.IndexOf(trumps, c) >= 0);
            int fill = count - trumps.Length;
            List<UpCard[]> sets = new List<UpCard[]>();
            for (int i = plain.Count - fill; i >= 0; --i)
            {
                List<UpCard> set = new List<UpCard>(trumps);
                set.AddRange(plain.GetRange(i, fill));
                sets.Add(set.ToArray());
                if (fill == 0)
                    break;
            }
            return sets.ToArray();
        }
    }
}
