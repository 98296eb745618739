/// <summary>
/// Request flags of the SDK manager (TSDKWrapper).
/// </summary>
public static class TsdkManager
{
    /// <summary>
    /// reqFlag of TSDKWrapper.QueryPlayerMoney: 1 coin, 2 diamond, 3 both.
    /// </summary>
    public static class MoneyType
    {
        public const int Diamond = 2;
    }
}
