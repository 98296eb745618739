namespace Olympic
{
    /// <summary>
    /// What entering a series costs: per ticket when TicketNum is set.
    /// </summary>
    public struct Fee
    {
        public int DiamondNum;
        public int TicketNum;
        public int TicketID;
        public int BeanNum;
    }
}
