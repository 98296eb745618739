using System;
using System.Collections.Generic;
using System.Text;

using ValviDor.Rules.Common;

namespace ValviDor.Rules.Util
{
	/// <summary>
	/// Utility functions through working with List&lt;NewCard&gt;
	/// </summary>
	public static class NewCardList
	{
		/// <summary>
		/// Find the index of a card instance in this card list.
		/// </summary>
		/// <param Name="c"></param>
		/// <returns>Index of the specified card instance or -1 if not in this list.</returns>
		public static int FindIndex(List<NewCard> cs, NewCard c)
		{
			// Matches by reference, so an equal-looking card from another list is not found.
			return cs.FindIndex(new Predicate<NewCard>(
				delegate(NewCard x)
				{
					return c == x;
				}
			));
		}

		/// <summary>
		/// Positional comparison: both lists must already be in the same order for equal hands to
		/// match.
		/// </summary>
		public static bool Identical(List<NewCard> cs1, List<NewCard> cs2)
		{
			if (cs1.Count != cs2.Count)
				return false;
			for (int i = 0; i < cs1.Count; ++i)
				if (!cs1[i].IdenticalTo(cs2[i]))
					return false;
			return true;
		}

		public static void Sort(List<NewCard> Card)
		{
			// Orders by descending Sequence, then ascending Index when Sequence ties.
			Card.Sort(SortClass.sort.SortFun);
		}
		/// <summary>
		/// Concatenate the text of every card in the list.
		/// </summary>
		/// <returns></returns>
		public static string ToString(List<NewCard> Card)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Card.Count; ++i)
			{
				sb.Append(Card[i].ToString());
			}
			return sb.ToString();
		}
		[Serializable]
		class SortClass
		{
			public static Comparison<NewCard> ComparisonCards;
			
			public static readonly SortClass sort = new SortClass();

            /// <summary>
            /// Parameters are swapped on purpose: comparing a to b yields descending Sequence
            /// order.
            /// </summary>
            public int SortFun(NewCard b, NewCard a)
            {
                int c = a.Sequence.CompareTo(b.Sequence);
                if (c == 0)
                {
                    // Tie on Sequence falls back to ascending Index so the order is stable and
                    // total.
                    c = b.Index.CompareTo(a.Index);
                }
                return c;
            }
		}

	}
}
