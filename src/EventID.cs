/// <summary>
/// Names the client's events, covering voice playback, chat bubbles, scene loading, animation ends,
/// hiding windows, invites, ranking rows, network changes, login, match tabs, purchases and
/// entering a match from the bag. No member has an explicit value, so each number follows
/// declaration order, and inserting a member in the middle renumbers every member after it.
/// </summary>
public enum EventID
{
    Event_PlayVoiceComplete,                                    //完成语音播报
    Event_DestoryChatBubble,                                    //清除聊天气泡
    Event_StopPlayFile,                                         //停止语音播放
    Event_ContinuePlayFile,                                     //继续语音播放
    Event_OpenMic,                                               //打开语音
    Event_CloseMic,                                              //关闭语音
    Event_LoadLevelFinished,											 //加载场景完成
    Event_AnimationEnd,												//动画结束
    Event_LoadLevelBegin,
    Event_HideWindow,                                            //隐藏窗口
    Event_NotifyInviteTarget,                                    //通知邀请焦点
    Event_RefreshRankingRowRecallBtn,                            //刷新排位赛对战行召回按钮
    Event_CloseResultPanel,
    Event_Continue,
    Event_CloseClassicPanel,

    Event_NetworkChange, /*网络变化*/

    Event_LoginEvent,                                         //登录事件，比赛场使用
    Event_MatchTabChange, //界面跳转

    Event_ResetBeanButton,
    Event_ShowInGameRank,
    Event_QuickEnterFriendRoom,//快速开始好友房游戏

    //消息界面
    Event_CloseMessageWindow,															//关闭消息界面
    
    Event_BuyCoinSucceed,														//购买金币成功
    Event_BuyDiamondSucceed,														//购买钻石成功
    Event_GiveBeanInfoListChanged,                        //豆豆列表数据发生变化

     Event_SignUpEnterGameFromBag,												//报名成功，并且从背包直接进入比赛

}
