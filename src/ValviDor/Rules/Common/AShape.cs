namespace ValviDor.Rules.Common
{
    /// <summary>
    /// Shape of a card or of a group. As a printed shape 0 is the jokers; as a logical shape 0 is
    /// the trump group (jokers, the trump shape and the trump point), also called Trump.
    /// </summary>
    public enum AShape
    {
        NO_TRUMP = 0,
        Trump = NO_TRUMP,
        SPADE = 1,
        HEART = 2,
        CLUB = 3,
        DIAMOND = 4
    }
}
