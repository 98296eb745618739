// Part of the stand-in for the native SDK and the game server (not the real ones): the activity
// centre. Its group config holds length-prefixed protobuf ActivityConfig records (an activity with
// a mission and its award, a notice), with the mission's status from the hands the player played
// today; the award of the finished mission (430: beans and two exchange tickets) is credited once a
// day; the activity entry's bubble tells of that award.
using System;
using System.Collections.Generic;
using System.IO;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public const int ActivityGroupConfigId = 3001;
        // The activity's mission, three hands played: 2 in progress, 3 finished (its award
        // claimable), 4 the award taken.
        public const int ActivityMissionId = 9001;
        const int ActivityGames = 3;
        const int ActivityAwardBeans = 2000;
        const int ActivityAwardTickets = 2;

        static int ActivityMissionStatus()
        {
            return Self.Today.MissionsAwarded.Contains(ActivityMissionId) ? 4 : Self.Today.Games >= ActivityGames ? 3 : 2;
        }

        static Configuration.ActivityConfig[] ActivityConfigs()
        {
            return new[]
            {
                new Configuration.ActivityConfig { id = 1, type = 0, title = "Daily games", description = "Play three games today.", action = string.Empty, beginValidTime = "2020-01-01 00:00:00", endValidTime = "2099-12-31 23:59:59", missionID = ActivityMissionId, redFlag = 1, awardList = BeanItem + ":" + ActivityAwardBeans + ";6:" + ActivityAwardTickets },
                new Configuration.ActivityConfig { id = 2, type = 1, title = "Notice", description = "New rooms are open.", action = string.Empty, beginValidTime = "2020-01-01 00:00:00", endValidTime = "2099-12-31 23:59:59", redFlag = 1, awardList = string.Empty },
            };
        }

        [On(UnityToTSDK.ReqGroupCustomizeConfig)]
        static void GroupCustomizeConfig(U2TMsgGroupCustomizeConfig message)
        {
            MemoryStream records = new MemoryStream();
            foreach (Configuration.ActivityConfig config in ActivityConfigs())
            {
                MemoryStream record = new MemoryStream();
                ProtoBuf.Serializer.Serialize(record, config);
                records.Write(BitConverter.GetBytes((int)record.Length), 0, 4);
                record.WriteTo(records);
            }
            T2UGroupCustomizeConfig reply = new T2UGroupCustomizeConfig();
            reply.szM_ucTransparent = new byte[256];
            reply.astMissionInfoList = new TMissionInfo[20];
            for (int i = 0; i < reply.astMissionInfoList.Length; i++)
            {
                reply.astMissionInfoList[i].astChildInfoList = new TChildInfo[10];
                for (int j = 0; j < 10; j++)
                {
                    reply.astMissionInfoList[i].astChildInfoList[j].szDesc = new byte[1024];
                }
            }
            reply.iMissionInfoNum = 1;
            reply.astMissionInfoList[0].iMissionID = ActivityMissionId;
            reply.astMissionInfoList[0].nMissionStatus = (short)ActivityMissionStatus();
            reply.customizeConfigContents = new T2UGroupCustomizeConfigContent[32];
            for (int i = 0; i < reply.customizeConfigContents.Length; i++)
            {
                reply.customizeConfigContents[i].szMd5 = new byte[16];
                reply.customizeConfigContents[i].szCfg = new byte[30000];
            }
            reply.RspGroupConfigFlag = new int[32];
            reply.nRspGroupConfigNum = 1;
            reply.customizeConfigContents[0].iID = ActivityGroupConfigId;
            reply.customizeConfigContents[0].iCfgLen = (int)records.Length;
            records.ToArray().CopyTo(reply.customizeConfigContents[0].szCfg, 0);
            Send(TSDKToUnity.OnNotifyGroupCustomizeConfig, reply);
        }

        // The bubble tips each player has seen, as "uin@tipid".
        static readonly HashSet<string> tipsSeen = new HashSet<string>();

        // The activity entry's bubble (cmd 100 as the lobby starts, 200 as the centre opens, with
        // the tip id last shown): the activity's award to claim (tip id its mission's) until the
        // player opens the centre on that tip; no tip hides the bubble.
        [Cgi("/Common_BubbleTips", UnityToTSDK.GetActivityBuble, TSDKToUnity.RspActivityBuble)]
        static string BubbleTips(string url, string body)
        {
            Dictionary<string, string> arguments = Arguments(body);
            if (arguments["cmd"] == "200")
            {
                tipsSeen.Add(Self.Uin + "@" + arguments["needsettipid"]);
            }
            if (ActivityMissionStatus() != 3 || tipsSeen.Contains(Self.Uin + "@" + ActivityMissionId))
            {
                return "{\"result\":0}";
            }
            return "{\"result\":0,\"tipid\":" + ActivityMissionId + ",\"tipcontent\":\"" + ActivityConfigs()[0].title + ": award ready\"}";
        }

        [On(UnityToTSDK.ReqActivityReward)]
        static void ActivityAward(U2TMsgGetActivityAward message)
        {
            T2UMsgActivityAward award = new T2UMsgActivityAward();
            award.iMissionID = message.iMissionID;
            award.astRewardInfoList = new TRewarInfo[10];
            award.iResult = 1;
            if (message.iMissionID == ActivityMissionId && ActivityMissionStatus() == 3)
            {
                Credit(BeanItem, ActivityAwardBeans);
                Credit(6, ActivityAwardTickets);
                Self.Today.MissionsAwarded.Add(ActivityMissionId);
                award.iResult = 0;
                award.iRewardInfoNum = 2;
                award.astRewardInfoList[0].iItemId = BeanItem;
                award.astRewardInfoList[0].iItemCount = ActivityAwardBeans;
                award.astRewardInfoList[1].iItemId = 6;
                award.astRewardInfoList[1].iItemCount = ActivityAwardTickets;
            }
            Send(TSDKToUnity.RspActivityReward, award);
        }
    }
}
