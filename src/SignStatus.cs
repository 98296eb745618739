/// <summary>
/// The first top-up offer's status in the exchange CGI reply; Exceed means its time is over.
/// </summary>
public enum SignStatus
{
    SignStatus_Exceed = 3,
}
