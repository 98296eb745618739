using System.Collections.Generic;

/// <summary>
/// One payment offer of the pay SDK's offer info (TSDKWrapper.CreateMpInfo): the amount it applies
/// to and what it adds.
/// </summary>
public class StoreMPInfo
{
    public int Num;
    public int SendType;
    public int SendRate;
    public int SendNum;
    public string SendExt;
    public string ExSendST;
    public List<string> ExSend;
    public bool Only;
}
