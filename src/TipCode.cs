/// <summary>
/// Result codes of the tip CGIs' replies.
/// </summary>
public static class TipCode
{
    public enum Result
    {
        Result_Success = 0,
    }
}
