namespace ValviDor.Rules.Common
{
    /// <summary>
    /// A card of a play as NewSelect reads it; its face and rank are those of the NewCard it holds.
    /// </summary>
    public class Card
    {
        public NewCard NewCard;

        public Card(NewCard newCard)
        {
            NewCard = newCard;
        }

        public AShape AShape
        {
            get { return NewCard.AShape; }
        }

        public byte ApperalShape
        {
            get { return NewCard.ApperalShape; }
        }

        public byte ApperalPoint
        {
            get { return NewCard.ApperalPoint; }
        }

        public bool IdenticalTo(Card c)
        {
            return NewCard.IdenticalTo(c.NewCard);
        }
    }
}
