/// <summary>
/// The savings card's status in the exchange CGI reply (1 go to top up, 2 award to take); Exceed
/// means its time is over.
/// </summary>
public enum WealthStatus
{
    WealthStatus_Exceed = 4,
}
