/// <summary>
/// Whether the mascot activity's share gift can be taken (MammonDataClass.CanGetAwardState).
/// </summary>
public enum AwardState
{
    State_CanSharegift = 1,
}
