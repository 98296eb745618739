using System;
using System.Collections.Generic;
using System.Linq;

namespace ValviDor.Logic
{
    /// <summary>
    /// Represent a card shape (collection of a kind of card)
    /// </summary>
    public class Shape
    {
        /// <summary>
        /// Create an empty shape
        /// </summary>
        /// <param name="shape"></param>
        public Shape(AShape shape)
        {
            AShape = shape;
            Card = new List<Card>();
            Patterns = new List<Pattern>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="s"></param>
        public Shape(Shape s)
        {
            AShape = s.AShape;
            Card = s.Card.GetRange(0, s.Card.Count);
            Patterns = s.Patterns.GetRange(0, s.Patterns.Count);
        }

        /// <summary>
        /// Yield the shape from a card list
        /// </summary>
        /// <param name="cards"></param>
        /// <exception cref="ArgumentException">Card list must not have more than one abstract shape</exception>
        /// <remarks>the card list must be sorted.</remarks>
        public Shape(List<Card> cards, int startFrom = 0, int selectCount = -1)
        {
            // An empty list or a selectCount of 0 is rejected, so the loop below always sees at
            // least one card.
            if (cards == null || cards.Count == 0 || selectCount == 0)
            {
                throw new ArgumentException("Card list is null");
            }
            else if (selectCount == -1)
            {
                // -1 means "to the end of the list": with 10 cards and startFrom 3, selectCount
                // becomes 7.
                selectCount = cards.Count - startFrom;
            }

            AShape? selectedAShape = null;
            // Cards are taken in the given order with no sort, so the caller must pass them
            // sorted; grouping depends on identical cards and runs being adjacent.
            Card = new List<Card>(selectCount);
            for (int i = startFrom; i < startFrom + selectCount; i++)
            {
                var c = cards[i];
                // The first card fixes the abstract shape; every later card must match it.
                if (selectedAShape == null)
                {
                    selectedAShape = c.AShape;
                }
                else if (c.AShape != selectedAShape.Value)
                {
                    throw new ArgumentException("Card with same abstract shape required.");
                }
                Card.Add(c);
            }
            AShape = selectedAShape.Value;
            CardListToPatternList();
        }

        /// <summary>
        /// Yield the shape from cards given by UI
        /// </summary>
        /// <param name="ucs">The array give by UI</param>
        /// <param name="trumpShp">Current trump shape</param>
        /// <param name="trumpPt">Current trump point</param>
        public Shape(Model.UpCard[] ucs, byte trumpShp, byte trumpPt, int startFrom = 0, int selectCount = -1)
        {
            if (trumpShp < 0 || trumpShp > 5)
            {
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            }
            else if (trumpPt < 1 || trumpPt > 13)
            {
                throw new ArgumentOutOfRangeException("Trump point out of range");
            }
            else if (ucs == null || ucs.Length == 0 || selectCount == 0)
            {
                throw new ArgumentException("UpCard array is null");
            }
            else if (selectCount == -1)
            {
                selectCount = ucs.Length - startFrom;
            }

            AShape? selectedAShape = null;
            Card = new List<Card>(selectCount);
            for (int i = startFrom; i < startFrom + selectCount; i++)
            {
                var c = new Card(ucs, i, (AShape)trumpShp, trumpPt);
                if (selectedAShape == null)
                {
                    selectedAShape = c.AShape;
                }
                else if (c.AShape != selectedAShape.Value)
                {
                    throw new ArgumentException("Card with same abstract shape required.");
                }
                Card.Add(c);
            }
            // Sorting must come before CardListToPatternList, which only compares neighbouring
            // cards.
            CardList.Sort(Card);
            AShape = selectedAShape.Value;
            CardListToPatternList();
        }

        /// <summary>
        /// Yield the shape from pointed cards (so that players can test it before PY).
        /// </summary>
        /// <remarks>If ics contains a 0, it's a null card.</remarks>
        public Shape(int[] ics, byte trumpShp, byte trumpPt)
        {
            if (trumpShp < 0 || trumpShp > 5)
            {
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            }
            else if (trumpPt < 1 || trumpPt > 13)
            {
                throw new ArgumentOutOfRangeException("Trump point out of range");
            }
            else if (ics == null || ics.Length == 0)
            {
                throw new ArgumentException("UpCard array is null");
            }

            AShape? selectedAShape = null;
            Card = new List<Card>(ics.Length);
            for (int i = 0; i < ics.Length; i++)
            {
                // A 0 entry stands for no card and is skipped without taking part in the shape
                // check.
                if (ics[i] == 0) continue;
                var c = new Card(ics[i], (AShape)trumpShp, trumpPt);
                if (selectedAShape == null)
                {
                    selectedAShape = c.AShape;
                }
                else if (c.AShape != selectedAShape.Value)
                {
                    throw new ArgumentException("Card with same abstract shape required.");
                }
                Card.Add(c);
            }
            CardList.Sort(Card);
            AShape = selectedAShape.Value;
            CardListToPatternList();
        }

        /// <summary>
        /// Yield the abstract shape of this card shape.
        /// </summary>
        public AShape AShape { get; private set; }

        /// <summary>
        /// The number of cards of this card shape.
        /// </summary>
        public int CardCount { get { return Card.Count; } }

        /// <summary>
        /// Try to follow the specified leadShape with this card shap. 
        /// May return less cards than the leadShape.
        /// </summary>
        /// <param name="leadShape"></param>
        /// <returns></returns>
        public List<Card> Follow(Shape leadShape)
        {
            if (AShape != leadShape.AShape)
            {
                throw new ArgumentException("Card with same shape required.");
            }
            // With no more cards than the lead, every card must be played, so a copy of the whole
            // list is returned.
            if (CardCount <= leadShape.CardCount)
            {
                return Card.GetRange(0, Card.Count);
            }
            // Work on a copy so this shape keeps its cards; the copy shares the same Card objects,
            // which lets Remove match them by reference.
            Shape flwShape = new Shape(this);
            var s = new List<Card>(leadShape.Card.Count);

            for (int i = 0; i < leadShape.Patterns.Count; i++)
            {
                Pattern lp = leadShape.Patterns[i];
                var fp = flwShape.FollowPatt(lp);
                s.AddRange(fp);
                // The chosen cards must leave the copy, and the groups must be rebuilt, before the
                // next lead pattern is matched.
                flwShape.Remove(fp);
                flwShape.CardListToPatternList();
            }
            return s;
        }

        /// <summary>
        /// Remove a single card in this card shape.
        /// </summary>
        /// <param name="card">The card to be removed.</param>
        public void Remove(Card card)
        {
            // Matches by reference, not by value: removing one card of a pair leaves its identical
            // twin. A card not found is ignored.
            var i = Card.FindIndex(x => { return ReferenceEquals(card, x); });
            if (i != -1) Card.RemoveAt(i);
        }

        /// <summary>
        /// Remove a series of card in this card shape.
        /// </summary>
        /// <param name="cards">The series to be removed.</param>
        public void Remove(List<Card> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                Remove(cards[i]);
            }
        }

        /// <summary>
        /// YIeld the pattern containing the specified card.
        /// </summary>
        /// <param name="c">The card to be checked.</param>
        /// <returns>The pattern containing the specified card.</returns>
        public Pattern GetPatternWithCard(Card c)
        {
            for (int i = 0; i < Patterns.Count; i++)
            {
                if (Patterns[i].Contains(c))
                {
                    return Patterns[i];
                }
            }
            // Throws when no pattern holds the card, including when the card was removed after the
            // patterns were built.
            throw new ArgumentException("No pattern contains specified card");
        }

        private List<Card> FollowPatt(Pattern patt)
        {
            List<Card> followCard;
            var lpwhhi = LongerPattWithLeastHighHandIndex(patt);
            // First choice is one pattern at least as long as the lead pattern, giving up its
            // lowest cards.
            if (lpwhhi != -1)
            {
                Pattern followPatt = Patterns[lpwhhi];
                followCard = followPatt.GetLeastNCards(patt.Card.Count);
            }
            else
            {
                // Every non-empty pattern has at least one card, so failing to match a single
                // means there are no cards left.
                if (patt.IsSingle()) throw new InvalidOperationException();
                followCard = new List<Card>(patt.Card.Count);
                // A working copy of the list, so removing used patterns never changes Patterns.
                var tInP = Patterns.GetRange(0, Patterns.Count);
                var left = patt.Card.Count;
                // Fills from tractors first, then singles, lowest highhand first. A 4-card lead
                // with only a 2-card tractor and singles takes the tractor, then 2 singles.
                while (left > 0)
                {
                    var ptidx = TractorWithLeastHighHandIndex(tInP);
                    if (ptidx == -1)
                    {
                        ptidx = SingleWithLeastHighHandIndex(tInP);
                    }
                    if (ptidx == -1)
                    {
                        // Runs out of patterns before the lead's card count is reached.
                        throw new InvalidOperationException();
                    }
                    Pattern selPatt = tInP[ptidx];
                    int selected = Math.Min(left, selPatt.Card.Count);
                    followCard.AddRange(selPatt.GetLeastNCards(selected));
                    tInP.RemoveAt(ptidx);
                    left -= selected;
                }
            }
            return followCard;
        }

        /// <summary>
        /// Identify patterns and generate pattern list.
        /// </summary>
        /// <remarks>
        /// Must be called after this.Card is updated.
        /// 
        /// Algorithms to identify:
        /// think of (pair stands for contiguous 2 cards)
        /// {[pair],Single},* => [Tractor],[Single],... (when not lead/head)
        ///  => [Tractor with the smallest headpoint],[Single],...  (when lead/head)
        /// </remarks>
        private void CardListToPatternList()
        {
            int len = Card.Count;
            List<Pattern> plist = new List<Pattern>(len);
            int i = 0;

            Pattern initPattern = new Pattern();
            Pattern thisPattern = new Pattern();
            // Each pass takes either one card or two identical neighbouring cards, so Card must
            // already be sorted.
            while (i < Card.Count)
            {
                thisPattern.Clear();
                thisPattern.Card.Add(Card[i]);
                if (i + 1 < Card.Count && Card[i].IdenticalTo(Card[i + 1]))
                {
                    thisPattern.PairCount = 1;
                    thisPattern.Card.Add(Card[i + 1]);
                    i += 2;
                }
                else
                {
                    thisPattern.PairCount = 0;
                    ++i;
                }

                if (initPattern.IsNone())
                {
                    // initPattern takes over the content via ReplaceWith because thisPattern is
                    // cleared and refilled on the next pass.
                    initPattern.ReplaceWith(thisPattern);
                }
                else if (thisPattern.IsPair() && initPattern.IsTractor() && thisPattern.HeadPoint == initPattern.TailPoint - 1)
                {
                    initPattern.Card.Add(thisPattern.Card[0]);
                    initPattern.Card.Add(thisPattern.Card[1]);
                    ++initPattern.PairCount;
                }
                else if (thisPattern.IsPair() && initPattern.IsTractor() && thisPattern.HeadPoint == initPattern.TailPoint)
                {
                    plist.Add(thisPattern);
                    // thisPattern is now held by plist, so a fresh object is needed before the
                    // next Clear.
                    thisPattern = new Pattern();
                }
                else
                {
                    // Anything else closes the current run and starts a new one from this pattern.
                    plist.Add(initPattern);
                    initPattern = new Pattern();
                    initPattern.ReplaceWith(thisPattern);
                }
            }
            // The last run is still open after the loop and is added here.
            if (!initPattern.IsNone())
            {
                plist.Add(initPattern);
                initPattern = null;
            }
            // The search methods below scan from the end and take the first match as the least
            // highhand, so they depend on this order.
            ValviDor.Logic.Patterns.SortByHighhand(plist);
            Patterns = plist;
        }

        /// <summary>
        /// Yield the longer or equal length and least highhand pattern
        /// </summary>
        /// <param name="p">The baseline pattern</param>
        /// <returns>The index of the longer or identical (length) pattern with the least highhand, or -1 if not found.</returns>
        public int LongerPattWithLeastHighHandIndex(Pattern p)
        {
            for (int i = Patterns.Count - 1; i >= 0; i--)
            {
                if (Patterns[i].Card.Count >= p.Card.Count)
                {
                    Console.WriteLine("LPW: selected #{0}", i);
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Find a tractor with the least highhand in a pattern list.
        /// </summary>
        /// <param name="patts">The list to find tractor. If not specified, it's this.Patterns.</param>
        /// <returns>The index of the tractor with least highhand.</returns>
        public int TractorWithLeastHighHandIndex(List<Pattern> patts = null)
        {
            // With no list given, searches this shape's own Patterns.
            if (patts == null) patts = Patterns;
            for (int i = patts.Count - 1; i >= 0; i--)
            {
                if (patts[i].IsTractor())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Find a single with the least highhand in a pattern list.
        /// </summary>
        /// <param name="patts">The list to find tractor. If not specified, it's this.Patterns.</param>
        /// <returns>The index of the single with least highhand.</returns>
        public int SingleWithLeastHighHandIndex(List<Pattern> patts = null)
        {
            if (patts == null) patts = Patterns;
            for (int i = patts.Count - 1; i >= 0; i--)
            {
                if (patts[i].IsSingle())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Card list
        /// </summary>
        public List<Card> Card;

        /// <summary>
        /// Pattern list
        /// </summary>
        public List<Pattern> Patterns;
    }
}
