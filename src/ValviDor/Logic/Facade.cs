/*
 * Exposes card comparison, trump checks and pattern listing through one static class; each method
 * forwards its arguments unchanged to the matching Adapter method and returns that result as is.
 */
using System.Collections.Generic;
using ValviDor.Logic.Otype;
using ValviDor.Logic.Routine;

namespace ValviDor.Logic
{
    public static class Facade
    {
        public static int DealCompare(int[] first, int[] follow, byte trumpShp, byte trumpPt)
        {
            return Adapter.DealCompare(first, follow, trumpShp, trumpPt);
        }

        public static bool IsTrump(int[] ics, byte trumpShp, byte trumpPt)
        {
            return Adapter.IsTrump(ics, trumpShp, trumpPt);
        }

        /// <summary>
        /// Single-card overload of IsTrump, taking one int instead of an array.
        /// </summary>
        public static bool IsTrump(int ic, byte trumpShp, byte trumpPt)
        {
            return Adapter.IsTrump(ic, trumpShp, trumpPt);
        }

        public static List<Pattern> Patterns(int[] cards, byte trumpShp, byte trumpPt)
        {
            return Adapter.Patterns(cards, trumpShp, trumpPt);
        }
    }
}
