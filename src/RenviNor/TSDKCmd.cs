namespace RenviNor
{
    /// <summary>
    /// Command ids of the activity requests, set straight into cmdId; the same ids as their
    /// UnityToTSDK members.
    /// </summary>
    public static class TSDKCmd
    {
        public const int QY_CMD_GET_RED_DOT = (int)UnityToTSDK.ReqRedDot;
        public const int QY_CMD_GROUP_CUSTOMIZE_CONFIG = (int)UnityToTSDK.ReqGroupCustomizeConfig;
    }
}
