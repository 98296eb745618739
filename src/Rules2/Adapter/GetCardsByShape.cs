using System.Collections.Generic;

using ValviDor.Model;
using ValviDor.Rules.Adapter.Input;
using ValviDor.Rules.Common;

namespace Rules2.Adapter
{
    /// <summary>
    /// The cards of a hand in one logical shape (0 the trump group).
    /// </summary>
    public static class GetCardsByShape
    {
        /// <summary>
        /// The hand's own UpCard objects of the shape, in hand order.
        /// </summary>
        public static UpCard[] UpCard(UpCard[] hand, AShape shape, byte trumpShp, byte trumpPt)
        {
            List<NewCard> cs = NewUpCard.CardList(hand, trumpShp, trumpPt);
            List<UpCard> ucs = new List<UpCard>(cs.Count);
            for (int i = 0; i < cs.Count; ++i)
                if (cs[i].AShape == shape)
                    ucs.Add(hand[i]);
            return ucs.ToArray();
        }
    }
}
