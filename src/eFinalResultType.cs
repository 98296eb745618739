/// <summary>
/// Settle reasons of a seat at the end of a game (PlaySceneData.SettleReason, an int): 2 the
/// carried beans reached their cap, 3 the game's win or lose limit was reached.
/// </summary>
public static class eFinalResultType
{
    public const int eCarryOverLimit = 2;
    public const int eBankerTwo = 3;
}
