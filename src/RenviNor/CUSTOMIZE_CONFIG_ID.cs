namespace RenviNor
{
    /// <summary>
    /// Ids of the server-side XML configs asked for with ReqCustomizeConfig.
    /// </summary>
    public enum CUSTOMIZE_CONFIG_ID
    {
        CCI_LUCKYWHEEL = 100,            // the login-rewards config that goes with the lucky wheel
        CCI_SELECT_UI_ACTIVITIES = 130,  // the lobby activity icons
    }
}
