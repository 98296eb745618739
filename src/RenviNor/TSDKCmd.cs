namespace RenviNor
{
    /// <summary>
    /// Command ids of the activity requests; the same ids as their UnityToTSDK members.
    /// </summary>
    public enum TSDKCmd
    {
        QY_CMD_GET_RED_DOT = UnityToTSDK.ReqRedDot,
        QY_CMD_GROUP_CUSTOMIZE_CONFIG = UnityToTSDK.ReqGroupCustomizeConfig,
    }
}
