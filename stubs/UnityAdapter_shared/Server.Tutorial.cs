// Part of the stand-in for the native SDK and the game server (not the real ones): the tutorial's
// mission 81. Each player's status starts at 2 (the tutorial not yet done); the reward CGI finishes
// it (status 3) and grants the 2000 beans the reward popup shows, once; "rookie gave up" is
// recorded.
using System;
using System.Collections.Generic;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public const int TutorialMission = 81;
        public const int TutorialReward = 2000;
        static readonly Dictionary<uint, int> tutorialStatus = new Dictionary<uint, int>();
        public static readonly List<uint> TutorialGiveUps = new List<uint>();

        public static int TutorialStatus(uint uin)
        {
            int status;
            return tutorialStatus.TryGetValue(uin, out status) ? status : 2;
        }

        // Mission statuses: the tutorial's query (mission 81) has its own notify.
        [On(UnityToTSDK.ReqMissionStatus)]
        static void MissionStatus(U2TMsgRequestMissionStatus message)
        {
            T2UMsgMissionStatusMgr mgr = new T2UMsgMissionStatusMgr();
            mgr.uin = Self.Uin;
            mgr.transparent = message.nTransparent;
            mgr.gameID = 243;
            mgr.missionStatus = new T2UMsgMissionStatus[128];
            bool tutorial = false;
            for (int i = 0; i < message.size && i < mgr.missionStatus.Length; i++)
            {
                int id = message.vecMissionID[i];
                mgr.missionStatus[i].gameID = 243;
                mgr.missionStatus[i].missionID = (short)id;
                mgr.missionStatus[i].countValue = new long[4];
                mgr.missionStatus[i].missionStatus = (short)(id == TutorialMission ? TutorialStatus(Self.Uin) : DailyMissionStatus(id, mgr.missionStatus[i].countValue));
                mgr.missionStatus[i].countValueNum = (ushort)(id == TutorialMission ? 0 : 1);
                mgr.missionStatus[i].reserved = new byte[32];
                tutorial |= id == TutorialMission;
            }
            for (int i = message.size; i < mgr.missionStatus.Length; i++)
            {
                mgr.missionStatus[i].countValue = new long[4];
                mgr.missionStatus[i].reserved = new byte[32];
            }
            mgr.missionNum = (ushort)message.size;
            Send(tutorial ? TSDKToUnity.OnNotifyTutorialMissionStatus : TSDKToUnity.OnNotifyMissionStatus, mgr);
        }

        [On(UnityToTSDK.ReportTutorialHalfway)]
        static void TutorialGiveUp(U2TMsgCommon message)
        {
            TutorialGiveUps.Add(Self.Uin);
        }

        // cmd=finish&uin=..&missionid=81&sendgoods=1: finishes the mission and sends the reward.
        [Cgi("/cgi-bin/CommonMobileCGI/Common_Mission", UnityToTSDK.ReportTutorialComplete, TSDKToUnity.NotifyTutorialCompleteReport)]
        static string FinishMission(string url, string body)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in (url.Substring(url.IndexOf('?') + 1) + "&" + body).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) query[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            uint uin;
            Player player = query.ContainsKey("uin") && uint.TryParse(query["uin"], out uin) ? Find(uin) : null;
            if (player == null || query.GetValueOrDefault("cmd") != "finish" || query.GetValueOrDefault("missionid") != TutorialMission.ToString())
            {
                return "{\"result\":1,\"CgiRet\":1,\"RPCRet\":0,\"ServiceRet\":0}";
            }
            if (TutorialStatus(player.Uin) != 3)
            {
                tutorialStatus[player.Uin] = 3;
                if (query.GetValueOrDefault("sendgoods") == "1") player.Beans += TutorialReward;
            }
            return "{\"result\":0,\"CgiRet\":0,\"RPCRet\":0,\"ServiceRet\":0}";
        }
    }
}
