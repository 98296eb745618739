/// <summary>
/// One past period of the mascot activity and its big reward.
/// </summary>
public class MammonDataHistoryData
{
    public long PeriodNum;
    public string BeginTime;
    public string Endtime;
    public string BigRewardName;
    public string BigRewardPerson;
    public string HeadIconURL;
}
