/*
 * Declares the fixed-layout message records that native code passes to the managed UI side, each
 * named with a T2U prefix. Every struct is laid out sequentially, and all but three also set Pack
 * = 1, so no padding goes between fields. Each ByValArray buffer is marshaled inline at exactly
 * its SizeConst length, so a packed record's byte size is the plain sum of its fields. Variable
 * data is usually a count or length field paired with a fixed buffer, and that field tells how
 * many leading bytes or entries to read. Several records embed others as inline elements, so
 * changing any element type's layout shifts every offset after it in each record that contains it.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    #region 自定义结构体

    /// <summary>
    /// With Pack = 1 the fields sit back to back: 4+4+4+256+4+128 gives a 400-byte record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgForcedVerifyShowTips
    {
        public int nFirstCmd;                   /* 一级命令码 */
        public int nSecCmd;                     /* 二级命令码 */
        public int nErrMsgLen;				    /* 信息字符串长度 */
        /// <summary>
        /// Unmarshaling always yields a 256-element array whatever nErrMsgLen holds, so only the
        /// first nErrMsgLen bytes carry the message.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szErrMsg;				    /* 告知UI显示的信息字符串 */
        public int nTraceLen;					/* traceid字符串长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szTraceId;				/* 告知UI显示的traceid字符串 */
    }

    /// <summary>
    /// Three 4-byte fields make a 12-byte record; uin is unsigned, so it covers the full 32-bit
    /// range and must not be narrowed into an int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgFriendGenericNotify
    {
        public int actionType;
        public uint uin;
        public int accountType;
    }

    /// <summary>
    /// Two ints, 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgFriendPreferenceGetReceiveRequest
    {
        public int actionResult;
        public int value;
    }

    /// <summary>
    /// Same 8-byte layout as T2UMsgFriendPreferenceGetReceiveRequest, so bytes of either message
    /// would unmarshal into either type; the type chosen has to match the message actually
    /// received.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgFriendPreferenceSetReceiveRequest
    {
        public int actionResult;
        public int value;
    }

    /// <summary>
    /// Has no StructLayout attribute, so it uses the default sequential layout and default packing;
    /// with a single int that still places one 4-byte field at offset 0.
    /// </summary>
    public struct T2UMsgGameLoginEnd
    {
        public int nResult;
    }

    /// <summary>
    /// Length gives the valid byte count inside the 1024-byte Path buffer; the record is 4+4+1024 =
    /// 1032 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgGamePath
    {
        public int nType;
        public int Length;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] Path;
    }

    /// <summary>
    /// nPlayerInfoLen is a 2-byte short, so under Pack = 1 the buffer starts at offset 2 rather
    /// than 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgGameSoPlayerInfo
    {
        public short nPlayerInfoLen;	                                    /* 玩家World数据长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szPlayerInfo;		                                    /* 玩家World数据 */
    }

    /// <summary>
    /// Both arrays have 16 inline slots, and the short count ahead of them sits at offset 0 with
    /// the GnaNotifyBuf elements directly after it at offset 2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgGnaNotify
    {
        public short nNMarqeeNum;					                        /* 公告的滚动条消息个数 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public GnaNotifyBuf[] aszAszMarqeeBufs;		                        /* 滚动条消息字符串列表 */ 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] SceneFlag;				                                /* 供大厅判断哪些消息需要显示 */ //参考TEnumGnaNotify的定义
    }

    /// <summary>
    /// Two ints, 8 bytes; same layout as T2UMsgPresentBean.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgIgnoreBean
    {
        public int result;
        public int Sequence;
    }

    /// <summary>
    /// Six ints, 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgLuckyWheelResult
    {
        public int iRet;
        public int iLuckyRewardIndex;        /*幸运奖id*/
        public int iLoginRewardIndex;        /*连续登陆奖id*/
        public int iExRewardReason;            /*额外奖励原因*/
        public int iExRewardNum;            /*额外奖券*/
        public int iExLoginRewardNum;        /*连续登陆额外奖券*/
    }

    /// <summary>
    /// Five ints, 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgLuckyWheelStatus
    {
        public int iRet; /*1 sucess 其它都是 失败*/
        public int iSucLoginDay; /*连续登陆天数*/
        public int iTodayCount; /*今日已抽奖次数*/
        public int iConfigID; /*转盘号*/
        public int iFreeCount; /*活动抽奖的免费次数*/
    }

    /// <summary>
    /// 任务状态信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgMissionStatus
    {
        public short gameID;            /*游戏ID*/
        public short missionID;          /*任务ID*/
        public short missionStatus;      /*task状态值task_status_progress*/
        public short periodFinishCount;  /*该周期内完成次数*/
        public ushort countValueNum;       /*任务对应的value个数*/
        /// <summary>
        /// Under Pack = 1 this long array starts at byte 10, right after five 2-byte fields, not at
        /// an 8-aligned offset; with the 32-byte reserved block the whole record is 10+32+32 = 74
        /// bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] countValue;        /*countValueNum > 0时使用。根据领取方式不同，此字段含义为已完成数、已领取数或最大任务完成数，从task配置表中的accureCondition字段查看具体含义*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] reserved;		        /*保留字段*/
    }

    /// <summary>
    /// 用于返回用户任务状态查询结果, 广播方式, 由Z服务收集玩家数据统一返回.
    /// id: 10004, CMD: RESMISSIONSTATUSMGR
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgMissionStatusMgr
    {
        public short resultID;
        public uint uin;
        public int transparent;         /*透传项，反射给客户端不做处理*/
        public short gameID;            /*游戏ID*/
        public uint sceneID;            /*场景ID*/
        public int missionClientType;   /*客户端类型*/
        public ushort missionNum;          /*玩家在游戏ID对应的游戏场景ID中的任务数*/
        /// <summary>
        /// The header fields take 2+4+4+2+4+4+2 = 22 bytes, so the 128 inline 74-byte mission
        /// records begin at offset 22 and the record totals 22 + 9472 = 9494 bytes; missionNum
        /// tells how many of them are filled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public T2UMsgMissionStatus[] missionStatus;	/*任务状态*/
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgNotifyCallPlayerHGPara
    {
        public short nNotifyMsgLen;                                     /*通知玩家大厅信息长度*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szNotifyMsg; 		                                /*通知玩家大厅信息*/
    }

    /// <summary>
    /// Three ints, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgNotifyGiveGiftOnRank
    {
        public int result;	// 赠送是否成功：0-表示成功；其他表示错误码
        public int sourceCharmDelta; // 魅力变化值
        public int sourceCharmResult; // 魅力值变化后结果
    }

    /// <summary>
    /// 玩家赠送道具后通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgNotifyGiveGiftOnTable
    {
        /// <summary>
        /// Seven 4-byte fields, 28 bytes; the source and target charm pairs are laid out in the
        /// same order.
        /// </summary>
        public uint sourceUin;
        public uint targetUin;
        public int itemId;
        public int sourceCharmDelta;    // 魅力变化值
        public int sourceCharmResult;   // 魅力值变化后结果
        public int targetCharmDelta;    // 魅力变化值
        public int targetCharmResult;   // 魅力值变化后结果
    }

    /// <summary>
    /// Same 8-byte layout as T2UMsgIgnoreBean.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgPresentBean
    {
        public int result;      /*搓豆请求结果*/
        public int Sequence;    /*本次搓豆请求的序列号，该序列号在请求得出响应后通知到UI*/

    }

    /// <summary>
    /// No StructLayout attribute, so default packing applies; here it changes nothing, because
    /// three ints and two shorts fill 16 bytes and the long array already starts on an 8-byte
    /// boundary at offset 16, giving 48 bytes either way.
    /// </summary>
    public struct T2UMsgPrivateTableInfo
    {
        public int iReqRoundNum;                                  /*请求数*/
        public int iLeftRoundNum;                                  /*剩余局数*/
        public int dwLeftPlayTime;                                   /*剩余时间*/
        public short nOwnerSeatID;                                 /*房主座位号*/
        public short nPlayerScoreInfoNum;                          /*玩家得分信息数*/
        /// <summary>
        /// nPlayerScoreInfoNum counts the used entries among these four inline slots.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public long[] playerScoreInfo;                            /*玩家得分信息结构体*/
    }

    /// <summary>
    /// Two ints and three shorts put FriendList at offset 14.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgQueryBeanList
    {
        public int result;				                                    /*翻页请求列表的本地请求时的带回参数*/
        public int Sequence;
        public short MaxPresentTime;		                                /*系统设定的玩家单日搓豆行为数 */
        public short CurLeftPresentTime;	                                /*玩家单日的剩余搓豆次数 */
        public short FriendNumber;		                                    /*玩家本次请求搓豆可选择的好友个数*/
        /// <summary>
        /// FriendList and NickAndHead are separate 30-slot arrays, each with its own count
        /// (FriendNumber and PresentDonerCount), so the two lists need not be filled to the same
        /// length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public uint[] FriendList;
        public short PresentDonerCount;                                     /*客户端需要查询的搓豆好友个数，信息列表大小*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public FriendNickAndHeadUrl[] NickAndHead; 		                    /*搓豆好友昵称以及头像Url信息列表*/
    }

    /// <summary>
    /// Shares the buffer-then-length pattern for nickname, avatarUrl and openId with
    /// T2UMsgResponseFetchRelationInfo but adds isGameFriend, rank, rankValue and the 22-byte
    /// szabyIndent, so the two cannot be read in place of each other; packed size is
    /// 20+260+260+22+44 = 606 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgRankingItemExtended
    {
        public uint uin;
        public int accountType;                          /* 用户登陆账号类型 0-qq, 1-wx*/
        public int isGameFriend;                         /* 是否游戏好友 */
        public int rank;
        public int rankValue;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] nickname;
        public int nicknameLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] avatarUrl;                         /* 用户头像链接 */
        public int avatarUrlLen;                         /* 用户头像链接实际长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public byte[] szabyIndent;                       /* 游戏自增长标志字段 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] openId;					/* 玩家OpenID */
        public int openIdLen;					/* OpenID实际长度 */
    }

    /// <summary>
    /// 返回排行榜列表(可在线获取)
    /// id: 10216, CMD: RESRANKINGLISTEXTENDED ,
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgRankingListExtended
    {
        public int result;						/* 消息返回状态 */
        public int count;						/* 列表条目数量 */
        /// <summary>
        /// Sixty inline 606-byte items put nNodeNum at offset 8 + 36360 = 36368 and bring the
        /// record to 36384 bytes; count tells how many items are filled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public T2UMsgRankingItemExtended[] items;  /* 列表详细信息 */
        public int nNodeNum;					/* 请求榜单返回节点数*/
        public int nMyRank;					/* 我的排名*/
        public int nRankingStart;					/* 列表范围起始*/
        public int nRankingEnd;					/* 列表范围结束*/
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgResponseFetchRelationChain
    {
        public int result;                                  /* 消息返回状态 */
        public int count;                                  /* 列表条目数量 */
        /// <summary>
        /// Each element is 4+4+260+260+44 = 572 bytes, so 31 of them plus the two header ints make
        /// 17740 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public T2UMsgResponseFetchRelationInfo[] items;  /* 列表详细信息 */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgResponseFetchRelationInfo
    {
        public uint uin;        /* 用户唯一识别ID */
        public int accountType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] nickname;
        public int nicknameLen;   /*nickname实际长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] avatarUrl;
        public int avatarUrlLen;  /* avatarUrl实际长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] openId;                       /* 玩家OpenID */
        public int openIdLen;                       /* openID实际长度 */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgResponseGiveGiftOnTable
    {
        public int result;		// 赠送是否成功：0-表示成功；其他表示错误码
    }

    /// <summary>
    /// 返回玩家某个道具的信息：savior请求后，返回该道具的相应数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgResponseItemInfo
    {
        /// <summary>
        /// Six ints make a 24-byte element that T2UMsgResponseItemInfos embeds 256 times inline.
        /// </summary>
        public int seq;				// savior传进来的序列号
        public int iD;				// 道具ID
        public int count;			// 道具数量
        public int buyTime;			// 购买时间
        public int startTime;		// 开始生效时间
        public int validTime;		// 有效时长（秒）
    }

    /// <summary>
    /// 玩家道具信息：savior请求后，返回该玩家相应的道具数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgResponseItemInfos
    {
        public int result;				// savior传进来的序列号
        public uint uin;				// 玩家id
        public int count;				// 道具数量
        public uint serverTime;			// 服务器当前时间
        /// <summary>
        /// After the 16-byte header, 256 elements of 24 bytes bring the record to 6160 bytes; count
        /// tells how many to read.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public T2UMsgResponseItemInfo[] infos;
    }

    /// <summary>
    /// 返回玩家游戏记录(可在线获取), 受保护的API, 只在屏蔽头像昵称字段时替换, 不会有此错误消息发到Client, 
    /// id: 10217, CMD: RESSCORERANKINGLISTEXTENDED,
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgScoreRankingListExtended
    {
        public int iResult;								/* 调用返回结果 */
        public uint dwGameUin;							/* 固定值，游戏UIN */
        public short nGameID;							/* 游戏ID */
        public short nAccountType;						/* 账号类型 */
        public short nClientType;						/* 客户端类型 */
        /// <summary>
        /// Embedded inline as a whole struct at offset 14, after the 4+4+2+2+2 header bytes, so its
        /// marshaled size decides where nTotalPlayerNum and every later field start.
        /// </summary>
        public FriendPlayRecordRoomList astRoomList;	/* 游戏房间得分信息，目前只支持一个自建房间 */
        public short nTotalPlayerNum;					/* 总的用户数 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public FriendPlayRecordPlayerExtInfo[] astPlayerExtInfo;/* 用户信息，最多100个， */
        public short nReserverLen;						/* 保留数据长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szReserver;							/* 保留数据 */
    }

    /// <summary>
    /// No StructLayout attribute; two ints come to 8 bytes with or without one.
    /// </summary>
    public struct T2UMsgUserLeaveRoom
    {
        public int playerID;
        public int nSeatId;
    }

    /// <summary>
    /// 与服务器c2svrdelaytime为使用相同结构由skeysoso发送，检查网络通讯是否正常;
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNetworkPingTime
    {
        public int status;/*当前网络状态，详细见 TEnumNetworkStatus*/
        /// <summary>
        /// Pack = 1 puts this ulong at offset 4 instead of 8, making the record 12 bytes rather
        /// than 16.
        /// </summary>
        public ulong time;/*此次请求返回的包的序列号，若为0表明该次请求超时*/
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNotifyLogoutReason
    {
        /// <summary>
        /// 4+4+512 = 520 bytes; szResultStr has no length field beside it.
        /// </summary>
        public int nResultID;
        public int nReason;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] szResultStr;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNotifyMatchRecord
    {
        /// <summary>
        /// recordCount gives how many of the 32 inline MatchRecordInfo slots are filled.
        /// </summary>
        public int result;
        public int recordCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public MatchRecordInfo[] info;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNotifyShareStatus
    {
        /// <summary>
        /// 4+4+256 = 264 bytes, with msgLen giving the valid bytes of msg.
        /// </summary>
        public int result;				/* 分享Url/Summary 返回网关非0*/
        public int msgLen;				/* 留资信息长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] msg;				/* 留资信息 */
    }

    /// <summary>
    /// 上报分享成功通知
    /// id: 20025, CMD: UNOTIFYSHARESUCC
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNotifyShareSucc
    {
        public int result; /* 返回码，非0表示失败:
                        获取道具对应的领取Url失败:<br>
                        10001-RelationValue为空<br>
                        10020-该类型道具目前不允许领取<br>
                        10022-获取道具对应的领取Url失败<br>
                        */
        public int itemNum;		/* 道具数, 最多4个 */
        /// <summary>
        /// The four slots match the stated maximum for itemNum, so itemNum must stay within 0 to 4
        /// when used to index rewardItem.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ShareSuccRewardInfo[] rewardItem; /* 道具结构体 */
    }

    /// <summary>
    /// 查询段位排行榜, NB类游戏使用
    /// id: 20023, CMD: RESTSTRANKINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNotifyTstRankInfo
    {
        public int iResult;					/* 总返回码, 配置错误或组iResult为0, 表示req已处理完毕 */
        public int iGlobalRankResult;		/* 全国排行榜组返回码, <0 表示查询全国排行异常 */
        public int iCityRankResult;			/* 城市排行榜组返回码, <0 表示查询所在城市排行异常 */
        public uint dwUin;					/* 玩家UIN */
        public int iScore;					/* 玩家当前积分 */
        public int iMyGlobalRank;			/* 玩家全国排名, 无此项数据返回0, 该项数据不会展示在前端 */
        public int iMyCityRank;				/* 玩家城市排名, 无此项数据返回0, 该项数据不会展示在前端 */
        public short nGlobalRankNum;				/* 全国排行榜数量 */
        /// <summary>
        /// Seven 4-byte fields take 28 bytes, so nGlobalRankNum sits at offset 28 and this 400-slot
        /// array starts at 30; each array's short count gives how many entries to read.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 400)]
        public TstRankInfo[] astGlobalRank;/* 全国排行榜列表, 最多20组成400 */
        public short nCityRankNum;				/* 城市排行榜数量 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public TstRankInfo[] astCityRank;	/* 城市排行榜列表, 最多10组成200 */
    }

    /// <summary>
    /// 27010	UONENTERROOMFAILEDRESULT	客户端收到该消息，表示请求进入房间失败，包含了失败原因，和SvrID、RoomID等
    /// 收到进入房间失败通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UOnEnterRoomFailedResult
    {
        public uint resultID;
        public int sceneId;
        public int iRetVA;                                                      /* 房间进入失败的详细原因码，透传leader返回值 */
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte; without it the default 4-byte Win32 BOOL
        /// would shift every later field. Packed offsets are resultID 0, sceneId 4, iRetVA 8,
        /// bIsLocked 12, shLockSvrID 13, shLockRoomID 15, iResultLen 17 and szResultMsg 21, for 149
        /// bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)] public bool bIsLocked;                     /* 指明此房间是否[由于未知原因导致]已处于锁定状态，此状态下客户端应选择其他房间再次加入 */
        public short shLockSvrID;                                               /*  代表的是获取到的锁定房间的SvrID */
        public short shLockRoomID;                                              /* 获取到的锁定的房间ID */
        public int iResultLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultMsg;
    }

    /// <summary>
    /// NB类游戏主动查询好友榜数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2URelationRankExInfo
    {
        /// <summary>
        /// Two shorts take 4 bytes, so the 100 inline RankExInfo slots start at offset 4; nUserNum
        /// counts the used ones.
        /// </summary>
        public short nResultID;                /* 包内 result id*/
        public short nUserNum;                /* 玩家数目 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public RankExInfo[] rankInfos;    /* 排行榜信息 */
    }

    /// <summary>
    /// 返回请求的滚动条消息 (由RESGETGNATOPICINFO修改而来)
    /// 发方协议CMD: REQGETROLLTEXT, 回方协议CMD: RESROLLTEXT
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UResRollText
    {
        public short nResultID;
        public short nResultStrLen;			/* nResultID不为0时，带错误信息的长度 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;			/* nResultID不为0时，带的错误信息 */
        /// <summary>
        /// Sits at offset 132 (2+2+128) and counts the used entries of the 16 inline RollItemInfo
        /// slots that follow.
        /// </summary>
        public short nMarqueeListLen;			/* 当前堆砌的滚动条消息，请求的滚动条消息*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public RollItemInfo[] astMarqueeList;	/* 结构数组buff，每个元素挂带着对应的滚动条消息和ShareId */
    }

    /// <summary>
    /// 请求召回
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2URspCallComeBack
    {
        public uint dwRewardID; /* 奖励ID */
        public uint dwRewardCount;   /* 奖励数量 */
        public int iLeftCount;/* 该道具今日剩余召回次数 */
        public int iRet;   /* 应答码 */
        public int iTotalCount;/* 召回总数 */
        /// <summary>
        /// Embedded inline after five 4-byte fields, so it starts at offset 20.
        /// </summary>
        public TCallReward stTotalCallReward;  /* 欢送奖励 */
    }
    #endregion
}
