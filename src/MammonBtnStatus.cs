/// <summary>
/// The mascot activity's status (MammonDataClass.status); G1 has a reward waiting.
/// </summary>
public enum MammonBtnStatus
{
    G1 = 1,
}
