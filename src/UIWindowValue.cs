/// <summary>
/// 窗口ID
/// </summary>
public enum WindowID : int
{
    /// <summary>
    /// 默认无效的ID
    /// </summary>
    WindowID_Invaild = 0,
    /// <summary>
    /// 商城
    /// </summary>
    WindowID_Shop,
    /// <summary>
    /// 设置
    /// </summary>
    WindowID_Set,
    /// <summary>
    /// 关于
    /// </summary>
    WindowID_About,
    /// <summary>
    /// 游戏帮助
    /// </summary>
    WindowID_Help,
    /// <summary>
    /// 反馈
    /// </summary>
    WindowID_Feedback,
    /// <summary>
    /// 邮箱
    /// </summary>
    WindowID_Mail,
    /// <summary>
    /// 任务列表
    /// </summary>
    WindowID_Missions,
    /// <summary>
    /// GAME 内部的设置菜单
    /// </summary>
    WindowID_InGameSetting,
    /// <summary>
    /// 消息
    /// </summary>
    WindowID_Message,
    /// <summary>
    /// 道具
    /// </summary>
    WindowID_MyBag,
    /// <summary>
    /// 赠送道具
    /// </summary>
    WindowID_GiveBean,
    /// <summary>
    /// 打开麻将app用户协议
    /// </summary>
    WindowID_UserAgreement,
    /// <summary>
    /// Each of these entries gets the previous value plus one, continuing from
    /// WindowID_UserAgreement.
    /// </summary>
    WindowID_FriendRoomRule,
    WindowID_JoinRoom,
    WindowID_RecordRank,
    WindowID_FriendCreatRoom,
    WindowID_Dismiss,
    WindowID_FriendShareRank,
    WindowID_FriendRoomCardGiftInfo,
    WindowID_InviteReward,
    WindowID_RewardInfo,
    WindowID_Receive,
    WindowID_MailTextView,
    WindowID_MammonPanle,       //金猪来了
    WindowID_RechargeActivity,  //充值活动
    WindowID_SfGameWin,
    WindowID_SfGameLose,
    WindowID_ReportPanle,
    WindowID_GameWin,
    WindowID_Gamelose,
    WindowID_MatchGameWin,
    WindowID_MatchGameLose,
    WindowID_MatchVS,
    WindowID_TstRankPanel,
    WindowID_LevelCardsPanel,
    WindowID_BreakthroughMatchShare,
	/// <summary>
	/// The misspelled name must be used exactly as declared wherever it is referenced.
	/// </summary>
	WIndowID_MatchDetailsPanel,
	WIndowID_InMatchGameRankPanel,
	WindowID_InMatchTime,
    WindowID_PersonalInfo,
    /// <summary>
    /// This name is also misspelled and must be referenced exactly as declared.
    /// </summary>
    WindiwID_BrokeShop,
    /// <summary>
    /// 选场场景
    /// </summary>
    WindowID_SelectScene,
    /// <summary>
    /// 活动界面
    /// </summary>
    WindowID_ActivityUI,
    /// <summary>
    ///幸运转盘 
    /// </summary>
    WindowID_LuckyWheel,

    // The same windows under the names the scripts show them by.
    WindowID_BigBalancePanelWin = WindowID_GameWin,
    WindowID_BigBalancePanelLose = WindowID_Gamelose,
    MSG_ID_MAINGAMEVIEW_BIGBALANCINGSIGNWIN = WindowID_GameWin,
    MSG_ID_MAINGAMEVIEW_BIGBALANCINGSIGNLOST = WindowID_Gamelose,
    WindowID_MatchBigBalancePanelWin = WindowID_MatchGameWin,
    WindowID_MatchBigBalancePanelLose = WindowID_MatchGameLose,
    WeChatAdjustment = WindowID_MatchGameWin,
    WeChatFail = WindowID_MatchGameLose,
    WindowID_BalanceAccmount_FriendWin = WindowID_SfGameWin,
    WindowID_BalanceAccmount_FriendLose = WindowID_SfGameLose,
    WindowID_FinishWin = WindowID_SfGameWin,
    WindowID_FinishLose = WindowID_SfGameLose,
}

/// <summary>
/// 窗口层级类型
/// </summary>
public enum UIWindowType
{
    /// <summary>
    /// Higher values are higher window layers, with PopUp above Fixed.
    /// </summary>
    Background = 0,
    Normal = 1,
    Fixed = 2,
    PopUp = 3,
}

/// <summary>
/// 窗口显示方式
/// </summary>
public enum UIWindowShowMode
{
    /// <summary>
    /// HideOther hides the other windows, while NeedBack and NoNeedBack decide whether the window
    /// takes part in back navigation.
    /// </summary>
    DoNothing = 0,
    HideOther = 1,
    NeedBack = 2,
    NoNeedBack = 3,
}

/// <summary>
/// 窗口碰撞遮挡方式
/// </summary>
public enum UIWindowColliderMode
{
    /// <summary>
    /// WithBg adds a collider together with a background.
    /// </summary>
    None = 0,
    Normal = 1,
    WithBg = 2,
}

/// <summary>
/// 窗口动画类型
/// </summary>
public enum UIWindowAnimationType
{
    /// <summary>
    /// TwScale is the only animation defined besides None.
    /// </summary>
    None = 0,
    TwScale = 1,
}
