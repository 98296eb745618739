/*
 * Holds client-wide session state as static members: currency, profile, rankings, friend rooms,
 * match data, skin choice and many UI flags. Many setters store a value and then raise a matching
 * parameterless event so listeners can refresh; each event starts with an empty handler, so
 * raising it needs no null check. Reset puts many session fields back to their starting values by
 * writing backing fields directly, so it fires none of the notifying setters. Some values live in
 * PlayerPrefs instead: the scene-skin record, packed as Uin&itemID&fileName&url&state, and the
 * user-agreement value, which Reset leaves untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using ValviDor.Model;
using Apollo;
using Config;

public static class LocalStorage
{

    /// <summary>
    /// Unlike the events below, this delegate has no empty default, so it is null until something
    /// assigns it.
    /// </summary>
    public static DelegateInt VoteResult;

    public static event Action CoinChanged = ()=>{};
    public static event Action DiamondChanged = ()=>{};
    public static event Action SelfInfoChaged = ()=>{};
    public static event Action DailyMissionInfoChanged = ()=>{};
    public static event Action SysReliefBeansNotify = ()=>{};
    public static event Action PlayerFatiguePrompt = ()=>{};
    public static event Action LogConfigNotified = () =>{};
    public static event Action QQVipReplied = () =>{};
    public static event Action WXMemberStatusNotify = () => {};
    public static event Action SQMemberStatusNotify = () => {};
    public static event Action LocalBrokeShopConfigChanged = () => {};
    public static event Action FriendRoomInfoChanged = () => {};
    public static event Action MatchPlayerDataChanged = () => {};
    public static event Action MidasMpInfoChanged      = () => {};
    public static event Action UserAgreementChanged = () => {};   

	/// <summary>
	/// Clears per-session state. Coin, diamond and the other notifying properties are cleared
	/// through their backing fields, because the Coin and Diamond setters ignore null and every
	/// setter would otherwise raise its change event.
	/// </summary>
	public static void Reset()
	{
        coin = null;
        diamond = null;

        selfInfo = null;
        reliefMsg = null;
        
        AvatarUrl = null;
        

        DailyMissionLastUpdate = DateTime.MinValue;
        LastGetMissionTime = DateTime.MinValue;

        NickString = "-";
        RankString = "-";

        PunishExpiredMsg = null;
        // Lists are replaced with new instances rather than cleared, so any code still holding the
        // old list keeps its old contents.
        RankingList = new List<Ranking.Item>(30);
        WxStateList = new Dictionary<uint, byte>();
        FriendPrivateRoomList = new List<FriendPrivateRoom.Item>(30);
        FriendInvaiteList = new List<RenviNor.FriendInvitedDataInfo>(30);
        FriendScoreRankingMeta = default(FriednScoreRanking.MetaData);
        FriendPrivateRoomMeta = default(FriendPrivateRoom.MetaData);
        matchInfoQueue = new Queue<RenviNor.RspMatchInfo>();
        FriendScoreRankingShouldFlush = true;
        FriendPrivateRankingShouldFlush = true;
        RankingMeta = default(Ranking.MetaData);
        RankingShouldFlush = true;

        // TimeSpan.MinValue is the "no server offset known" marker that ToServerTime checks for.
        ServerTimeSpan = TimeSpan.MinValue;

        Uin = 0;

		SysReliefNoticeType = 0;

		IsShowFatiguePrompt = false;
		SysReliefMsg = null;

		FirstEnteringLobbyOfToday = false;

		SceneId = 0;
		PlayerId = 0;

		CanShowQuickStatrtButton = true;
		CanAlternativeUpdateDisplay = true;

        ChangeAccountType = ApolloPlatform.None;

		IsAmountSetBySvr = false;
		// -1 is the unset marker; IsAmountSetBySvr is cleared alongside it so callers can tell a
		// real server value from this default.
		gameAmount = -1;

		IsStatSetBySvr = false;
		m81Stat = -1;

		IsShowTutorialEnd = false;

        wxMemberStatus = 0;

        brokeShopConfig = null;
        brokeShopMarqueeText = null;

        IsInGame = false;

        //隐私仅游戏第一次进入大厅显示过之后不再显示
        ShowPrivilege = true;
        IsFindTheKey = false;

        isSerConnect = false;
        isNoNeedReConnect = false;

        isHaveActivityBuble = false;
        activityBubleLabStr = String.Empty;
        activityTipID = 0;
        MatchBestRecord = default(RenviNor.T2UNotifyMatchRecord);
        chuangGuanPlayerInfo = default(ChuangGuanPlayerInfo);
        isMammonPop = false;
        IsFriendRoomLimit = true;
        IsFriendLimitFree = false;

        IsReconMatch = false;
        isQueryDateWait = false;
        queryDateInfo = default(RenviNor.ReqQueryDateInfo);
        sqMemberStatus = false;
        wxMemberStatus = 0;

        // Only result and tipString are reset here; rewardNum and rewardItem keep whatever they
        // held before.
        shareActivityData.result = 1;
        shareActivityData.tipString = String.Empty;

        matchPlayerData = null;
        MatchID = 0;
        SeriesID = 0;
        RoomType = ROOM_TYPE.NORMAL;

        MyBag.Data.Clear();
        Mail2.Data.Clear();

        ShowShopPop = false;
        ShopPopTips = null;
        ShowBuyDiamondPop = false;
        BuyDiamondTips = null;
        LedStres = new List<string>();
        FirstMpInfo = null;
        UtpMpInfo = new List<StoreMPInfo>();
        ShopRate = 0;
        isRefreshMpInfo = false;
        ReActivityBgURL = string.Empty;
        PresentDonerCount = 0;

        GiveBeanInfoList = new List<GiveBeanInfo>(30);

        ShowActivityPopUp = true;

        GameRoundID = string.Empty;

        // Runs last. When five or more days have passed since the stored stamp, it sets the flag
        // and writes the current ticks as the new stamp. Example: a stamp six days old gives true,
        // and the next Reset within five days gives false.
        CheckImageSaveTime = CheckImageTime();
        if (CheckImageSaveTime)
        {
            Logger.Log("LocalStorage.CheckImageSaveTime");
            PlayerPrefsHelper.SetStringNoUserInfo("CachedTime", DateTime.Now.Ticks.ToString());
        }
    }

    /// <summary>
    /// True when no skin record exists, or when the Uin stored in the record's first field differs
    /// from the current Uin. Example: record "42&amp;…" while Uin is 7 gives true, so a skin saved
    /// by another account is not reused.
    /// </summary>
    public static bool IsNeedRefer
    {
        get
        {
            bool isNeedRefer = true;
            string key = "_CurrentSceneSkinID";
            if (PlayerPrefsHelper.HasKey(key))
            {
                string str = PlayerPrefsHelper.GetString(key, string.Empty);
                string[] strArray = str.Split(new char[] { '&' });
                Logger.Log("LocalStorage:IsNeedRefer:    value:" + strArray[0]);
                uint lastAccount = uint.Parse(strArray[0]);
                isNeedRefer = lastAccount != LocalStorage.Uin;
            }
            return isNeedRefer;
        }
    }
    /// <summary>
    /// Does not check which account owns the record. A five-field record counts as default when its
    /// fifth field (applingState) parses to 0, which the setter writes only for item 243040002. A
    /// record of two to four fields instead compares its second field with 243040001.
    /// </summary>
    public static bool IsUsingDefaultSkin
    {
        get
        {            

            string str = PlayerPrefsHelper.GetString("_CurrentSceneSkinID", string.Empty);
            string[] strArray = str.Split(new char[] { '&' });

            Logger.Log("LocalStorage:IsUsingDefaultSkin:    value: " + strArray);

            if (strArray.Length >= 5)
            {
                if (!strArray[4].Equals(string.Empty) && uint.Parse(strArray[4]) == 0)
                {
                    return true;
                }
            }
            else if (strArray.Length > 1 && strArray.Length < 5 && uint.Parse(strArray[1]) == 243040001)
            {
                return true;
            }
            return false;


        }
    }

    /// <summary>
    /// The getter returns the stored item ID only when IsNeedRefer is false, meaning the record
    /// belongs to the current Uin. Otherwise, or when parsing the record throws, it returns
    /// 243040002.
    /// </summary>
    public static uint currentUsingSceneSkin//拿  值
    {
        get
        {
            uint itemID = 243040002;

            if (!IsNeedRefer)
            {
                try
                {
                    string str = PlayerPrefsHelper.GetString("_CurrentSceneSkinID", string.Empty);
                    Logger.Log("currentUsingSceneSkin str = " + str);
                    string[] strArray = str.Split(new char[] { '&' });
                    itemID = uint.Parse(strArray[1]);
                }
                catch (Exception e)
                {
                    Logger.Log("currentUsingSceneSkin FAILED, error = {0}", e.Message);
                    itemID = 243040002;
                }
            }

            return itemID;

        }
        set//存   值
        {

            // The setter looks the ID up in the store's SceneSkinItems. If nothing matches, it
            // still writes a record with item 243040002, an empty URL, the bare folder prefix as
            // fileName and state 1.
            SceneSkinItemInfo[] skinItemArray = GameManager.GetConfigManager().GetConfig<StoreConfig>().SceneSkinItems;

            if (skinItemArray == null)
            {
                Logger.Log("currentUsingSceneSkin   configItems == null");
                return;
            }
            uint itemID = 243040002;
            string mobileUrl = string.Empty;
            int applingState = 1;
            string fileName = "Platform_Mobile/SceneSkin_SC/";
            for (int i = 0; i < skinItemArray.Length; i++)
            {
                if (value == uint.Parse(skinItemArray[i].ItemID))
                {
                    mobileUrl = skinItemArray[i].ItemMobileUrl_SC;
                    fileName += skinItemArray[i].ItemFileName;
                    // Only this ID is written with applingState 0, which IsUsingDefaultSkin later
                    // reads as "default".
                    if (value == 243040002)//默认皮肤特殊处理
                    {
                        applingState = 0;
                    }
                    itemID = value;
                    break;
                }
            }
            // Field order here must match the readers: Uin is read at index 0, item ID at index 1
            // and applingState at index 4.
            PlayerPrefsHelper.SetString("_CurrentSceneSkinID", LocalStorage.Uin + "&" + itemID + "&" + fileName + "&" + mobileUrl + "&" + applingState);
        }
    }

    public static bool HasPlaySplash { get; set; }

    public static TimeSpan ServerTimeSpan { get; set; }

	public static ApolloPlatform ChangeAccountType { get; set; }

    /// <summary>
    /// Adds the server offset to a local time. While the offset is still at its MinValue marker,
    /// the time comes back unchanged.
    /// </summary>
    public static DateTime ToServerTime(DateTime dt)
    {
        if (ServerTimeSpan == TimeSpan.MinValue)
        {
            return 	dt;
        }

        return 	dt + ServerTimeSpan;
    }

    public static uint Uin { get; set; }

    public static bool bRegisterPush { get; set; }//是否注册推送

    public static bool IsAmountSetBySvr { get; private set; }
    static int gameAmount;
    /// <summary>
    /// Any assignment, even -1, sets IsAmountSetBySvr; only Reset clears the flag again.
    /// </summary>
    public static int GameAmount
    {
    	get
    	{
    		return gameAmount;
    	}

    	set
    	{
    		gameAmount = value;
    		IsAmountSetBySvr = true;
    	}
    }

    public static bool IsStatSetBySvr { get; private set; }
    static int m81Stat;
    /// <summary>
    /// Follows the same pattern as GameAmount: any write marks the value as coming from the server
    /// until the next Reset.
    /// </summary>
    public static int M81Stat
    {
        get
        {
            return m81Stat;
        }

        set
        {
            m81Stat = value;
            IsStatSetBySvr = true;
        }
    }

    public static bool IsShowTutorialEnd { get; set; }


    static RenviNor.T2UMsgRelief? reliefMsg = null;    
    /// <summary>
    /// The setter reads value.Value, so it expects a non-null message. It decodes nNotifyMsgLen
    /// bytes of ResultStr as UTF-8 into SysReliefMsg, then dispatches on msgType. ReliefPlayer
    /// raises SysReliefBeansNotify. FatiguePrompt sets the fatigue flag and raises
    /// PlayerFatiguePrompt. ComPrompt shows UI chosen by nNotifyType.
    /// </summary>
    public static RenviNor.T2UMsgRelief? ReliefMsg
    {
    	get
    	{
    		return reliefMsg;
    	}

    	set
    	{
    		reliefMsg = value;

            SysReliefMsg = Encoding.UTF8.GetString(value.Value.ResultStr, 0, value.Value.nNotifyMsgLen);
            {
                var msg = value.Value;
                SysReliefNoticeType = msg.msgType;

                // Cleared first so that only a FatiguePrompt message leaves the flag true.
                IsShowFatiguePrompt = false;
                Logger.Log("LocalStorage:ReliefMsg:SysReliefNoticeType:{0}", SysReliefNoticeType);
                if (SysReliefNoticeType == (short)eReliefMsgType.ReliefPlayer)
                {
                    SysReliefBeansNotify();
                }
                else if (SysReliefNoticeType == (short)eReliefMsgType.FatiguePrompt)
                {
                    IsShowFatiguePrompt = true;
                    PlayerFatiguePrompt();
                }
                else if (SysReliefNoticeType == (short)eReliefMsgType.ComPrompt)
                {
                    var _msg = reliefMsg.Value;
                    if (_msg.nNotifyType == (short)eReliefComPromptType.ClientMsg)
                    {
                        Prompt.Show(SysReliefMsg, Prompt.PromptPosition.CENTER, false);
                    }
                    else if (reliefMsg.Value.nNotifyType == (short)eReliefComPromptType.UseDialog)
                    {
                        // The dialog's callback leaves the running game, if a PlaySceneData
                        // instance exists, and then loads the XuanChang scene.
                        UIManager.GetInstance().ShowMessageBox(SysReliefMsg, delegate 
                        {
                            if (ValviDor.Model.PlaySceneData.Instance != null)
                            {
                                ValviDor.Model.PlaySceneData.Instance.ExitGame();
                            }
                            ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                        });
                    }
                    else if (reliefMsg.Value.nNotifyType == (short)eReliefComPromptType.PureWordNoButton)
                    {
                        // This variant shows the same box, but its callback does nothing.
                        UIManager.GetInstance().ShowMessageBox(SysReliefMsg, delegate 
                        {
                        });
                    }
                }
            }
            
    	}
    }

    public static bool IsFriendRoomLimit { get; set; }
    public static bool IsFriendLimitFree { get; set; }
    public static string FriendLimitFreeMsg { get; set; }

    public static bool IsShowFatiguePrompt { get; set; }

    public static string SysReliefMsg { get; set; }

    public static short SysReliefNoticeType { get; set; }

    public static bool FirstEnteringLobbyOfToday { get; set; }

    public static bool bNeedVersionUpdate { get; set; }

    static string possiblelogCfgPath = null;
    /// <summary>
    /// A non-null value registers the path with "Log243/LogConfig.xml" appended. Assigning null
    /// only stores the null and registers nothing.
    /// </summary>
    public static string PossibleLogCfgPath
    {
        get
        {
            return possiblelogCfgPath;
        }
        set
        {
            possiblelogCfgPath = value;
            if (possiblelogCfgPath != null)
            {
                SerializeCFGPath.SetPossibleWhiteListPath(possiblelogCfgPath + "Log243/LogConfig.xml");
            }
            
        }
    }

    //QQ会员信息
    static RenviNor.T2UMsgQQVipStatus? vipStatus = null;
    /// <summary>
    /// The setter logs value.Value, so it expects a non-null status. It raises QQVipReplied on
    /// every assignment.
    /// </summary>
    public static RenviNor.T2UMsgQQVipStatus? VipStatus
    {
        get
        {
            return vipStatus;
        }

        set
        {
            vipStatus = value;
            

            Logger.Log("QQVIP LocalStorage triggered vip = " + value.Value.isQQVip);
            Logger.Log("QQVIP LocalStorage triggered svip = " + value.Value.isSuperVip);

            QQVipReplied();
        }
    }

    static byte wxMemberStatus = 0;
    /// <summary>
    /// 微信会员信息 1 -》需显示更多微信图形 0->不显示
    /// </summary>
    public static byte WXMemberStatus
    {
        get
        {
            return wxMemberStatus;
        }

        // Raises WXMemberStatusNotify on every assignment, even when the value does not change.
        set
        {
            wxMemberStatus = value;
            Logger.Log("WXMember LocalStorage triggered value = " + value.ToString());

            WXMemberStatusNotify();
        }
    }

    static bool isQrWechatLogin = false;
    
    public static bool isQRWechatLogin
    {
        get
        {
            return isQrWechatLogin;
        }
        set
        {
            isQrWechatLogin = value;
        }
    }
    static bool sqMemberStatus = false;
    /// <summary>    
    /// SQZ会员信息 1 -》需显示 0->不显示
    /// </summary>
    public static bool SQMemberStatus
    {
        get
        {
            return sqMemberStatus;
        }

        // Like WXMemberStatus, this raises its notify event on every assignment regardless of
        // change.
        set
        {
            sqMemberStatus = value;
            Logger.Log("SQMember LocalStorage triggered value = " + value.ToString());

            SQMemberStatusNotify();
        }
    }

	/// <summary>
	///	是否可以在大厅刷新昵称、排名、头像和豆啊钻石
	/// </summary>
	public static bool CanAlternativeUpdateDisplay { get; set; }

	/// <summary>
	///	是否可以显示快速开始按钮。甭管用户有没有网络。因为有本地存储信息
	/// </summary>
	public static bool CanShowQuickStatrtButton { get; set; }
    
	public static bool isQQInstalled { get; set; }

    public static bool isWechatInstalled { get; set; }


    public static bool ShowPrivilege { get; set; }

    static System.Nullable<Int64> coin;
    /// <summary>
    /// Null and negative values are ignored, and no event fires for them. The log line runs before
    /// that check, so rejected values still appear in the log.
    /// </summary>
    public static System.Nullable<Int64> Coin
    {
    	get
    	{
    		return coin;
    	}

    	set
    	{
            Logger.Log("  init  xxxxxxxxxxxxxxxxxxxxxx --- SET VALUE " + value);
    		if (value != null && (Int64)value >= 0 )
    		{
    			coin = value;
                CoinChanged();
    		}
    	}
    }
    /// <summary>
    /// Values below 1,000,000 print in full. Larger ones are divided by 10,000 and formatted "#.#"
    /// with 万 appended; null prints "-". Example: 1,234,567 gives 123.4567, shown as "123.5万".
    /// </summary>
    public static string CoinString
    {
    	get
    	{
    		return (Coin != null) ? (Int64)Coin < 1000000 ? ((Int64)Coin).ToString() : ((Int64)Coin / 10000.0).ToString("#.#") + "万" : "-" ;
    	}
        
    }

    static System.Nullable<Int64> diamond;
    /// <summary>
    /// Accepts only non-null, non-negative values; DiamondChanged fires only when a value is
    /// accepted.
    /// </summary>
    public static System.Nullable<Int64> Diamond
    {
    	get
    	{
            return diamond;
    	}

    	set
    	{
            if (value != null && (Int64)value >= 0 )
            {
                diamond = value;
                DiamondChanged();
            }
    	}
    }
    /// <summary>
    /// The threshold differs from CoinString: values up to and including 10,000 print in full.
    /// Example: 25,000 gives "2.5万", and 20,000 gives "2万" because "#.#" drops a zero fraction.
    /// </summary>
    public static string DiamondString
    {
    	get
    	{
    		return (Diamond != null) ? (Int64)Diamond <= 10000 ? ((Int64)Diamond).ToString() : ((Int64)Diamond / 10000.0).ToString("#.#") + "万" : "-";
    	}
    }

    public static List<Ranking.Item> RankingList;
    public static Dictionary<uint, byte> WxStateList;
    public static List<FriendPrivateRoom.Item> FriendPrivateRoomList;
    public static List<RenviNor.FriendInvitedDataInfo> FriendInvaiteList;
    public static Ranking.MetaData RankingMeta;
    public static FriednScoreRanking.MetaData FriendScoreRankingMeta;
    public static FriendPrivateRoom.MetaData FriendPrivateRoomMeta;

    public static RenviNor.T2UMsgScoreRankingListExtended? FriendPlayRecordList { get; set; }
    public static RenviNor.T2UIsGivenDonner? DonnerInfo { get; set; }

    public static bool RankingShouldFlush { get; set; }

    public static bool FriendScoreRankingShouldFlush { get; set; }

    public static bool FriendPrivateRankingShouldFlush { get; set; }

    public static bool IsFindTheKey { get; set; }

    public static bool IsInGame { get; set; }


    public static bool IsReconMatch { get; set; }

    public static bool isSerConnect { get; set; }

    public static bool isNoNeedReConnect { get; set; }

    public static bool isQueryDateWait { get; set; }

    public static bool isHaveActivityBuble { get; set; }

    public static string activityBubleLabStr { get; set; }

    public static int activityTipID { get; set; }

    public static int PresentDonerCount { get; set; }

    public static bool isMammonPop { get; set; }

    static FriendRoomInfoT friendRoomInfo;
    /// <summary>
    /// Only this friend-room property raises an event; FriendPrivateRoomTableInfo and
    /// FriendRecordRankInfo below store silently.
    /// </summary>
    public static FriendRoomInfoT FriendRoomInfo
    {
        get
        {
            return friendRoomInfo;
        }

        set
        {
            friendRoomInfo = value;
            FriendRoomInfoChanged();
        }
    }

    static FriendPrivateRoomTabInfo friendPrivateTableInfo;
    public static FriendPrivateRoomTabInfo FriendPrivateRoomTableInfo
    {
        get
        {
            return friendPrivateTableInfo;
        }

        set
        {
            friendPrivateTableInfo = value;
        }
    }

    static FriendRecordRankInfo friendRecordRankInfo;
    public static FriendRecordRankInfo FriendRecordRankInfo
    {
        get
        {
            return friendRecordRankInfo;
        }

        set
        {
            friendRecordRankInfo = value;
        }
    }

    public static Queue<RenviNor.RspMatchInfo> matchInfoQueue;

    public static RenviNor.ReqQueryDateInfo queryDateInfo;

    /// <summary>
    /// Reset does not touch this dictionary, and it is never created here.
    /// </summary>
    public static Dictionary<uint, FriendRecordRankInfo.PlayerInfo> FriendRecordPlayerInfoList;

    static RenviNor.T2UMsgSelfInfo? selfInfo = null;
    /// <summary>
    /// Write-only. A guest's nickname is built from Uin, so Uin must be set before this. Otherwise
    /// the nickname is decoded from nickName. Gender and AvatarUrl are set next, then
    /// SelfInfoChaged is raised.
    /// </summary>
    public static RenviNor.T2UMsgSelfInfo SelfInfo
    {
        set
        {
            selfInfo = value;

            if (LoginManager.IsGuest)
            {
                NickString = "V" + Uin;
            }
            else
            {
                NickString = TSDKWrapper.GetString(value.nickName, 0);
            }
            
            Logger.Log("NickString = " + NickString);

            Gender = value.gender;

            AvatarUrl = TSDKWrapper.GetString(value.qqpicture, 0);

            SelfInfoChaged();
        }
    }

    /// <summary>
    /// Write-only. Non-guests get their title decoded from title_raw, while guests get a fixed
    /// title. It raises the same SelfInfoChaged event as SelfInfo.
    /// </summary>
    public static RenviNor.T2UMsgPersonalInfo SelfRank
    {
        set
        {
            RankString = !LoginManager.IsGuest ? TSDKWrapper.GetString(value.title_raw, 0) : "赤脚";

            Logger.Log("Ranking = {0}  LoginManager.IsGuest = {1}", RankString, LoginManager.IsGuest);

            SelfInfoChaged();

        }
    }

    public static string NickString { get; set; }

    public static string RankString { get; set; }

    public static byte Gender { get; set; }

    public static string AvatarUrl { get; set; }

    public static DateTime DailyMissionLastUpdate { get; set; }

    /// <summary>
    /// A plain field rather than a property; Reset sets it to DateTime.MinValue.
    /// </summary>
    public static DateTime LastGetMissionTime;

    public static uint SceneId { get; set; }

    public static short RoomId { get; set; }
    public static short SvrId { get; set; }

    public static int PlayerId { get; set; }

    public static string GameRoundID { get; set; }

    public static bool IsQuickGame { get; set; }

    public static ApolloWakeupInfo WakeupInfo { get; set; }

    /// <summary>
    /// 标记是否是从微信游戏中心启动游戏的
    /// </summary>
    public static bool LoginFromWXGameCenter { get; set; }

    /// <summary>
    /// 微信切换账号
    /// </summary>
    public static bool WXSwitchUser { get; set; }

    public static RenviNor.T2UMsgForcedVerifyShowTips? PunishExpiredMsg = null;

    static BrokeShopConfig brokeShopConfig = null;

    public static BrokeShopConfig LocalBrokeShopConfig
    {
        get
        {
            return brokeShopConfig;
        }

        set
        {
            brokeShopConfig = value;

            LocalBrokeShopConfigChanged();
        }
    }

    static RenviNor.RspMatchRankData? matchPlayerData = null;

    /// <summary>
    /// Raises MatchPlayerDataChanged on each assignment; MatchRankData below holds the same type
    /// but raises nothing.
    /// </summary>
    public static RenviNor.RspMatchRankData? MatchPlayerData
    {
        get
        {
            return matchPlayerData;
        }

        set
        {
            matchPlayerData = value;

            MatchPlayerDataChanged();
        }
    }

    static RenviNor.RspMatchRankData? matchRankData = null;

    public static RenviNor.RspMatchRankData? MatchRankData
    {
        get
        {
            return matchRankData;
        }

        set
        {
            matchRankData = value;
        }
    }

    public static int MatchID { get; set; }
    public static int SeriesID { get; set; }
    public static ROOM_TYPE RoomType { get; set; }    

    public static int CurrentApn;              //当前网络环境
    public static int networkStrength;         //当前网络强度
    public static ulong networkDelayTime;       //当前网络延迟

    public static bool ShowShopPop { get; set; }
    public static string ShopPopTips { get; set; }

    public static bool ShowBuyDiamondPop { get; set; }
    public static string BuyDiamondTips { get; set; }

    public static string brokeShopMarqueeText = null;
	public static StoreMPInfo FirstMpInfo { get; set; }
	public static List<StoreMPInfo> UtpMpInfo;
	public static int ShopRate { get; set; }
	static bool isRefreshMpInfo = false;
	/// <summary>
	/// Write-only. MidasMpInfoChanged fires only when true is assigned; assigning false just clears
	/// the stored flag.
	/// </summary>
	public static bool IsRefreshMpInfo
	{
		set
		{
			isRefreshMpInfo = value;
			if(isRefreshMpInfo)
			{
				MidasMpInfoChanged();
			}
		}
	}

    //回流
    public static FriendRecallDate RecallDate;//回流信息

    //0719 限时礼包
    public static string ReActivityBgURL { get; set; }
    public static List<string> LedStres;

    //2017上半年运营活动
    /// <summary>
    /// 是否显示运营活动弹窗
    /// </summary>
    public static bool ShowActivityPopUp { get; set; }

    public static ShareStatusData shareActivityData;

    public static bool IsClientExe { get; set; }

    public static List<GiveBeanInfo> GiveBeanInfoList;


    public struct ChuangGuanPlayerInfo
    {
        public int myCardLevel;
        public short myLifeStar; //当前生命
        public int myRoundCount;//已闯关卡数
        public int myPassCount;//已取胜局数
    }

    public static ChuangGuanPlayerInfo chuangGuanPlayerInfo;
	public struct IsOlympicRoomRegainPlayerInfo
	{
		public UInt32 dwReserved;
		public int iMatchSessionID;
		public int iOperation;
	}

	//对局中断线重连是否支持复活
	public static IsOlympicRoomRegainPlayerInfo isOlympicRoomRegainPlayerInfo;

    /// <summary>
    /// Read straight from PlayerPrefs on each access, with a default of 0, and written through the
    /// no-user-info variant. It survives Reset and raises UserAgreementChanged on every set.
    /// </summary>
    public static int AcceptUserAgreement
    {
        get
        {
            return PlayerPrefsHelper.GetIntNoUserInfo("AcceptUserAgreement", 0);
        }

        set
        {
            PlayerPrefsHelper.SetIntNoUserInfo("AcceptUserAgreement", value);
            UserAgreementChanged();

        }
    }

    public static bool CheckImageSaveTime { get; set; }//5天有效

    /// <summary>
    /// Compares now with the tick count stored under "CachedTime". With nothing stored, the ticks
    /// default to 0, so the gap is enormous and the result is true. Any gap of at least 5 days also
    /// returns true.
    /// </summary>
    static bool CheckImageTime()
    {
        string time = PlayerPrefsHelper.GetStringNoUserInfo("CachedTime", string.Empty);
        if (String.IsNullOrEmpty(time))
        {
            time = "0";
        }
        // Int64.Parse expects the stored string to be the tick count that Reset writes.
        DateTime oldTime = new DateTime(Int64.Parse(time));
        TimeSpan ts = DateTime.Now - oldTime;
        Logger.Log("CheckImageTime  TotalDays = {0}", ts.TotalDays);
        if (ts.TotalDays >= 5.0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static Texture2D SkinFile { get; set; }
    public static string CurrentTexName { get; set; }

    public static AddonRebuyInfo RebuyInfo;

    /// <summary>
    /// 查询临时补充信息,付费后
    /// </summary>

    public struct AddonRebuyInfo
    {
        public uint RebuyCostMoney;
        public uint RebuyGetPoint;
        public int RebuyWaitTime;//冷却时间,秒为单位
        public int RebuyMoneyType;//扣款类型1 是代币，2是砖石

    }

    public struct ShareStatusData
    {
        public int result;
        public string tipString;
        public int rewardNum;
        public RenviNor.ShareSuccRewardInfo[] rewardItem;
    }

    /// <summary>
    /// Signature of VoteResult: a void callback taking one int.
    /// </summary>
    public delegate void DelegateInt(int param);

    public delegate void VoidDelegate();

    /// <summary>
    /// 是否可以兑换新用户比赛的门票
    /// </summary>
    public static bool IsCanExchange()
    {
        // Checks each ExchangeTicket-type bag entry against every exchange entry. It returns true
        // at the first match where the bag count reaches UseItemCount. Example: 3 of ticket X
        // against an entry needing 2 gives true. An empty bag returns false.
        var enterTickets = MyBag.Data.GetTypeItem(Item.Type.ExchangeTicket);
        var channgeConfig = GameManager.GetConfigManager().GetConfig<StoreConfig>().Exchange.Entries;
        foreach (var enterTicket in enterTickets)
        {
            for (int i = 0; i < channgeConfig.Length; i++)
            {
                if (channgeConfig[i].UseItemID == enterTicket.Key)//这里只考虑单个门票足够的情况
                {
                    if (enterTicket.Value.Count >= channgeConfig[i].UseItemCount)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public static RenviNor.T2UNotifyTstRankInfo TstRankInfo { get; set; }

    /// <summary>
    /// 最优比赛场的最高局
    /// </summary>
    public static RenviNor.T2UNotifyMatchRecord MatchBestRecord { get; set; }

    /// <summary>
    /// 设备操作系统
    /// </summary>
    public static string SytemVersionCode { get; set; }

    /// <summary>
    /// 是否为单机游戏
    /// </summary>
    public static bool IsSingleGame { get; set; }

    /// <summary>
    /// 是否实名验证
    /// </summary>
    public static int IsRealName { get; set; }

    /// <summary>
    /// 手机型号
    /// </summary>
    public static string DeviceModel { get; set; }
}
