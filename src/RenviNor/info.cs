/*
 * Defines fixed-layout value types for binary records about private rooms, friend invitations,
 * rankings, matches and series, free-game windows and play records. No type here has methods; each
 * only fixes the order and size of its fields. Types marked StructLayout Sequential with Pack = 1
 * store their fields one after another with no padding. Each ByValArray field is stored inline at
 * its SizeConst length, so a type's byte size is the plain sum of its fields, and changing any
 * field's order, type or SizeConst shifts every later offset. Larger records embed smaller ones:
 * room lists hold room infos that each hold four player records, and series infos hold ticket,
 * bonus-group and game records.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace RenviNor
{
//注意：所有结构体中的"LEN"长度表示包含最后的"\0"

//游戏房间
[StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct PrivateRoomInfo
    {
        /// <summary>
        /// Room record of 1416 bytes: 28 bytes of numbers and lengths, two 30-byte text buffers,
        /// then four 332-byte PrivateRoomPlayer entries.
        /// </summary>
        public Int32 nPlayerNum;
        public Int32 nFriendNum;
        public Int32 accountType;
        /// <summary>
        /// Under the LEN note above, a 5-byte room number is stored with roomNumLen 6, the sixth
        /// byte being the terminating zero inside szRoomNumber.
        /// </summary>
        public Int16 roomNumLen;					//房间编号长度
        public Int16 privateKeyLen;				//传到后台的key值长度	
        public Int32 dwSceneID;						//房间场景ID		
        public Int32 dwSvrID;							//后台服务器ID
        public Int32 dwRoomID;						//后台房间ID
        /// <summary>
        /// With Pack = 1, szRoomNumber starts at offset 28 and szPrivateKey at 58, and PlayerExData
        /// begins at 88.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szRoomNumber;   //房间编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szPrivateKey;			//传到后台的key值进于获取大厅
        /// <summary>
        /// PlayerExData always takes four slots, 4 × 332 = 1328 bytes, whatever nPlayerNum or
        /// nFriendNum hold.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public PrivateRoomPlayer[] PlayerExData;			//好友信息
    };

//房间用户信息
[StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct PrivateRoomPlayer
    {
        /// <summary>
        /// Player record of 4 + 2 + 2 + 4 + 64 + 256 = 332 bytes; the Int16 lengths sit at offsets
        /// 4 and 6 and AccountType at 8, with no padding.
        /// </summary>
        public UInt32 dwUin;
        public Int16  m_shNickLen;//加上结尾\0长度
        public Int16 m_shAlbumURLLen;//加上结尾\0长度
        public Int32 AccountType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] m_abNick;
        /// <summary>
        /// The 256 here is part of the layout: PrivateRoomInfo embeds four of these records, so
        /// changing it moves every later offset in that struct and in CRspFetchDateList.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]///必须写死
        public byte[] m_abAlbumURL;
    };


//房间的额外信息 
[StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct PrivateRoomOtherInfo
    {
        /// <summary>
        /// Extra room info of 113 bytes; the 33-byte password ends at offset 47 and szConfig at 79,
        /// so nReserveLen lands at odd offset 79, which Pack = 1 allows without padding.
        /// </summary>
        public Int16 nOpenByFriend;	//1 是邀请的 0 是自己创建的
        public Int16 nIsUsePasswd;		//1 有密码 0 没密码
        public Int32 iSencenID;				//房间场景ID
        public UInt32 dwOwnerUin;
        /// <summary>
        /// A 33-byte buffer fits 32 password bytes plus the terminating zero that the LEN note
        /// counts in nPasswdLen, for example a 32-byte password with nPasswdLen 33.
        /// </summary>
        public Int16 nPasswdLen;			//房间密码长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] szRoomPasswd;   //房间密码
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szConfig;			//配置信息
        public Int16 nReserveLen;			//保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserve;	//保留字段
    };

// 回请求获取房间列表
[StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct CRspFetchDateList
    {
        /// <summary>
        /// Response of 48938 bytes: 2 + 4 + 4 header bytes, then 32 × 1416 bytes of room records
        /// and 32 × 113 bytes of extra info. Both arrays keep all 32 slots whatever count is sent.
        /// </summary>
        public Int16 shResultID;//获取结果
        /// <summary>
        /// For example, nDateListTotal 50 with nDateNumThisTime 32 means 18 more rooms remain to be
        /// fetched.
        /// </summary>
        public	Int32   nDateListTotal;//房间列表总数, 此值如果大于nRoomNumThisTime，证明还有其他房间可以获取
        public	Int32  nDateNumThisTime;//这次获取的房间总数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public   PrivateRoomInfo[]  DateInfoEx;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public   PrivateRoomOtherInfo[]  OtherDateInfoEx; //房间的额外信息
    };
//召回酣战好友的信息
[StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendInvitedDataDef
    {
        /// <summary>
        /// Byte form of a friend's invitation, 400 bytes. There are 16 header bytes, then a 64-byte
        /// nick and a 256-byte avatar URL. The two room strings follow, each a 2-byte length and a
        /// 30-byte buffer.
        /// </summary>
        public UInt32  dwUin;				//来自哪个好友的
        public Int32 iAccountType;			//这个好友的用户类型
        public UInt32  dwSceneID;				//房间的场景ID
        /// <summary>
        /// Both lengths here come before both buffers, while the two room strings below each put
        /// their length right before their own buffer.
        /// </summary>
        public Int16  m_shNickLen;			                //昵称长度
        public Int16  m_shAlbumURLLen;			//头像的URL的长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[]   m_abNick;				//昵称
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[]   m_abAlbumURL;			//头像的URL
        public Int16  nDateIDLen;					//房间号的长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateID;						//房间ID号
        public Int16	nDateStrLen;			//这个可以同szDateID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[]  szDateStr;						//这个可以同szDateID
    };

[StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendInvitedDataInfo
    {
        /// <summary>
        /// Counterpart of FriendInvitedDataDef with managed fields. The account type is a
        /// TSDKPlatform rather than Int32, and nick, avatar URL and szDateStr are strings. A string
        /// field without MarshalAs is marshaled as a pointer, not inline text, so this type does
        /// not share the Def's byte layout.
        /// </summary>
        public UInt32 dwUin;				//来自哪个好友的
        public TSDKPlatform iAccountType;			//这个好友的用户类型
        public UInt32 dwSceneID;				//房间的场景ID
        public Int16 m_shNickLen;			                //昵称长度
        public Int16 m_shAlbumURLLen;			//头像的URL的长度
        public string m_abNick;				//昵称
        public string m_abAlbumURL;			//头像的URL
        public Int16 nDateIDLen;					//房间号的长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateID;						//房间ID号
        public Int16 nDateStrLen;			//这个可以同szDateID
        public string szDateStr;						//这个可以同szDateID
    };

//创建房间回包
[StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CRspQueryDate
    {
        /// <summary>
        /// 18 bytes with Pack = 1: nResultID takes offsets 0 and 1 and dwSvrID starts at 2; default
        /// alignment would put dwSvrID at 4 and make the struct 20 bytes.
        /// </summary>
        public Int16 nResultID;						//创建房间成功与否
        public UInt32 dwSvrID;							//后台服务器ID
        public UInt32 dwRoomID;						//后台房间ID
        public UInt32 dwExpireTime;					//房间过期时间
        public UInt32 dwSceneID;          //场景ID
    }

    /// <summary>
    /// Has no StructLayout attribute, so C# uses its default sequential layout; four Int32 fields
    /// leave no padding either way, giving 16 bytes with cmdId at offset 0.
    /// </summary>
    public struct RankCompetitionInfoReq
    {
        public Int32 cmdId;
        public Int32 rankId;
        public Int32 startIndex;
        public Int32 itemNumber;
    }

[StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct RankCompetitionInfo
    {
        /// <summary>
        /// Rank entry of 2026 bytes; Name (464), AvatarURL (512) and OpenID (1024) each follow
        /// their own Int16 length, so Rank sits at offset 474 and Score at 478.
        /// </summary>
        public UInt32 Uin;
        public Int32 accountType;
        public Int16 NameLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 464)]
        public byte[] Name;
        public Int32 Rank;
        public Int32 Score;
        public Int16 AvatarURLLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] AvatarURL;
        public Int32 isGameFriend;
        public Int16 OpenIDLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] OpenID;
    }

//设置房间信息参数
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CRspQueryDateByID
    {
        /// <summary>
        /// Begins with the same 18 bytes as CRspQueryDate, so result, server, room, expiry and
        /// scene share offsets 0 to 17; room strings, creator, password and reserve follow, 399
        /// bytes in all.
        /// </summary>
        public Int16 nResultID;//创建房间成功与否
        public UInt32 dwSvrID;//后台服务器ID
        public UInt32 dwRoomID;//后台房间ID
        public UInt32 dwExpireTime;//房间过期时间
        public UInt32 dwSceneID;          //场景ID
        public Int16 nDateIDLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateID;    //房间房号
        public Int16 nDateStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateStr;       //房间auth
        public Int16 nNeedPasswd;                       //是否需要密码
        public Int32 iReqRoundNum;                      //从几局开始:如果游戏是从上次没打完的开始,该字段有效
        public UInt32 dwCreateUin;	    //创建者UIN
        /// <summary>
        /// This 232-byte nickname buffer has no length field of its own, unlike the other text
        /// buffers in this struct; EnterPrivateGame and OnlineFriendInfo use the same 232-byte
        /// size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 232)]
        public byte[] szCreaterNickName;//房主昵称
        public Int16 nMaxBeiNum;			//游戏封底倍数,为0表示不设封底倍数
        public Int32 iPlayerNum;			//玩家人数
        public Int16 nPasswdLen;			//房间密码长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] szRoomPasswd;   //房间密码
        public Int16 nReserveLen;			//保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserve;	//保留字段
    };

//////////////大厅相关
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTMatchInfo
    {
        /// <summary>
        /// 1064 bytes: a 32-byte title and a 1024-byte announcement, each after its Int16 length.
        /// </summary>
        public int iId;
        public short nTitleLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szTitle;
        public short nAnnouncementLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szAnnouncement;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTMatchInfoExtra
    {
        /// <summary>
        /// 5174 bytes: eleven Int32 fields (44 bytes), then five reserve texts of 2 + 1024 bytes
        /// each.
        /// </summary>
        public int iMatchType;
        public int iReserve1;
        public int iReserve2;
        public int iReserve3;
        public int iReserve4;
        public int iReserve5;
        public int iReserve6;
        public int iReserve7;
        public int iReserve8;
        public int iReserve9;
        public int iReserve10;
        public short nReserveText1Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szReserveText1;
        public short nReserveText2Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szReserveText2;
        public short nReserveText3Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szReserveText3;
        public short nReserveText4Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szReserveText4;
        public short nReserveText5Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szReserveText5;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTSimpleBonusDescInfo
    {
        /// <summary>
        /// 134 bytes: series ID, Int16 length, then a 128-byte description buffer.
        /// </summary>
        public int iSeries_id;
        public short nSimpleBonusDescLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szSimpleBonusDesc;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTSeriesInfo
    {
        /// <summary>
        /// 379 bytes with Pack = 1. chIsHot is a single byte at offset 92, so iHasRank starts at
        /// unaligned offset 93.
        /// </summary>
        public int iId;          //系列赛ID
        public int iMatchId;    //系列赛所属赛事
        public short nTitleLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szTitle;    //系列赛名称
        public short nTimeDescLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szTimeDesc;   //时间描述
        public int iStartShowTime;   //列表中开始展示时间
        public int iEndShowTime;     //列表中结束展示时间
        public int iStartTime;       //赛事开始时间
        public int iEndTime;			//赛事结束时间
        public byte chIsHot;        			//标识是否显示HOT
        public int iHasRank;					//是否可以显示排行榜
        public int iInterval;					//系列赛中各场比赛间隔时间
        public int iMinPlayer;				//系列赛开始时最少参赛人数要求
        public int iMaxPlayer;				//系列赛开始时最大参赛人数要求
        /// <summary>
        /// astTicket holds three 12-byte CTTicketInfo slots (36 bytes) and astBonusLevelList five
        /// 38-byte CTBonusGroup slots (190 bytes); both keep that size whatever nTicketLen or
        /// nBonusLevelListLen hold.
        /// </summary>
        public short nTicketLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public CTTicketInfo[] astTicket;    //系列赛入场所使用的门票
        public short nBonusLevelListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public CTBonusGroup[] astBonusLevelList;    //系列赛奖励及等级列表
        public int iServerTimeStamp;   // 服务器当前时间戳
        public int iStartCountdownTime; // 距离系列赛开赛还有多久,单位秒
        public int iJoinCountdownTime;  // 当前场次离当次比赛开始还有多久,单位秒
        /// <summary>
        /// stCurGame is embedded inline as a full 28-byte CTGameInfo, so this record carries a copy
        /// of the current game's fields rather than a reference.
        /// </summary>
        public CTGameInfo stCurGame;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTGameInfo
    {
        /// <summary>
        /// Seven Int32 fields, 28 bytes, which is the tail of CTSeriesInfo.
        /// </summary>
        public int iIsAlreadyJoin;		// 玩家是否已经参赛
        public int iId;					    // 比赛ID
        public int iSeriesId;           // 系列赛ID
        public int iStartTime;			// 比赛开始报名的时间，unix时间戳，单位为秒
        public int iEndTime;			// 比赛停止报名的时间，unix时间戳，单位为秒
        public int iStatus;				// 比赛状态，0代表未开始，1代表正在比赛，2代表已经结束
        public int iPlayerNum;			// 比赛的当前参与人数
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTPlayerRankInfo
    {
        /// <summary>
        /// 74 bytes; nScore follows the 64-byte nick buffer at offset 70.
        /// </summary>
        public int nRank;
        public short nNickLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szNick;
        public int nScore;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTSeriesInfoExtra
    {
        /// <summary>
        /// Twelve Int32 fields, 48 bytes.
        /// </summary>
        public int iIconId;
        public int iTimeType;
        public int iChallengePlayerNum;
        public int iSceneId;
        public int iReserve3;
        public int iReserve4;
        public int iReserve5;
        public int iReserve6;
        public int iReserve7;
        public int iReserve8;
        public int iReserve9;
        public int iReserve10;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTSeriesDetail
    {
        /// <summary>
        /// Detail record of 10751 bytes. chIsHot at offset 12 is one byte, so iInterval sits at 13.
        /// The two 100-slot bonus lists take most of the space: 100 × 38 bytes for
        /// astBonusLevelList and 100 × 42 for astBonusInfoList.
        /// </summary>
        public int iId;                     //系列赛ID
        public int iMatchId;                //系列赛所属赛事
        public int iHasRank;				//是否可以显示排行榜
        public byte chIsHot;                   //标识是否显示HOT
        public int iInterval;               //系列赛中各场比赛间隔时间
        public short nBonusLevelListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public CTBonusGroup[] astBonusLevelList;    //系列赛奖励及等级列表
        public short nDescLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szDesc;   //系列赛详细描述
        public short nRoleLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szRole;   //系列赛规则
        public short nBonusDescLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szBonusDesc;   //系列赛奖励描述
        public int iStartPoint;
        public int iReBuyTimes;
        public int iAddOnTimes;
        public int iPointRadixGrowInterval;
        /// <summary>
        /// DieoutArray and PointRadixArray are 64 Int32 slots each, 256 bytes apiece, each after
        /// its own Int16 length.
        /// </summary>
        public short nDieoutArrayLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public int[] DieoutArray;
        public short nPointRadixArrayLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public int[] PointRadixArray;
        public int iReBuyArrayBegIndex;
        public int iReBuyArrayEndIndex;
        public int iAddOnArrayBegIndex;
        public int iAddOnArrayEndIndex;
        public short nBonusInfoListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public CTBonusGroupNew[] astBonusInfoList;    //系列赛按排名奖励及等级列表
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTTicketInfo
    {
        /// <summary>
        /// 12 bytes. iId is read according to iType as listed: for example iType 2, iId 1001 and
        /// iNum 1 name one unit of internal item 1001.
        /// </summary>
        public int iType;                //门票条件类型，1代表乐豆，2代表内部道具，3代表外部道具
        public int iId;                  //门票条件类型ID，iType为1时，默认填0；iType为2时，为内部道具ID；iType为3时，为外部道具ID
        public int iNum;                 //门票条件数量
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTBonusInfo
    {
        /// <summary>
        /// Same 12-byte shape and the same iType and iId rules as CTTicketInfo.
        /// </summary>
        public int iType;               //奖励条件类型，1代表乐豆，2代表内部道具，3代表外部道具
        public int iId;                 //奖励条件类型ID，iType为1时，默认填0；iType为2时，为内部道具ID；iType为3时，为外部道具ID
        public int iNum;                //奖励数量
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTBonusGroup
    {
        /// <summary>
        /// 2 + 3 × 12 = 38 bytes; the array always occupies all three bonus slots.
        /// </summary>
        public short nBonusListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public CTBonusInfo[] astBonusList;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTBonusGroupNew
    {
        /// <summary>
        /// 42 bytes: the same three-slot bonus list as CTBonusGroup, preceded by a min and max
        /// level pair, four bytes more.
        /// </summary>
        public short nBonusLvlMin;          //奖励的最小值
        public short nBonusLvlMax;          //奖励的最大值
        public short nBonusListLen;          //奖励的列表长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public CTBonusInfo[] astBonusList;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTTicketNotice
    {
        /// <summary>
        /// 16 bytes; follows the iType and iId rules of CTTicketInfo and adds iLeftNum.
        /// </summary>
        public int iType;   //通知道具条件类型，1代表乐豆，2代表内部道具，3代表外部道具
        public int iId; //通知道具条件类型ID，iType为1时，默认填0；iType为2时，为内部道具ID；iType为3时，为外部道具ID
        public int iNum;    //当前道具数量
        public int iLeftNum; //系列赛剩余报名数
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTAlertConfigInfo
    {
        /// <summary>
        /// 56 bytes, with a 50-byte config string after its Int16 length.
        /// </summary>
        public int iSeries_id;
        public short nAlertConfigStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] szAlertConfigStr;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqFetchMatchList
    {
        /// <summary>
        /// 12 bytes, cmdId at offset 0.
        /// </summary>
        public int cmdId;
        public int iNeedAllMatch;
        public int iSeriesId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqCancelGame
    {
        public int cmdId;
        public int nSeriesId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqFetchSeriesList
    {
        /// <summary>
        /// 12 bytes; iSeriesId travels alongside nMatchId in the same request.
        /// </summary>
        public int cmdId;
        public int nMatchId;
        public int iSeriesId;	//等待pk tips用
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqAlertGame
    {
        public int cmdId;
        public int nSeriesId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NotifyInvitePlat
    {
        /// <summary>
        /// Flags combine by OR, for example the first two listed bits give 0x01 | 0x02 = 3, and the
        /// last two give 0x10 | 0x20 = 0x30.
        /// </summary>
        public int cmdId;
        /*
          0x01	(公共密钥)  1  		  (微信好友)  1<<0
          0x02	(QQ好友)    1<<1
          0x04	(QQ群(制定游戏) )    1<<2
          0x08	(QQ空间)    1<<3
          0x010	(用户在WX)  1<<4
          0x020	(用户在QQ)  1<<5
        */
        public int nInvitePlat;
        /// <summary>
        /// Both lengths come before both 30-byte buffers, so szDateID starts at offset 12 and
        /// szDateStr at 42; the record is 72 bytes.
        /// </summary>
        public Int16 szDateIDLen;
        public Int16 szDateStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateStr;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RankExInfo
    {
        /// <summary>
        /// 142 bytes: three Int32 fields, an Int16 length, then a 128-byte data buffer.
        /// </summary>
        public UInt32 dwUin;
        public Int32 iAccountType;
        public Int32 iClientType;
        public Int16 nDataLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szData;
    }
    ///////////////////////////////

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OnlineFriendInfo
    {
        /// <summary>
        /// 532 bytes. The 254-byte avatar buffer comes before the 232-byte nickname buffer, even
        /// though the nick length precedes the album length; offsets follow field order, not length
        /// order.
        /// </summary>
        public int iAccountType;
        public UInt32 unUin;
        public Int16 m_shNickLen;
        public Int16 m_shAlbumURLLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
        public byte[] AvatarURL;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 232)]
        public byte[] nickName;
        /// <summary>
        /// onlineState sits at offset 498 and szDateStr fills offsets 502 to 531.
        /// </summary>
        public int onlineState;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateStr;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendNickAndHeadUrl
    {
        /// <summary>
        /// 388 bytes: a 128-byte nick and a 256-byte head URL, each after its own Int16 length.
        /// </summary>
        public Int16 nNickLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szNick;
        public Int16 nHeadUrlLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szHeadUrl;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqFriendInvite
    {
        /// <summary>
        /// 336 bytes. The three Int16 lengths are grouped before the three buffers, so szDateID
        /// begins at offset 22, szDateStr at 52 and abAlbumURL at 82.
        /// </summary>
        public Int32 cmdId;
        public UInt32 uiDestUin;	// 目标玩家QQ号
        public Int32 nSceneID;
        public Int32 nTipsIndex;		// tips下标,0-13
        public Int16 szDateIDLen;
        public Int16 szDateStrLen;
        public Int16 shAlbumURLLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateStr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
        public byte[] abAlbumURL;
    }

    public struct ReqFriendTogetherList
    {
        /// <summary>
        /// No StructLayout attribute; three Int32 fields give the same 12 bytes under the default
        /// sequential layout.
        /// </summary>
        public Int32 cmdId;
        public Int32 nStartIndex;	// 请求开始index
        public Int32 nShowNum;		// 希望返回个数
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EnterPrivateGame
    {
        /// <summary>
        /// 321 bytes: five 4-byte fields, a 232-byte nickname, two Int16 fields, a 33-byte
        /// password, then a reserve length and a 30-byte reserve buffer. That buffer is smaller
        /// than the 32 bytes in CRspQueryDateByID and CReqUserSitDown.
        /// </summary>
        public Int32 cmdId;
        public UInt32 unSceneID;			// 二人MM，四人斗地主，一决MM
        public Int32 iDateMode;			// 邀请战模式, 为0表示进入游戏时瞬间将游戏名传给后台，为1表示创建房间时即拉伙伴击掌群，为2表示进游戏时传游戏名给DS，并拉起找伙伴击掌群
        public Int32 iDuration;			// 房间时长, 以小时计，0表示创建的为无穷时房间
        public Int32 iMaxFriendsNum;		// 最大可邀请任务好友数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 232)]
        public byte[] szNickName;		//当前玩家的昵称
        public Int16 nMaxBeiNum;			//游戏封底倍数,为0表示不设封底倍数
        public Int16 nPasswdLen;			//房间密码长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] szRoomPasswd;   //房间密码
        public Int16 nReserveLen;			//保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szReserve;	//保留字段
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CreatePrivateRoom
    {
        /// <summary>
        /// 8 bytes: cmdId and a scene ID of the same type as in EnterPrivateGame.
        /// </summary>
        public int cmdId;
        public UInt32 unSceneID;			// 二人MM，四人斗地主，一决MM
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct CReqUserSitDown
    {
        /// <summary>
        /// 160 bytes: szDateId starts at offset 20, szDateStr at 50 and szTablePassword at 82. The
        /// table password buffer is 32 bytes here, against 33 for room passwords elsewhere.
        /// </summary>
        public int cmdId;
        public UInt32 nRoomID;          //房间ID
        public UInt32 nTableID;          //房间ID
        public UInt32 nSeatID;           //座位ID
        public Int16 nDataIDLen;
        public Int16 nDataStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateId;	  // 和szRommPasswd只有一个长度不为0
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateStr;	  // 和szRommPasswd只有一个长度不为0
        public Int16 nTablePassWordLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szTablePassword; // 房间密码
        public Int32 iReqRoundNum;  //从第几局开始四人斗地主,如果游戏是从上次没打完的开始,该字段有效; 0表示第一局开始
        public Int32 iRoomId;
        public Int16 nMaxBeiNum;
        public Int16 nIsCreaterFriend;
        public Int16 nReserveLen;			//保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserve;	//保留字段
    };


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CRspGenerateDateDef
    {
        /// <summary>
        /// Only nResultID is public. The three nested records have no access modifier and are
        /// therefore private, so code outside this struct cannot read them directly even after the
        /// struct is filled by marshaling.
        /// </summary>
        public Int16 nResultID;//创建房间成功与否
        UsrDateBaseInfo_def stUsrBaseInfo;
        DateDetailInfo_def stDateInfo;
        TDateSvrInfoDef stDateSvrInfo;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CRspOneKeyCallFriend
    {
        /// <summary>
        /// 12 bytes; nIsVisible is a full Int32 here rather than an Int16 flag.
        /// </summary>
        public int cmdId;
        public int iRoomID;
        public int nIsVisible;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DateDetailInfo_def
    {
        /// <summary>
        /// Every field is private, since none has an access modifier. The record is 2 + 60 + 2 + 60
        /// = 124 bytes, and its 60-byte buffers are twice the 30 bytes used for the room strings in
        /// other structs.
        /// </summary>
        Int16 nDateIDLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        byte[] szDateID;	 
        Int16 nDateStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        byte[] szDateStr; 
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendRoomCardInfo
    {
        /// <summary>
        /// 262 bytes: command ID, reserve length and a 256-byte reserve buffer.
        /// </summary>
        public int mCmdID;		         //  当前执行命令ID
        public Int16 nReserveLen;			//保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szReserve;	//保留字段
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSDKPrivateOwnerInfo
    {
        /// <summary>
        /// Holds two managed strings and no fixed buffers, so unlike the byte[] records its text is
        /// not stored inline.
        /// </summary>
        public string Openid;
        public string Nick;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TPrivateRoomPlayerData
    {
        /// <summary>
        /// Same two-string shape as TSDKPrivateOwnerInfo.
        /// </summary>
        public string Openid;
        public string Nick;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GnaNotifyBuf
    {
        /// <summary>
        /// A single 1024-byte raw buffer with no length field; this type does not describe what the
        /// bytes inside it mean.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] Buf;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendFreeDateInfo
    {
        public Int32 mCmdID;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FreeGameList
    {
        /// <summary>
        /// 2 + 32 × 18 = 578 bytes; all 32 slots are stored whatever nFreeGameNum holds.
        /// </summary>
        public short nFreeGameNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public FreeGameListInfo[] astFreeGameInfo;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FreeGameListInfo
    {
        /// <summary>
        /// 18 bytes: the Int16 game type at offset 0 and the two UInt32 times at 2 and 6. The
        /// 8-byte long follows at offset 10, unaligned under Pack = 1.
        /// </summary>
        public short nGameType;           //游戏类型
        public UInt32 dwFreeStartTime;      //免费窗口开始时间
        public UInt32 dwFreeEndTime;        //免费窗口结束时间
        public long llReserved;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FreeDateMsgInfo
    {
        /// <summary>
        /// The length here is an Int32, not the Int16 used by the other text buffers; 4 + 128 + 4 +
        /// 4 = 140 bytes.
        /// </summary>
        public int iFreeMsgLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szFreeMsg;
        public UInt32 dwMsgStartTime;
        public UInt32 dwMsgEndTime;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MatchRecordRewardItem
    {
        public int rewardType;
        public int rewardID;
        public int rewardNum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MatchRecordInfo
    {
        /// <summary>
        /// 144 bytes: six 4-byte fields, then ten 12-byte reward slots, all ten stored whatever
        /// itemNum holds.
        /// </summary>
        public int matchID;
        public int matchType;               // 0 过关赛  1 淘汰赛
        public uint recordTime;             //  比赛结束时间(unix时间戳，单位秒)
        public int recordCount;             //  自己在比赛中排名或者最终得分
        public int recordResult;            //  比赛结果 0 失败 1 胜利
        public int itemNum;                 //  奖品物品总数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public MatchRecordRewardItem[] rewardItem;   //  获得奖励详细信息
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqBreakthroughMatchInfo
    {
        /// <summary>
        /// 20 bytes, five 4-byte fields.
        /// </summary>
        public int cmdId;
        public uint dwGameUin;
        public int iGameId;
        public int iAccountType;
        public int iClientType;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GroupConfigInfo
    {
        /// <summary>
        /// 22 bytes; the 16-byte buffer matches the size of a binary MD5 digest.
        /// </summary>
        public int iConfigId;    //群分享配置表Id
        public Int16 nMd5Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szMd5;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendPlayRecordPlayerExtInfo
    {
        /// <summary>
        /// 296 bytes: a UInt32 uin, then a 32-byte nick and a 256-byte album buffer, each after its
        /// Int16 length.
        /// </summary>
        public UInt32 dwGameUin;
        public Int16 nNickLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szNick;
        public Int16 nAlblumLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szAlblum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendPlayRecordRoundListInfo
    {
        /// <summary>
        /// 57-byte round record. Uin takes 16 bytes and szAccountType 4, then owner and end time.
        /// Single-byte settings surround the Int16 nScoreToBean at offset 30. szPlayerRatio sits at
        /// 33, the four Int32 scores at 37 and szReason at 53.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public UInt32[] Uin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] szAccountType;
        public UInt32 dwOwnerUin;
        public UInt32 dwEndTime;
        public byte chBanker;					                     //是否包赔(1:是;0:不是)
        public byte chPublicRatio;				                    //公牌分
        public Int16 nScoreToBean;				                    //1分值多少豆
        public byte chScoreRatio;				                     //1分是否翻倍(>50分)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] szPlayerRatio;                 //1分=?分(1分ScoreRatio翻倍)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int32[] Score;				                    //每局输赢
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] szReason;   //结束原因1统计 2主动结束 3认输 4中途退出游戏
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendPlayRecordRoomInfo
    {
        /// <summary>
        /// 1860 bytes: a 36-byte room header, then 32 round records of 57 bytes each. chPlayMode
        /// through chRoundNum are six single bytes at offsets 12 to 17, putting nMaxScore at 18.
        /// </summary>
        public Int32 iRoomID;
        public UInt32 dwCreateUin;
        public UInt32 dwCreateTime; 
        public byte chPlayMode;					//游戏模式
        public byte chIsCross;				//是否跨天
        public byte chRandomStart;				//随机开局(1:是;0:不是)
        public byte chMaxRound;				//最大局数
        public byte chEndReason;				//结束原因1统计 2主动结束 3认输 4中途退出游戏
        public byte chRoundNum;				//最终游戏局数
        public Int16 nMaxScore;					//写死40分
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szReserver;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public FriendPlayRecordRoundListInfo[] astRspRoundRecord;	//一次times为一局
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FriendPlayRecordRoomList
    {
        /// <summary>
        /// 1 + 10 × 1860 = 18601 bytes. Because chRoomNum is one byte, the first room record starts
        /// at offset 1, and all ten slots are stored whatever chRoomNum holds.
        /// </summary>
        public byte chRoomNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public FriendPlayRecordRoomInfo[] astRoomInfo;	//最多10个房间
    }
}//namespace RenviNor
