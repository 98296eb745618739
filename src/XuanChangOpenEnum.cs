/// <summary>
/// Whether a match shows in the lobby (MatchDataObject XuanChangOpen).
/// </summary>
public enum XuanChangOpenEnum
{
    XuanChangOpenEnum_Close = 0,
}
