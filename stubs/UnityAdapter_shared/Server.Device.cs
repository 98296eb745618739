// Part of the SDK and game-server stand-in (not the real ones): the device's events. The network
// taken away and given back (the host's `network off|on`): while it is away no request reaches the
// server and the server's table waits; the SDK reports the change (NotifyNetworkChange: 0 away,
// WiFi back, and its ping of the server) and its reconnect to the main server
// (NotifyReconnectMainsvr: started, then done, in the game when the table has a hand in progress,
// whose state the client then asks for; its attempts end after 15 s without the network, and the
// client's retry, entering its room again, starts them anew). And the privilege a launch from the
// QQ or WeChat game center reports, kept for the player.
using System.Collections.Generic;
using RenviNor;
using ValviDor.Model;
using ZalnoMex;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public static bool Offline;
        // How long the SDK keeps trying to reconnect while the network is away; how long it has
        // tried.
        const float ReconnectAttempts = 15f;
        static float reconnecting = -1f;
        // The game-center privilege of each player (by uin): the flag the launch reported, on the
        // platform the player is signed in on.
        public static Dictionary<uint, int> GameCenterPrivilege = new Dictionary<uint, int>();

        public static void Network(bool on)
        {
            if (Offline != on)
                return;
            Offline = !on;
            Send(TSDKToUnity.NotifyNetworkChange, new T2UNetworkChange { currentApn = on ? 1 : 0 });
            if (on)
                Ping();
            bool inGame = table != null && table.Hands != null && table.Status != GAME_STATUS.GS_NOSTART;
            ReconnectMainsvrStatus status = !on ? ReconnectMainsvrStatus.eStartRecon : inGame ? ReconnectMainsvrStatus.eReconSuccessInGame : ReconnectMainsvrStatus.eReconSuccess;
            Send(TSDKToUnity.NotifyReconnectMainsvr, new T2UReconnectMainsvr { iStatus = (int)status });
            reconnecting = on ? -1f : 0f;
        }

        // The SDK's ping of the server while the network is there: the strongest signal (the server
        // is at hand) and the reply's sequence number, which the client shows as its signal.
        static ulong pings;
        static void Ping()
        {
            Send(TSDKToUnity.NotifyNetworkPingTime, new T2UNetworkPingTime { status = 4, time = ++pings });
        }

        // While the network is away: the attempts end, or a request to enter a room (the client's
        // retry) starts them again.
        static void OfflineTick(float dt, int request = 0)
        {
            if (request == (int)UnityToTSDK.QuickEnterGame)
            {
                reconnecting = 0f;
                Send(TSDKToUnity.NotifyReconnectMainsvr, new T2UReconnectMainsvr { iStatus = (int)ReconnectMainsvrStatus.eStartRecon });
            }
            if (reconnecting < 0f || (reconnecting += dt) < ReconnectAttempts)
                return;
            reconnecting = -1f;
            Send(TSDKToUnity.NotifyReconnectMainsvr, new T2UReconnectMainsvr { iStatus = (int)ReconnectMainsvrStatus.inteEndRecon });
        }

        // Common_GameCenterPrivilege (QQ) and WeChat_GameCenterPrivilege; the client waits for no reply.
        [On(UnityToTSDK.ReqSQFirstTimeBonus)]
        [On(UnityToTSDK.ReqWXFirstTimeBonus)]
        static void GameCenter(U2TRequestCgi message)
        {
            Apollo.ApolloAccountInfo record = new Apollo.ApolloAccountInfo();
            Apollo.IApollo.Instance.GetAccountService().GetRecord(ref record);
            Apollo.ApolloPlatform platform = message.cmdId == (int)UnityToTSDK.ReqSQFirstTimeBonus ? Apollo.ApolloPlatform.QQ : Apollo.ApolloPlatform.Wechat;
            string flag;
            Arguments(Text(message.body)).TryGetValue("privilegeflag", out flag);
            GameCenterPrivilege[Self.Uin] = record.Platform == platform && flag != null ? int.Parse(flag) : 0;
        }
    }
}
