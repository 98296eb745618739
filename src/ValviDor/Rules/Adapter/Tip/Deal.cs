using System.Collections.Generic;

namespace ValviDor.Rules.Adapter.Tip
{
    /// <summary>
    /// Tips on a follow, over the hint search of ValviDor.Logic.
    /// </summary>
    public static class Deal
    {
        /// <summary>
        /// Marks the cards of the hand that every follow the hint search finds must play; when
        /// they are as many as the lead, the play is forced.
        /// </summary>
        public static bool[] Force(int[] lead, int[] hand, byte trumpShp, byte trumpPt)
        {
            List<List<ValviDor.Logic.Card>> solutions = ValviDor.Logic.Adapter.Hint_Follow_Multiple(hand, trumpShp, trumpPt, lead).Solution;
            // How many of each card code every solution holds.
            Dictionary<int, int> common = null;
            for (int i = 0; i < solutions.Count; ++i)
            {
                Dictionary<int, int> count = new Dictionary<int, int>();
                for (int j = 0; j < solutions[i].Count; ++j)
                {
                    int code = solutions[i][j].CardToByte();
                    count[code] = count.ContainsKey(code) ? count[code] + 1 : 1;
                }
                if (common == null)
                {
                    common = count;
                    continue;
                }
                foreach (int code in new List<int>(common.Keys))
                    common[code] = count.ContainsKey(code) ? System.Math.Min(common[code], count[code]) : 0;
            }

            bool[] force = new bool[hand.Length];
            for (int i = 0; i < hand.Length && common != null; ++i)
            {
                if (common.ContainsKey(hand[i]) && common[hand[i]] > 0)
                {
                    force[i] = true;
                    common[hand[i]]--;
                }
            }
            return force;
        }
    }
}
