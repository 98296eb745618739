/*
 * Sends one-count user behaviour reports to a common CGI, each a pair of snstype and snssubtype
 * codes. Every public method picks the snstype for its action and a subtype taken from its
 * argument, an enum mapping or the login platform, then calls CGIReport, which puts uin, account
 * type, client type, game id, count and both codes into the query string. Account type, client
 * type and platform subtype are worked out on first use and cached in static fields. Any
 * InvalidOperationException, from an unhandled platform or enum value, is logged and the report is
 * dropped without reaching the caller.
 */
namespace ValviDor.Report
{
    using Apollo;
    using System;
    using System.Text;

    /// <summary>
    /// 用户行为报表
    /// </summary>
    public static class UserBehavior
    {
        /// <summary>
        /// These values are not the subtypes that get sent; Share maps them, and several pairs are
        /// swapped.
        /// </summary>
        public enum ShareType
        {
            Qzone = 0,                      // Qzone
            QQpointtopoint = 1,             // QQ点对点
            WCtimeline = 2,                 //WC朋友圈
            WCpointtopoint = 3,             //WC点对点
            QQScreenshot = 4,               //QQ截屏
            WXScreenshot = 5,               //微信截屏
            MatchRecord_QQpointtopoint = 6,         //对战记录qQ
            MatchRecord_Qzone = 7,                  //对战记录Qzone
            MatchRecord_WCtimeline = 8,             //对战记录微信朋友圈
            MatchRecord_WCpointtopoint = 9,         //对战记录微信
        }

        public enum LocalPushType
        {
            Receive = 0,
            Click = 1
        }

        /// <summary>
        /// Filled on first read and reused for every later report; nothing here clears them, and a
        /// failed read leaves them null so the next report tries again.
        /// </summary>
        private static int? _accountType = null;
        private static int? _clientType = null;
        private static int? _genericSnsSubType = null;
        public static void Invite()
        {
            try
            {
                // snstype 0; for a guest or an unhandled platform GenericSnsSubType throws before
                // CGIReport runs, so nothing is sent.
                CGIReport(0, GenericSnsSubType);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("UserBehavior: CGI Report failed.");
            }
        }

        public static void Share(ShareType type)
        {
            try
            {
                int snsSubType;
                // Mapping examples: Qzone 0 sends 1 and QQpointtopoint 1 sends 0; WCtimeline 2
                // sends 3 and WCpointtopoint 3 sends 2; MatchRecord_WCtimeline 8 sends 9 and
                // MatchRecord_WCpointtopoint 9 sends 8; the rest keep their own value. An int cast
                // outside the enum reaches default and the report is dropped.
                switch (type)
                {
                    case ShareType.QQpointtopoint:
                        snsSubType = 0;
                        break;
                    case ShareType.Qzone:
                        snsSubType = 1;
                        break;
                    case ShareType.WCpointtopoint:
                        snsSubType = 2;
                        break;
                    case ShareType.WCtimeline:
                        snsSubType = 3;
                        break;
                    case ShareType.QQScreenshot:
                        snsSubType = 4;
                        break;
                    case ShareType.WXScreenshot:
                        snsSubType = 5;
                        break;
                    case ShareType.MatchRecord_QQpointtopoint:
                        snsSubType = 6;
                        break;
                    case ShareType.MatchRecord_Qzone:
                        snsSubType = 7;
                        break;
                    case ShareType.MatchRecord_WCpointtopoint:
                        snsSubType = 8;
                        break;
                    case ShareType.MatchRecord_WCtimeline:
                        snsSubType = 9;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                CGIReport(1, snsSubType);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("UserBehavior: CGI Report failed.");
            }
        }

        public static void GiveBean()
        {
            try
            {
                // snstype 2 with the platform subtype, following the same guest rule as Invite.
                CGIReport(2, GenericSnsSubType);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("UserBehavior: CGI Report failed.");
            }
        }

        public static void EnterActivityCenter()
        {
            try
            {
                // snstype 32 with the platform subtype, so guests send nothing here either.
                CGIReport(32, GenericSnsSubType);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("UserBehavior: CGI Report failed.");
            }
        }
        public static void LocalPushReport(LocalPushType pushType)
        {
            try
            {
                int snsSubType;
                // Receive sends 0 and Click sends 1 under snstype 53; any other value is dropped.
                switch (pushType)
                {
                    case LocalPushType.Receive:
                        snsSubType = 0;
                        break;
                    case LocalPushType.Click:
                        snsSubType = 1;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                CGIReport(53, snsSubType);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("UserBehavior: CGI Report failed.");
            }
        }

        #region 牌友房相关
        /// <summary>
        /// Values start at 1 and are sent unchanged as the subtype of snstype 57.
        /// </summary>
        public enum FriendReportType
        {
            FRT_ClickCreateRoom = 1,    // 点击创建牌友房
            FRT_ClickJoinRoom = 2,  // 点击加入牌友房
            FRT_ClickInviteOnlineFriend = 3, // 点击邀请在线好友
            FRT_ClickInviteQQFriend = 4, // 点击邀请qq好友
            FRT_ClickRecord = 5, // 点击战绩
            FRT_ClickContinue = 6, // 点击续局
            FRT_ClickShare = 7, // 点击分享
            FRT_VoiceSucceed = 8, // 语音创建房间成功
            FRT_ShareResult = 9, // 分享结果
            FRT_InviteEnter = 10, // 邀请加入入口点击
            FRT_InviteEnterSucceed = 11, // 邀请加入入口成功
            FRT_OnlineInviteSucceed = 12, // 好友列表直接邀请入口
            FRT_JoinRoomByRoomNum = 13, // 输入房间号加入房间
        }

        /// <summary>
        /// 牌友房相关汇报
        /// </summary>
        public static void FriendRoomReport(FriendReportType subTypeValue)
        {
            try
            {
                CGIReport(57, (int)subTypeValue);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("FriendRoomReport: CGI Report failed. ");
            }
        }
        #endregion
        #region 离线拉回
        public enum RecallType
        {
            RT_RecallReward_BtnClick = 2, // 点击领取奖励游戏入口
            RT_ClickRewardInfo = 3, // 点击查看领取详情
            RT_InviteOnline_BtnClick = 4, // 点击邀请在线好友
        }

        /// <summary>
        /// 离线拉回上报
        /// </summary>
        public static void RecallReport(RecallType subTypeValue)
        {
            try
            {
                // snstype 69 with the RecallType value, from 2 to 4.
                CGIReport(69, (int)subTypeValue);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("RecallReport: CGI Report failed. ");
            }
        }
        #endregion

        #region 托管相关
        /// <summary>
        /// Implicit values 0, 1 and 2, sent as the subtype of snstype 91.
        /// </summary>
        public enum AFKType
        {
            AFK_Initiative = 0, // 主动托管
            AFK_QuitRoom, // 退出房间被托管
            AFK_OutTime, // 请求超时被托管
        }

        public static void AFKReport(AFKType subTypeValue)
        {
            try
            {
                CGIReport(91, (int)subTypeValue);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("AFKReport: CGI Report failed. ");
            }
        }
        #endregion

        #region 红点入口
        //活动点击红点上报
        public static void ActivityClickReport(int activityId)
        {
            try
            {
                // The activity id itself is the subtype, so any int is sent; 108 marks clicks
                // here, while 107 marks rewards and 106 content below.
                CGIReport(108, activityId);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("ActivityClickReport: CGI Report failed. ");
            }
        }

        //活动奖励红点上报
        public static void ActivityRewardReport(int activityId)
        {
            try
            {
                CGIReport(107, activityId);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("ActivityRewardReport: CGI Report failed. ");
            }
        }

        //活动内容红点上报
        public static void ActivityContentClickReport(int activityId)
        {
            try
            {
                CGIReport(106, activityId);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("ActivityContentClickReport: CGI Report failed. ");
            }
        }


        public enum NoticBoardType
        {
            NBT_Exposure = 1,
            NBT_Cancel = 2,
            NBT_OK = 3,
        }

        //游戏通告
        public static void NoticeBoardReport(NoticBoardType subTypeValue)
        {
            try
            {
                // snstype 109 with 1, 2 or 3 from NoticBoardType.
                CGIReport(109, (int)subTypeValue);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("ActivityContentClickReport: CGI Report failed. ");
            }
        }
        #endregion

        #region 游戏盒子
        // 游戏推荐
        public enum RecommendGameType
        {
            RGT_QQGAME = 1,
            RGT_QQZONE = 2,
            RGT_ANDROID = 3,
            RGT_IOS = 4
        }

        // 推荐游戏入口点击量上报
        public static void RecommendGameReport()
        {
            try
            {
                int subTypeValue = 0;
                // The subtype is always RGT_ANDROID, 3, under snstype 99; the other enum values
                // are never sent here.
                subTypeValue = (int)RecommendGameType.RGT_ANDROID;
                CGIReport(99, subTypeValue);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("RecallReport: CGI Report failed. ");
            }
        }
        #endregion

        /// <summary>
        /// Builds the path and query as one string and sends an empty body; success only logs the
        /// snstype, and no failure callback is given.
        /// </summary>
        private static void CGIReport(int snsType, int snsSubType)
        {
            try
            {
                StringBuilder cgiUrl = new StringBuilder(1024);
                cgiUrl.Append("/cgi-bin/CommonMobileCGI/Common_UserBehaviorReport");
                cgiUrl.Append("?");
                // For a Wechat player sharing to WCtimeline the query holds the uin,
                // accounttype=1, clienttype and gameid from ValviDorPublicDefine, count=1,
                // snstype=1 and snssubtype=3.
                cgiUrl.AppendFormat("uin={0}", LocalStorage.Uin);
                cgiUrl.Append("&");
                // AccountType can throw here for an unhandled platform; the catch below logs it
                // and drops the report.
                cgiUrl.AppendFormat("accounttype={0}", AccountType);
                cgiUrl.Append("&");
                cgiUrl.AppendFormat("clienttype={0}", ClientType);
                cgiUrl.Append("&");
                cgiUrl.AppendFormat("gameid={0}", ValviDorPublicDefine.GAMEID);
                cgiUrl.Append("&");
                cgiUrl.AppendFormat("count={0}", 1);
                cgiUrl.Append("&");
                cgiUrl.AppendFormat("snstype={0}", snsType);
                cgiUrl.Append("&");
                cgiUrl.AppendFormat("snssubtype={0}", snsSubType);
                CGIManager.RequestCgi(CGIType.Normal, cgiUrl.ToString(), string.Empty, RenviNor.UnityToTSDK.UserBehaviorReport, RenviNor.TSDKToUnity.RspUserBehaviorReport
                    , (string x) =>
                    {
                        Logger.Log("UserBehavior: reported snstype " + snsType.ToString());
                    }, null);
            }
            catch (InvalidOperationException)
            {
                Logger.Log("UserBehavior: CGI Report failed.");
            }
        }

        private static int AccountType
        {
            get
            {
                if (_accountType != null)
                {
                    return _accountType.Value;
                }
                // Wechat maps to 1, QQ and PCLogin to 2, Guest to 3; any other platform throws
                // before caching, so the value stays unset.
                switch (LoginManager.CurrentPlatform)
                {
                    case ApolloPlatform.Wechat:
                        _accountType = 1;
                        break;
                    case ApolloPlatform.QQ:
                    case ApolloPlatform.PCLogin:
                        _accountType = 2;
                        break;
                    case ApolloPlatform.Guest:
                        _accountType = 3;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                return _accountType.Value;
            }
        }

        /// <summary>
        /// Copies ValviDorPublicDefine.CLIENTTYPE once; ReportScript reads the same constant
        /// directly.
        /// </summary>
        private static int ClientType
        {
            get
            {
                if (_clientType != null)
                {
                    return _clientType.Value;
                }
                _clientType = ValviDorPublicDefine.CLIENTTYPE;  //unity客户端，勿修改
                return _clientType.Value;
            }
        }

        private static int GenericSnsSubType
        {
            get
            {
                if (_genericSnsSubType != null)
                {
                    return _genericSnsSubType.Value;
                }
                // QQ and PCLogin give 0, Wechat gives 1. Guest has no case and throws, so Invite,
                // GiveBean and EnterActivityCenter send nothing for guests, while reports with
                // their own subtype still go out with account type 3.
                switch (LoginManager.CurrentPlatform)
                {
                    case ApolloPlatform.QQ:
                    case ApolloPlatform.PCLogin:
                        _genericSnsSubType = 0;
                        break;
                    case ApolloPlatform.Wechat:
                        _genericSnsSubType = 1;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                return _genericSnsSubType.Value;
            }
        }

    }
}
