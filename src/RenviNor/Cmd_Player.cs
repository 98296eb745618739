namespace RenviNor
{
    /// <summary>
    /// Commands on the player config sent with ReqManipulatePlayerConfig (its int iCmd).
    /// </summary>
    public static class Cmd_Player
    {
        public const int CmdSetSkin = 2;
    }
}
