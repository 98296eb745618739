namespace ValviDor.Model
{
    /// <summary>
    /// T2UReconnectMainsvr.iStatus: the steps of reconnecting to the main server.
    /// </summary>
    public enum ReconnectMainsvrStatus
    {
        eStartRecon,
        eReconSuccess,
        eReconSuccessInGame,
        inteEndRecon,
    }
}
