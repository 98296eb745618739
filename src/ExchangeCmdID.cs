/// <summary>
/// The command of an exchange CGI request (first top-up and savings-card queries and draws).
/// </summary>
public enum ExchangeCmdID
{
    EX_CMD_HAY_FIRST_RECHARGE_QUERY = 1,
    EX_CMD_HAY_FIRST_RECHARGE_DRAW = 2,
}
