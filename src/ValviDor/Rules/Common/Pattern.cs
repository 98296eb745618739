using System.Collections.Generic;

namespace ValviDor.Rules.Common
{
    /// <summary>
    /// A NewPattern told in Cards: PairCount 0 a single, 1 a pair, above 1 a tractor.
    /// </summary>
    public class Pattern
    {
        public List<Card> Card;
        public int PairCount;

        public Pattern(NewPattern p, Dictionary<NewCard, Card> cards)
        {
            PairCount = p.PairCount;
            Card = p.Card.ConvertAll(c => cards[c]);
        }

        public bool IsSingle() { return PairCount == 0; }

        public bool IsPair() { return PairCount == 1; }

        /// <summary>
        /// True for pairs too, as NewPattern.IsTractor.
        /// </summary>
        public bool IsTractor() { return PairCount > 0; }
    }
}
