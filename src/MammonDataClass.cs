/// <summary>
/// The mascot activity's state, as the HLSJ_GodOfWealthActivity CGI answers it (MammonPop).
/// </summary>
public class MammonDataClass
{
    public long status;
    public long result;
    public long ServerTime;
    public long BeginTime;
    public long EndTime;
    public long ParticipantsNum;
    public long PlayerCheckInNum;
    public string BGStr;
    public string NowActivityICON;
    public string PaiHangbangICON;
    public long CanGetAwardState;
    public long ShowMascot;
    public long FirstLoginPopUp;
    public long AutoShowMammonPanel;
    public long MammonTimeCount;
    public long MammonPeriodsCount;
    public string[] ScrollTip;
    public long NowAwardTotleCoin;
    public MammonDataHistoryData[] HistoryData;
}
