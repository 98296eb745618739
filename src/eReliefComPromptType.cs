/// <summary>
/// How a common relief prompt is shown (T2UMsgRelief.nNotifyType).
/// </summary>
public enum eReliefComPromptType
{
    ClientMsg = 1,
    UseDialog,
    PureWordNoButton,
}
