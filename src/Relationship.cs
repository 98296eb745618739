/// <summary>
/// A seat seen from the local player, as local seat numbers, under the names the card tracker
/// gives them: the right seat (Opposite), self, the left seat (Next), the partner (Prev); None is
/// the "no banker" value of whoIsBanker.
/// </summary>
public static class Relationship
{
    public const int Opposite = 0;
    public const int Self = 1;
    public const int Next = 2;
    public const int Prev = 3;
    public const int None = 4;
}
