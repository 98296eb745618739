/*
 * Declares fixed-layout value types for a request/response message protocol: Req types are
 * outgoing commands, Rsp and T2U types are replies and notifications. Each struct uses sequential
 * layout with Pack = 1, so fields sit back to back in declared order with no padding bytes, and
 * MarshalAs ByValArray fields embed fixed-size buffers inline. Many replies pair a count or length
 * field with a fixed-capacity buffer or array. Nothing here ties those counts to the buffers.
 * Every size and offset therefore depends on field order and SizeConst, and both sides of the wire
 * must agree on them.
 */
#pragma warning disable
using System.Runtime.InteropServices;

namespace RenviNor
{
    /// <summary>
    /// Pack = 1 removes alignment padding. With five ints, ReqGameRank is exactly 20 bytes, and its
    /// fields sit at offsets 0, 4, 8, 12 and 16. Reordering or retyping any field shifts every
    /// later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqGameRank
    {
        /// <summary>
        /// Every Req struct in this file starts with an int cmdId, so the first four bytes of any
        /// request hold the same field whatever the type.
        /// </summary>
        public int cmdId;
        public int nSeriesId;
        public int nGameId;
        public int nStart;
        public int nCount;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqJoinGame
    {
        public int cmdId;
        public int nSeriesId;
        public int nMatchId;
        public int nGameId;
        public int nIsCheckJoinTime;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqOnlineFriend
    {
        public int cmdId;
        public int beginIndex;
        public int maxFriendNum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqQueryDateInfo
    {
        public int cmdId;
        /// <summary>
        /// Both length fields come before both buffers, so the layout is 4 + 2 + 2 + 30 + 30 = 68
        /// bytes. When marshaling to unmanaged memory, each byte array must have exactly 30
        /// elements, or Marshal.StructureToPtr throws ArgumentException.
        /// </summary>
        public short szDateIDLen;
        public short szDateStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szDateStr;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqQueryDateInfoByID
    {
        public int cmdId;
        /// <summary>
        /// Layout is 4 + 2 + 16 = 22 bytes. Only the 16-byte szDateStr buffer is carried, and
        /// nDateStrLen is independent of its capacity.
        /// </summary>
        public short nDateStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szDateStr;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqSeriesDatil
    {
        public int cmdId;
        public int nSeriesId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ReqStartGame
    {
        public int cmdId;
        public int nSeriesId;
        public int nGameId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RollItemInfo
    {
        /// <summary>
        /// Two-byte length followed by a 512-byte text buffer, for 514 bytes in total.
        /// </summary>
        public short nTextLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] szText;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspAlertGame
    {
        /// <summary>
        /// A short result followed by ints: with Pack = 1, iSeriesId starts at offset 2 and the
        /// struct is 10 bytes. Default alignment would place it at offset 4 and make the struct 12
        /// bytes.
        /// </summary>
        public short nResultID;
        public int iSeriesId;
        public int iGameId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspBreakthroughMatchInfo
    {
        /// <summary>
        /// Offsets are iResult 0, dwGameUin 4, iGameID 8, iAccountType 12, iClientType 16, then
        /// three shorts at 20, 22 and 24, and iTonGuanCount at 26, for a 30-byte record.
        /// </summary>
        public int iResult;
        public uint dwGameUin;
        public int iGameID;
        public int iAccountType;
        public int iClientType;
        public short nCardLevel;
        public short nLifeStar;
        public short nRoundCount;
        public int iTonGuanCount;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspCancelGame
    {
        public short nResultID;
        public int iSeriesId;
        public int iGameId;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspFetchMatchList
    {
        /// <summary>
        /// nResultID, nResultStrLen and a 128-byte szResultStr form a 132-byte header. The same
        /// header opens RspFetchMatchList, RspFetchSeriesList, RspGameRank, RspJoinGame,
        /// RspSeriesDatil and RspStartGame.
        /// </summary>
        public short nResultID;
        public short nResultStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;
        /// <summary>
        /// Both arrays always marshal all 8 slots whatever nMatchListLen holds. astMatchExtraList
        /// has no count field of its own, and nothing here links it to nMatchListLen.
        /// </summary>
        public short nMatchListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public CTMatchInfo[] astMatchList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public CTMatchInfoExtra[] astMatchExtraList;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspFetchSeriesList
    {
        public short nResultID;
        public short nResultStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;
        /// <summary>
        /// Each list has a capacity of 16 entries. The series, alert-config and bonus-description
        /// lists each carry their own short count, but astSeriesExtraList has none.
        /// </summary>
        public short nSeriesListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public CTSeriesInfo[] astSeriesList;
        public short nAlertConfigListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public CTAlertConfigInfo[] astAlertConfigList;
        public short nSimpleBonusDescListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public CTSimpleBonusDescInfo[] astSimpleBonusDescList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public CTSeriesInfoExtra[] astSeriesExtraList;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspGameRank
    {
        public short nResultID;
        public short nResultStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;
        public int iSeriesId;
        public int iGameId;
        /// <summary>
        /// iTotalNum is a separate int from nRankListLen, and astRankList holds at most 32 entries
        /// whatever either value says.
        /// </summary>
        public int iTotalNum;
        public short nRankListLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public CTPlayerRankInfo[] astRankList;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspJoinGame
    {
        public short nResultID;
        public short nResultStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;
        public int iSeriesId;
        public int iGameId;
        /// <summary>
        /// astTicket has room for 3 entries regardless of nTicketLen.
        /// </summary>
        public short nTicketLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public CTTicketNotice[] astTicket;
        /// <summary>
        /// Nested structs are embedded by value, so this struct's size and every later offset
        /// depend on the layouts of CTGameInfo and CLockDetail.
        /// </summary>
        public CTGameInfo stCurGame;
        public CLockDetail stLockInfo;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchEveryRoundInf
    {
        /// <summary>
        /// Layout is 2 + 128 = 130 bytes. RspMatchRoundInf embeds five of these back to back.
        /// </summary>
        public short nUpgradeWaitingMsgLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szUpgradeWaitingMsg;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchInfo
    {
        public short nResultID;
        /// <summary>
        /// The short nResultID puts this int and all the ints after it on odd-multiple-of-two
        /// offsets, starting at 2.
        /// </summary>
        public int iMatchSessionID;
        public int iPlayerStatus;
        public int iPlayerRoundStatus;
        public int iRoundIdx;
        public int iRoundPhase;
        public int iRoundType;
        public int iGameIdx;
        public int iFixRoundNum;
        public int iRank;
        public int iTotalPeople;
        public int iDieOutPoint;
        public int iPromotionRank;
        public int bIsNoNeedOutGame;
        public int iTableInPlayNum;
        public int shPlayerRankInTable;
        public int iDieOutPlayerTisTable;
        public int iInfoCtrlFlag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szDesc;
        public int iPointRadix;
        public int iCurrencyRadix;
        public int iFixRoundIndex;
        /// <summary>
        /// The round details sit inline at the end. RspMatchRoundInf's 729-byte size is part of
        /// this struct's total.
        /// </summary>
        public RspMatchRoundInf stRoundInfoExt;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchIntroduction
    {
        public short nResultID;
        /// <summary>
        /// szConfig has no length field. nMatchNameStrLen below is an int, while most other text
        /// lengths here are shorts.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szConfig;
        public int iQueryMatchSessionInterval;
        public int iSecondsLimitToBuyBean;
        public int iPlayerStatus;
        public int nMatchNameStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szMatchNameStr;
        public int nStartPoint;
        /// <summary>
        /// Embedded by value, so this struct's total size includes TAddonRebuyInfo's layout.
        /// </summary>
        public TAddonRebuyInfo aAddonRebuyInfo;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchPersonalRecord
    {
        public int iChampionTimes;
        public int iMatchTimes;
        public int iWinTimes;
        public int iFinalTimes;
        public int iOutOfOpponentsTimes;
        public uint uUin;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchPlayerRankInfo
    {
        /// <summary>
        /// Layout is 4 + 4 + 4 + 2 + 64 = 78 bytes. RspMatchRankData holds 32 of them, giving 2 + 4
        /// + 32 × 78 = 2502 bytes.
        /// </summary>
        public int iRank;
        public int iTotalScore;
        public uint uUin;
        public short nNickLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szNickNameStr;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchRankData
    {
        public short nResultID;
        /// <summary>
        /// iPlayerNum is an int while the array is fixed at 32 slots, so the field's range exceeds
        /// what the array can hold.
        /// </summary>
        public int iPlayerNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public RspMatchPlayerRankInfo[] playerData;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspMatchRoundInf
    {
        /// <summary>
        /// The leading byte puts iRemainTime at offset 1. The full layout is 1 + 4 + 2 + 2 + 5 ×
        /// 130 + 5 × 14 = 729 bytes.
        /// </summary>
        public byte chShowRemainTime;
        public int iRemainTime;
        /// <summary>
        /// Two counters precede two parallel arrays, each fixed at 5 entries.
        /// </summary>
        public short nCurUpgradeWaitingMsgNum;
        public short nUpgradeWaitingMsgNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public RspMatchEveryRoundInf[] astUpgradeWaitingMsg;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public RspUpgradeWaitingStatus[] astUpgradeWaitingStatus;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspSeriesDatil
    {
        public short nResultID;
        public short nResultStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;
        public CTSeriesDetail stSeriesDetail;
    }
    public struct RspSignUp
    {
        public short nResultID;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspSignUpInfo
    {
        public short nResultID;
        /// <summary>
        /// Layout is 2 + 4 + 4 = 10 bytes.
        /// </summary>
        public int iInt32CurPlayerNum;
        public int iInt32LeftPlayerNum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspStartGame
    {
        public short nResultID;
        public short nResultStrLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szResultStr;
        public CTSvrInfo stSvrInfo;
        /// <summary>
        /// The ticket key length comes after the embedded CTSvrInfo, so its offset depends on that
        /// type's size. nStartTimeInterval follows the 128-byte key.
        /// </summary>
        public short nTicketKeyLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szTicketKey;
        public short nStartTimeInterval;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RspUpgradeWaitingStatus
    {
        /// <summary>
        /// Three shorts and two ints give 14 bytes per entry.
        /// </summary>
        public short nRoundStageIdx;
        public short nRoundType;
        public short nRoundPhase;
        public int iInputNum;
        public int iOutputNum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SceneOnlineInfo
    {
        /// <summary>
        /// Two ints give 8 bytes.
        /// </summary>
        public int sceneID;
        public int onlineNum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ShareSuccRewardInfo
    {
        /// <summary>
        /// Three ints give 12 bytes.
        /// </summary>
        public int itemType;
        public int itemID;
        public int itemNum;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct T2UAppointmentKey
    {
        /// <summary>
        /// Here each buffer comes before its length, which is the reverse of most structs in this
        /// file. roomId is at 0, roomIdLength at 30, roomKey at 32 and roomKeyLength at 62, for 64
        /// bytes. Being internal, it is usable only inside this assembly.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] roomId;
        public short roomIdLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] roomKey;
        public short roomKeyLength;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct T2UCreateRoomInfo
    {
        /// <summary>
        /// Four uints fill the first 16 bytes, followed by the same buffer-then-length pairs as
        /// T2UAppointmentKey, for 80 bytes in total.
        /// </summary>
        public uint uSvrId;
        public uint uRoomId;
        public uint uExpireTime;
        public uint uSceneId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] RoomId;
        public short RoodIdLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] RoomKey;
        public short RoomKeyLength;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UCustomizeConfig
    {
        public int result;
        public short configNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public T2UCustomizeConfigContent[] customizeConfigContents;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UCustomizeConfigContent
    {
        /// <summary>
        /// Each entry is 4 + 4 + 4 + 16384 + 4 = 16400 bytes. T2UCustomizeConfig embeds 10 of them,
        /// so one marshal of it moves 4 + 2 + 164000 = 164006 bytes.
        /// </summary>
        public int result;
        public int iID;
        public int configLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16384)]
        public byte[] configContent;
        public int iRuleID;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UDownloadContentInfo
    {
        /// <summary>
        /// None of the text buffers has a length field. The layout totals 4 + 256 + 1024 + 256 +
        /// 512 + 256 + 1024 + 4 + 512 + 4 + 512 = 4364 bytes.
        /// </summary>
        public int eUpdateType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] strWindowInfoTitle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] strWindowInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] strPageInfoTitle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] strPageInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] strTipInfoTitle;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] strTipInfo;
        public int nApkSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] strApkPath;
        public int nFullSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] strFullPath;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UDownloadOverInfo
    {
        /// <summary>
        /// One int and two 256-byte path buffers make 516 bytes.
        /// </summary>
        public int success;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] strApkFilePath;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] strApkFileName;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UDownloadProcess
    {
        /// <summary>
        /// Two uints, each 4 bytes, so counts above 4294967295 cannot be represented.
        /// </summary>
        public uint dTotalToDownLoad;
        public uint dNowDownLoaded;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendAction
    {
        /// <summary>
        /// Four 4-byte fields give 16 bytes.
        /// </summary>
        public int action;
        public int result;
        public uint uin;
        public int accountType;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendFreeDateInfo
    {
        /// <summary>
        /// nRet is a short, so dwServerTime starts at offset 2. The trailing 8-byte llReserved sits
        /// after the two embedded structs, whose sizes decide its offset.
        /// </summary>
        public short nRet;
        public uint dwServerTime;
        public FreeDateMsgInfo stFreeMsgInfo;
        public FreeGameList stFreeGameList;
        public long llReserved;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendGenericNotify
    {
        /// <summary>
        /// The int lengths come after their buffers: nickname is 128 bytes and avatarUrl is 1024
        /// bytes.
        /// </summary>
        public int notifyType;
        public int result;
        public uint uin;
        public int accountType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] nickname;
        public int nicknameLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] avatarUrl;
        public int avatarUrlLen;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendItem
    {
        /// <summary>
        /// Each item is 8 bytes, so T2UFriendList is 4 + 4 + 300 × 8 = 2408 bytes. friendCount is
        /// not tied to the 300-slot capacity.
        /// </summary>
        public uint uin;
        public int accountType;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendList
    {
        public int result;
        public int friendCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 300)]
        public T2UFriendItem[] friends;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendOnekeyCallFriend
    {
        /// <summary>
        /// nResultID is an int here, unlike the short result codes in the Rsp types.
        /// </summary>
        public int nResultID;
        public int iRoomID;
        public short nReserveLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserved;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendRequestItem
    {
        /// <summary>
        /// Each item is 4 + 4 + 4 + 128 + 1024 = 1164 bytes, with no length fields for its two text
        /// buffers.
        /// </summary>
        public uint uin;
        public int accountType;
        public int requestTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] nickname;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] avatarUrl;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendRequestList
    {
        /// <summary>
        /// Four header ints plus 20 × 1164 give 23296 bytes. requestCount is independent of the
        /// 20-slot array.
        /// </summary>
        public int result;
        public uint uin;
        public int accountType;
        public int requestCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public T2UFriendRequestItem[] requests;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFriendRoomCardInfo
    {
        /// <summary>
        /// Layout is 4 + 2 + 256 + 4 + 5 × 2 + 256 = 532 bytes.
        /// </summary>
        public int iResult;
        public short nMsgLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szMsg;
        public uint dwGameUin;
        public short nGameID;
        public short nAccountType;
        public short nClientType;
        public short nTicketNum;
        public short nReserveLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szReserve;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UFuzzyRank
    {
        /// <summary>
        /// Two ints give 8 bytes.
        /// </summary>
        public int result;
        public int percent;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UGroupCustomizeConfig
    {
        /// <summary>
        /// This is the only struct in this file that starts with a length and buffer rather than a
        /// result code, so iRet sits at offset 258.
        /// </summary>
        public short nM_shTransparentLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szM_ucTransparent;
        public int iRet;
        public int iMissionInfoNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public TMissionInfo[] astMissionInfoList;
        public TLuckMissionInfo stLuckMissionInfo;
        public int iRspGroupID;
        public short nRspGroupConfigNum;
        /// <summary>
        /// The content array and RspGroupConfigFlag both have 32 slots and share the single
        /// nRspGroupConfigNum count.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public T2UGroupCustomizeConfigContent[] customizeConfigContents;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] RspGroupConfigFlag;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UGroupCustomizeConfigContent
    {
        /// <summary>
        /// Each entry is 4 + 4 + 2 + 16 + 4 + 30000 + 4 = 30034 bytes, so the 32-slot array in
        /// T2UGroupCustomizeConfig alone is 961088 bytes.
        /// </summary>
        public int iRet;
        public int iID;
        public short nMd5Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szMd5;
        public int iCfgLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30000)]
        public byte[] szCfg;
        public int iValidTime;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UManipulatePlayerConfig
    {
        /// <summary>
        /// The 256-byte transparent buffer and the 1024-byte data buffer each have their own short
        /// length.
        /// </summary>
        public short nTransparentLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szTransparent;
        public int iCmd;
        public int iDataType;
        public int iResult;
        public short nDataLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szData;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMissionAward
    {
        /// <summary>
        /// Layout is 280 header bytes, then one 548-byte T2UMissionInfo, then 2 + 256 + 4, for 1090
        /// bytes. missionNum sits beside a single embedded mission rather than an array.
        /// </summary>
        public short resultID;
        public short transparentLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] transparent;
        public uint uin;
        public int accountType;
        public int gameID;
        public int missionRewardNum;
        public int missionNum;
        public T2UMissionInfo missionInfo;
        public short resultInfoLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] resultInfo;
        public int reserver;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMissionInfo
    {
        /// <summary>
        /// Eight ints, then two short-length/256-byte buffer pairs, give 548 bytes per mission.
        /// </summary>
        public int missionType;
        public int missionSubType;
        public int missionID;
        public int missionStat;
        public int chainScheduleIndex;
        public int startTime;
        public int endTime;
        public int leftTime;
        public short descInfoLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] descInfo;
        public short rewardInfoLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] rewardInfo;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMissionProgress
    {
        /// <summary>
        /// One uint and six shorts put the 8-byte m_i64ConditionValue at offset 16, for 24 bytes.
        /// </summary>
        public uint m_uiUin;
        public short m_shGameID;
        public short m_shMissionID;
        public short m_shMissionStatus;
        public short m_shPeriodFinishCount;
        public short m_shConditionID;
        public short m_shConditionIdx;
        public long m_i64ConditionValue;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMissions
    {
        /// <summary>
        /// The 280-byte header plus 60 × 548 mission slots and the trailing int give 33164 bytes.
        /// missionNum is not tied to the 60-slot capacity.
        /// </summary>
        public short result;
        public short transparentLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] transparent;
        public uint uin;
        public int accountType;
        public int gameID;
        public int confVersion;
        public int missionNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public T2UMissionInfo[] missionInfo;
        public int reserver;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgActivityAward
    {
        public int iMissionID;
        /// <summary>
        /// iRewardInfoNum is an int, while astRewardInfoList always marshals 10 slots.
        /// </summary>
        public int iRewardInfoNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public TRewarInfo[] astRewardInfoList;
        public int iResult;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgAddMatchPoint
    {
        /// <summary>
        /// An int result, an int operation and two uints give 16 bytes.
        /// </summary>
        public int nResultID;
        public int iOperation;
        public uint dwAddMatchPoint;
        public uint dwLeftTimes;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgAskForBean
    {
        /// <summary>
        /// Two ints give 8 bytes.
        /// </summary>
        public int result;
        public int Sequence;
    }
}
