// Part of the stand-in for the native SDK and the game server (not the real ones): the SDK's own
// answers and the lobby's notices. The game's install path (the data folder, with its separator);
// the red dot's reply with the keys the activity pages take, made from the sign-in's access token,
// and the dot on while the activity's award waits; the marquee of a scene (the lucky wheel's: the
// latest rewards won on it, each a player's name and the reward); the players' behaviour reports
// (CGI), counted by player and kind.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        // The scene flag of the lucky wheel's marquee and its rewards won, latest first (name,
        // reward); the marquee holds 16 at most.
        public const int WheelMarquee = 24300;
        public static readonly List<string[]> WheelWins = new List<string[]>();
        // The behaviour reports, by "uin@snstype".
        public static readonly Dictionary<string, int> BehaviourReports = new Dictionary<string, int>();

        [On(UnityToTSDK.GamePathQuery)]
        static void GamePath(U2TMsgRequestGamePath message)
        {
            byte[] path = Encoding.UTF8.GetBytes(UnityEngine.Application.persistentDataPath + "/");
            T2UMsgGamePath reply = new T2UMsgGamePath();
            reply.nType = message.nRequestType;
            reply.Length = path.Length;
            reply.Path = new byte[1024];
            path.CopyTo(reply.Path, 0);
            Send(TSDKToUnity.NotifyGamePath, reply);
        }

        [On(UnityToTSDK.ReqRedDot)]
        static void RedDot(U2TMsgCommon message)
        {
            Apollo.ApolloAccountInfo record = new Apollo.ApolloAccountInfo();
            Apollo.IApollo.Instance.GetAccountService().GetRecord(ref record);
            string token = record.OpenId == Self.OpenId ? record.GetToken(Apollo.ApolloTokenType.Access).Value : string.Empty;
            T2UMsgRedDot reply = new T2UMsgRedDot();
            reply.show_red_dot = (short)(ActivityMissionStatus() == 3 ? 1 : 0);
            reply.sKey = Bytes("@" + Key("skey", token).Substring(0, 9), 256);
            reply.websKey = Bytes(Key("webskey", token), 256);
            Send(TSDKToUnity.OnGetRedDot, reply);
        }

        static string Key(string kind, string token)
        {
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(kind + Self.Uin + token))).ToLowerInvariant();
        }

        [On(UnityToTSDK.ReqGnaNotify)]
        static void Marquee(U2TMsgGnaNotify message)
        {
            T2UMsgGnaNotify reply = new T2UMsgGnaNotify();
            reply.aszAszMarqeeBufs = new GnaNotifyBuf[16];
            reply.SceneFlag = new int[16];
            for (int i = 0; i < reply.aszAszMarqeeBufs.Length; i++)
            {
                reply.aszAszMarqeeBufs[i].Buf = new byte[1024];
            }
            List<string[]> notices = message.iMarqeeSceneType == WheelMarquee ? WheelWins : new List<string[]>();
            for (int i = 0; i < notices.Count && i < reply.SceneFlag.Length; i++)
            {
                reply.SceneFlag[i] = message.iMarqeeSceneType;
                reply.aszAszMarqeeBufs[i].Buf = Bytes("{\"notice\":[{\"text\":\"" + notices[i][0] + " won\"},{\"text\":\"" + notices[i][1] + "\"}]}", 1024);
                reply.nNMarqeeNum++;
            }
            Send(TSDKToUnity.RspGnaNotify, reply);
        }

        // A report of what the player did (the query in the URL or in the body), kept when it
        // names the player who sends it.
        [Cgi("/Common_UserBehaviorReport", UnityToTSDK.UserBehaviorReport, TSDKToUnity.RspUserBehaviorReport)]
        static string BehaviourReport(string url, string body)
        {
            Dictionary<string, string> arguments = Arguments(url.Substring(url.IndexOf('?') + 1) + "&" + body);
            string uin, kind;
            if (!arguments.TryGetValue("uin", out uin) || uin != Self.Uin.ToString() || !arguments.TryGetValue("snstype", out kind))
            {
                return "{\"result\":1}";
            }
            int count;
            BehaviourReports.TryGetValue(uin + "@" + kind, out count);
            BehaviourReports[uin + "@" + kind] = ++count;
            return "{\"result\":0,\"count\":" + count + "}";
        }
    }
}
