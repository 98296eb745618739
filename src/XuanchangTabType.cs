/// <summary>
/// Tabs on the field selection screen, numbered 0 to 3.
/// </summary>
public enum XuanchangTabType
{
    XTT_Classic = 0,
    XTT_Chaodi = 1,
    XTT_510K = 2,
    XTT_Lianda = 3,
}
