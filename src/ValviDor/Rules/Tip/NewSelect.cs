/*
 * Works out which hand cards to select when the player touches one card while following a lead.
 * SingleEx copies each card's bSelect flag, gets a SelectBehavior for each hand position from
 * Single, and writes back Select or Unselect, leaving None unchanged. Single selects a run of
 * pairs around the touched card when the lead is one pair or tractor. Otherwise a
 * FallbackException reaches its catch and only the touched card toggles.
 */
using System;
using System.Collections.Generic;

using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Tip
{
	public static class NewSelect
	{
		public static void SingleEx(
			int[] firstDeal,
			Interfaces.IUpCard[] myAllHandCard,
			int touchIndex,
			byte trumpShp,
			byte trumpPt
		)
		{
			List<Common.Card> first = Adapter.Input.Int.CardList(firstDeal, trumpShp, trumpPt);
			List<Common.NewCard> hand = Adapter.Input.NewUpCard.CardList(myAllHandCard, trumpShp, trumpPt);
			bool[] already_selected = new bool[myAllHandCard.Length];
			for (int i = 0; i < myAllHandCard.Length; ++i)
				already_selected[i] = myAllHandCard[i].bSelect;

			SelectBehavior[] act = Single(first, hand, already_selected, touchIndex);
			for (int i = 0; i < act.Length; ++i)
			{
				switch (act[i])
				{
					default:
						break;
					case SelectBehavior.Unselect:
						myAllHandCard[i].bSelect = false;
						break;
					case SelectBehavior.Select:
						myAllHandCard[i].bSelect = true;
						break;
				}
			}
			return;
		}

		/// <summary>
		/// Thrown inside Single to jump to its catch, which falls back to toggling the touched
		/// card.
		/// </summary>
		class FallbackException : System.Exception
		{
			public FallbackException()
			{}
		}

		struct Range
		{
			public int lbb;
			public int ubb;
		}

		static bool AllUnselected(bool[] already_selected)
		{
			for (int i = 0; i < already_selected.Length; ++i)
				if (already_selected[i])
					return false;
			return true;
		}

		static SelectBehavior[] ByPattern(
			Common.Pattern patt, 
			List<Common.Card> hand, 
			int index, 
			bool[] already_selected, 
			SelectBehavior unselected_behavior = SelectBehavior.None
		)
		{
			SelectBehavior[] actions = new SelectBehavior[hand.Count];
			for (int i = 0; i < actions.Length; ++i)
				actions[i] = unselected_behavior;
			// The touched card sets the direction: if it is selected, the matched cards are
			// unselected; if not, they are selected.
			SelectBehavior op = (already_selected[index]) ? SelectBehavior.Unselect : SelectBehavior.Select;
			for (int iP = 0; iP < patt.Card.Count; ++iP)
				for (int iH = 0; iH < hand.Count; ++iH)
					if (patt.Card[iP].IdenticalTo(hand[iH]) && actions[iH] == SelectBehavior.None)
					{
						actions[iH] = op;
						break;
					}
			return actions;
		}

		static bool ContainsSingle(List<Common.Pattern> patts)
		{
			for (int i = 0; i < patts.Count; ++i)
				if (patts[i].IsSingle())
					return true;
			return false;
		}

		static List<Common.Card> Filter(List<Common.Card> cards, bool[] critiria, bool reversed = false)
		{
			List<Common.Card> filteredCards = new List<Common.Card>(cards.Count);
			// XOR with reversed keeps cards whose flag is set, or those whose flag is clear when
			// reversed is true.
			for (int i = 0; i < cards.Count; ++i)
				if (critiria[i] ^ reversed)
					filteredCards.Add(cards[i]);
			return filteredCards;
		}

		/// <summary>
		/// lbb is the first hand position identical to the pattern's first card, and ubb is the
		/// last position identical to its last card.
		/// </summary>
		static Range GetRange(List<Common.Card> hand, Common.Pattern patt)
		{
			Range range;
			range.lbb = -1;
			for (int i = 0; i < hand.Count; ++i)
			{
				if (hand[i].IdenticalTo(patt.Card[0]))
				{
					range.lbb = i;
					break;
				}
			}
			if (range.lbb < 0)
				throw new UnreachableException();
			
			range.ubb = -1;
			for (int i = hand.Count - 1; i >= 0; --i)
			{
				if (hand[i].IdenticalTo(patt.Card[patt.Card.Count - 1]))
				{
					range.ubb = i;
					break ;
				}
			}
			if (range.ubb < 0)
				throw new UnreachableException();
			return range;
		}

		static SelectBehavior[] MinimalTractorByRange(
			Common.NewPattern range,
			int pairs_required,
			List<Common.NewCard> hand,
			int index,
			bool[] already_selected,
			SelectBehavior unselected_behavior = SelectBehavior.None
		)
		{
			Range r;

			// delta1 counts pairs from the run's head to the touched card, and delta2 is the
			// largest start offset that still fits pairs_required. Taking the smaller keeps the
			// window inside the run. Example: run at positions 4..11, two pairs required, touch at
			// 11 gives delta1 3 and delta2 2, so positions 8..11 are selected.
			int delta1 = (index - range.Card[0].Index) / 2;
			int delta2 = ((range.Card[range.Card.Count - 1].Index - range.Card[0].Index) + 1) / 2 - pairs_required;
			int delta = (delta2 < delta1) ? delta2 : delta1;

			r.lbb = range.Card[0].Index + delta * 2;
			r.ubb = r.lbb + pairs_required * 2 - 1;

			SelectBehavior[] ret = new SelectBehavior[hand.Count];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = unselected_behavior;
			// The run is taken as contiguous positions from its first card's Index to its last, so
			// all of it is cleared before the window is selected.
			for (int i = range.Card[0].Index; i <= range.Card[range.Card.Count - 1].Index; ++i)
				ret[i] = SelectBehavior.Unselect;
			for (int i = r.lbb; i <= r.ubb; ++i)
				ret[i] = SelectBehavior.Select;
			return ret;
		}

		public static SelectBehavior[] Single(
			List<Common.Card> first,
			List<Common.NewCard> hand,
			bool[] already_selected,
			int index
		)
		{
			try
			{
				if (first == null || first.Count == 0)
					throw new FallbackException();
				else if (first.Count == 1)
					return Untouched(hand, index, already_selected, SelectBehavior.Unselect);
				else if (already_selected[index])
					throw new FallbackException();
				
				Common.Shape shape = new Common.Cards(first).GetOnlyShape();
				Common.NewShape hShape = new Common.NewCards(hand).Shape[(int)shape.AShape];
				if (hand[index].AShape != shape.AShape)
					throw new FallbackException();
				
				Common.Pattern patt = shape.Pattern[0];
				// Only a lead made of exactly one pair or tractor gets run selection.
				if (
					shape.Pattern.Count != 1 ||
					(!patt.IsPair() && !patt.IsTractor())
				)
				{
					throw new FallbackException();
				}
				
				for (int i = 0; i < hShape.Pattern.Count; ++i)
				{
					Common.NewPattern hp = hShape.Pattern[i];
					// The hand run holding the touched card must have at least as many pairs as
					// the lead.
					if (hp.Contains(hand[index]) && hp.PairCount >= patt.PairCount)
						return MinimalTractorByRange(hp, patt.PairCount, hand, index, already_selected, SelectBehavior.Unselect);
				}
				throw new FallbackException();
			}
			catch (FallbackException)
			{
				return Untouched(hand, index, already_selected);
			}
		}

		static SelectBehavior[] Untouched(
			List<Common.NewCard> hand,
			int index,
			bool[] already_selected,
			SelectBehavior unselected_behavior = SelectBehavior.None
		)
		{
			SelectBehavior[] actions = new SelectBehavior[hand.Count];
			for (int i = 0; i < actions.Length; ++i)
				actions[i] = unselected_behavior;
			// Toggles the touched position, while every other position keeps unselected_behavior.
			actions[index] = already_selected[index] ? SelectBehavior.Unselect : SelectBehavior.Select;
			return actions;
		}
	}
}
