/// <summary>
/// A player's account type as the table's player data carries it (as TSDKPlatform).
/// </summary>
public enum AccountType
{
    Guest = 3,
}
