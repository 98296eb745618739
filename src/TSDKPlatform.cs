//TS平台

public enum TSDKPlatform
{
    /// <summary>
    /// Zero means no platform is chosen; 1–3 name a login platform.
    /// </summary>
    NotSpecified = 0,
    WeChat = 1,
    QQ = 2,
    Guest = 3,
}
