/// <summary>
/// A seat seen from the local player, as local seat numbers: the next seat to play (right), self,
/// the previous (left), the partner opposite; None is the "no banker" value of whoIsBanker.
/// </summary>
public static class Relationship
{
    public const int Next = 0;
    public const int Self = 1;
    public const int Prev = 2;
    public const int Opposite = 3;
    public const int None = 4;
}
