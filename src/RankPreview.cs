/// <summary>
/// Rank tabs have three values, and each alias maps to one of them.
/// </summary>
public enum ShowRecordRankTab
{
    Record,
    AllScore,
    PlayMethod,
    RecentRecord = Record,
    ShowRecord = Record,
    ShowRank = AllScore,
}

internal enum StateToShowRank
{
    OutOfGame,
    InGame,
    Settle,
}
