namespace ValviDor.Rules.Analyze
{
    /// <summary>
    /// The plays of a trick in play order from the leader, and the index of the one ahead.
    /// </summary>
    public class DealsInfo
    {
        public DealInfo[] Deal;
        public int HighestIndex;
    }
}
