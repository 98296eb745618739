

/// <summary>
/// 金猪开奖状态
/// </summary>
internal enum MAMMON_STATUS
{
    /// <summary>
    /// The statuses start at 2, and no member has 0 or 1.
    /// </summary>
    MS_NOT_REACH                  = 2,              //未达到
    MS_RECH_CAN_DRAWING_MONEY     = 3,              //达到可以领取红包状态
    MS_SIGNED                     = 4,              //已签奖
}

//PC的微页面和Cpp的通信
internal enum PC_WEB_MESSAGE_ID : int
{
    /// <summary>
    /// Values 1 and 2 are the success and error outcomes of the same diamond message.
    /// </summary>
    PWMI_ON_BY_DIAMOND_SUCCESS = 1,
    PWMI_ON_BY_DIAMOND_ERROR = 2,
    PWMI_ON_CPP_FAKE_URL = 3,
}
