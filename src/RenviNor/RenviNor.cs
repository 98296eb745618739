/*
 * Defines the message vocabulary between the Unity side and a separate component. TSDKToUnity
 * numbers the messages that arrive for Unity, and the U2T structs are the fixed binary layouts of
 * requests sent the other way. Every U2T struct begins with an Int32 cmdId, so U2TMsgCommon, which
 * holds only that field, matches the first four bytes of each of them. Most structs are sequential
 * with Pack = 1, so fields sit back to back with no padding, and each ByValArray field is
 * marshalled inline as exactly SizeConst elements. A marshalled struct's size is therefore the
 * plain sum of its fields.
 */
using System;

namespace RenviNor
{
    /// <summary>
    /// 在桌游戏房间，游戏开始时是否已经准备状态的消息
    /// </summary>
    public struct T2UUserReadyListResult
    {
        /// <summary>
        /// 返回0成功，非0失败
        /// </summary>
        public int result;
    }
    /// <summary>
    /// T2U消息ID定义
    /// </summary>
    public enum TSDKToUnity
    {
        /// <summary>
        /// An entry with no explicit value takes the previous value plus one, so this run counts 1
        /// through 31 (NotifyLogoutReason = 31) and meets the explicit 32 below with no gap or
        /// clash. Inserting a name anywhere in an implicit run shifts every later implicit value.
        /// </summary>
        RspGameLoginEnd = 1,
        NotifyLoginUin,
        RspQuickGame,
        RspEnterRoomSuccess,
        RspEnterRoomFailed,
        RspDownloadCfgEnd,
        RspQueryMoney,
        RspFeedbackResult,
        RspOnlineNumber,
        RspPlayerSelfInfo,
        RspDailyMissionInfo,
        RspDiamondNumber,
        RspExchangeItem,
        RspGiveDonner,
        RspGetMailNum,
        RspMessageChange,
        RspMailInfo,
        RspMailReaded,
        RspFMailInfo,
        RspFMailReaded,
        RspFMailAllReaded,
        RspSMailReaded,
        RspRecvSafeSDKData,
        RspPunish,
        QQVipReply,
        NotifyNetworkChange,
        RspUserBehaviorReport, // 上报游戏内行为结果
        NotifyGamePath,		   // 通知大厅安装路径
        NotifyNetworkPingTime, // 通知网络连接延时
        NotifyTutorialCompleteReport, //去完成新手教学任务
        NotifyLogoutReason,		// 玩家退出原因
        RspItemExchangeRegisterInfoGet = 32,
        RspItemExchangeRegisterInfoPut = 33,
        RspActivityBuble = 34,

        RspFirstCharge = 35,        //首冲数据回包
        RspWealthManagementCard = 36,//财富卡回包
        RspActivity_Mammon = 37,//聚宝盆

        RspTextMailRead = 43,

        /// <summary>
        /// From 99 the room notifications count up implicitly to NotifyAppointmentKey = 112, and
        /// the next explicit value is 150, so no name in this enum uses 113 to 149.
        /// </summary>
        NotifyReconnectMainsvr = 99,
        NotifyUserEnter,
        NotifyUserExit,
        NotifyUserReady,
        NotifyChangeMoney,
        NotifyStartGame,
        NotifyEndGame,
        NotifyUserList,
        NotifyPrivateTableInfo,
        NotifySysReliefBean,
        NotifySitDownResult,
        NotifyUserReadyListResult,
        NotifyUserLeaveRoom,
        NotifyAppointmentKey,  // 通知设置隐藏作弊开关结果
        /// <summary>
        /// NotifyGameSoPlayerInfo follows at 151, and RspGetItemInfo is then fixed by hand at 199.
        /// </summary>
        NotifyGameMessage = 150,	
        NotifyGameSoPlayerInfo,	// 通知游戏so有玩家进入，即可以开始发送游戏逻辑的数据。
        RspGetItemInfo = 199,

        OnGetBeanAndDiamond = 200,  //玩家资产信息反馈
        OnFinishDailyMission = 202,
        OnGetPersonalInfo = 203,
        OnGetRedDot = 204,
        OnNotifyClientExe = 205,
        OnNotifyIsGivenDonner = 206,
        OnNotifyChat = 207,
        OnNotifyMissionAward = 208,
        OnNotifyAllMissions=209,
        OnNotifyAcceptedMission=210,     //玩家进房间就立刻推送正在进行中的任务信息
        BroadcastMissionStatus = 211,    //从服务端广播到room的任务信息(提供给普通玩家)
        OnNotifyMissionStatus =212,      //单独发送到当前玩家的任务信息(提供给具有特权的玩家)
        OnNotifyFuzzyRank = 213,
        OnNotifyFriendReadList = 214,
        OnNotifyFriendRequestReadList = 215,
        OnNotifyFriendAction = 216,
        OnNotifyCustomizeConfig = 217,
        OnNotifyFriendGenericNotify = 218,
        OnNotifyRankingExtended = 219,

        OnNotifyFriendPreferenceGetReceiveRequest = 220,
        OnNotifyFriendPreferenceSetReceiveRequest = 221,

        OnNotifyReturnBonusCheck = 222,
        OnNotifyReturnBonusReadConfigValues = 223,
        OnNotifyReturnBonusReadTaskStatus = 224,
        OnNotifyReturnBonusReceive = 225,
        OnNotifyFetchRelationChain = 227,
        OnGiveGiftOnTable = 228, //发送礼物反馈
        OnNotifyGiveGiftOnTable = 229, //给当前房间发送礼物
        OnNotifyGiveGiftOnRank = 230,		// 小牛送福卡反馈
        OnNotifyTutorialMissionStatus = 231,
        /// <summary>
        /// OnNotifyTutorialMissionStatus is 231, so these two count to 232 and 233, which is why
        /// the next explicit value is 234.
        /// </summary>
        OnNotifyItemExchangeExecute,
        OnNotifyItemExchangeGetRecord,

        OnNotifyLuckyWheelStatus = 234,
        OnNotifyLuckyWheelResult,

        OnNotifyBrokeShopConfig = 236,

        OnNotifyAskForBean = 237,				// 求豆业务是否开关
        OnNotifyQuertBeanList = 238,			// 请求求豆玩家列表
        OnNotifyIgnoreDoner = 239,				// 拒绝求豆
        OnNotifyGiveDonerForAsk = 240,			// 赠送求豆玩家
        OnNotifySyncSvrTime = 241,				// 更新服务器时间

        /// <summary>
        /// Every value in this block is set by hand rather than counted, running from 399 up to
        /// 432, so reordering these lines changes no number.
        /// </summary>
        OnNotifyOnGetDateToEnterRoomByID = 399,
        OnNotifyOnlineFriend = 400,
        OnNotifyEnterPrivateGame = 401,
        OnNotifyOnGetDateToEnterRoom = 402,
        OnNotifyFriendTogetherList = 403,
        OnNotifyInvitePlat = 404,
        OnNotifyRankCompetitionInfo = 405,
        OnNotifyFriendInvitedData = 406,
        OnNotifyCreateFriendRoomInfo = 407,
        OnNotifyFriendRoomSvrSucc = 408,
        OnNotifyFriendRoomSvrFaild = 409,
        OnNotifyRemeberCardConnect = 410,
        OnNotifyRemeberCardDisConnect = 411,
        OnNotifyMatchIntroduction = 412,
        OnNotifyPersonalRecord = 413,
        OnNotifyMatchSignUp = 414,
        OnNotifyMatchSignUpInfo = 415,
        OnNotifyMatchQuit = 416,
        OnNotifyMatchPlayerStatus = 417,
        OnNotifyMatchMatchInfo = 418,
        OnNotifyBreakthroughMatchInfo = 419,
        OnNotifyMatchRankInGame = 420,
        OnNotifyMatchList = 421,
        OnNotifyMatchSeries = 422,
        OnNotifySeriesDatil = 423,
        OnNotifyGameRank = 424,
		OnNotifyAlertGame = 425,
        OnNotifyJoinGame = 426,
        OnNotifyCancelGame = 427,
		OnNotifyStartMatchGame = 428, 
        RspActivityTask = 429,
        RspActivityReward = 430,
		RspRelationRankExInfo = 431,
		OnNotifyGroupCustomizeConfig = 432,

        /// <summary>
        /// Explicit values do not depend on declaration order: 300 sits among the 400s, and the
        /// following RspTipOffMessage is set explicitly to 433, so nothing after it counts from
        /// 300.
        /// </summary>
        OnNotifyWhiteListUpdate = 300,

        RspTipOffMessage = 433,
        RspActivityLuckTask,
        RspActivityLuckReward,

        /// <summary>
        /// Counted from 433, this is 436, and the explicit 437 on the next line relies on that
        /// count. Adding a name between RspTipOffMessage and here would make two names share 437.
        /// </summary>
        RspQueryLockStatus,					//玩家封禁信息
        RspReconnetLotusSvr = 437,

        RspFriendFreeDateInfo = 440,
        RspFriendRoomCardInfo,
        RspCallComeBackStatus,
        RspCallComeBack,
        RspFriendOneKeyCallFriend,    

        RspVersionUpdateInfo = 450,
        RspServerUpdateProcess,
        RspServerDownloadOver,

        RspSupportMessage,
        RspGnaNotify,

        RspTstRank,                         // 特殊赛事排行榜
        RspMatchRecord,                     // 比赛记录
        RspShareStatus,                     // 可以分享
        RspNotifyShareSucc,                 // 已经分享获得阶段积分                
        RsqAddMatchPoint,
        /// <summary>
        /// Counting on from 450, this reaches 460, the value that NotifyForcedVerifyShowTips and
        /// PushForcedVerifyTipsInfo below also take.
        /// </summary>
        RspForcedVerifyShowTips,		    // 查询大厅强制弹协议窗口回包

        RspManipulatePlayerConfig = 500,	// 玩家牌桌力配置信息返回

        OnNotifyRollTextInfo = 600,     	// 红包滚动播出信息

        RspPlayerJiFenInfo = 601,           // the player's match points

        // The same replies under the names the scripts register them by.
        OnNotifySelfInfo = RspPlayerSelfInfo,
        /// <summary>
        /// Each alias shares its target's number, for example OnNotifySelfInfo is 10. A switch
        /// cannot list an alias and its target as separate cases, and turning such a value into a
        /// string may yield either name.
        /// </summary>
        NotifyForcedVerifyShowTips = RspForcedVerifyShowTips,
        OnNotifyQQVipStatus = QQVipReply,
        RspQueryValviDorPath = NotifyGamePath,
        MSG_ID_T2U_MSG_SAFE_SDKDATA_RSP = RspRecvSafeSDKData,
        NotifyMissionStatus = BroadcastMissionStatus,
        NotifyPullMissionStatus = OnNotifyMissionStatus,
        NotifyPullTutorialMissionStatus = OnNotifyTutorialMissionStatus,
        NotifyMissions = OnNotifyAllMissions,
        NotifyGetAward = OnNotifyMissionAward,
        NotifyPersonalInfo = OnGetPersonalInfo,
        NotifyPresentList = OnNotifyQuertBeanList,
        OnNotifyGnaNotify = RspGnaNotify,
        NotifyTstRankInfo = RspTstRank,
        OnNotifyShareSucc = RspNotifyShareSucc,
        OnCallCGI_303 = RspActivityBuble,
        RspCreateGameSuccessExtend = OnNotifyCreateFriendRoomInfo,
        PushForcedVerifyTipsInfo = RspForcedVerifyShowTips,
        RspMiniLoginInfo = RspExchangeItem,
        NotifyMatchRankInGame = OnNotifyMatchRankInGame,
    }

    /// <summary>
    /// With Pack = 1 this marshals to 248 bytes: cmdId and friendNum at offsets 0 and 4, then 60
    /// uint entries of 4 bytes each from offset 8. friendNum is stored apart from the array, which
    /// always marshals all 60 slots.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TIsGivenDonner  //玩家赠送鸟蛋的反馈
    {
        public Int32 cmdId;

        public Int32 friendNum;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 60)]
        public uint[] friendUin;

    }

    /// <summary>
    /// 原FZGameInfo
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgChat
    {
        /// <summary>
        /// Pack = 1 puts playerId at offset 6, straight after the two-byte tableId, not at an
        /// aligned offset 8. The struct totals 4+2+4+2+2+2+256 = 272 bytes, and TalkText is always
        /// 256 bytes whatever talktextLen holds.
        /// </summary>
        public Int32 cmdId;
        /// <summary>
        /// 桌子号
        /// </summary>
        public Int16 tableId;   //桌号
        /// <summary>
        /// 用户的ID号
        /// </summary>
        public Int32 playerId; //玩家ID
        /// <summary>
        /// 表情还是文字
        /// </summary>
        public Int16 type;  //看是文字-0还是表情？ -1
        /// <summary>
        /// 表情的ID
        /// </summary>
        public Int16 talkId;  //表情编号-1000.多媒体ID -1
        /// <summary>
        /// 文字的长度
        /// </summary>
        public Int16 talktextLen; //循环内容长度
        /// <summary>
        /// 文字内容矩阵
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] TalkText;
    }

    /// <summary>
    /// 不定长的报文的基本结构
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgCommon
    {
        /// <summary>
        /// 包ID编号
        /// </summary>
        public Int32 cmdId;
    }

    /// <summary>
    /// 快速登录的结构体-U2T_MSG_CT_LOGIN
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgCtLogin
    {
        /// <summary>
        /// 44 bytes in all: cmdId, then two 20-byte arrays, uin at offset 4 and pwd at offset 24.
        /// </summary>
        public Int32 cmdId;
        /// <summary>
        /// [20个字节]用户的鸟号
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] uin;
        /// <summary>
        /// [20个字节]用户的密码
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] pwd;
    }

    /// <summary>
    /// 下载配置文件的消息体-U2T_MSG_DOWNLOAD_CONFIG
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgDownloadConfig
    {
        public Int32 cmdId;
        /// <summary>
        /// This two-byte unsigned field follows cmdId, so szFileName starts at offset 6 and the
        /// whole struct is 134 bytes.
        /// </summary>
        public UInt16 shStuffID;
        /// <summary>
        /// [128个字节]得字符串
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szFileName;
    }

    /// <summary>
    /// U2T_MSG_GAME_MESSAGE，游戏客户端发送给游戏组件，由游戏组件透传的消息
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgGameMessage
    {
        /// <summary>
        /// msgBodyLen travels beside a buffer that always marshals as 1024 bytes, so the struct is
        /// 1032 bytes whatever the length field says.
        /// </summary>
        public Int32 cmdId;
        /// <summary>
        /// 游戏自定义的消息体的长度
        /// </summary>
        public Int32 msgBodyLen;

        /// <summary>
        /// 消息体buffer数组, 1024bytes
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] messageBody;
    }

    /// <summary>
    /// U2T_MSG_INITIALIZE-游戏初始化
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgInitialize
    {
        /// <summary>
        /// 40 bytes: cmdId, gameId, then the 32-byte ver array at offset 8.
        /// </summary>
        public Int32 cmdId;
        /// <summary>
        /// 游戏Id
        /// </summary>
        public Int32 gameId;
        /// <summary>
        /// [32个字节]得字符串
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] ver;
    }

    /// <summary>
    /// Same 1032-byte shape as U2TMsgGameMessage, with cmdId, an Int32 level, then a 1024-byte
    /// message array, but with no separate length field.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgLog
    {
        public Int32 cmdId;
        public Int32 level;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] message;
    }

    /// <summary>
    /// 筛选邮件类型
    /// </summary>
    public struct U2TMsgMailType
    {
        /// <summary>
        /// 433
        /// </summary>
        public int cmdId;
        /// <summary>
        /// 0 ：拉取一级邮件列表，1：拉取二级邮件列表，默认0
        /// </summary>
        public int mailType; 
    }

    /// <summary>
    /// request other player money
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgQueryPlayerMoney
    {
        /// <summary>
        /// Three 4-byte fields, 12 bytes. uin is unsigned, so account numbers above Int32.MaxValue
        /// fit without wrapping.
        /// </summary>
        public Int32 cmdId;			// 211
        /// <summary>
        /// 玩家的账号
        /// </summary>
        public uint uin;			//The other player's uin
        public int reqFlag;
    }

    /// <summary>
    /// U2T_MSG_QUICK_ENTER_GAME 快速游戏
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgQuickEnterGame
    {
        /// <summary>
        /// 107
        /// </summary>
        public Int32 cmdId;
        /// <summary>
        /// cmdId and unSceneID fill 8 bytes and the two shorts 4 more, 12 bytes in all. Here the
        /// fields fall on aligned offsets anyway, so Pack = 1 changes nothing.
        /// </summary>
        public uint unSceneID;
        public short shServerID;
        public short shRoomID;
    }

    /// <summary>
    /// ask for mission life cycle
    /// </summary>
    public struct U2TMsgRequestMissionInfo
    {
        /// <summary>
        /// cmdId = 208
        /// </summary>
        public Int32 cmdId;			// 208
        /// <summary>
        /// This struct has no StructLayout attribute. Both fields are 4-byte ints, so the default
        /// sequential layout of a C# struct gives the same 8 bytes with no padding. cmdId is filled
        /// by the caller, since nothing here sets it.
        /// </summary>
        public int nEventID;//1008 --distribute daily mission
    }

    /// <summary>
    /// 16 bytes: cmdId, the unsigned uin, then accountType and clientType at offsets 8 and 12.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestPersonalInfo
    {
        /// <summary>
        /// 209
        /// </summary>
        public Int32 cmdId;			
        /// <summary>
        /// 玩家的信息。
        /// </summary>
        public uint uin;
        public int accountType;

        public int clientType;
    }

    /// <summary>
    /// U2T_MSG_REQUEST_RANK_LIST  客户端请求鸟蛋排行榜
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestRankList
    {
        /// <summary>
        /// Four Int32 fields, 16 bytes. startIndex and itemNumber select a window of the list, for
        /// example startIndex 20 with itemNumber 10 asks for ten entries beginning at index 20.
        /// </summary>
        public Int32 cmdId;			// 205
        public int rankId;			//Rank list id
        public int startIndex;		//Rank list start index
        public int itemNumber;		//How many to get
    }

    /// <summary>
    /// 发送openID 至客户端
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgSafeSDKData
    {
        /// <summary>
        /// The largest layout here, 10772 bytes. The two 256-byte arrays after cmdId end at offset
        /// 516, and three Int32 fields plus operationType bring it to 530. The 10240-byte data
        /// array follows, and dataLength sits last at offset 10770.
        /// </summary>
        public Int32 cmdId;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] openID;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] nickName;
        public Int32 accountType;
        public Int32 appId;
        public Int32 gameId;
        public Int16 operationType;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10240)]
        public byte[] data;
        /// <summary>
        /// The length follows the buffer rather than coming before it, so a reader of the raw bytes
        /// reaches it only after skipping all 10240 data bytes.
        /// </summary>
        public Int16 dataLength;
    }
}
