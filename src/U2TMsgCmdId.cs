/// <summary>
/// Command ids of U2T messages that are sent under their server name.
/// </summary>
public enum U2TMsgCmdId
{
    Cmd_Challenge_AddMatchPoint = RenviNor.UnityToTSDK.ReqAddMatchPoint,
}
