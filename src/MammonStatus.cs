/// <summary>
/// Whether the mascot activity shows its lobby icon (MammonDataClass.ShowMascot).
/// </summary>
public enum MammonStatus
{
    Show = 1,
}
