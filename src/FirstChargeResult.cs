/// <summary>
/// The result of a first top-up draw.
/// </summary>
public enum FirstChargeResult
{
    FirstChargeResult_Success = 0,
}
