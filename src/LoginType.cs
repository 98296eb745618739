/// <summary>
/// The login kinds that the config's switch lists (accountType="1,2,3") name by number, as
/// SetLoginInfo numbers them.
/// </summary>
public enum LoginType
{
    Wechat_APP = 1,
    QQ = 2,
    Guest = 3,
}
