// Stand-in for the native SDK and the game server (not the real ones): the replies of the social
// part. The server keeps each player's own friends, friend requests, friends asking for beans,
// invitations, friend and system mail (a few at first, Seed), a friendship on both friends' lists,
// and the friend rooms, and answers from them: the request list and the friend
// actions (with the notices they cause), the receive-requests switch, online friends, gifts from a
// profile, creating a friend room, looking one up by its number, sitting down in one, the friends'
// open rooms, the room history, the mailbox (fetch, read, claim), bean asks, gifts and ignores,
// recalls and a shared screenshot.
using System;
using System.Collections.Generic;
using System.Text;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Mail
        {
            public bool Friend;
            public uint From;
            public DateTime SentAt;
            public string Reward;   // "kind,amount" for friend mail, "itemId,amount" for system mail
            public int Action;      // system mail: 1 a text to read, else a reward to claim
        }

        public partial class Room
        {
            public string Number;   // the six digits players join by
            public uint Owner;
            public int Players;
            public int Rounds;
            public byte[] Reserve = new byte[30];
            public uint Created;    // when it was made (seconds since 1970)
        }

        // A player's friend request waiting for the player's answer, with its time.
        public class FriendRequest
        {
            public Player From;
            public DateTime At;
        }

        // A player's own records: the friends, the requests and bean asks waiting for the player's
        // answer, the invitations, the mail, the friends who have not played for long (a recall
        // takes one off), the receive-requests switch; Seed fills them at the first social request
        // (a guest, who has no relation chain, gets the system mail only).
        public partial class Player
        {
            public List<Player> Friends = new List<Player>();
            public List<FriendRequest> FriendRequests = new List<FriendRequest>();
            public List<uint> BeanAskers = new List<uint>();
            public List<RoomInvite> RoomInvites = new List<RoomInvite>();
            public List<Mail> Mails = new List<Mail>();
            public List<uint> LapsedFriends = new List<uint>();
            public bool ReceiveFriendRequests = true;
            public bool Seeded;
            public bool Guest;
        }

        public const int PresentBeans = 1000;
        // The players the server keeps beside the accounts signed in on, one record each.
        static readonly List<Player> standIns = new List<Player>();

        static Player StandIn(uint uin, string nick)
        {
            Player player = standIns.Find(p => p.Uin == uin);
            if (player == null)
            {
                player = new Player();
                player.Uin = uin;
                player.OpenId = "social" + uin;
                player.Nick = nick;
                player.Beans = 50000;
                standIns.Add(player);
            }
            return player;
        }

        // A friendship stands on both players' lists; it answers a request either way.
        static void Befriend(Player a, Player b)
        {
            if (!a.Friends.Contains(b))
            {
                a.Friends.Add(b);
            }
            if (!b.Friends.Contains(a))
            {
                b.Friends.Add(a);
            }
            a.FriendRequests.RemoveAll(r => r.From == b);
            b.FriendRequests.RemoveAll(r => r.From == a);
        }

        static string Avatar(uint uin)
        {
            return "http://avatar.invalid/" + uin;
        }

        // The social records: the friends' open rooms, and the player's own first records, made at
        // the player's first social request.
        static void Seed()
        {
            // The friends' open rooms are seeded again when a client that starts anew has cleared the
            // rooms.
            if (!Rooms.Exists(r => r.Number != null))
            {
                AddRoom(19243, 20001, 2, 8, 0, 8);
                AddRoom(19243, 20002, 4, 16, 1, 16);
            }
            if (Self.Seeded)
            {
                return;
            }
            Self.Seeded = true;
            if (!Self.Guest)
            {
                Befriend(Self, StandIn(20001, "小明"));
                Befriend(Self, StandIn(20002, "小红"));
                Befriend(Self, StandIn(20003, "小刚"));
                Self.FriendRequests.Add(new FriendRequest { From = StandIn(30001, "阿强"), At = DateTime.UtcNow.AddHours(-2) });
                Self.FriendRequests.Add(new FriendRequest { From = StandIn(30002, "阿珍"), At = DateTime.UtcNow.AddHours(-1) });
                Self.RoomInvites.Add(new RoomInvite { From = 20001, Number = "100001" });
                Self.BeanAskers.Add(20001);
                Self.BeanAskers.Add(20002);
                Self.LapsedFriends.Add(20002);
                Self.Mails.Add(new Mail { Id = 1, Friend = true, From = 20001, SentAt = DateTime.Now.AddHours(-3), Reward = "0,1000" });
                Self.Mails.Add(new Mail { Id = 2, Friend = true, From = 20002, SentAt = DateTime.Now.AddHours(-2), Reward = "1,5", Text = "玫瑰" });
            }
            Self.Mails.Add(new Mail { Id = 3, Title = "系统消息", Text = "欢迎来到好友同玩！", SentAt = DateTime.Now.AddDays(-1), Action = 1, Reward = "" });
            Self.Mails.Add(new Mail { Id = 4, Title = "系统奖励", Text = "送您20钻石。", SentAt = DateTime.Now.AddMinutes(-30), Action = 2, Reward = DiamondItem + ",20" });
        }

        // A friend room with the reserve block the create panel packs: length, type id, the three
        // rules (no cross, random lead, no cap) and the rounds.
        static Room AddRoom(uint sceneId, uint owner, int players, int rounds, short typeId, short option)
        {
            Room room = new Room();
            room.SceneId = sceneId;
            room.ServerId = 1;
            room.RoomId = (short)(Rooms.Count + 1);
            room.Number = (100000 + room.RoomId).ToString();
            room.Owner = owner;
            room.Players = players;
            room.Rounds = rounds;
            room.Created = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            BitConverter.GetBytes((short)12).CopyTo(room.Reserve, 0);
            BitConverter.GetBytes(typeId).CopyTo(room.Reserve, 2);
            BitConverter.GetBytes((short)1).CopyTo(room.Reserve, 6);
            BitConverter.GetBytes(option).CopyTo(room.Reserve, 10);
            Rooms.Add(room);
            return room;
        }

        // A room's number as the replies carry it: its id and its key (the number again), each with
        // its length.
        static void Number(Room room, out byte[] id, out short idLength, out byte[] key, out short keyLength)
        {
            id = Bytes(room.Number, 30);
            key = Bytes(room.Number, 30);
            idLength = keyLength = (short)room.Number.Length;
        }

        static string NickOf(uint uin)
        {
            Player player = Find(uin);
            return player != null ? player.Nick : string.Empty;
        }

        // ---- friends ----

        [On(UnityToTSDK.ReqFriendRequestReadList)]
        static void FriendRequestList(U2TMsgCommon message)
        {
            Seed();
            T2UFriendRequestList list = new T2UFriendRequestList();
            list.uin = Self.Uin;
            list.requests = new T2UFriendRequestItem[20];
            list.requestCount = Math.Min(Self.FriendRequests.Count, 20);
            for (int i = 0; i < list.requestCount; i++)
            {
                FriendRequest request = Self.FriendRequests[i];
                list.requests[i].uin = request.From.Uin;
                list.requests[i].accountType = 2;
                list.requests[i].requestTime = (int)new DateTimeOffset(request.At).ToUnixTimeSeconds();
                list.requests[i].nickname = Bytes(request.From.Nick, 128);
                list.requests[i].avatarUrl = Bytes(Avatar(request.From.Uin), 1024);
            }
            Send(TSDKToUnity.OnNotifyFriendRequestReadList, list);
        }

        // Add sends a request (46: the other receives none, 42: sent before): an account finds it
        // among its requests, a player the server keeps accepts it at once (a notice follows).
        // Accept makes friends of a request, decline drops it; remove ends a friendship (20: not
        // a friend).
        [On(UnityToTSDK.ReqFriendAction)]
        static void FriendAction(U2TMsgFriendAction message)
        {
            Seed();
            T2UFriendAction result = new T2UFriendAction();
            result.action = message.action;
            result.uin = message.uin;
            result.accountType = message.accountType;
            FriendRequest request = Self.FriendRequests.Find(r => r.From.Uin == message.uin);
            Player friend = Self.Friends.Find(f => f.Uin == message.uin);
            switch (message.action)
            {
                case 1:
                    Player other = Find(message.uin);
                    if (friend != null)
                    {
                        result.result = 22;
                    }
                    else if (other != null && !other.ReceiveFriendRequests)
                    {
                        result.result = 46;
                    }
                    else if (other != null && other.FriendRequests.Exists(r => r.From == Self))
                    {
                        result.result = 42;
                    }
                    Send(TSDKToUnity.OnNotifyFriendAction, result);
                    if (result.result == 0 && other != null && accounts.ContainsValue(other))
                    {
                        other.FriendRequests.Add(new FriendRequest { From = Self, At = DateTime.UtcNow });
                    }
                    else if (result.result == 0 && other != null)
                    {
                        Befriend(Self, other);
                        T2UFriendGenericNotify notify = new T2UFriendGenericNotify();
                        notify.notifyType = 2;
                        notify.uin = other.Uin;
                        notify.accountType = 2;
                        notify.nickname = Bytes(other.Nick, 128);
                        notify.nicknameLen = Encoding.UTF8.GetByteCount(other.Nick);
                        Send(TSDKToUnity.OnNotifyFriendGenericNotify, notify);
                    }
                    return;
                case 2:
                case 4:
                    if (request == null)
                    {
                        result.result = 1;
                        break;
                    }
                    Self.FriendRequests.Remove(request);
                    if (message.action == 2)
                    {
                        Befriend(Self, request.From);
                    }
                    break;
                case 3:
                    if (friend == null)
                    {
                        result.result = 20;
                        break;
                    }
                    Self.Friends.Remove(friend);
                    friend.Friends.Remove(Self);
                    break;
            }
            Send(TSDKToUnity.OnNotifyFriendAction, result);
        }

        // A friend's invitation to the friend's open room, waiting for the player.
        public class RoomInvite
        {
            public uint From;
            public string Number;
        }

        // The notice subscription; notices go out with the actions that cause them, and the
        // invitations waiting for the player come once a player with friends (QQ, WeChat) is
        // signed in.
        static bool subscribed, signedInWithFriends;

        [On(UnityToTSDK.ReqFriendGenericNotifyRegister)]
        static void FriendNotifyRegister(U2TMsgCommon message)
        {
            subscribed = true;
            SendRoomInvites();
        }

        static void SignedIn(bool withFriends)
        {
            signedInWithFriends = withFriends;
            SendRoomInvites();
        }

        static void SendRoomInvites()
        {
            if (!subscribed || !signedInWithFriends)
            {
                return;
            }
            Seed();
            foreach (RoomInvite invite in Self.RoomInvites)
            {
                Room room = Rooms.Find(r => r.Number == invite.Number);
                if (room == null)
                {
                    continue;
                }
                FriendInvitedDataDef data = new FriendInvitedDataDef();
                data.dwUin = invite.From;
                data.iAccountType = 2;
                data.dwSceneID = room.SceneId;
                data.m_abNick = Bytes(NickOf(invite.From), 64);
                data.m_shNickLen = (short)Encoding.UTF8.GetByteCount(NickOf(invite.From));
                data.m_abAlbumURL = Bytes(Avatar(invite.From), 256);
                data.m_shAlbumURLLen = (short)Avatar(invite.From).Length;
                Number(room, out data.szDateID, out data.nDateIDLen, out data.szDateStr, out data.nDateStrLen);
                Send(TSDKToUnity.OnNotifyFriendInvitedData, data);
            }
        }

        [On(UnityToTSDK.ReqFriendPreferenceGetReceiveRequest)]
        static void GetReceiveRequests(U2TMsgCommon message)
        {
            T2UMsgFriendPreferenceGetReceiveRequest reply = new T2UMsgFriendPreferenceGetReceiveRequest();
            reply.value = Self.ReceiveFriendRequests ? 1 : 0;
            Send(TSDKToUnity.OnNotifyFriendPreferenceGetReceiveRequest, reply);
        }

        [On(UnityToTSDK.ReqFriendPreferenceSetReceiveRequest)]
        static void SetReceiveRequests(U2TMsgFriendPreferenceSetReceiveRequest message)
        {
            Self.ReceiveFriendRequests = message.value == 1;
            T2UMsgFriendPreferenceSetReceiveRequest reply = new T2UMsgFriendPreferenceSetReceiveRequest();
            reply.value = message.value;
            Send(TSDKToUnity.OnNotifyFriendPreferenceSetReceiveRequest, reply);
        }

        // The friends with the player, all online; the player's own entry comes first.
        [On(UnityToTSDK.ReqOnlineFriend)]
        static void OnlineFriends(ReqOnlineFriend message)
        {
            Seed();
            COnlineFriendListRsp list = new COnlineFriendListRsp();
            list.friendInfos = new OnlineFriendInfo[30];
            List<Player> players = new List<Player> { Self };
            players.AddRange(Self.Friends);
            for (int i = message.beginIndex; i < players.Count && list.friendNum < Math.Min(message.maxFriendNum, 30); i++)
            {
                OnlineFriendInfo info = new OnlineFriendInfo();
                info.iAccountType = 2;
                info.unUin = players[i].Uin;
                info.nickName = Bytes(players[i].Nick, 232);
                info.m_shNickLen = (short)Encoding.UTF8.GetByteCount(players[i].Nick ?? string.Empty);
                info.AvatarURL = Bytes(Avatar(players[i].Uin), 254);
                info.m_shAlbumURLLen = (short)Avatar(players[i].Uin).Length;
                info.onlineState = 1;
                list.friendInfos[list.friendNum++] = info;
            }
            Send(TSDKToUnity.OnNotifyOnlineFriend, list);
        }

        // A gift from a profile in the lobby: its price leaves the giver, the receiver's charm grows
        // by the gift's charm, which the reply tells (12: too few beans).
        [On(UnityToTSDK.ReqGiveGiftOnRank)]
        static void GiftOnRank(U2TMsgRequestGiveGiftOnRank message)
        {
            T2UMsgNotifyGiveGiftOnRank reply = new T2UMsgNotifyGiveGiftOnRank();
            System.Xml.Linq.XElement level = GiftLevel(message.itemId);
            int price = level == null ? 0 : int.Parse((string)level.Attribute("price"));
            reply.result = Find(message.targetUin) == null || level == null ? 1 : (Self.Beans < price ? 12 : 0);
            if (reply.result == 0)
            {
                Self.Beans -= price;
                reply.sourceCharmDelta = int.Parse((string)level.Attribute("charm"));
                Find(message.targetUin).Charm += reply.sourceCharmDelta;
            }
            Send(TSDKToUnity.OnNotifyGiveGiftOnRank, reply);
        }

        // A gift's first level in item.xml.243 (price, charm), or null.
        static System.Xml.Linq.XElement GiftLevel(int itemId)
        {
            string path = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, "item.xml.243");
            foreach (System.Xml.Linq.XElement item in System.Xml.Linq.XDocument.Load(path).Descendants("item"))
            {
                if ((string)item.Attribute("id") == itemId.ToString() && item.Element("itemLevel") != null)
                {
                    return item.Element("itemLevel").Element("level");
                }
            }
            return null;
        }

        // A gift at the table: its price (item.xml.243) leaves the giver, the table sees it and
        // the receiver's charm grows by the gift's charm.
        [On(UnityToTSDK.ReqGiveGiftOnTable)]
        static void GiftOnTable(U2TMsgRequestGiveGiftOnTable message)
        {
            System.Xml.Linq.XElement level = GiftLevel(message.itemId);
            T2UMsgResponseGiveGiftOnTable result = new T2UMsgResponseGiveGiftOnTable();
            int price = level == null ? 0 : int.Parse((string)level.Attribute("price"));
            result.result = level == null ? 1 : (Self.Beans < price ? 12917 : 0);
            Send(TSDKToUnity.OnGiveGiftOnTable, result);
            if (result.result != 0)
            {
                return;
            }
            Self.Beans -= price;
            T2UMsgNotifyGiveGiftOnTable gift = new T2UMsgNotifyGiveGiftOnTable();
            gift.sourceUin = Self.Uin;
            gift.targetUin = message.targetUin;
            gift.itemId = message.itemId;
            gift.targetCharmDelta = int.Parse((string)level.Attribute("charm"));
            Player target = Find(message.targetUin);
            if (target != null)
            {
                target.Charm += gift.targetCharmDelta;
            }
            Send(TSDKToUnity.OnNotifyGiveGiftOnTable, gift);
        }

        // ---- friend rooms ----

        // The room card (the bag item the create panel counts, FriendTicket in 243.xml); a
        // gift of one once a day, asked for when the friends-play lobby opens.
        public const int RoomCard = 1001;
        public static Dictionary<uint, DateTime> RoomCardGiftDays = new Dictionary<uint, DateTime>();

        // No friend room type is free to open at present.
        [On(UnityToTSDK.ReqFriendFreeDateInfo)]
        static void FriendFreeDates(FriendFreeDateInfo message)
        {
            T2UFriendFreeDateInfo info = new T2UFriendFreeDateInfo();
            info.dwServerTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            info.stFreeMsgInfo.szFreeMsg = new byte[128];
            info.stFreeGameList.astFreeGameInfo = new FreeGameListInfo[32];
            Send(TSDKToUnity.RspFriendFreeDateInfo, info);
        }

        // The day's gift of room cards (reserve byte 1); other kinds have none (3: today's given).
        [On(UnityToTSDK.ReqFriendRoomCardInfo)]
        static void RoomCardGift(FriendRoomCardInfo message)
        {
            T2UFriendRoomCardInfo gift = new T2UFriendRoomCardInfo();
            gift.dwGameUin = Self.Uin;
            gift.szReserve = new byte[256];
            if (message.nReserveLen < 1 || message.szReserve[0] != 1 || (RoomCardGiftDays.ContainsKey(Self.Uin) && RoomCardGiftDays[Self.Uin] == DateTime.Today))
            {
                gift.iResult = 3;
                gift.szMsg = new byte[256];
                Send(TSDKToUnity.RspFriendRoomCardInfo, gift);
                return;
            }
            RoomCardGiftDays[Self.Uin] = DateTime.Today;
            Self.Items[RoomCard] = (Self.Items.ContainsKey(RoomCard) ? Self.Items[RoomCard] : 0) + 1;
            gift.nTicketNum = 1;
            gift.szMsg = Bytes("今日赠送您1张房卡", 256);
            gift.nMsgLen = (short)Encoding.UTF8.GetByteCount("今日赠送您1张房卡");
            gift.nReserveLen = 5;
            gift.szReserve[0] = 1;
            BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(RoomCard)).CopyTo(gift.szReserve, 1);
            Send(TSDKToUnity.RspFriendRoomCardInfo, gift);
        }

        // A new room of the player's: its number and key; the client enters it with QuickEnterGame.
        [On(UnityToTSDK.SendEnterPrivateGame)]
        static void CreateFriendRoom(EnterPrivateGame message)
        {
            Seed();
            Room room = AddRoom(message.unSceneID, Self.Uin, 1, message.iDuration, 0, 0);
            // one room card for every 8 rounds (the create options' card counts)
            int cards;
            Self.Items.TryGetValue(RoomCard, out cards);
            Self.Items[RoomCard] = Math.Max(0, cards - message.iDuration / 8);
            if (message.szReserve != null)
            {
                Array.Copy(message.szReserve, room.Reserve, Math.Min(message.nReserveLen, (short)30));
            }
            T2UCreateRoomInfo info = new T2UCreateRoomInfo();
            info.uSvrId = (uint)room.ServerId;
            info.uRoomId = (uint)room.RoomId;
            info.uSceneId = room.SceneId;
            info.uExpireTime = (uint)DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
            Number(room, out info.RoomId, out info.RoodIdLength, out info.RoomKey, out info.RoomKeyLength);
            Send(TSDKToUnity.OnNotifyCreateFriendRoomInfo, info);
        }

        // Sitting down at a friend room's table, named by its number: a seat while one is free (or the
        // player's own is kept, or another account's seat is given up between hands).
        [On(UnityToTSDK.ReqUserSitDown)]
        static void SitDown(CReqUserSitDown message)
        {
            string number = Text(message.szDateStr);
            Room room = Rooms.Find(r => r.Number != null && r.Number == number && !r.Closed);
            T2UOnSitDownResult result = new T2UOnSitDownResult();
            if (room == null || (room.Players >= Room.Seats && (room.Seated == null || room.Seated[0] != Self.Uin))
                || (room.Seated != null && room.Seated[0] != Self.Uin && !TakeSeat(room)))
            {
                result.dwResultID = 1;
            }
            else
            {
                Entered = room;
            }
            Send(TSDKToUnity.NotifySitDownResult, result);
            if (result.dwResultID == 0)
                SeatInFriendRoom(room);
        }

        // A room looked up by its number; nResultID 1 when no room has it.
        [On(UnityToTSDK.ReqQueryDateInfoByID)]
        static void QueryFriendRoom(ReqQueryDateInfoByID message)
        {
            Seed();
            string number = Text(message.szDateStr);
            if (message.nDateStrLen > 0 && message.nDateStrLen < number.Length)
            {
                number = number.Substring(0, message.nDateStrLen);
            }
            Room room = Rooms.Find(r => r.Number == number && !r.Closed);
            CRspQueryDateByID reply = new CRspQueryDateByID();
            if (room == null)
            {
                reply.nResultID = 1;
                Send(TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID, reply);
                return;
            }
            reply.dwSvrID = (uint)room.ServerId;
            reply.dwRoomID = (uint)room.RoomId;
            reply.dwSceneID = room.SceneId;
            reply.dwExpireTime = (uint)DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
            Number(room, out reply.szDateID, out reply.nDateIDLen, out reply.szDateStr, out reply.nDateStrLen);
            reply.iReqRoundNum = room.Rounds;
            reply.dwCreateUin = room.Owner;
            reply.szCreaterNickName = Bytes(room.Owner == Self.Uin ? Self.Nick : NickOf(room.Owner), 232);
            reply.iPlayerNum = room.Players;
            reply.szRoomPasswd = new byte[33];
            reply.szReserve = new byte[32];
            reply.nReserveLen = 30;
            Array.Copy(room.Reserve, reply.szReserve, 30);
            Send(TSDKToUnity.OnNotifyOnGetDateToEnterRoomByID, reply);
        }

        // The friends' rooms, a page of them from nStartIndex.
        [On(UnityToTSDK.ReqFriendTogetherList)]
        static void FriendRooms(ReqFriendTogetherList message)
        {
            Seed();
            List<Room> rooms = Rooms.FindAll(r => r.Number != null && !r.Closed && r.Owner != Self.Uin && Self.Friends.Exists(f => f.Uin == r.Owner));
            CRspFetchDateList list = new CRspFetchDateList();
            list.DateInfoEx = new PrivateRoomInfo[32];
            list.OtherDateInfoEx = new PrivateRoomOtherInfo[32];
            list.nDateListTotal = rooms.Count;
            for (int i = Math.Max(message.nStartIndex, 0); i < rooms.Count && list.nDateNumThisTime < Math.Min(message.nShowNum, 32); i++)
            {
                Room room = rooms[i];
                int n = list.nDateNumThisTime++;
                list.DateInfoEx[n].nPlayerNum = room.Players;
                list.DateInfoEx[n].nFriendNum = 1;
                list.DateInfoEx[n].accountType = 2;
                Number(room, out list.DateInfoEx[n].szRoomNumber, out list.DateInfoEx[n].roomNumLen, out list.DateInfoEx[n].szPrivateKey, out list.DateInfoEx[n].privateKeyLen);
                list.DateInfoEx[n].dwSceneID = (int)room.SceneId;
                list.DateInfoEx[n].dwSvrID = room.ServerId;
                list.DateInfoEx[n].dwRoomID = room.RoomId;
                list.DateInfoEx[n].PlayerExData = new PrivateRoomPlayer[4];
                list.DateInfoEx[n].PlayerExData[0].dwUin = room.Owner;
                list.DateInfoEx[n].PlayerExData[0].m_abNick = Bytes(NickOf(room.Owner), 64);
                list.DateInfoEx[n].PlayerExData[0].m_abAlbumURL = Bytes(Avatar(room.Owner), 256);
                list.DateInfoEx[n].PlayerExData[0].m_shAlbumURLLen = (short)(Avatar(room.Owner).Length + 1);
                list.OtherDateInfoEx[n].nOpenByFriend = 1;
                list.OtherDateInfoEx[n].iSencenID = (int)room.SceneId;
                list.OtherDateInfoEx[n].dwOwnerUin = room.Owner;
                list.OtherDateInfoEx[n].szConfig = new byte[32];
                Array.Copy(room.Reserve, list.OtherDateInfoEx[n].szConfig, 30);
            }
            Send(TSDKToUnity.OnNotifyFriendTogetherList, list);
        }

        // The friend rooms the player sat in with a hand on record, newest first, a page of them from
        // startIndex (counted from 1; the first page below that): each with its rounds as the room's
        // record holds them (the seats' players and scores), and the names and faces of the players
        // seated.
        [On(UnityToTSDK.RankCompetitionInfoReq)]
        static void FriendRoomHistory(RankCompetitionInfoReq message)
        {
            Seed();
            List<Room> rooms = Rooms.FindAll(r => r.Seated != null && Array.IndexOf(r.Seated, Self.Uin) >= 0 && r.Scores.Count > 0);
            rooms.Reverse();
            T2UMsgScoreRankingListExtended reply = new T2UMsgScoreRankingListExtended();
            reply.dwGameUin = Self.Uin;
            reply.astRoomList.astRoomInfo = new FriendPlayRecordRoomInfo[10];
            reply.astPlayerExtInfo = new FriendPlayRecordPlayerExtInfo[100];
            List<uint> players = new List<uint>();
            for (int i = Math.Max(message.startIndex - 1, 0); i < rooms.Count && reply.astRoomList.chRoomNum < Math.Min(message.itemNumber, 10); i++)
            {
                Room room = rooms[i];
                FriendPlayRecordRoomInfo info = new FriendPlayRecordRoomInfo();
                info.iRoomID = int.Parse(room.Number);
                info.dwCreateUin = room.Owner;
                info.dwCreateTime = room.Created;
                info.chMaxRound = (byte)room.Rounds;
                info.chRoundNum = (byte)Math.Min(room.Scores.Count, 32);
                info.chPlayMode = room.Reserve[2];
                info.chIsCross = (byte)Option(room, 2);
                info.chRandomStart = (byte)Option(room, 3);
                info.nMaxScore = Option(room, 4);
                info.astRspRoundRecord = new FriendPlayRecordRoundListInfo[32];
                for (int round = 0; round < info.chRoundNum; round++)
                {
                    info.astRspRoundRecord[round].Uin = room.Seated;
                    info.astRspRoundRecord[round].dwOwnerUin = room.Owner;
                    info.astRspRoundRecord[round].Score = room.Scores[round];
                    info.astRspRoundRecord[round].dwEndTime = room.EndTimes[round];
                }
                reply.astRoomList.astRoomInfo[reply.astRoomList.chRoomNum++] = info;
                for (int seat = 0; seat < Room.Seats; seat++)
                {
                    uint uin = room.Seated[seat];
                    if (uin == 0 || players.Contains(uin))
                    {
                        continue;
                    }
                    players.Add(uin);
                    // a stand-in player is named by its seat, as at the table
                    string nick = uin == Self.Uin ? Self.Nick : NickOf(uin);
                    nick = nick != string.Empty ? nick : "Player " + seat;
                    FriendPlayRecordPlayerExtInfo player = new FriendPlayRecordPlayerExtInfo();
                    player.dwGameUin = uin;
                    player.szNick = Bytes(nick, 32);
                    player.nNickLen = (short)Encoding.UTF8.GetByteCount(nick);
                    player.szAlblum = Bytes(Avatar(uin), 256);
                    player.nAlblumLen = (short)Avatar(uin).Length;
                    reply.astPlayerExtInfo[reply.nTotalPlayerNum++] = player;
                }
            }
            Send(TSDKToUnity.OnNotifyRankCompetitionInfo, reply);
        }

        // ---- mail ----

        static T2UMsgMailInfo MailList(bool friend)
        {
            T2UMsgMailInfo info = new T2UMsgMailInfo();
            info.uin = Self.Uin;
            info.LeftNum = friend ? Self.Today.FriendMailChances : 0;
            info.msg = new T2UMsgSMailMsg[60];
            foreach (Mail mail in Self.Mails)
            {
                if (mail.Friend != friend || mail.Read || info.msgNum == 60)
                {
                    continue;
                }
                T2UMsgSMailMsg msg = new T2UMsgSMailMsg();
                msg.msgID = mail.Id;
                msg.time = Bytes(mail.SentAt.ToString("yyyy-M-d-H:m:s"), 64);
                msg.rewardInfo = Bytes(mail.Reward, 1024);
                msg.msgContext = Bytes(mail.Text, 1024);
                msg.action = Bytes(mail.Action.ToString(), 32);
                msg.btnShowType = Bytes("0", 32);
                if (friend)
                {
                    msg.uin = Bytes(mail.From.ToString(), 128);
                    msg.nickName = Bytes(NickOf(mail.From), 64);
                    msg.sketch = Bytes(Avatar(mail.From), 1024);
                }
                else
                {
                    msg.nickName = Bytes(mail.Title, 64);
                    msg.btnCgiURL = Bytes("/cgi-bin/CommonMobileCGI/Mail_GetReward?msgid=$GroupMsgID$&pf=$pf$&paytoken=$paytoken$&pfkey=$pfkey$", 1024);
                }
                info.msg[info.msgNum++] = msg;
            }
            return info;
        }

        [On(UnityToTSDK.GetMailInfo)]
        static void SystemMails(U2TMsgMailType message)
        {
            Seed();
            Send(TSDKToUnity.RspMailInfo, MailList(false));
        }

        [On(UnityToTSDK.GetFMailInfo)]
        static void FriendMails(U2TMsgMailType message)
        {
            Seed();
            Send(TSDKToUnity.RspFMailInfo, MailList(true));
        }

        // Gives a mail's reward: friend mail "0,n" beans (one of today's chances), "1,n" charm;
        // system mail "itemId,n" into the items (diamonds to the balance).
        static int Claim(Mail mail)
        {
            string[] reward = mail.Reward.Split(',');
            if (mail.Read || reward.Length < 2)
            {
                return 1;
            }
            int amount = int.Parse(reward[1]);
            if (mail.Friend && reward[0] == "0")
            {
                if (Self.Today.FriendMailChances <= 0)
                {
                    return 2;
                }
                Self.Today.FriendMailChances--;
                Self.Beans += amount;
            }
            else if (mail.Friend)
            {
                Self.Charm += amount;
            }
            else if (!mail.Friend)
            {
                int id = int.Parse(reward[0]);
                if (id == DiamondItem)
                {
                    Self.Diamonds += amount;
                    // the diamonds changed (2): the client asks for them again
                    T2UMsgMessageChange change = new T2UMsgMessageChange();
                    change.messageType = 2;
                    Send(TSDKToUnity.RspMessageChange, change);
                }
                else
                {
                    Self.Items[id] = (Self.Items.ContainsKey(id) ? Self.Items[id] : 0) + amount;
                }
            }
            mail.Read = true;
            return 0;
        }

        static void ReadMails(U2TMsgMailRead message, TSDKToUnity reply)
        {
            T2UMsgMailReaded result = new T2UMsgMailReaded();
            for (int i = 0; i < message.msgNum && i < 30 && result.result == 0; i++)
            {
                Mail mail = Self.Mails.Find(m => m.Id == message.msgID[i]);
                result.result = mail == null ? 1 : (mail.Action == 1 ? 0 : Claim(mail));
                if (mail != null)
                {
                    mail.Read = true;
                }
            }
            Send(reply, result);
        }

        [On(UnityToTSDK.SendTextMailRead)]
        static void ReadTextMail(U2TMsgMailRead message)
        {
            ReadMails(message, TSDKToUnity.RspTextMailRead);
        }

        [On(UnityToTSDK.SendFMailReaded)]
        static void ReadFriendMail(U2TMsgMailRead message)
        {
            ReadMails(message, TSDKToUnity.RspFMailReaded);
        }

        [On(UnityToTSDK.SendFMailAllReaded)]
        static void ReadAllFriendMail(U2TMsgMailRead message)
        {
            ReadMails(message, TSDKToUnity.RspFMailAllReaded);
        }

        // A system mail's reward, claimed by the URL the mail carries.
        [Cgi("/Mail_GetReward", UnityToTSDK.SendSMailReaded, TSDKToUnity.RspSMailReaded)]
        static string ClaimSystemMail(string url, string body)
        {
            int at = url.IndexOf("msgid=");
            int id;
            Mail mail = null;
            if (at >= 0 && int.TryParse(url.Substring(at + 6).Split('&')[0], out id))
            {
                mail = Self.Mails.Find(m => m.Id == id && !m.Friend);
            }
            return "{\"result\":" + (mail == null ? 1 : Claim(mail)) + "}";
        }

        // ---- beans between friends ----

        [On(UnityToTSDK.ReqFetchRelationChain)]
        static void RelationChain(U2TMsgCommon message)
        {
            Seed();
            T2UMsgResponseFetchRelationChain chain = new T2UMsgResponseFetchRelationChain();
            chain.items = new T2UMsgResponseFetchRelationInfo[31];
            foreach (Player friend in Self.Friends)
            {
                if (chain.count == 31)
                {
                    break;
                }
                T2UMsgResponseFetchRelationInfo info = new T2UMsgResponseFetchRelationInfo();
                info.uin = friend.Uin;
                info.accountType = 2;
                info.nickname = Bytes(friend.Nick, 256);
                info.nicknameLen = Encoding.UTF8.GetByteCount(friend.Nick);
                info.avatarUrl = Bytes(Avatar(friend.Uin), 256);
                info.avatarUrlLen = Avatar(friend.Uin).Length;
                info.openId = Bytes(friend.OpenId, 40);
                info.openIdLen = friend.OpenId.Length;
                chain.items[chain.count++] = info;
            }
            Send(TSDKToUnity.OnNotifyFetchRelationChain, chain);
        }

        // The player asks friends for beans (no reply): an account finds the ask among its askers,
        // a stand-in friend gives at once, by friend mail.
        [On(UnityToTSDK.ReqAskForBean)]
        static void AskForBeans(U2TMsgAskForBean message)
        {
            Seed();
            for (int i = 0; i < message.FriendNumber && i < 30; i++)
            {
                Player friend = Self.Friends.Find(f => f.Uin == message.FriendList[i]);
                if (friend != null && accounts.ContainsValue(friend) && !friend.BeanAskers.Contains(Self.Uin))
                {
                    friend.BeanAskers.Add(Self.Uin);
                }
                else if (friend != null && !accounts.ContainsValue(friend))
                {
                    Self.Mails.Add(new Mail { Id = Self.Mails.Count + 1, Friend = true, From = friend.Uin, SentAt = DateTime.Now, Reward = "0," + PresentBeans });
                }
            }
        }

        static T2UMsgQueryBeanList BeanList(int sequence)
        {
            T2UMsgQueryBeanList list = new T2UMsgQueryBeanList();
            list.Sequence = sequence;
            list.MaxPresentTime = 5;
            list.CurLeftPresentTime = (short)Self.Today.PresentsLeft;
            list.FriendList = new uint[30];
            list.NickAndHead = new FriendNickAndHeadUrl[30];
            list.PresentDonerCount = PresentBeans;
            foreach (uint uin in Self.BeanAskers)
            {
                if (list.FriendNumber == 30)
                {
                    break;
                }
                list.NickAndHead[list.FriendNumber].szNick = Bytes(NickOf(uin), 128);
                list.NickAndHead[list.FriendNumber].szHeadUrl = Bytes(Avatar(uin), 256);
                list.FriendList[list.FriendNumber++] = uin;
            }
            return list;
        }

        [On(UnityToTSDK.ReqQueryBeanList)]
        static void QueryBeanList(U2TMsgQueryPresentList message)
        {
            Seed();
            Send(TSDKToUnity.OnNotifyQuertBeanList, BeanList(message.Sequence));
        }

        [On(UnityToTSDK.ReqIgnoreDoner)]
        static void IgnoreBeanAsks(U2TMsgIgnoreDoner message)
        {
            for (int i = 0; i < message.IgnoreNumber && i < 30; i++)
            {
                Self.BeanAskers.Remove(message.IgnoreFriendList[i]);
            }
            T2UMsgIgnoreBean reply = new T2UMsgIgnoreBean();
            reply.Sequence = message.Sequence;
            Send(TSDKToUnity.OnNotifyIgnoreDoner, reply);
        }

        // The gifts to askers, each sent before as its own gift (GiveBeans, which drops the asker it
        // gave to): an asker still listed was refused (1), and stays.
        [On(UnityToTSDK.ReqPresentDonerForAsk)]
        static void GiveBeansToAskers(U2TMsgPresentDoner message)
        {
            T2UMsgPresentBean reply = new T2UMsgPresentBean();
            reply.Sequence = message.Sequence;
            for (int i = 0; i < message.PresentNumber && i < 30; i++)
            {
                if (Self.BeanAskers.Contains(message.PresentFriendList[i]))
                {
                    reply.result = 1;
                }
            }
            Send(TSDKToUnity.OnNotifyGiveDonerForAsk, reply);
        }

        // Today's gifts of beans: the chances left and, for each friend, whether one may still go.
        [On(UnityToTSDK.ReqIsGivenDonner)]
        static void GivenBeans(U2TMsgCommon message)
        {
            Seed();
            T2UIsGivenDonner info = new T2UIsGivenDonner();
            info.leftNum = Self.Today.PresentsLeft;
            info.maxNum = 5;
            info.donnerInfo = new T2UMsgDonnerInfo[60];
            foreach (Player friend in Self.Friends)
            {
                if (info.nodeNum == 60)
                {
                    break;
                }
                info.donnerInfo[info.nodeNum].uin = friend.Uin;
                info.donnerInfo[info.nodeNum++].canGive = Self.Today.BeansGiven.Contains(friend.Uin) ? 0 : 1;
            }
            Send(TSDKToUnity.OnNotifyIsGivenDonner, info);
        }

        // One gift of beans to a friend (its CGI goes through the SDK): the beans leave the player,
        // who must have them, and reach the friend by friend mail.
        [On(UnityToTSDK.GiveDonner)]
        static void GiveBeans(U2TRequestCgiGiveDonner message)
        {
            uint uin;
            Player friend = uint.TryParse(Text(message.RevUin), out uin) ? Self.Friends.Find(f => f.Uin == uin) : null;
            if (friend == null || Self.Today.PresentsLeft <= 0 || Self.Beans < PresentBeans)
            {
                return;
            }
            Self.Today.PresentsLeft--;
            Self.Today.BeansGiven.Add(uin);
            Self.Beans -= PresentBeans;
            friend.Mails.Add(new Mail { Id = friend.Mails.Count + 1, Friend = true, From = Self.Uin, SentAt = DateTime.Now, Reward = "0," + PresentBeans });
            Self.BeanAskers.Remove(uin);
        }

        // ---- recall, share ----

        // A lapsed friend recalled: one reward of beans while today's recalls last, and the reward
        // for the recalls made when they reach its number (RecallRewards).
        [On(UnityToTSDK.ReqCallComeBack)]
        static void CallComeBack(U2TReqCallComeBack message)
        {
            T2URspCallComeBack reply = new T2URspCallComeBack();
            reply.stTotalCallReward.astReward = new TReward[8];
            if (Self.Today.RecallsLeft <= 0)
            {
                reply.iRet = 1;
            }
            else
            {
                Self.Today.RecallsLeft--;
                Self.LapsedFriends.Remove(message.dwFriendUin);
                reply.dwRewardID = BeanItem;
                reply.dwRewardCount = 500;
                Self.Beans += 500;
                for (int i = 0; i < RecallRewards.GetLength(0); i++)
                {
                    if (RecallRewards[i, 0] == 3 - Self.Today.RecallsLeft)
                    {
                        Credit(RecallRewards[i, 1], RecallRewards[i, 2]);
                        reply.stTotalCallReward.iCallNum = RecallRewards[i, 0];
                        reply.stTotalCallReward.iRewardNum = 1;
                        reply.stTotalCallReward.astReward[0].iID = RecallRewards[i, 1];
                        reply.stTotalCallReward.astReward[0].iNumber = RecallRewards[i, 2];
                    }
                }
            }
            reply.iLeftCount = Self.Today.RecallsLeft;
            reply.iTotalCount = 3 - Self.Today.RecallsLeft;
            Send(TSDKToUnity.RspCallComeBack, reply);
        }

        // Sharing: the first share of the day is rewarded with beans (status 3 not shared yet, 4
        // rewarded, 2 shared already).
        public static Dictionary<uint, DateTime> ShareRewardDays = new Dictionary<uint, DateTime>();

        static bool SharedToday()
        {
            return ShareRewardDays.ContainsKey(Self.Uin) && ShareRewardDays[Self.Uin] == DateTime.Today;
        }

        [On(UnityToTSDK.ReqShareStatus)]
        static void ShareStatus(U2TMsgCommon message)
        {
            T2UNotifyShareStatus status = new T2UNotifyShareStatus();
            status.result = SharedToday() ? 2 : 3;
            status.msg = Bytes("分享可得200欢乐豆", 256);
            status.msgLen = Encoding.UTF8.GetByteCount("分享可得200欢乐豆");
            Send(TSDKToUnity.RspShareStatus, status);
        }

        [On(UnityToTSDK.ReqNotifyShareSucc)]
        static void ShareSucceeded(U2TMsgCommon message)
        {
            T2UNotifyShareSucc reply = new T2UNotifyShareSucc();
            reply.rewardItem = new ShareSuccRewardInfo[4];
            Self.Today.Shares++;
            reply.result = SharedToday() ? 2 : 4;
            if (reply.result == 4)
            {
                ShareRewardDays[Self.Uin] = DateTime.Today;
                reply.itemNum = 1;
                reply.rewardItem[0].itemID = BeanItem;
                reply.rewardItem[0].itemNum = 200;
                Self.Beans += 200;
            }
            Send(TSDKToUnity.RspNotifyShareSucc, reply);
        }
    }
}
