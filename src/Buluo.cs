/// <summary>
/// The QQ tribe entry of the lobby's bottom bar.
/// </summary>
public static class Buluo
{
    /// <summary>
    /// Shown only for QQ logins with the "buluo" feature switch enabled.
    /// </summary>
    public static bool ShouldDisplay()
    {
        return
            LoginManager.CurrentPlatform == Apollo.ApolloPlatform.QQ &&
            IOSFunctionConfig.Enabled("buluo");
    }
}
