namespace RenviNor
{
    /// <summary>
    /// Command ids of the share requests; the same ids as their UnityToTSDK members.
    /// </summary>
    public enum TSDKCommonSynID
    {
        ReqShareStatus = UnityToTSDK.ReqShareStatus,
    }
}
