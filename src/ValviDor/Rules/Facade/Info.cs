using System.Collections.Generic;

using ValviDor.Rules.Adapter.Input;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Facade
{
    /// <summary>
    /// The logical shape of cards, Trump for the trump group.
    /// </summary>
    public static class Info
    {
        /// <summary>
        /// The one shape of the cards; throws when they hold none or more than one.
        /// </summary>
        public static AShape Shape(IUpCard[] ucs, byte trumpShp, byte trumpPt)
        {
            List<NewCard> cs = NewUpCard.CardList(ucs, trumpShp, trumpPt);
            NewCardList.Sort(cs);
            return new NewCards(cs).GetOnlyShape().AShape;
        }

        public static AShape Shape(int[] ics, byte trumpShp, byte trumpPt)
        {
            return new NewCards(Int.CardList(ics, trumpShp, trumpPt).ConvertAll(c => c.NewCard)).GetOnlyShape().AShape;
        }

        /// <summary>
        /// Whether any of the cards is of the shape.
        /// </summary>
        public static bool Include(IUpCard[] ucs, byte trumpShp, byte trumpPt, AShape shape)
        {
            List<NewCard> cs = NewUpCard.CardList(ucs, trumpShp, trumpPt);
            for (int i = 0; i < cs.Count; ++i)
                if (cs[i].AShape == shape)
                    return true;
            return false;
        }
    }
}
