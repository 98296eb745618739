using Apollo;

/// <summary>
/// Account helpers for requests to the SDK and the pay services.
/// </summary>
public static class Helper
{
    public static string GetPayToken(ApolloAccountInfo accountInfo)
    {
        return accountInfo.GetToken(ApolloTokenType.Pay).Value;
    }

    /// <summary>
    /// The SDK's account type of a sign-in platform; other platforms are NotSpecified.
    /// </summary>
    public static TSDKPlatform ToTSDKPlatform(this ApolloPlatform platform)
    {
        switch (platform)
        {
            case ApolloPlatform.Wechat:
            case ApolloPlatform.QRWechat:
                return TSDKPlatform.WeChat;
            case ApolloPlatform.QQ:
                return TSDKPlatform.QQ;
            case ApolloPlatform.Guest:
                return TSDKPlatform.Guest;
            default:
                return TSDKPlatform.NotSpecified;
        }
    }

    /// <summary>
    /// A level as the card it is played at: 2 to 10, J, Q, K, and A for 14 (or 1).
    /// </summary>
    public static string NumberToCard(this int level)
    {
        switch (level)
        {
            case 1:
            case 14:
                return "A";
            case 11:
                return "J";
            case 12:
                return "Q";
            case 13:
                return "K";
            default:
                return level.ToString();
        }
    }

    /// <summary>
    /// A change with its sign: +5, -3, 0.
    /// </summary>
    public static string GetDeltaString(int delta)
    {
        return delta > 0 ? "+" + delta : delta.ToString();
    }

    /// <summary>
    /// A local time as seconds since 1970 (UTC).
    /// </summary>
    public static int DateTimeToTimestamp(System.DateTime time)
    {
        return (int)(time.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// Seconds since 1970 (UTC) as local time.
    /// </summary>
    public static System.DateTime TimestampToDateTime(int timestamp)
    {
        return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
    }

    /// <summary>
    /// A server time in seconds since 1970 (UTC), as local time.
    /// </summary>
    public static System.DateTime GetTime(string seconds)
    {
        return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(long.Parse(seconds)).ToLocalTime();
    }
}
