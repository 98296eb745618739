using System;
using System.Collections.Generic;
using System.Text;

using ValviDor.Rules.Common;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Util
{
	/// <summary>
	/// Utility functions which works on List&lt;NewPattern&gt;.
	/// </summary>
	public static class NewPatternList
	{
		/// <summary>
		/// Break down the first List argument to match the second argument,
		/// aInput.CardCount must equal to bInput.CardCount.
		/// </summary>
		/// <param Name="aInput"></param>
		/// <param Name="bInput"></param>
		/// <returns></returns>
		public static List<NewPattern> Breakdown(List<NewPattern> aInput, List<NewPattern> bInput)
		{
			// A must be able to cover every non-single group of B before it is split.
			if (!SurpassByLength(aInput, bInput))
				throw new InvalidOperationException();
			if (CardCount(aInput) != CardCount(bInput))
				throw new ArgumentException();
						
			// Works on copies, since ShrinkHead and RemoveAt alter the patterns.
			List<NewPattern> A = DeepCopy(aInput);
			List<NewPattern> B = DeepCopy(bInput);
			SortByLength(A);
			SortByLength(B);
			// Singles of B are counted first and then removed; they are filled from leftovers in
			// phase II.
			int selfSingleCount = 0;
			for (int i = 0; i < B.Count; ++i)
				if (B[i].IsSingle())
					++selfSingleCount;
			B.RemoveAll(SortClass.pp1 ?? (SortClass.pp1 = new Predicate<NewPattern>(SortClass.sort.Breakdown)));
			
			List<NewPattern> output = new List<NewPattern>(bInput.Count);

			//Phase I
			for (int iB = 0; iB < B.Count; ++iB)
			{
				bool breakSucceed = false;
				for (int iA = 0; iA < A.Count; ++iA)
				{
					// A is sorted longest first, so the first match is the longest group that can
					// cover B[iB].
					if (A[iA].PairCount >= B[iB].PairCount)
					{
						List<NewCard> list = A[iA].Card.GetRange(0, B[iB].Card.Count);
						NewPattern p = new NewPattern(B[iB].PairCount, list);
						output.Add(p);
						// Takes B's cards from the head of A's group; the remainder stays for
						// later groups.
						A[iA].ShrinkHead(B[iB].Card.Count);
						if (A[iA].IsNone())
							A.RemoveAt(iA);
						// Re-sorted because shrinking can change where the group belongs in the
						// order.
						SortByLength(A);
						breakSucceed = true;
						break;
					}
				}
				if (!breakSucceed)
					throw new UnreachableException();
			}

			// Leftover cards must exactly cover the singles removed from B.
			if (CardCount(A) != selfSingleCount)
				throw new UnreachableException();

			//Phase II (remained)
			
			for (int x = 0; x < A.Count; ++x)
			{
				for (int y = 0; y < A[x].Card.Count; ++y)
				{
					NewPattern p = new NewPattern(A[x].Card[y]);
					output.Add(p);
				}
			}
			return output;
		}

		/// <summary>
		/// Count all the card(s) of patterns in the pattern list.
		/// </summary>
		/// <param Name="patts"></param>
		/// <returns></returns>
		public static int CardCount(List<NewPattern> patts)
		{
			int cards = 0;
			for (int i = 0; i < patts.Count; ++i)
				cards += patts[i].Card.Count;
			return cards;
		}

		/// <summary>
		/// Compare the arguments with given structural identical rule.<br/>
		/// They must be identical about shape (or unshape) & pattern.
		/// Comparison is acheived by comparing the highest pattern in the given patterns.
		/// </summary>
		/// <param Name="p1"></param>
		/// <param Name="p2"></param>
		/// <returns></returns>
		public static int CompareIdentical(List<NewPattern> aInput, List<NewPattern> bInput)
		{
			if (!IdenticalByLength(aInput, bInput))
				throw new ArgumentException();
			// Names are crossed: A holds bInput and B holds aInput, so the result compares
			// aInput's top card against bInput's.
			List<NewPattern> A = new List<NewPattern>(bInput);
			List<NewPattern> B = new List<NewPattern>(aInput);
			SortByLength(A);
			SortByLength(B);
			// Only the head card of the longest, highest group decides the result.
			return B[0].Card[0].Weight.CompareTo(A[0].Card[0].Weight);
		}

		/// <summary>
		/// Copy NewPattern list
		/// </summary>
		/// <param Name="p"></param>
		/// <returns></returns>
		public static List<NewPattern> DeepCopy(List<NewPattern> p)
		{
			List<NewPattern> list = new List<NewPattern>(p.Count);
			for (int i = 0; i < p.Count; ++i)
				list.Add(new NewPattern(p[i]));
			return list;
		}

		/// <summary>
		/// Check whether two NewPattern lists are identical.
		/// </summary>
		/// <param Name="p1"></param>
		/// <param Name="p2"></param>
		/// <returns></returns>
		public static bool IdenticalByLength(List<NewPattern> p1, List<NewPattern> p2)
		{
			// Null or empty input throws instead of returning false.
			if (p1 == null || p2 == null || p1.Count == 0 || p2.Count == 0)
				throw new ArgumentException();
			if (p1.Count != p2.Count)
				return false;
			List<NewPattern> A = new List<NewPattern>(p1);
			List<NewPattern> B = new List<NewPattern>(p2);
			SortByLength(A);
			SortByLength(B);
			for (int i = 0; i < A.Count; ++i)
				if (A[i].PairCount != B[i].PairCount)
					return false;
			return true;
		}

		/// <summary>
		/// Sort NewPattern list in highest hand order
		/// </summary>
		/// <param Name="patts"></param>
		public static void SortByHighhand(List<NewPattern> patts)
		{
			if (patts == null)
				throw new ArgumentException();
			patts.Sort(SortClass.cp2 ?? (SortClass.cp2 = new Comparison<NewPattern>(SortClass.sort.SortByHighhand)));
			return;
		}
		/// <summary>
		/// Move all NewPattern with PairCount==0 to the end, 
		/// descending order from most 
		/// </summary>
		/// <param Name="patts"></param>
		public static void SortByLength(List<NewPattern> patts)
		{
			if (patts == null)
				throw new ArgumentException();
			if (patts.Count == 0)
				return;
			// Delegate is cached in a static field so each call reuses it.
			patts.Sort(SortClass.cp1 ?? (SortClass.cp1 = new Comparison<NewPattern>(SortClass.sort.SortByLength)));
			return;
		}

		/// <summary>
		/// Check whether the first argument is structuraly greater 
		/// than the second argument.
		/// </summary>
		/// <param Name="aInput"></param>
		/// <param Name="bInput"></param>
		/// <returns></returns>
		public static bool SurpassByLength(List<NewPattern> aInput, List<NewPattern> bInput)
		{
			bool aNull = aInput == null || aInput.Count == 0;
			bool bNull = bInput == null || bInput.Count == 0;
			// Empty covers empty; something covers nothing; nothing never covers something.
			if (aNull && bNull) 
				return true;
			if (aNull && !bNull)
				return false;
			if (!aNull && bNull)
				return true;
			List<NewPattern> A = DeepCopy(aInput);
			List<NewPattern> B = DeepCopy(bInput);
			SortByLength(A);
			SortByLength(B);
			// Singles in B are dropped: any leftover card can cover a single.
			B.RemoveAll(SortClass.pp2 ?? (SortClass.pp2 = new Predicate<NewPattern>(SortClass.sort.SurpassByLength)));
			for (int n = 0; n < B.Count; ++n)
			{
				bool singleB = false;
				for (int m = 0; m < A.Count; ++m)
				{
					// Greedy: each group of B takes the longest group in A that has enough pairs.
					if (A[m].PairCount >= B[n].PairCount)
					{
						// Uses the copies, so the caller's patterns are unchanged.
						A[m].ShrinkHead(B[n].Card.Count);
						if (A[m].IsNone())
							A.RemoveAt(m);
						SortByLength(A);
						singleB = true;
						break;
					}
				}
				if (!singleB)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Debug only, declare me weak if you somehow find use for this function
		/// </summary>
		/// <param Name="patts"></param>
		/// <returns></returns>
		public static string ToString(List<NewPattern> patts)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			foreach (NewPattern p in patts)
			{
				sb.AppendFormat("#{0}){1} , ", i++, p.ToString());
			}
			return sb.ToString();
		}


		[Serializable]
		class SortClass
		{
			public static Predicate<NewPattern> pp1;
			public static Predicate<NewPattern> pp2;
			public static Comparison<NewPattern> cp1;
			public static Comparison<NewPattern> cp2;
			
			public static readonly SortClass sort = new SortClass();

			internal bool Breakdown(NewPattern x) { return x.IsSingle(); }

			/// <summary>
			/// Like the card sort: descending head Sequence, ties by ascending head Index.
			/// </summary>
			internal int SortByHighhand(NewPattern b, NewPattern a)
            {
                int c = a.Card[0].Sequence.CompareTo(b.Card[0].Sequence);
                if (c == 0)
                {
                    c = b.Card[0].Index.CompareTo(a.Card[0].Index);
                }
                return c;
            }

			internal int SortByLength(NewPattern b, NewPattern a)
            {
                // More pairs sort first, so singles end up last.
                if (a.PairCount != b.PairCount)
                {
                    return a.PairCount.CompareTo(b.PairCount);
                }
                int c = a.Card[0].Sequence.CompareTo(b.Card[0].Sequence);
                if (c == 0)
                {
                    c = b.Card[0].Index.CompareTo(a.Card[0].Index);
                }
                return c;
            }

			internal bool SurpassByLength(NewPattern x) 
			{ return x.IsSingle(); }
		}
	}
}
