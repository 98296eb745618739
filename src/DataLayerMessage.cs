/// <summary>
/// Messages raised by the data layer. Members take implicit values from 0, so inserting or
/// reordering one renumbers every member after it. This matters wherever a message is stored or
/// compared as an int.
/// </summary>
public enum DataLayerMessage
{
    Initialize,                         // 初始化逻辑数据层
    SitDown,                            // 其他人坐下
    HandUp,                             // 其他人离开座位
    GameStart,                          // 游戏开始
    PlayerInfoChanged,                  // 玩家数据变化

    UpdateUserListInfo,                 // userlist定时信息，目前最多32KB
    CallOrder,                          // 轮到玩家出牌
    SelectOpponentCard,                 // 出牌成功后的剩余牌数量提示

    TimerOutAutoKouDi,                  // 扣底超时
    ConfirmBeneath,                     // 服务器通知确认埋底
    AntiBeneath,                        // 服务器通知抗底开始

    QuitAnti,                           // 玩家退出抗底

    LibertyMultipleStart,               // 自由加倍开始
    ProcessLibertyMultiple,             // 玩家进行了一次加倍操作
    LibertyMultipleEnd,                 // 自由加倍结束
    StartOutCard,                       // 叫地主结束，通知地主准备

    GiveCard,                           // 发牌
    Balance,                            // 结算

    Reconnect,                          // 服务器通知重连

    EnterTrust,						    // 进入或者退出托管
    UserExit,						//玩家退出
    UserLeaveRoom,
    NewGiveRound,

    ReconnectMainServer,                //重连主服

    TutorialShowTip,                    //新手引导,显示提示窗口
    ContinuousEvent,                    //连胜事件
    FriendNoExit,                       //开启加入后未匹配人之前不可以退出
    FriendNoExitStartTimeOut,           //开启倒计时开始游戏
    FriendRoomUpdatePlayerInfo,         //好友房坐下站起状态改变
    FriendRoomResetPlayerInfo,          //好友房重置玩家信息
    FriendAndMatchRoomStandUp,          //比赛房和好友房站起通知
    FriendAndMatchRoomHandUp,           //比赛房和好友房坐下通知

    RemeberCardInfoList,                //记牌器
    UpdateCrossStatus, 				    //托管状态
    TimerOutAutoCross,				    //玩家倒计时自动托管
    CrossTips,						    //玩家发消息举报托管玩家

    LogoutReason,

    OrderScoreStart,                // 叫分开始
    OrderScore,                     // 叫分
    QuitOrderScore,                 // 退出抢分

    OrderTrumpStart,                // 开始抢主
    OrderTrump,                     // 抢主

    SetBeneathStart,                // 埋底开始
    SetBeneath,                     // 埋底

    SetFriendStart,                 // 宣传开始
    SetFriend,                      // 宣传

    GiveCardStartSf,                // 发牌开始
    GiveCardSf,                     // 发牌

    AddScoreSf,                     // 用于结算单局加分
    FriendAppearSF,                 // 好友出现
    SettleResuleSF,                 // 结算界面提示
    ReconnectSF,                    // 有好友断线

    SettleConfig,                   // 读取得分配置结果

    ChuangGuanContinuousEvent,      //闯关连胜事件

    OrderScoreReward,               // 送金币

    FriendRoomVoteResult,           // 好友房投票結果

    PrivateTableInfo,              // 比赛房私人桌信息
    FriendRoomInfo,                // 好友房信息通知

    FriendRoomOwnerChange,         // 好友房房主变化

    MsgReconnect_GameSceneUI_Success,            // 重连主服成功
    MsgReconnect_GameSceneUI_Success_FindFriend, // 重连主服成功(找朋友)
}
