namespace RenviNor
{
    /// <summary>
    /// Command ids of the player-config requests; the same ids as their UnityToTSDK members.
    /// </summary>
    public enum TSDKSynID
    {
        ReqManipulatePlayerConfigID = UnityToTSDK.ReqManipulatePlayerConfig,
    }
}
