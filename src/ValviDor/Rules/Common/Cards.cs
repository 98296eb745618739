using System.Collections.Generic;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Common
{
    /// <summary>
    /// Cards sorted highest first and split into the five logical shapes by NewCards.
    /// </summary>
    public class Cards
    {
        public List<Card> Card;
        public Shape[] Shape;
        private NewCards newCards;

        public Cards(List<Card> cardList)
        {
            Dictionary<NewCard, Card> cards = new Dictionary<NewCard, Card>(cardList.Count);
            List<NewCard> newCardList = new List<NewCard>(cardList.Count);
            for (int i = 0; i < cardList.Count; ++i)
            {
                cards[cardList[i].NewCard] = cardList[i];
                newCardList.Add(cardList[i].NewCard);
            }
            NewCardList.Sort(newCardList);
            Card = newCardList.ConvertAll(c => cards[c]);
            newCards = new NewCards(newCardList);
            Shape = new Shape[5];
            for (int i = 0; i < 5; ++i)
                Shape[i] = new Shape(newCards.Shape[i], cards);
        }

        /// <summary>
        /// The one shape holding cards; throws when there is none or more than one.
        /// </summary>
        public Shape GetOnlyShape()
        {
            return Shape[(int)newCards.GetOnlyShape().AShape];
        }
    }
}
