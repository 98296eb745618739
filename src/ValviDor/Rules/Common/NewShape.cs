using System;
using System.Collections.Generic;

using ValviDor.Rules.Exception;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Common
{
	/// <summary>
	/// Micro utility for manage cards with same abstract shape.
	/// </summary>
	public class NewShape
	{
		/// <summary>
		/// the abstract shape
		/// </summary>
		public AShape AShape{get;private set;}
		/// <summary>
		/// card list
		/// </summary>
		public List<NewCard> Card;
		/// <summary>
		/// pattern list
		/// </summary>
		public List<NewPattern> Pattern;

		/// <summary>
		/// construct with only recording the shape
		/// </summary>
		/// <param Name="shape"></param>
		public NewShape(AShape shape)
		{
			this.AShape = shape;
			this.Card = new List<NewCard>();
			this.Pattern = new List<NewPattern>();
		}
		public NewShape(NewShape s)
		{
			this.AShape = s.AShape;
			// Copies the lists but shares the NewCard and NewPattern objects inside them.
			this.Card = s.Card.GetRange(0, s.Card.Count);
			this.Pattern = s.Pattern.GetRange(0, s.Pattern.Count);
		}

		/// <summary>
		/// Add card(s) with same shape, record & sort, break down into patterns when card count is larger than 1.
		/// </summary>
		/// <param Name="card"></param>
		public NewShape(List<NewCard> cards, int startFrom = 0, int selectCount = -1)
		{
			// selectCount -1 means all cards from startFrom to the end; zero is refused.
			if (cards == null || cards.Count == 0 || selectCount == 0)
				throw new ArgumentException("Card list is null");
			if (selectCount == -1)
				selectCount = cards.Count - startFrom;
			AShape? s = null;

			this.Card = new List<NewCard>(selectCount);
			// Cards past the end of the list throw from the indexer rather than being clamped.
			for (int i = startFrom; i < startFrom + selectCount; ++i)
			{
				NewCard c = cards[i];
				if (s == null)
					s = c.AShape;
				else if (c.AShape != s)
					throw new ArgumentException("Card with same abstract shape required.");
				this.Card.Add(c);
			}
			// s is always set here, because at least one card was read.
			this.AShape = s.Value;

			//add to patterns
			CardListToPatternList();
		}

        private void CardListToPatternList()
        {
			List<NewPattern> patterns = new List<NewPattern>(this.Card.Count);

			// Assumes Card is sorted so identical cards sit next to each other.
			int i = 0;
			var tractor = new NewPattern();
			var candidatePair = new NewPattern();
			while (i < this.Card.Count)
			{
				candidatePair.Clear();
				candidatePair.Card.Add(this.Card[i]);
				// Two adjacent identical cards form a pair and consume both positions.
				if ((i + 1 < this.Card.Count) && Card[i].IdenticalTo(this.Card[i + 1]))
				{
					candidatePair.PairCount = 1;
					candidatePair.Card.Add(this.Card[i + 1]);
					i += 2;
				}
				else
				{
					candidatePair.PairCount = 0;
					i += 1;
				}
				// First group seeds the running tractor.
				if (tractor.IsNone())
					tractor.ReplaceWith(candidatePair);
				else if (candidatePair.IsPair() &&
					tractor.IsTractor() &&
					candidatePair.HeadPoint == tractor.TailPoint - 1
				)
				{
					tractor.Card.Add(candidatePair.Card[0]);
					tractor.Card.Add(candidatePair.Card[1]);
					++tractor.PairCount;
				}
				else if (
					candidatePair.IsPair() &&
					tractor.IsTractor() &&
					candidatePair.HeadPoint == tractor.TailPoint
				)
				{
					patterns.Add(candidatePair);
					// Fresh object, because the added candidatePair must not be cleared on the
					// next loop.
					candidatePair = new NewPattern();
				}
				else
				{
					// Anything else closes the current run and starts a new one from the
					// candidate.
					patterns.Add(tractor);
					tractor = new NewPattern();
					// ReplaceWith shares candidatePair's list; the next Clear gives candidatePair
					// a new list, so the tractor keeps its cards.
					tractor.ReplaceWith(candidatePair);
				}
			}
			// The last run is still open after the loop and must be flushed.
			if (!tractor.IsNone())
			{
				patterns.Add(tractor);
				tractor = null;
			}

			//sort in highest first order
			NewPatternList.SortByHighhand(patterns);
			this.Pattern = patterns;
        }

		/// <summary>
		/// Get specified pattern this card belongs to.
		/// Will throw exception if not found.
		/// </summary>
		/// <param Name="c"></param>
		/// <returns></returns>
		public NewPattern GetPatternWithCard(NewCard c)
		{
			for (int iPattern = 0; iPattern < Pattern.Count; ++iPattern)
				if (Pattern[iPattern].Contains(c))
					return Pattern[iPattern];
			//normally not reach at here
			throw new ArgumentException("No pattern contains specified card");
		}

		/// <summary>
		/// Remove a specified card from list.
		/// </summary>
		/// <param Name="card"></param>
		public void Remove(NewCard card)
		{
			// Reference match; Pattern is not updated when cards are removed.
			int index = this.Card.FindIndex(
				delegate(NewCard x)
				{ return card == x; }
			);
			if (index != -1)
				this.Card.RemoveAt(index);
		}

		/// <summary>
		/// Remove several specified cards from list.
		/// </summary>
		/// <param Name="cards"></param>
		public void Remove(List<NewCard> cards)
		{
			for (int i = 0; i < cards.Count; ++i)
				Remove(cards[i]);
		}

		public int CardCount
		{
			get{ return Card.Count; }
		}
	}

}
