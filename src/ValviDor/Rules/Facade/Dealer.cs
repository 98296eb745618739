namespace ValviDor.Rules.Facade
{
    /// <summary>
    /// The seats of a trick, 0 to 3; play passes to the seat one lower, 0 to 3.
    /// </summary>
    public static class Dealer
    {
        /// <summary>
        /// Where seat plays in the trick led by first, less where onTurn plays: below 0 when seat
        /// plays before the one on turn, 0 when it is on turn.
        /// </summary>
        public static int CompareSequence(int seat, int onTurn, int first)
        {
            if (seat < 0 || seat > 3 || onTurn < 0 || onTurn > 3 || first < 0 || first > 3)
                throw new System.ArgumentOutOfRangeException();
            return (first - seat + 4) % 4 - (first - onTurn + 4) % 4;
        }
    }
}
