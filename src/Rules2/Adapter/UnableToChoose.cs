using System.Collections.Generic;

using ValviDor.Rules.Common;
using ValviDor.Rules.Facade;

namespace Rules2.Adapter
{
    /// <summary>
    /// The cards of a hand that may not follow a lead.
    /// </summary>
    public static class UnableToChoose
    {
        /// <summary>
        /// The codes of the hand's cards outside the led shape, one per card, when the hand holds
        /// at least as many cards of the led shape as were led; else none.
        /// </summary>
        public static int[] Int(int[] hand, int[] lead, byte trumpShp, byte trumpPt)
        {
            AShape shape = Info.Shape(lead, trumpShp, trumpPt);
            int led = 0;
            for (int i = 0; i < lead.Length; ++i)
                if (lead[i] != 0)
                    ++led;
            int same = 0;
            List<int> other = new List<int>();
            for (int i = 0; i < hand.Length; ++i)
            {
                if (hand[i] == 0)
                    continue;
                if (Info.Shape(new int[] { hand[i] }, trumpShp, trumpPt) == shape)
                    ++same;
                else
                    other.Add(hand[i]);
            }
            return same >= led ? other.ToArray() : new int[0];
        }
    }
}
