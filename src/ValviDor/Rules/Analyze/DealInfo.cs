namespace ValviDor.Rules.Analyze
{
    /// <summary>
    /// One play of a trick. Surpassing is the play-order index of the play it took the lead from
    /// (-1 when it took none); IsKill when it trumps a plain-shape lead held by plain cards, IsReKill
    /// when it beats trump already played on such a lead.
    /// </summary>
    public class DealInfo
    {
        public int Surpassing;
        public bool IsKill;
        public bool IsReKill;
        public DealType Type;
    }
}
