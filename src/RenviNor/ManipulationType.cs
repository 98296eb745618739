namespace RenviNor
{
    /// <summary>
    /// Reads of the player config sent with ReqManipulatePlayerConfig; a set is Cmd_Player.CmdSetSkin.
    /// </summary>
    public enum ManipulationType
    {
        OperationGet = 1,
    }
}
