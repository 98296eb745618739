namespace ValviDor.Logic
{
    /// <summary>
    /// Logical shape of a card. TRUMP holds the jokers, the trump shape and every card at the
    /// trump point; None is the count of shapes, so shape slots run 0 to None - 1.
    /// </summary>
    public enum AShape
    {
        TRUMP = 0,
        SPADE = 1,
        HEART = 2,
        CLUB = 3,
        DIAMOND = 4,
        None = 5
    }
}
