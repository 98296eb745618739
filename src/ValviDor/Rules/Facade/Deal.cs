using System.Collections.Generic;

using ValviDor.Rules.Adapter.Input;
using ValviDor.Rules.Analyze;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Facade
{
    /// <summary>
    /// One play: what it is, whether the selected cards of a hand may be played, and whether they
    /// take the trick.
    /// </summary>
    public static class Deal
    {
        public static DealType Type(int[] cards, byte trumpShp, byte trumpPt)
        {
            NewCards cs = Sorted(cards, trumpShp, trumpPt);
            if (cs.Card.Count == 0)
                return DealType.EMPTY;
            if (cs.ShapeCount > 1)
                return DealType.ST_BOMB_MANY;
            List<NewPattern> patts = cs.GetOnlyShape().Pattern;
            if (patts.Count == 1)
            {
                NewPattern p = patts[0];
                if (p.IsSingle())
                    return p.Card[0].ApperalPoint == (byte)AFullPoint.BIG_JOKER ? DealType.BIG_JOKER : DealType.SINGLE;
                if (p.PairCount == 2 && p.Card[0].ApperalPoint == (byte)AFullPoint.BIG_JOKER && p.Card[3].ApperalPoint == (byte)AFullPoint.SMALL_JOKER)
                    return DealType.TIANGOU;
                return DealType.TUOLAJI;
            }
            if (patts.Count == 2 && patts[0].IsPair() && patts[1].IsPair())
                return DealType.ShuangDui;
            return DealType.ST_BOMB_1;
        }

        public static DealType Type(IUpCard[] cards, byte trumpShp, byte trumpPt)
        {
            return Type(Codes(cards, false), trumpShp, trumpPt);
        }

        /// <summary>
        /// The type of the follow when it plays the lead's patterns in the lead's shape or in trump,
        /// else phz_false.
        /// </summary>
        public static DealType Type(int[] lead, int[] follow, byte trumpShp, byte trumpPt)
        {
            DealType type = Type(follow, trumpShp, trumpPt);
            NewCards l = Sorted(lead, trumpShp, trumpPt);
            if (type == DealType.EMPTY || l.Card.Count == 0)
                return type;
            NewCards f = Sorted(follow, trumpShp, trumpPt);
            if (l.ShapeCount != 1 || f.ShapeCount != 1)
                return DealType.phz_false;
            NewShape ls = l.GetOnlyShape();
            NewShape fs = f.GetOnlyShape();
            if ((fs.AShape == ls.AShape || fs.AShape == AShape.Trump) && NewPatternList.IdenticalByLength(ls.Pattern, fs.Pattern))
                return type;
            return DealType.phz_false;
        }

        public static DealType Type(IUpCard[] lead, IUpCard[] follow, byte trumpShp, byte trumpPt)
        {
            return Type(Codes(lead, false), Codes(follow, false), trumpShp, trumpPt);
        }

        /// <summary>
        /// Whether the selected cards of the hand may follow the lead: as many cards as the lead;
        /// every card of the lead's shape when the hand holds no more of it than that; else only
        /// cards of that shape, holding as many pairs and tractors as a follow the hint search
        /// finds.
        /// </summary>
        public static bool Valid(IUpCard[] lead, IUpCard[] hand, byte trumpShp, byte trumpPt)
        {
            int[] leadCodes = Codes(lead, false);
            int[] handCodes = Codes(hand, false);
            int[] selected = Codes(hand, true);
            if (selected.Length == 0 || selected.Length != leadCodes.Length)
                return false;
            int shape = (int)Sorted(leadCodes, trumpShp, trumpPt).GetOnlyShape().AShape;
            int held = Sorted(handCodes, trumpShp, trumpPt).Shape[shape].CardCount;
            NewShape sel = Sorted(selected, trumpShp, trumpPt).Shape[shape];
            if (held <= leadCodes.Length)
                return sel.CardCount == held;
            if (sel.CardCount != leadCodes.Length)
                return false;
            List<List<ValviDor.Logic.Card>> solutions = ValviDor.Logic.Adapter.Hint_Follow_Multiple(handCodes, trumpShp, trumpPt, leadCodes).Solution;
            for (int i = 0; i < solutions.Count; ++i)
            {
                int[] solution = solutions[i].ConvertAll(c => c.CardToByte()).ToArray();
                if (NewPatternList.SurpassByLength(sel.Pattern, Sorted(solution, trumpShp, trumpPt).Shape[shape].Pattern))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the selected cards of the hand may lead: one or more cards, all of one shape.
        /// </summary>
        public static bool Valid(IUpCard[] hand, byte trumpShp, byte trumpPt)
        {
            NewCards sel = Sorted(Codes(hand, true), trumpShp, trumpPt);
            return sel.Card.Count > 0 && sel.ShapeCount == 1;
        }

        /// <summary>
        /// Whether the selected cards of the hand beat the highest of the plays before them (in
        /// play order from the leader; null for a seat yet to play).
        /// </summary>
        public static bool IsKill(int[][] prior, IUpCard[] hand, byte trumpShp, byte trumpPt)
        {
            int[] selected = Codes(hand, true);
            if (selected.Length == 0)
                return false;
            int[] highest = null;
            for (int i = 0; i < prior.Length; ++i)
            {
                if (prior[i] == null || Sorted(prior[i], trumpShp, trumpPt).Card.Count == 0)
                    continue;
                if (highest == null || ValviDor.Logic.Adapter.DealCompare(highest, prior[i], trumpShp, trumpPt) < 0)
                    highest = prior[i];
            }
            return highest != null && ValviDor.Logic.Adapter.DealCompare(highest, selected, trumpShp, trumpPt) < 0;
        }

        /// <summary>
        /// Whether cards are selected and all are cards of the trump point outside the trump shape.
        /// </summary>
        public static bool IsSelectedAllFuzhu(IUpCard[] hand, byte trumpShp, byte trumpPt)
        {
            int[] selected = Codes(hand, true);
            for (int i = 0; i < selected.Length; ++i)
            {
                int shape = (selected[i] >> 4) & 0x0f;
                if ((selected[i] & 0x0f) != trumpPt || shape == trumpShp || shape == 0)
                    return false;
            }
            return selected.Length > 0;
        }

        public static class Tip
        {
            /// <summary>
            /// Selects the cards of the hand that every follow of the lead must play, and gives
            /// their count.
            /// </summary>
            public static void Force(IUpCard[] lead, IUpCard[] hand, byte trumpShp, byte trumpPt, out int len)
            {
                bool[] force = ValviDor.Rules.Adapter.Tip.Deal.Force(Codes(lead, false), Codes(hand, false), trumpShp, trumpPt);
                len = 0;
                for (int i = 0; i < force.Length; ++i)
                {
                    if (force[i])
                    {
                        hand[i].bSelect = true;
                        ++len;
                    }
                }
            }
        }

        static int[] Codes(IUpCard[] ucs, bool selectedOnly)
        {
            List<int> codes = new List<int>();
            for (int i = 0; ucs != null && i < ucs.Length; ++i)
                if (!selectedOnly || ucs[i].bSelect)
                    codes.Add(ucs[i].m_Shape << 4 | ucs[i].m_Number);
            return codes.ToArray();
        }

        static NewCards Sorted(int[] ics, byte trumpShp, byte trumpPt)
        {
            return new NewCards(Int.CardList(ics, trumpShp, trumpPt).ConvertAll(c => c.NewCard));
        }
    }
}
