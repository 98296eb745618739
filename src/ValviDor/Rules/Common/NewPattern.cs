using System;
using System.Collections.Generic;

namespace ValviDor.Rules.Common
{
	/// <summary>
	/// Container of card(s) with specific structure.<br/>
	/// By PairCount
	///		 0 = single<br/>
	///		 1 = pair<br/>
	///		 >1 = tractor<br/>
	///		-1 = none<br/>
	/// </summary>
	public class NewPattern
	{
		/// <summary>
		/// List of cards. (Initialized)
		/// </summary>
		public List<NewCard> Card;
		/// <summary>
		/// Specify the structure.
		/// </summary>
		public int PairCount;

		#region -- Constructors --

		//The Empty Pattern
		public NewPattern()
		{
			// An empty pattern has PairCount -1 and no cards.
			Clear();
		}
		//The Single Pattern
		public NewPattern(NewCard c)
		{
			Clear();
			this.PairCount = 0;
			this.Card.Add(c);
		}
		//Copy Constructor
        public NewPattern(NewPattern p)
        {
			this.PairCount = p.PairCount;
			this.Card = new List<NewCard>(p.Card);
        }
		//A Pair of Cards
		public NewPattern(NewCard c1, NewCard c2)
		{
			// A pair needs two identical cards; mismatched cards throw before any state is set.
			if (!c1.IdenticalTo(c2))
				throw new ArgumentException();
			Clear();
			// Extend on a None pattern sets PairCount to 1 and adds both cards.
			this.Extend(c1, c2);
		}
		//A Tractor
		public NewPattern(int pairCount, List<NewCard> cardList)
		{
			// A tractor needs at least one pair; PairCount 1 behaves as a pair.
			if (pairCount < 1)
				throw new ArgumentOutOfRangeException();
			Clear();
			this.PairCount = pairCount;
			// The list is copied, so later changes to cardList do not reach this pattern.
			this.Card = new List<NewCard>(cardList);
		}

		#endregion


		/// <summary>
		/// Deinitialize, set PairCount = -1
		/// </summary>
		public void Clear()
		{
			Card = new List<NewCard>(25);
			PairCount = -1;
		}
		/// <summary>
		/// Check whether a card contains in this pattern.
		/// </summary>
		/// <param Name="c"></param>
		/// <returns></returns>
		public bool Contains(NewCard c)
		{
			return Card.FindIndex(
				delegate(NewCard x)
				{
					// Reference match, not IdenticalTo; a twin card from another list is not
					// contained.
					return c == x;
				}
			) != -1;
		}
		//not recommended for tractor
		public void Extend(NewCard c1, NewCard c2)
		{
			if (!c1.IdenticalTo(c2))
				throw new ArgumentException();
			// A single cannot grow into a pair by extension.
			if (this.IsSingle())
				throw new InvalidOperationException();
			if (this.IsNone())
				PairCount = 1;
			else
				PairCount++;
			Card.Add(c1);
			Card.Add(c2);
			return;
		}
		/// <summary>
		/// Get the last n card(s) of the pattern.
		/// </summary>
		/// <param Name="n">Number of cards</param>
		/// <returns></returns>
		public List<NewCard> GetLeastNCards(int n)
		{
			if (n < 0)
				throw new ArgumentOutOfRangeException();
			if (n > Card.Count)
				throw new ArgumentException();
			// Returns the tail, for example n = 2 on six cards gives the cards at 4 and 5.
			return Card.GetRange(Card.Count - n, n);
		}

		public bool IsNone()
		{ return (this.PairCount < 0); }
		public bool IsPair()
		{ return (this.PairCount == 1); }
		public bool IsSingle()
		{ return (this.PairCount == 0); }
		/// <summary>
		/// True for pairs too, since a pair has PairCount 1.
		/// </summary>
		public bool IsTractor()
		{ return (this.PairCount > 0); }
		/// <summary>
		/// Unwrap a pattern.
		/// </summary>
		/// <param Name="p"></param>
		/// <returns></returns>
		public void ReplaceWith(NewPattern p)
		{
			// Shares p's list rather than copying it; later changes to either pattern show in
			// both.
			this.Card = p.Card;
			this.PairCount = p.PairCount;
		}

		/// <summary>
		/// Remove several cards from pattern card list from the head card.
		/// </summary>
		public void ShrinkHead(int n)
		{
			if (this.IsNone())
				throw new InvalidOperationException();
			if (n < 1 || n > this.Card.Count)
				throw new ArgumentOutOfRangeException();
			// A multi-pair tractor must lose whole pairs, so an odd n is refused.
			if (this.IsTractor() && this.PairCount > 1 && n % 2 == 1)
				throw new InvalidOperationException();
			this.Card.RemoveRange(0, n);
			// Recounts from what is left: 0 cards gives -1, 1 gives a single, otherwise pairs are
			// cards/2, e.g. 4 cards left give 2.
			this.PairCount = (this.Card.Count <= 0) ? -1 : ((this.Card.Count == 1) ? 0 : this.Card.Count / 2);
		}

		/// <summary>
		/// Remove several cards from pattern card list from the tail card.
		/// </summary>
		public void ShrinkTail(int n)
		{
			if (this.IsNone())
				throw new InvalidOperationException();
			if (n < 1 || n > this.Card.Count)
				throw new ArgumentOutOfRangeException();
			if (this.IsTractor() && this.PairCount > 1 && n % 2 == 1)
				throw new InvalidOperationException();
			this.Card.RemoveRange(this.Card.Count - n, n);
			this.PairCount = (this.Card.Count <= 0) ? -1 : ((this.Card.Count == 1) ? 0 : this.Card.Count / 2);
		}


		/// <summary>
		/// Abstract Shape
		/// </summary>
		public AShape AShape
		{
			get 
			{
				if (this.Card == null || this.Card.Count == 0)
					throw new InvalidOperationException();
				return this.Card[0].AShape;
			}
		}

		/// <summary>
		/// The Pattern Point of the head card
		/// </summary>
		public int HeadPoint
		{
			get 
			{
				if (this.Card == null || this.Card.Count == 0)
					throw new InvalidOperationException();
				return this.Card[0].APoint; 
			}
		}
		/// <summary>
		/// The Pattern Point of the tail card.
		/// </summary>
		public int TailPoint
		{
			get
			{
				if (this.Card == null || this.Card.Count == 0)
					throw new InvalidOperationException();
				return this.Card[this.Card.Count - 1].APoint;
			}
		}
	}
}
