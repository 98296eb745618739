namespace RenviNor
{
    /// <summary>
    /// Commands on the player config sent with ReqManipulatePlayerConfig.
    /// </summary>
    public enum Cmd_Player
    {
        CmdSetSkin = 2,
    }
}
