namespace ValviDor.CommonMessage
{
    /// <summary>
    /// TSDK command ids as the friend-room code names them; the same ids as their UnityToTSDK
    /// members.
    /// </summary>
    public enum Cmd
    {
        kTsdkU2tQuickEnterGame = RenviNor.UnityToTSDK.QuickEnterGame,
        kTsdkU2tQueryDateByID = RenviNor.UnityToTSDK.ReqQueryDateInfoByID,
    }
}
