/// <summary>
/// The kinds of relief message the server sends (T2UMsgRelief.msgType).
/// </summary>
public enum eReliefMsgType
{
    ReliefPlayer = 1,
    FatiguePrompt,
    ComPrompt,
}
