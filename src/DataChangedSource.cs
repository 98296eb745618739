/// <summary>
/// Why the money is queried again, sent with QueryPlayerMoney.
/// </summary>
public enum DataChangedSource
{
    DATA_CHANGED_SOURCE_GET_MONEY = 1,
}
