using System.Collections.Generic;

using ValviDor.Rules.Analyze;

namespace ValviDor.Rules.Facade
{
    /// <summary>
    /// A trick on the table.
    /// </summary>
    public static class Table
    {
        /// <summary>
        /// The plays of a trick, given in play order from the leader and ending at the first seat
        /// yet to play (null or no card): each one's type, and whether it took the lead and by
        /// trumping; HighestIndex is the play ahead.
        /// </summary>
        public static DealsInfo Deals(int[][] plays, byte trumpShp, byte trumpPt)
        {
            List<DealInfo> deals = new List<DealInfo>(plays.Length);
            int highest = 0;
            for (int i = 0; i < plays.Length; ++i)
            {
                DealInfo deal = new DealInfo();
                deal.Type = (i == 0) ? Deal.Type(plays[i], trumpShp, trumpPt) : Deal.Type(plays[0], plays[i], trumpShp, trumpPt);
                if (plays[i] == null || deal.Type == DealType.EMPTY)
                    break;
                deal.Surpassing = -1;
                if (i > 0 && ValviDor.Logic.Adapter.DealCompare(plays[highest], plays[i], trumpShp, trumpPt) < 0)
                {
                    deal.Surpassing = highest;
                    if (!ValviDor.Logic.Adapter.IsTrump(plays[0], trumpShp, trumpPt) && ValviDor.Logic.Adapter.IsTrump(plays[i], trumpShp, trumpPt))
                    {
                        bool highestIsTrump = ValviDor.Logic.Adapter.IsTrump(plays[highest], trumpShp, trumpPt);
                        deal.IsKill = !highestIsTrump;
                        deal.IsReKill = highestIsTrump;
                    }
                    highest = i;
                }
                deals.Add(deal);
            }
            DealsInfo info = new DealsInfo();
            info.Deal = deals.ToArray();
            info.HighestIndex = highest;
            return info;
        }
    }
}
