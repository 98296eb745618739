/*
 * Builds candidate card selections for following a led shape and for leading. Follow.Solve runs a
 * depth-first search on an explicit stack. Each FollowProgress holds the cards picked so far, the
 * cards still in hand and the lead patterns still owed; its Solve either records a finished
 * selection or pushes child states that answer the first remaining pattern. Some branches bypass
 * the stack and add several finished selections at once. Lead.Solve lists the hand's own patterns
 * in card order, and both feed a Solutions set capped at 50 that sorts and drops repeated
 * selections.
 */
using System.Collections.Generic;

namespace ValviDor.Logic.Hint
{

    public static class Follow
    {
        private const int SEARCH_STACK_SIZE_ESTIMATED = 100;

        public static Solutions Solve(Cards cards, Shape leadShape)
        {
            Stack<FollowProgress> SearchStack = new Stack<FollowProgress>(SEARCH_STACK_SIZE_ESTIMATED);
            Solutions SolutionsFound = new Solutions(50);
            
            var first = new FollowProgress(cards, leadShape, SolutionsFound, SearchStack);
            // Longest patterns are matched first; this sorts the constructor's copy, leaving
            // leadShape's list as it was.
            first.RemainingPatternsToFollow.SortByLength();
            SearchStack.Push(first);

            // Children are popped last-pushed first, and the search stops once 50 selections
            // exist.
            while (SearchStack.Count > 0 && SolutionsFound.Count < 50)
            {
                var f = SearchStack.Pop();
                f.Solve();
            }

            return SolutionsFound;
        }

    }

    public class FollowProgress
    {
        public int Step;
        public List<Card> CurrentSelected;
        public Cards RemainingCards;
        public List<Pattern> RemainingPatternsToFollow;
        public Solutions SolutionsFound;
        public Stack<FollowProgress> SearchStack;

        public FollowProgress(Cards cards, Shape leadShape, Solutions solutionsFound, Stack<FollowProgress> searchStack)
        {
            Step = 1;
            CurrentSelected = new List<Card>(cards.Card.Count);
            var cardsCopy = cards.Card.GetRange(0, cards.Card.Count);
            RemainingCards = new Cards(cardsCopy);
            RemainingPatternsToFollow = leadShape.Patterns.GetRange(0, leadShape.Patterns.Count);
            SolutionsFound = solutionsFound;
            SearchStack = searchStack;
        }

        public FollowProgress(FollowProgress fp)
        {
            Step = fp.Step;
            CurrentSelected = new List<Card>(fp.CurrentSelected);
            RemainingCards = new Cards(fp.RemainingCards.Card);
            RemainingPatternsToFollow = new List<Pattern>(fp.RemainingPatternsToFollow);
            SolutionsFound = fp.SolutionsFound;
            SearchStack = fp.SearchStack;
        }

        /// <summary>
        /// Child state after selected answers the first remaining pattern: each card is removed
        /// once from a copy of the hand, a missing card throws, and the answered pattern is dropped
        /// from the front.
        /// </summary>
        public FollowProgress(FollowProgress fp, List<Card> selected)
        {
            Step = fp.Step + 1;
            CurrentSelected = new List<Card>(fp.CurrentSelected);
            CurrentSelected.AddRange(selected);
            var cards = new List<Card>(fp.RemainingCards.Card);
            for (var i = 0; i < selected.Count; i++)
            {
                var index = CardList.FindIndex(cards, selected[i]);
                if (index == -1) throw new System.InvalidOperationException();
                cards.RemoveAt(index);
            }
            RemainingCards = new Cards(cards);
            RemainingPatternsToFollow = new List<Pattern>(fp.RemainingPatternsToFollow);
            RemainingPatternsToFollow.RemoveAt(0);
            SolutionsFound = fp.SolutionsFound;
            SearchStack = fp.SearchStack;
        }

        private int? _remainingCardsToFollow;

        /// <summary>
        /// Cards owed across all remaining patterns, cached on first read and never refreshed, so
        /// the pattern list must be final before it is read.
        /// </summary>
        public int RemainingCardsToFollow
        {
            get
            {
                if (!_remainingCardsToFollow.HasValue)
                {
                    _remainingCardsToFollow = 0;
                    for (var i = 0; i < RemainingPatternsToFollow.Count; i++)
                        _remainingCardsToFollow += RemainingPatternsToFollow[i].Card.Count;
                }

                return _remainingCardsToFollow.Value;
            }
        }

        public void Solve()
        {
            if (RemainingPatternsToFollow.Count == 0)
            {
                SolutionsFound.Add(CurrentSelected);
                return;
            }

            var pattern = RemainingPatternsToFollow[0];
            var shape = pattern.AShape;
            var sameShape = RemainingCards.Shape[(int)shape];
            // If the hand holds no more of the led shape than are owed, all of them must be
            // played. With 4 owed and 3 held, all 3 go in plus 1 other; with exactly 4 held,
            // nothing else is added.
            if (sameShape.Card.Count <= RemainingCardsToFollow)
                SolveDifferentShape();
            else
                SolveSameShape();
        }

        /// <summary>
        /// Finishes the whole follow at once, using the total owed rather than the first pattern
        /// alone, and extends this state's own selection.
        /// </summary>
        public void SolveDifferentShape()
        {
            var shape = RemainingPatternsToFollow[0].AShape;
            var sameShape = RemainingCards.Shape[(int)shape].Card;
            var differentShape = new List<Card>(RemainingCards.Card.Count);
            for (var i = 0; i < (int)AShape.None; i++)
            {
                if (i != (int)shape) differentShape.AddRange(RemainingCards.Shape[i].Card);
            }

            CurrentSelected.AddRange(sameShape);
            SelectNCardsAsSolution(differentShape, RemainingCardsToFollow - sameShape.Count);
        }

        public void SolveSameShape()
        {
            var pattern = RemainingPatternsToFollow[0];
            var shape = pattern.AShape;
            // With only singles left, any run of the owed count from the shape will do.
            if (AllSingle(RemainingPatternsToFollow))
            {
                SelectNCardsAsSolution(RemainingCards.Shape[(int)shape].Card, RemainingCardsToFollow);
                return;
            }

            var patterns = RemainingCards.Shape[(int)shape].Patterns;
            List<Pattern> nPair = new List<Pattern>(patterns.Count);
            for (var i = 0; i < patterns.Count; i++)
            {
                // A single lead has PairCount 0, so every held pattern qualifies.
                if (patterns[i].PairCount >= pattern.PairCount) nPair.Add(patterns[i]);
            }
            if (nPair.Count > 0)
            {
                for (var i = 0; i < nPair.Count; i++)
                {
                    var np = nPair[i];
                    int increment = pattern.IsSingle() ? 1 : 2;
                    // Windows move by whole pairs so none is split: a pair led against a held
                    // 3-pair tractor gives windows at 0, 2 and 4.
                    for (var head = 0; head + pattern.Card.Count <= np.Card.Count; head += increment)
                    {
                        List<Card> selected = np.Card.GetRange(head, pattern.Card.Count);
                        FollowProgress follow = new FollowProgress(this, selected);
                        SearchStack.Push(follow);
                    }
                }
            }
            else
            {
                SolveSameShapeShorter();
            }
        }

        /// <summary>
        /// Used when no held pattern has enough pairs: the longest held ones are played, and the
        /// rest of the lead is still owed.
        /// </summary>
        public void SolveSameShapeShorter()
        {
            //pattern won't be Single as it's been checked in SolveSameShape
            var currentRemainingPatterns = RemainingPatternsToFollow[0];
            var shape = currentRemainingPatterns.AShape;
            if (currentRemainingPatterns.IsSingle()) throw new System.InvalidOperationException();
            var patterns = RemainingCards.Shape[(int)shape].Patterns;
            patterns = patterns.GetRange(0, patterns.Count);
            patterns.SortByLength();
            // The longest held pattern is a single, so no pairs remain and any run of the owed
            // count is taken.
            if (patterns[0].IsSingle())
            {
                int remainingCount = 0;
                for (var i = 0; i < RemainingPatternsToFollow.Count; i++) remainingCount += RemainingPatternsToFollow[i].Card.Count;
                SelectNCardsAsSolution(RemainingCards.Shape[(int)shape].Card, remainingCount);
                return;
            }
            int n = patterns[0].PairCount;
            // A lead tractor of 3 pairs met by a held pair yields a child that plays the pair and
            // still owes a 2-pair pattern, shrunk from a copy so the lead is unchanged.
            for (var i = 0; i < patterns.Count && patterns[i].PairCount == n; i++)
            {
                var selected = new FollowProgress(this, patterns[i].Card);
                var shortened = new Pattern(currentRemainingPatterns);
                shortened.ShrinkTail(patterns[i].Card.Count);
                selected.RemainingPatternsToFollow.Insert(0, shortened);
                SearchStack.Push(selected);
            }
        }

        /// <summary>
        /// Adds finished selections directly, one per contiguous window of count cards, starting
        /// from the end. 5 cards and count 2 give windows at 3, 2, 1 and 0; a count above the list
        /// size adds none.
        /// </summary>
        private void SelectNCardsAsSolution(List<Card> card, int count)
        {
            if (count == 0)
            {
                SolutionsFound.Add(CurrentSelected);
                return;
            }
            for (var i = card.Count - count; i >= 0; i--)
            {
                var l = new List<Card>(CurrentSelected);
                l.AddRange(card.GetRange(i, count));
                SolutionsFound.Add(l);
            }
        }

        private bool AllSingle(List<Pattern> cs)
        {
            for (var i = 0; i < cs.Count; i++)
            {
                // A none pattern in the lead throws rather than counting as a single.
                if (cs[i].IsNone()) throw new System.InvalidOperationException();
                if (!cs[i].IsSingle()) return false;
            }
            return true;
        }

        public override string ToString()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.AppendFormat("Step {0}", Step);
            s.AppendLine();
            s.AppendFormat("Selected: {0}", CardList.ToString(CurrentSelected));
            s.AppendLine();
            s.AppendFormat("Remaining: {0}", CardList.ToString(RemainingCards.Card));
            s.AppendLine();
            s.AppendFormat("Remaining TRUMP Patterns: {0}", Patterns.ToString(RemainingCards.Shape[(int)AShape.TRUMP].Patterns));
            s.AppendLine();
            s.AppendFormat("Patterns: ");
            foreach (var p in RemainingPatternsToFollow) s.AppendFormat("{0}  ", p.ToString());
            s.AppendLine();
            return s.ToString();
        }
    }

    /// <summary>
    /// Offers each of the hand's patterns as a lead option, in the order its first card takes in a
    /// sorted copy of the hand.
    /// </summary>
    public static class Lead
    {
        public static Solutions Solve(Cards cards)
        {
            Solutions solutions = new Solutions(50);
            //找出卡片对应的Pattern*
            Dictionary<int, Pattern> cardPatternMap = new Dictionary<int, Pattern>(25);
            for (var i = 0; i < (int)AShape.None; i++)
            {
                var shape = cards.Shape[i].Patterns;
                // Keyed by first-card Sequence; Dictionary.Add throws if two patterns share one.
                for (var j = 0; j < shape.Count; j++) cardPatternMap.Add(shape[j].Card[0].Sequence, shape[j]);
            }
            //将卡片按对应的Pattern大小排序
            var cardList = cards.Card.GetRange(0, cards.Card.Count); //copy
            // Parameters are declared as (b, a), so non-trump cards sort before trump. Non-trump
            // cards go by falling APoint and trump by rising APoint, then by rising Sequence and
            // falling Index.
            cardList.Sort(
                delegate (Card b, Card a)
                {//decreasing
                    bool left = (a.AShape == AShape.TRUMP), right = (b.AShape == AShape.TRUMP);
                    if (left != right) return left ? -1 : 1; //trump is bigger
                    if (a.APoint != b.APoint) return a.APoint.CompareTo(b.APoint) * (left ? -1 : 1); //trump is reverse order
                    int result = a.Sequence.CompareTo(b.Sequence);
                    if (result == 0) result = b.Index.CompareTo(a.Index);
                    return -result;
                }
            );
            //将卡片按已排序的卡片拎出对应的Pattern
            for (var i = 0; i < cardList.Count; i++)
            {//此时卡片已排好序
                var sequence = cardList[i].Sequence;
                if (cardPatternMap.ContainsKey(sequence) && cardPatternMap[sequence] != null)
                {
                    solutions.Add(cardPatternMap[sequence].Card);
                    // Nulling the entry stops a later card with the same Sequence from adding the
                    // pattern again.
                    cardPatternMap[sequence] = null;
                }
            }
            return solutions;
        }
    }

    public class Solutions
    {
        public List<List<Card>> Solution;
        int CountLimit;
        public Solutions(int countLimit)
        {
            CountLimit = countLimit;
            Solution = new List<List<Card>>(countLimit);
        }
        public int Count { get { return Solution.Count; } }
        public bool Contains(List<Card> solution)
        {
            for (var i = 0; i < Solution.Count; i++) if (CardList.Identical(Solution[i], solution)) return true;
            return false;
        }
        public void Add(List<Card> solution)
        {
            // A full set ignores new selections silently; stored lists are sorted copies,
            // independent of the caller's list.
            if (Count >= CountLimit) return;
            List<Card> s = new List<Card>(solution);
            CardList.Sort(s);
            if (Contains(solution)) return;
            Solution.Add(s);
        }
    }
}
