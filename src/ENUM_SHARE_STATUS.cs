/// <summary>
/// ESS_DEFAULT is 0, so an unset field reads as the default state.
/// </summary>
public enum ENUM_SHARE_STATUS
{
    /// <summary>
    /// 默认状态
    /// </summary>
    ESS_DEFAULT=0,
    /// <summary>
    /// 活动关闭
    /// </summary>
    ESS_ACTIVITY_CLOSE = 1,
    /// <summary>
    /// 已经分享
    /// </summary>
    ESS_ALREADY_SHARE = 2,
    /// <summary>
    /// 未分享
    /// </summary>
    ESS_NOT_SHARE = 3,
    /// <summary>
    /// 领取奖励成功
    /// </summary>
    ESS_REWARD_SUCC = 4,
}
