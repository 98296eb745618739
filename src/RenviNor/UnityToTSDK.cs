/*
 * Integer command identifiers grouped in ranges (1–44, 90–93, 100–237, 300, 399–500, 999–1001).
 * Most members take implicit values that count up from the previous member. Inserting or removing
 * one therefore renumbers everything after it up to the next explicit value. The tail adds alias
 * names that share values with earlier members.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


namespace RenviNor
{
	public enum UnityToTSDK
	{
		Initialize                                 = 1,
		UnInitialize                                 ,
		ReSet                                        ,
		CtLogin                                      ,
		/// <summary>
		/// Error-level Obsolete makes any C# use of this member a compile error. It still holds
		/// value 5 (and AuthFailed holds 6), which keeps SetLoginInfo at 7 and the later implicit
		/// values unchanged.
		/// </summary>
		[Obsolete("C#层不使用这条消息", true)]
		AuthSuccess                                  ,
		[Obsolete("C#层不使用这条消息", true)]
		AuthFailed                                   ,
		SetLoginInfo                                 ,
		GameLoginBegin                               ,
		QuickEnterGame                               ,
		DownloadCfgIni                               ,
		QueryPlayerMoney                             ,
		SendFeedback                                 ,   //12
		//用户反查
		GetDailyMissionInfo = 14,
		/// <summary>
		/// Jumping to 16 leaves 15 unused. Counting resumes here: ExchangeItem 17, GiveDonner 18,
		/// GetMailNum 19, GetMailInfo 20, SendMailReaded 21.
		/// </summary>
		GetDiamondNumber = 16,
		ExchangeItem,
		GiveDonner,
		//邮件相关
		GetMailNum                                   ,
		GetMailInfo                                  ,
		SendMailReaded                               ,
		/// <summary>
		/// Implicit counting after SendMailReaded (21) would already give 22, so the explicit value
		/// only pins it. SafeSDKSendData then lands on 27.
		/// </summary>
		SetAppInfo = 22,
		GetFMailInfo,
		SendFMailReaded,
		SendFMailAllReaded,
		SendSMailReaded ,
		//其他
		SafeSDKSendData                              ,	//27

		//qq会员关怀
		QQVipQuery                                   ,
		NotifySvrOpenVipGift                         ,       //29
		InitSNGStatReport,

		UserBehaviorReport, //行为日志上报    //31

		//补丁
		GamePathQuery,
		// 首次试玩
		ReqSQFirstTimeBonus,

		RequestOnlineNumber                          ,   // 请求在线人数       //34

		// 上传Log
		UploadLog,

		//进入游戏
		EnterRoom,

		// 道具兑换活动
		ItemExchangeRegisterInfoGet,
		ItemExchangeRegisterInfoPut,

		// 活动气泡
		GetActivityBuble,

		// 首充活动
		GetFirstCharge,

		//理财卡活动
		GetWealthManagementCard,

		/// <summary>
		/// Counting on from ItemExchangeRegisterInfoGet (37) gives Activity_Mammon 42 and
		/// SendTextMailRead 43. That meets the explicit 44 below without a gap.
		/// </summary>
		Activity_Mammon,
		SendTextMailRead,

		//更新登陆态
		ReqRefreshTSDKLoginToken = 44,

		//赛事中断
		ReqEnterInterrupt = 90, 				// 请求进入赛事中断状态
		ReqLeaveInterrupt = 91,					// 请求离开赛事中断状态
		ReqIsIninterrupt = 92,                  // 获取是否处于赛事中断状态 
		ReqReconnectMainsvr = 93,               // 请求重连CS 

		// 去大厅接口推送
		ReqSit             = 100,
		ReqReady           = 101,
		ReqLeaveRoom       = 102,
		ReqReplay          = 103,
		ReqChangeTable     = 105,
		ReqUserSitDown     = 106,
		ReqStandUpActive   = 107,
		ReqGetItemInfo     = 199,

		ReqRankList        = 200,
		ReqFinishDailyMission = 201,
		ReqPersonalInfo       = 202,
		ReqRedDot             = 203,
		ReqIsGivenDonner      = 204,
		ReqChat               = 205,
		ReqMissionAward       = 206,
		ReqAllMissions        = 207,
		ReqAcceptedMission    = 208,
		ReqMissionStatus      = 209,
		RegisterMissionStatus = 210,
		ReportTutorialHalfway   = 211,
		ReportTutorialComplete  = 212,

		/// <summary>
		/// Counts on from 213: ReqFriendReadList is 214, and the count runs through
		/// ReqWXFirstTimeBonus at 218, meeting the explicit 219 below.
		/// </summary>
		ReqFuzzyRank = 213,
		ReqFriendReadList,
		ReqFriendRequestReadList,
		ReqFriendAction,

		ReqCustomizeConfig,
		// 微信首充礼包
		ReqWXFirstTimeBonus,

		ReqRankingExtended = 219,
		//好友游戏开关
		ReqFriendPreferenceGetReceiveRequest,
		ReqFriendPreferenceSetReceiveRequest,
		ReqFriendGenericNotifyRegister,		// 好友请求本身在线状态切换到在线时回调通知

		/// <summary>
		/// ReqReturnBonusCheck is 223, and counting runs to ReqLLuckyWheelResult at 233.
		/// ReqAskForBean's explicit 234 therefore continues without a gap.
		/// </summary>
		ReqReturnBonusCheck,
		ReqReturnBonusReadConfigValues,
		ReqReturnBonusReadTaskStatus,
		ReqReturnBonusReceive,
		ReqFetchRelationChain,
		ReqGiveGiftOnTable,
		ReqGiveGiftOnRank,
		ReqItemExchangeExecute,
		ReqItemExchangeGetRecord,
		ReqLuckyWheelStatus,
		ReqLLuckyWheelResult,
		ReqAskForBean = 234,
		ReqQueryBeanList = 235,
		ReqIgnoreDoner = 236,
		ReqPresentDonerForAsk = 237,
		// 后台系统透传消息
		SendGameMessage = 300,

		// 约局
		ReqQueryDateInfoByID    = 399,
		ReqOnlineFriend         = 400,
		SendEnterPrivateGame    = 401,
		ReqQueryDateInfo        = 402,
		ReqFriendInvite         = 403,
		ReqFriendTogetherList   = 404,
		RankCompetitionInfoReq  = 405,
		EnterFriendPrivateRoom  = 406,

		/// <summary>
		/// Follows EnterFriendPrivateRoom (406), so ReqNotifyInvitePlat is 407 and
		/// ReqFetchRelationRankExtInfo is 408. Values 409–411 are unused.
		/// </summary>
		ReqNotifyInvitePlat,
		ReqFetchRelationRankExtInfo,

		//更改为透传消息接口
		ReqMatchIntroduction = 412,
		ReqMatchPlayerDeatil,
		ReqMatchSignup,
		ReqMatchQuit,
		ReqMatchInfo,
		ReqMatchRank,
		/// <summary>
		/// The explicit 419 leaves 418 unused after ReqMatchRank (417).
		/// </summary>
		ReqBreakthroughMatchInfo = 419,
		ReqRollText,
		ReqMatchList,
		ReqMatchSeries,
		ReqSeriesDatil,
		ReqGameRank,
		ReqAlertGame,
		ReqJoinGame,
		ReqCancelGame,
		ReqStartMatchGame,
		ReqActivityTask       = 429,
		ReqActivityReward,
		/// <summary>
		/// 432 leaves 431 unused after ReqActivityReward (430).
		/// </summary>
		ReqGroupCustomizeConfig = 432,
		ReqTipOffMessage        = 433,
		ReqActivityLuckTask = 434, //争奇斗艳免扣门票任务信息
		ReqActivityLuckReward = 435, // 争奇斗艳免扣门票任务奖励信息
		ReqQueryLockStatus = 436, // 比赛锁状态
		ReqFriendFreeDateInfo = 440,
		ReqFriendRoomCardInfo = 441,
		ReqCallComeBackStatus = 442,
		ReqCallComeBack = 443,
		ReqFriendOneKeyCallFriend = 444,
		// 3.0: 下载APK的外壳升级
		ReqVersionUpdateInfo = 450, // 请求新版本信息
		ReqConfirmDownloadAPK = 451, // 确定下载新版本
		ReqConfirmInstallAPK = 452, // 确定安装APK
		ReqSupportMessage = 453, // 申请客服
		ReqGnaNotify = 454,     //上报防沉迷
		ReqTstRank = 455,
		ReqMatchRecord = 456, // 请求我的战绩
		ReqShareStatus = 457, //获取分享信息状态
		ReqNotifyShareSucc = 458, //通知分享成功
		ReqAddMatchPoint = 459, //比赛加滴滴
		ReqManipulatePlayerConfig = 500,

		ReportClientInfo = 999,

		LogMessage = 1000,

		ReqSanGuoPlatform = 1001, // platform info asked for once at start

		// The same commands under the names the scripts send them by.
		MsgInitialize = Initialize,
		MsgReset = ReSet,
		MsgSetAppInfo = SetAppInfo,
		ReqQuickEnter = QuickEnterGame,
		ReqQueryMoney = QueryPlayerMoney,
		QueryQQVipStatus = QQVipQuery,
		ReqQueryValviDorPath = GamePathQuery,
		MSG_ID_U2T_MSG_SAFE_SDKDATA_REQ = SafeSDKSendData,
		ReqOnlineNumber = RequestOnlineNumber,
		RefreshTSDKLoginToken = ReqRefreshTSDKLoginToken,
		EnterInterrupt = ReqEnterInterrupt,
		LeaveInterrupt = ReqLeaveInterrupt,
		SendPlayerReady = ReqReady,
		RspChangeTable = ReqChangeTable,
		MsgUserSitDown = ReqUserSitDown,
		MsgStandUpActive = ReqStandUpActive,
		ReqGetAward = ReqMissionAward,
		ReqPullMissions = ReqAllMissions,
		ReqPullMissionStatus = ReqMissionStatus,
		ReqRegisterMissionStatus = RegisterMissionStatus,
		RspGiveupRookie = ReportTutorialHalfway,
		REQ_GET_CUSTOMIZE_CONFIG = ReqCustomizeConfig,
		REQ_GET_LUCKYWHEEL_STATUS = ReqLuckyWheelStatus,
		ReqPresentList = ReqQueryBeanList,
		MsgGameMessage = SendGameMessage,
		CReqOnlineFriend = ReqOnlineFriend,
		EnterPrivateGame = SendEnterPrivateGame,
		SendNotifyInvitePlat = ReqNotifyInvitePlat,
		ReqRankCompetitionInfo = RankCompetitionInfoReq,
		ReqFriendGiveTicketAndCard = ReqFriendRoomCardInfo,
		CRspOneKeyCallFriend = ReqFriendOneKeyCallFriend,
		ManipulatePlayerConfig = ReqManipulatePlayerConfig,
		/// <summary>
		/// This equals GetActivityBuble, value 39, not 303.
		/// </summary>
		Unity_CallCGI_303 = GetActivityBuble,
		ReqDownloadCfg = DownloadCfgIni,
		ReqUploadMatchClientLog = UploadLog,
		ReqSendFeedback = SendFeedback,
		ReqMiniLoginInfo = ExchangeItem,
		ReqIgnoreDonerForAsk = ReqIgnoreDoner,
		REQUEST_CGI_GIVE_DONNER = GiveDonner,
		/// <summary>
		/// ReqQeuryBeanList and ReqPresentList both resolve to ReqQueryBeanList (235), giving that
		/// value three names.
		/// </summary>
		ReqQeuryBeanList = ReqQueryBeanList,
		OnLuckyWheelStatus = ReqLuckyWheelStatus,
		/// <summary>
		/// OnlineNumber and ReqOnlineNumber both equal RequestOnlineNumber (34).
		/// </summary>
		OnlineNumber = RequestOnlineNumber,
		GetItemInfo = ReqGetItemInfo,
		GetMatchSeriesList2 = ReqMatchSeries,
	}
}
