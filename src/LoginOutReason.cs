
/// <summary>
/// Logout reason: zero means none, and 1–3 name a cause.
/// </summary>
public enum LoginOutReason
{
    None = 0,
    ClientExe = 1,
    ForWeChat = 2,
    ForQQ = 3,
}
