/// <summary>
/// CGI kinds as the friend-room purchase names them; CGI_PRIVATE is sent to the exchange domain
/// (CGIType.Exchange), as the store sends the same purchase.
/// </summary>
public static class CGIWrapper
{
    public enum CGIType
    {
        CGI_PRIVATE = 1,
    }
}
