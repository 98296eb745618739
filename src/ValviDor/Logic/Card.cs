/*
 * Groups one shape's cards into playable patterns: singles, pairs of identical cards, and
 * tractors, which are runs of pairs whose APoint falls by one per pair. InterlacedPatterns fills a
 * table of every candidate, indexed by pair count. Pattern stores one combination as an ordered
 * card list plus a PairCount tag, and the Patterns extensions sort and compare lists of them. Head
 * and tail points come from the first and last cards, so card order within a pattern matters.
 */
using System.Collections.Generic;
using System.Text;

namespace ValviDor.Logic
{
    public class InterlacedPatterns
    {
        /// <summary>
        /// Slot 0 holds singles, slot 1 pairs, and slot n tractors of n pairs; overlapping
        /// candidates are all kept.
        /// </summary>
        public List<Pattern>[] Pattern;

        public InterlacedPatterns(Shape shape)
        {
            List<Card> cs = shape.Card;
            // k cards hold at most k/2 pairs, so 7 cards give slots 0 to 3.
            Pattern = new List<Pattern>[(cs.Count / 2) + 1];
            for (var i = 0; i < Pattern.Length; i++) Pattern[i] = new List<Pattern>(cs.Count);

            for (var i = 0; i < cs.Count; i++) Pattern[0].Add(new Pattern(cs[i])); //add in singles
            // Only neighbours are compared, so identical cards must be adjacent. A match skips
            // both cards, so three identical cards give one pair.
            for (var i = 0; i + 1 < cs.Count;)
            {//add in candidate pairs
                if (cs[i].IdenticalTo(cs[i + 1]))
                {
                    Pattern[1].Add(new Pattern(cs[i], cs[i + 1]));
                    i += 2;
                }
                else
                {
                    i += 1;
                }
            }
            // add in candidate tractors
            List<Pattern> pairs = Pattern[1];
            for (var depth = 2; depth <= pairs.Count; depth++) //tractor of depth n, n is 1-based
            {
                //this is a simple state machine to ensure the next pair is in the head position
                Pattern tractor = new Pattern(1, pairs[0].Card); // tractor starts out being a single pair
                for (var i = 1; i < pairs.Count;)
                { //start from 1 because tractor head starts from index 0
                    // With pairs at points 9, 8, 7 and depth 2, the pair at 8 extends the tractor
                    // and adds [9,8]. The pair at 7 extends it to three pairs, and
                    // GetLeastNCards(4) adds [8,7].
                    if (pairs[i].HeadPoint == tractor.TailPoint - 1)
                    {//pair is in tail position
                        tractor.Extend(pairs[i].Card[0], pairs[i].Card[1]);
                        // The Pattern(int, List) constructor copies its list, so extending the
                        // running tractor never alters the stored pairs or tractors.
                        if (tractor.PairCount >= depth) Pattern[depth].Add(new Pattern(depth, tractor.GetLeastNCards(depth * 2)));
                    }
                    else if (pairs[i].HeadPoint == tractor.TailPoint)
                    {//pair is also in tail position, but serves better as head. 

                    }
                    else
                    {//tractor is simply broken in the middle
                        tractor = new Pattern(1, pairs[i].Card);
                    }
                    //to save a lot of space, we don't create a lot of new pair. We just refer to the pair that's already there, which is fixed, not broken by user action
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// PairCount -1 means none, 0 a single, 1 a pair, and above 1 a tractor of that many pairs.
    /// </summary>
    public class Pattern
    {
        public List<Card> Card;
        public int PairCount;

        public Pattern() { Clear(); }
        public Pattern(Pattern p)
        {
            PairCount = p.PairCount;
            Card = new List<Card>(p.Card);
        }

        public Pattern(Card c) { Clear(); PairCount = 0; Card.Add(c); }

        public Pattern(Card c1, Card c2)
        {
            if (!c1.IdenticalTo(c2)) throw new System.ArgumentException();
            Clear();
            Extend(c1, c2);
        }

        /// <summary>
        /// The list is copied, but its length is not checked against pairCount.
        /// </summary>
        public Pattern(int pairCount, List<Card> cardList)
        {
            if (pairCount < 1) throw new System.ArgumentOutOfRangeException();
            Clear();
            PairCount = pairCount;
            Card = new List<Card>(cardList);
        }

        public AShape AShape
        {
            get
            {
                if (Card == null || Card.Count == 0) throw new System.InvalidOperationException();
                return Card[0].AShape;
            }
        }

        public int HeadPoint
        {
            get
            {
                if (Card == null || Card.Count == 0) throw new System.InvalidOperationException();
                return Card[0].APoint;
            }
        }

        public int TailPoint
        {
            get
            {
                if (Card == null || Card.Count == 0) throw new System.InvalidOperationException();
                return Card[Card.Count - 1].APoint;
            }
        }

        //-1 or below
        public bool IsNone() { return PairCount < 0; }

        public bool IsSingle() { return PairCount == 0; }

        public bool IsPair() { return PairCount == 1; }

        /// <summary>
        /// True for pairs too, as any PairCount above 0 counts.
        /// </summary>
        public bool IsTractor() { return PairCount > 0; }

        public void Clear()
        {
            Card = new List<Card>(25);
            PairCount = -1;
        }

        /// <summary>
        /// Shares p's list rather than copying it, so later changes through either pattern affect
        /// both.
        /// </summary>
        public void ReplaceWith(Pattern p) { Card = p.Card; PairCount = p.PairCount; }

        public bool Contains(Card c)
        {
            // Matches by reference, so an identical but distinct card object is not found.
            return Card.FindIndex(x => object.ReferenceEquals(c, x)) != -1;
        }

        public void Extend(Card c1, Card c2)
        {
            if (!c1.IdenticalTo(c2)) throw new System.ArgumentException();
            // A single cannot grow into a pair; a none pattern jumps straight to one pair.
            if (IsSingle()) throw new System.InvalidOperationException();
            if (IsNone()) PairCount = 1; //one pair
            else PairCount++;
            Card.Add(c1);
            Card.Add(c2);
        }

        public void ShrinkTail(int n)
        {
            if (IsNone()) throw new System.InvalidOperationException();
            if (n < 1 || n > Card.Count) throw new System.ArgumentOutOfRangeException();
            // Tractors of two or more pairs lose whole pairs only; a pair may drop one card and
            // become a single.
            if (IsTractor() && PairCount > 1 && n % 2 == 1) throw new System.InvalidOperationException();
            Card.RemoveRange(Card.Count - n, n);
            // 6 cards shrunk by 2 leave 4, giving PairCount 2. Removing every card leaves
            // PairCount 0 and an empty list, on which HeadPoint throws.
            PairCount = (Card.Count == 1 ? 0 : Card.Count / 2);
        }

        public List<Card> GetLeastNCards(int n)
        {
            if (n < 0) throw new System.ArgumentOutOfRangeException();
            if (n > Card.Count) throw new System.ArgumentException();
            return Card.GetRange(Card.Count - n, n);
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            switch (PairCount)
            {
                case -1: s.Append("None"); break;
                case 0: s.Append("Sngl"); break;
                case 1: s.Append("Pair"); break;
                default: s.AppendFormat("T{0}", PairCount); break;
            }
            if (!IsNone())
            {
                s.Append(": ");
                if (!IsSingle())
                {
                    s.AppendFormat("[{0}-{1}] ", Card[0].Apperal, Card[Card.Count - 1].Apperal);
                    s.AppendFormat("[AP:{0}-{1}] ", HeadPoint, TailPoint);
                }
                else
                    s.AppendFormat("[AP:{0}] ", HeadPoint);
                s.Append(CardList.ToString(Card));
            }
            return s.ToString();
        }
    }

    public static class Patterns
    {
        /// <summary>
        /// Compares only the multiset of pair counts, sorting copies so callers keep their order;
        /// null or empty input throws rather than returning false.
        /// </summary>
        public static bool IdenticalByLength(List<Pattern> p1, List<Pattern> p2)
        {
            if (p1 == null || p2 == null || p1.Count == 0 || p2.Count == 0) throw new System.ArgumentException();
            if (p1.Count != p2.Count) return false;
            List<Pattern> pp1 = new List<Pattern>(p1), pp2 = new List<Pattern>(p2);
            pp1.SortByLength();
            pp2.SortByLength(); //order doesn't matter, just PairCount
            for (var i = 0; i < pp1.Count; i++) if (pp1[i].PairCount != pp2[i].PairCount) return false;
            return true;
        }

        /// <summary>
        /// Parameters are declared as (b, a), giving decreasing order: higher PairCount first, then
        /// higher first-card Sequence, then lower first-card Index.
        /// </summary>
        public static void SortByLength(this List<Pattern> Patterns)
        {
            if (Patterns == null) throw new System.ArgumentException();
            Patterns.Sort(
                delegate (Pattern b, Pattern a)
                {//decreasing
                    if (a.PairCount != b.PairCount) return a.PairCount.CompareTo(b.PairCount);
                    int result = a.Card[0].Sequence.CompareTo(b.Card[0].Sequence);
                    if (result == 0) result = b.Card[0].Index.CompareTo(a.Card[0].Index);
                    return result;
                }
            );
        }

        public static void SortByHighhand(this List<Pattern> Patterns)
        {
            if (Patterns == null) throw new System.ArgumentException();
            Patterns.Sort(
                delegate (Pattern b, Pattern a)
                {//decreasing
                    int result = a.Card[0].Sequence.CompareTo(b.Card[0].Sequence);
                    if (result == 0) result = b.Card[0].Index.CompareTo(a.Card[0].Index);
                    return result;
                }
            );
        }

        /// <summary>
        /// Because it is named ToString, it is reached only by a static call such as
        /// Patterns.ToString(list), since list.ToString() binds to the instance method.
        /// </summary>
        public static string ToString(this List<Pattern> Patterns)
        {
            StringBuilder s = new StringBuilder();
            int i = 0;
            foreach (var p in Patterns) s.AppendFormat("#{0}){1} , ", i++, p.ToString());
            return s.ToString();
        }
    }
}
