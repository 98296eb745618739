/// <summary>
/// A player's account type as the server reports it; YK is a guest account (as TSDKPlatform.Guest).
/// </summary>
public enum EAccountType
{
    E_ACCOUNT_YK = 3,
}
