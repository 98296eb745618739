using System.Collections.Generic;

namespace ValviDor.Rules.Common
{
    /// <summary>
    /// The cards of one logical shape and their patterns, highest first, as NewShape finds them.
    /// </summary>
    public class Shape
    {
        public AShape AShape { get; private set; }
        public List<Card> Card;
        public List<Pattern> Pattern;

        public Shape(NewShape s, Dictionary<NewCard, Card> cards)
        {
            AShape = s.AShape;
            Card = s.Card.ConvertAll(c => cards[c]);
            Pattern = s.Pattern.ConvertAll(p => new Pattern(p, cards));
        }
    }
}
