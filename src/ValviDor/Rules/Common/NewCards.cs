using System;
using System.Collections.Generic;

using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Common
{
	/// <summary>
	/// Represent a player's hand card, <br/>
	/// classify and organize the cards into the structure as required by game rules.
	/// </summary>
	public class NewCards
	{
		/// <summary>
		/// Naive card list (Initialized)
		/// </summary>
		public List<NewCard> Card;
		/// <summary>
		/// Organized shape list (Initialized)
		/// </summary>
		public NewShape[] Shape;

        /// <summary>
        /// Assumes cardList is already grouped by AShape; a shape split into two runs keeps only
        /// its last run.
        /// </summary>
        public NewCards(List<NewCard> cardList)
        {
			Card = cardList;
			// Five slots, one per AShape value; the AShape enum values must stay within 0..4.
			Shape = new NewShape[5];
			int start = 0;
			while (start < Card.Count)
			{
				int head = start;
				AShape shape = Card[start].AShape;
				while (start < Card.Count && Card[start].AShape == shape) { ++start; }
				int count = start - head;
				// Each run of equal AShape becomes one NewShape; for example cards 3..6 of one
				// shape give head 3, count 4.
				Shape[(int)shape] = new NewShape(Card, head, count);
			}
			// Shapes absent from the hand still get an empty NewShape, so callers never see null
			// slots.
			for (int i = 0; i < 5; ++i) 
				if (Shape[i] == null)
					Shape[i] = new NewShape((AShape)i);
        }

		/// <summary>
		/// Get the only shape in Shape array.
		/// </summary>
		/// <returns></returns>
		public NewShape GetOnlyShape()
		{
			NewShape only = null;
			for (int i = 0; i < 5; ++i) 
			{
				// Empty slots are skipped, so exactly one non-empty shape is required.
				if (Shape[i] != null && Shape[i].Card.Count != 0)
				{
					if (only != null)
						throw new InvalidOperationException(ExceptionText.ARGUMENT_MULTI_SHAPE_CARDS);
					else
						only = Shape[i];
				}
			}
			if (only == null)
				throw new ArgumentException(ExceptionText.ARGUMENT_CARD_LIST_EMPTY);
			return only;
		}
		/// <summary>
		/// Check whether two card groups are identical
		/// </summary>
		/// <param Name="cards"></param>
		/// <returns></returns>
		public bool Identical(NewCards cards)
		{
			if (cards == null)
				return false;
			// Positional comparison: both hands must be in the same order for a match.
			if (this.Card.Count != cards.Card.Count)
				return false;
			for (int i = 0; i < this.Card.Count; ++i)
				if (!this.Card[i].IdenticalTo(cards.Card[i]))
					return false;
            return true;
        }

		/// <summary>
		/// How many shape type(s) of the group contains
		/// </summary>
		public int ShapeCount
		{
			get
			{
				int count = 0;
				for (int i = 0; i < 5; ++i)
					if (Shape[i] != null && Shape[i].Card.Count > 0)
						++count;
				return count;
			}
		}
	}

}
