namespace ValviDor.Rules.Common
{
    /// <summary>
    /// Printed numbers with a name; 2 to 9 are their own value.
    /// </summary>
    public enum AFullPoint
    {
        A = 1,
        TEN = 10,
        JACK = 11,
        QUEEN = 12,
        KING = 13,
        SMALL_JOKER = 14,
        BIG_JOKER = 15
    }
}
