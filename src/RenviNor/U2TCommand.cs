namespace RenviNor
{
    /// <summary>
    /// Command ids of the friend-room requests; the same ids as their UnityToTSDK members.
    /// </summary>
    public enum U2TCommand
    {
        ReqQueryPrivateRoomInfoById = UnityToTSDK.ReqQueryDateInfoByID,
        QueryLockStatus = UnityToTSDK.ReqQueryLockStatus,
    }
}
