/// <summary>
/// Local seats: 0 right, 1 me, 2 left, 3 partner; Invalid when no seat acts.
/// </summary>
public static class LocalSeat
{
    public const int Me = 1;
    public const int Count = 4;
    public const int Invalid = -1;
}
