/// <summary>
/// The order is implicit and follows the position of each tab.
/// </summary>
public enum ShowRecordRankTab
{
    Record,
    AllScore,
    PlayMethod,
}

internal enum StateToShowRank
{
    OutOfGame,
    InGame,
    Settle,
}
