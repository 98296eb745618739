namespace RenviNor
{
    /// <summary>
    /// Result codes of the friend-room card query.
    /// </summary>
    public enum SResult
    {
        S_OK = 0,
        S_Error_RequestTooFreqently,
        S_Error_ServerLockTimeout,
        S_Error_CGIError,
        S_Error_HttpCode,
    }
}
