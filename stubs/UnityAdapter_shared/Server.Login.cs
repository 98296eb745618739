// Stand-in for the native SDK and the game server (not the real ones): the replies of the login
// path. The SDK signs in on the platform that SetLoginInfo names through the sign-in stand-in
// (stubs/Apollo), the server keeps an account for each OpenId, answers with the login uin, the
// player's info and the login end, then with the five config downloads (the server's files over
// the client's copies), money, relief beans after a hand, personal info, online numbers, the
// version-update check and the offered package's download, the lock status and entering a room.
using System;
using System.Collections.Generic;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public static string ClientVersion;
        public static string ClientPlatform;
        static readonly Dictionary<string, Player> accounts = new Dictionary<string, Player>();

        [On(UnityToTSDK.Initialize)]
        static void Initialize(U2TMsgInitialize message)
        {
            ClientVersion = Text(message.ver);
        }

        [On(UnityToTSDK.SetAppInfo)]
        static void SetAppInfo(U2TMsgSetAppInfo message)
        {
            ClientPlatform = Text(message.platform);
        }

        // Taken without a reply: the platform query at start, a refreshed token, log lines, the
        // install of a downloaded package (the device's installer).
        [On(UnityToTSDK.ReqSanGuoPlatform)]
        [On(UnityToTSDK.ReqConfirmInstallAPK)]
        [On(UnityToTSDK.ReqRefreshTSDKLoginToken)]
        [On(UnityToTSDK.LogMessage)]
        static void Accept(U2TMsgCommon message)
        {
        }

        // After the reset of a logout the SDK holds no session until the next sign-in: the game
        // server's requests made meanwhile are lost, only the SDK's own (these) are taken.
        static bool SignedOut;
        static readonly HashSet<int> SdkOwn = new HashSet<int> { (int)UnityToTSDK.Initialize,
            (int)UnityToTSDK.SetAppInfo, (int)UnityToTSDK.ReqSanGuoPlatform, (int)UnityToTSDK.LogMessage,
            (int)UnityToTSDK.GamePathQuery, (int)UnityToTSDK.ReqFriendGenericNotifyRegister,
            (int)UnityToTSDK.ReSet, (int)UnityToTSDK.SetLoginInfo };

        // The reset after a logout; with bPlatformLogout the SDK signs out of the platform too, so
        // the kept record is gone.
        [On(UnityToTSDK.ReSet)]
        static void Reset(U2TMsgReset message)
        {
            SignedOut = true;
            if (message.bPlatformLogout)
            {
                Apollo.IApollo.Instance.GetAccountService().Logout();
            }
        }

        [On(UnityToTSDK.SetLoginInfo)]
        static void SetLoginInfo(U2TMsgSetLoginInfo message)
        {
            string openId = SignIn(message.loginType);
            T2UMsgGameLoginEnd end = new T2UMsgGameLoginEnd();
            if (openId == null)
            {
                end.nResult = (int)Apollo.ApolloResult.Unknown;
                Send(TSDKToUnity.RspGameLoginEnd, end);
                return;
            }
            SignedOut = false;
            if (!accounts.TryGetValue(openId, out Self))
            {
                Self = new Player();
                Self.OpenId = openId;
                Self.Uin = 10000000 + Hash(openId) % 90000000;
                // a guest is named as the client names it: V and the uin
                Self.Nick = message.loginType == 3 ? "V" + Self.Uin : "Player" + Self.Uin % 10000;
                Self.Guest = message.loginType == 3;
                Self.Beans = 20000;
                // a returning player's: the record's last sign-in was the return bonus's days ago
                Self.LoginDays.Add(DateTime.Today.AddDays(-ReturnBonusDaysAway));
                accounts[openId] = Self;
            }

            Self.LoginDays.Add(DateTime.Today);

            T2UMsgSetLoginUin uin = new T2UMsgSetLoginUin();
            uin.loginUin = Self.Uin;
            Send(TSDKToUnity.NotifyLoginUin, uin);
            // The SDK tells the client its network once connected: WiFi (the client's checks of
            // IsConnectNetwork read it), and its ping.
            Send(TSDKToUnity.NotifyNetworkChange, new T2UNetworkChange { currentApn = 1 });
            Ping();

            T2UMsgSelfInfo self = new T2UMsgSelfInfo();
            self.openid = Bytes(Self.OpenId, 512);
            self.nickName = Bytes(Self.Nick, 64);
            Send(TSDKToUnity.RspPlayerSelfInfo, self);

            end.nResult = 0;
            Send(TSDKToUnity.RspGameLoginEnd, end);
            SignedIn(message.loginType != 3);
        }

        // The SDK's sign-in on the platform of loginType (1 WeChat, 2 QQ, 3 guest): the kept record
        // of that platform, else a new sign-in.
        static string SignIn(sbyte loginType)
        {
            Apollo.ApolloPlatform platform = loginType == 1 ? Apollo.ApolloPlatform.Wechat
                : loginType == 2 ? Apollo.ApolloPlatform.QQ
                : loginType == 3 ? Apollo.ApolloPlatform.Guest : Apollo.ApolloPlatform.None;
            if (platform == Apollo.ApolloPlatform.None)
            {
                return null;
            }
            Apollo.IApolloAccountService service = Apollo.IApollo.Instance.GetAccountService();
            Apollo.ApolloAccountInfo record = new Apollo.ApolloAccountInfo();
            if (service.GetRecord(ref record) != Apollo.ApolloResult.Success || record.Platform != platform)
            {
                service.Login(platform);
                service.GetRecord(ref record);
            }
            return record.OpenId;
        }

        // A download: the server's current file (StreamingAssets) goes over the client's copy where
        // the client keeps it, when they differ, before the end is reported. Without the network the
        // download fails and its end (which tells no result) is still reported: the client keeps
        // its copy.
        [On(UnityToTSDK.DownloadCfgIni)]
        static void DownloadConfig(U2TMsgDownloadConfig message)
        {
            string name = Text(message.szFileName);
            string server = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, name), client = new ConfigProvider.ConfigEntry { FileName = name }.FilePath;
            if (!Offline && (!System.IO.File.Exists(client) || System.IO.File.ReadAllText(client) != System.IO.File.ReadAllText(server)))
            {
                System.IO.File.Copy(server, client, true);
            }
            T2UMsgDownloadConfigFinished finished = new T2UMsgDownloadConfigFinished();
            finished.shStuffID = message.shStuffID;
            Send(TSDKToUnity.RspDownloadCfgEnd, finished);
        }

        // reqFlag 1 asks for beans, 2 for diamonds.
        [On(UnityToTSDK.QueryPlayerMoney)]
        static void QueryMoney(U2TMsgQueryPlayerMoney message)
        {
            Player player = Find(message.uin);
            T2UMsgQueryMoney money = new T2UMsgQueryMoney();
            money.success = player != null;
            money.queryFlag = message.reqFlag;
            if (player != null)
            {
                money.money = message.reqFlag == 2 ? player.Diamonds : player.Beans;
            }
            Send(TSDKToUnity.RspQueryMoney, money);
        }

        // Relief beans: a player whose beans fall below the relief line after a hand gets the relief
        // and a tip that says so (msgType 1); the client then asks its new balance.
        public const int ReliefLine = 1000, ReliefBeans = 2000;

        static void Relief()
        {
            if (Self.Beans >= ReliefLine)
            {
                return;
            }
            Self.Beans += ReliefBeans;
            string tip = "Your beans fell below " + ReliefLine + ": the relief gives you " + ReliefBeans + ".";
            T2UMsgRelief relief = new T2UMsgRelief();
            relief.msgType = (short)eReliefMsgType.ReliefPlayer;
            relief.ResultStr = Bytes(tip, 1024);
            relief.nNotifyMsgLen = (short)System.Text.Encoding.UTF8.GetByteCount(tip);
            Send(TSDKToUnity.NotifySysReliefBean, relief);
        }

        [On(UnityToTSDK.ReqPersonalInfo)]
        static void PersonalInfo(U2TMsgRequestPersonalInfo message)
        {
            Player player = Find(message.uin);
            T2UMsgPersonalInfo info = new T2UMsgPersonalInfo();
            info.uin = message.uin;
            // -1 a stranger, 243 a friend in the game.
            info.relationship = Self.Friends.Exists(f => f.Uin == message.uin) ? 243 : -1;
            if (player != null)
            {
                info.credit = player.Beans;
                info.game_count = player.GameCount;
                info.winrate = player.GameCount > 0 ? (float)player.Wins / player.GameCount : 0;
                info.Charm = player.Charm;
                info.CharmToday = player.CharmToday;
            }
            int[] trophies;
            if (matchTrophies.TryGetValue(message.uin, out trophies))
            {
                info.GoldPrizeNum = trophies[0];
                info.SilverPrizeNum = trophies[1];
                info.CopperPrizeNum = trophies[2];
            }
            Send(TSDKToUnity.OnGetPersonalInfo, info);
        }

        // The players of each scene, counted from the seats of its rooms.
        [On(UnityToTSDK.RequestOnlineNumber)]
        static void OnlineNumber(U2TMsgOnlineNumber message)
        {
            T2UMsgOnlineNumber online = new T2UMsgOnlineNumber();
            online.onlineInfo = new SceneOnlineInfo[200];
            foreach (Room room in Rooms)
            {
                int i = 0;
                while (i < online.sceneNum && online.onlineInfo[i].sceneID != room.SceneId)
                {
                    i++;
                }
                online.onlineInfo[i].sceneID = (int)room.SceneId;
                online.onlineInfo[i].onlineNum += Room.Seats;
                online.sceneNum = Math.Max(online.sceneNum, i + 1);
            }
            Send(TSDKToUnity.RspOnlineNumber, online);
        }

        // The version-update check: the newest version is GAME_SERVER_VERSION, by default the
        // client's own. A newer one is offered as a full update, with its notice's text and the
        // download path; else the answer is an update that needs no notice.
        [On(UnityToTSDK.ReqVersionUpdateInfo)]
        static void VersionUpdateInfo(U2TMsgCommon message)
        {
            string newest = Environment.GetEnvironmentVariable("GAME_SERVER_VERSION");
            T2UDownloadContentInfo info = new T2UDownloadContentInfo();
            info.eUpdateType = VersionUpdateType.VERSION_UPDATE_NOT_FORCE;
            if (!string.IsNullOrEmpty(newest) && new Version(newest) > new Version(ClientVersion))
            {
                info.eUpdateType = (int)UpdateVersionInfo.VersionType.eUpDate_PromotFul;
                info.strWindowInfoTitle = Bytes("Version " + newest, 256);
                info.strWindowInfo = Bytes("Version " + newest + " is out; this one is " + ClientVersion + ".", 1024);
                info.strFullPath = Bytes("http://cdn.localhost/update/" + newest + ".apk", 512);
                package = newest + ".apk";
            }
            Send(TSDKToUnity.RspVersionUpdateInfo, info);
        }

        // The offered package's download, which the client confirms (451; again on a retry): its
        // bytes come at DownloadRate a second while the network is there, each frame's progress
        // reported, then its end a frame after the whole package's (with no package offered, a
        // failure at once).
        const uint PackageSize = 48000000;
        const float DownloadRate = 12000000f;
        static string package;
        static float downloaded = -1;

        [On(UnityToTSDK.ReqConfirmDownloadAPK)]
        static void ConfirmDownload(U2TMsgRequestParam message)
        {
            downloaded = package == null ? PackageSize : 0;
        }

        static void DownloadTick(float dt)
        {
            if (downloaded < 0)
            {
                return;
            }
            if (package != null && downloaded < PackageSize)
            {
                downloaded = Math.Min(PackageSize, downloaded + DownloadRate * dt);
                Send(TSDKToUnity.RspServerUpdateProcess, new T2UDownloadProcess { dTotalToDownLoad = PackageSize, dNowDownLoaded = (uint)downloaded });
                return;
            }
            downloaded = -1;
            T2UDownloadOverInfo over = new T2UDownloadOverInfo();
            over.success = package == null ? 0 : 1;
            over.strApkFilePath = Bytes(UnityEngine.Application.persistentDataPath, 256);
            over.strApkFileName = Bytes(package, 256);
            Send(TSDKToUnity.RspServerDownloadOver, over);
        }

        // Locked: the friend room the player left in the middle of a hand, keeping the seat, or the
        // lobby room whose hand the player left, still played on.
        [On(UnityToTSDK.ReqQueryLockStatus)]
        static void QueryLockStatus(U2TMsgQueryLockStatus message)
        {
            T2UResponseQuickgame status = new T2UResponseQuickgame();
            Room room = Rooms.Find(r => (r.Away && Array.IndexOf(r.Seated, Self.Uin) >= 0 && r.Table != null && r.Table.Status != ZalnoMex.GAME_STATUS.GS_NOSTART) || LeftInGame(r));
            if (room != null)
            {
                status.bIsLocked = true;
                status.dwSceneID = room.SceneId;
                status.nSvrID = room.ServerId;
                status.nRoomID = room.RoomId;
                status.nOnline = (short)room.Players;
            }
            Send(TSDKToUnity.RspQueryLockStatus, status);
        }

        // The player sits at a room of the scene asked for, a new one when none is named.
        [On(UnityToTSDK.QuickEnterGame)]
        static void EnterRoom(U2TMsgQuickEnterGame message)
        {
            Room room = Rooms.Find(r => r.SceneId == message.unSceneID && (message.shRoomID <= 0 || r.RoomId == message.shRoomID));
            if (room == null)
            {
                room = new Room();
                room.SceneId = message.unSceneID;
                room.ServerId = 1;
                room.RoomId = (short)(Rooms.Count + 1);
                Rooms.Add(room);
            }
            SendEntered(room);
            BackAtTable(room);
        }

        // The player is in the room: the entered reply, with the room's seats (in game when the
        // player comes back to its hand in progress).
        static void SendEntered(Room room)
        {
            Entered = room;
            T2UMsgEnterRoom enter = new T2UMsgEnterRoom();
            enter.dwRecommendSceneID = room.SceneId;
            enter.nRoomID = room.RoomId;
            enter.shResultSvrID = room.ServerId;
            enter.iRoomTableNum = 1;
            enter.iRoomPlayerNum = Room.Seats;
            enter.iPlayerID = (int)Self.Uin;
            enter.isInGame = LeftInGame(room);
            Send(TSDKToUnity.RspEnterRoomSuccess, enter);
        }

        // The real-name check of QQ and WeChat accounts; the sign-in stand-in's accounts count as
        // checked.
        [Cgi("/profile/qqget_first_reg", UnityToTSDK.ReqActivityLuckReward, TSDKToUnity.RspActivityLuckReward)]
        [Cgi("/profile/wxget_first_reg", UnityToTSDK.ReqActivityLuckReward, TSDKToUnity.RspActivityLuckReward)]
        static string RealName(string url, string body)
        {
            return "{\"ret\":0,\"realname_flag\":1,\"need_pop\":0}";
        }

        static uint Hash(string text)
        {
            uint hash = 2166136261;
            foreach (char c in text)
            {
                hash = (hash ^ c) * 16777619;
            }
            return hash;
        }

        public static Player Find(uint uin)
        {
            foreach (Player player in accounts.Values)
            {
                if (player.Uin == uin)
                {
                    return player;
                }
            }
            return standIns.Find(p => p.Uin == uin);
        }
    }
}
