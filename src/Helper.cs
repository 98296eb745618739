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
}
