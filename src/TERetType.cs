/// <summary>
/// Result codes of the server's match and purchase requests; TE_SUCC is success.
/// </summary>
public enum TERetType
{
    TE_SUCC = 0,
    TE_LOGIN_NO_ACCESSTOKEN,
    TE_ACCESSTOKEN_IS_INVALID,
    TE_BUY_BEAN_NO_MONEY,
    TE_BUY_DIAMOND_NO_MONEY,
}
