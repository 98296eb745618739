/// <summary>
/// The client kinds that the config's switch lists (clientType="1,...") name by number.
/// </summary>
public enum ClientType
{
    Appstore_test = 1,
    IPhone = 2,
}
