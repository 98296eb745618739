using System.Collections.Generic;

using ValviDor.Rules.Common;

namespace ValviDor.Rules.Adapter.Input
{
    /// <summary>
    /// Card codes (shape &lt;&lt; 4 | point) to cards.
    /// </summary>
    public static class Int
    {
        /// <summary>
        /// The cards of the codes, highest first; a code of 0 is no card, and null gives an empty
        /// list.
        /// </summary>
        public static List<Card> CardList(int[] ics, byte trumpShp, byte trumpPt)
        {
            List<Card> cs = new List<Card>();
            if (ics == null)
                return cs;
            for (int i = 0; i < ics.Length; ++i)
            {
                if (ics[i] == 0)
                    continue;
                cs.Add(new Card(new NewCard((byte)((ics[i] >> 4) & 0x0f), (byte)(ics[i] & 0x0f), i, (AShape)trumpShp, trumpPt)));
            }
            return new Cards(cs).Card;
        }
    }
}
