// Part of the SDK and game-server stand-in (not the real server): inside a friend room. The player
// sits down at server seat 0 beside the players already in the room (the owner first); a friend
// the player invites comes and sits at a free seat; the room's hands are played at its own table,
// kept while the player is away, so that a player coming back gets the hand in progress from the
// table's state; each hand's end counts the room's rounds; a request to dismiss the room is voted
// on by the stand-in players (the room's owner refuses) and closes the room. Between hands the
// player may stand up, and the owner may send a player away or open the room to all. The
// find-friend table's state (REPLAY_INFO_SF) answers its own request.
using System;
using System.Collections.Generic;
using RenviNor;
using ZalnoMex;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Room
        {
            public uint[] Seated;       // friend room: the uin at each server seat, 0 when free
            public Room Table;          // friend room: its table, kept while the player is away
            public bool Away;           // friend room: the player left it (or the client started anew);
                                        // a table: the player left its hand in progress
            public List<int[]> Scores = new List<int[]>(); // friend room: each hand's score by seat
            public List<uint> EndTimes = new List<uint>();
            public List<int> ScoreCards = new List<int>(); // a table: the point cards the non-banker side took
            public bool Closed;         // friend room: its rounds played, it takes no one
        }

        // Replies the stand-in sends a while later: its time left and the reply.
        static List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();

        static void Later(float seconds, Action action)
        {
            later.Add(new KeyValuePair<float, Action>(seconds, action));
        }

        static void FroomTick(float dt)
        {
            for (int i = 0; i < later.Count; i++)
                later[i] = new KeyValuePair<float, Action>(later[i].Key - dt, later[i].Value);
            List<KeyValuePair<float, Action>> due = later.FindAll(l => l.Key <= 0);
            later.RemoveAll(l => l.Key <= 0);
            foreach (KeyValuePair<float, Action> l in due)
                l.Value();
        }

        static bool InFriendRoom { get { return Entered != null && Entered.Seated != null; } }

        // The player at a seat: in a friend room the one seated there, else a stand-in player.
        static uint SeatUin(int seat)
        {
            return InFriendRoom && Entered.Seated[seat] != 0 ? Entered.Seated[seat] : Self.Uin + (uint)seat;
        }

        static string SeatNick(int seat)
        {
            if (seat == 0)
                return Self.Nick;
            string nick = InFriendRoom ? NickOf(Entered.Seated[seat]) : string.Empty;
            return nick != string.Empty ? nick : "Player " + seat;
        }

        // The beans a stand-in player at a table starts with.
        const long SeatBeans = 10000;

        // The player at another seat: an account, or a player the server keeps (a stand-in player
        // of a table, first seen there, kept as the server keeps the others).
        static Player SeatPlayer(int seat)
        {
            Player player = Find(SeatUin(seat));
            if (player == null)
            {
                player = StandIn(SeatUin(seat), SeatNick(seat));
                player.Beans = SeatBeans;
            }
            return player;
        }

        static T2UMsgUserEnter SeatUser(int seat)
        {
            T2UMsgUserEnter user = new T2UMsgUserEnter();
            user.playerUin = SeatUin(seat);
            user.playerId = (int)user.playerUin;
            user.seatId = (short)seat;
            user.tableId = 1;
            user.Nick = Bytes(SeatNick(seat), 64);
            user.nNickLen = (short)System.Text.Encoding.UTF8.GetByteCount(SeatNick(seat) ?? string.Empty);
            user.HeadUrl = Bytes(string.Empty, 256);
            user.szOpenId = Bytes(seat == 0 ? Self.OpenId : string.Empty, 64);
            user.llMoney = seat == 0 ? Self.Beans : SeatPlayer(seat).Beans;
            return user;
        }

        // Sitting down in a friend room: the players in it keep their seats (the owner and the
        // others who came before, stand-in players), the player takes seat 0; the room's table,
        // with a hand in progress if there is one, is the player's again.
        static void SeatInFriendRoom(Room room)
        {
            if (room.Seated == null)
            {
                room.Seated = new uint[Room.Seats];
                room.Seated[0] = Self.Uin;
                int seat = 1;
                if (room.Owner != Self.Uin)
                    room.Seated[seat++] = room.Owner;
                for (; seat < room.Players + (room.Owner == Self.Uin ? 0 : 1) && seat < Room.Seats; seat++)
                    room.Seated[seat] = Self.Uin + (uint)seat;
            }
            // back at the table: the player plays the player's own turns again
            table = room.Table;
            room.Away = false;
            if (table != null)
                table.Trust = false;
            T2UMsgUserList list = new T2UMsgUserList();
            list.userItem = new T2UMsgUserEnter[Room.Seats];
            for (int seat = 0; seat < Room.Seats; seat++)
                if (room.Seated[seat] != 0)
                    list.userItem[list.playerNum++] = SeatUser(seat);
            room.Players = list.playerNum;
            Send(TSDKToUnity.NotifyUserList, list);
            TableInfo(room);
        }

        // A room another account sat in before: between hands its seat 0 (the player's, as the
        // table counts) goes to the player, and that account, away, takes the player's seat there or
        // a free one, its rounds' scores with it; false when there is none.
        static bool TakeSeat(Room room)
        {
            int to = Array.IndexOf(room.Seated, Self.Uin);
            to = to < 0 ? Array.IndexOf(room.Seated, 0u) : to;
            if (to < 0 || (room.Table != null && room.Table.Status != GAME_STATUS.GS_NOSTART))
                return false;
            room.Seated[to] = room.Seated[0];
            room.Seated[0] = Self.Uin;
            foreach (int[] scores in room.Scores)
            {
                int score = scores[to];
                scores[to] = scores[0];
                scores[0] = score;
            }
            return true;
        }

        // The player leaves a friend room, or the client starts anew: the seat stays the player's
        // (a hand in progress waits for the player's return), the room counts one player less
        // (its owner's own room still counts the owner).
        static void LeaveFriendRoom()
        {
            if (InFriendRoom && !Entered.Away && Entered.Owner != Self.Uin)
                Entered.Players--;
            if (InFriendRoom)
                Entered.Away = true;
        }

        // The room: its owner, rule and rounds, and the record of the hands played (the seats'
        // players and scores).
        static void TableInfo(Room room)
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SMALL_ROOM_INFO info = new TCMD_NOTIFY_SMALL_ROOM_INFO();
            info.dwCurOwner = room.Owner;
            info.iLeftSecond = 3600;
            info.chPlayMode = (sbyte)room.Reserve[2];
            info.chIsCross = (sbyte)Option(room, 2);
            info.chRandomStart = (sbyte)Option(room, 3);
            info.nMaxScore = Option(room, 4);
            info.chMaxRound = (sbyte)room.Rounds;
            info.nRoundNum = (short)room.Scores.Count;
            info.nPlayerNum = Record(room, info.astRoundRecord, info.astPlayerInfo);
            value.stNOTIFY_SMALL_ROOM_INFO = info;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SMALL_ROOM_INFO, value);
        }

        // The room's option n as the create window packed it (the n-th short of its reserve, low
        // byte first): 2 the five-trump crossing, 3 the lead (1 random), 4 the cap.
        static short Option(Room room, int n)
        {
            return BitConverter.ToInt16(room.Reserve, 2 * n);
        }

        // The room's record of the hands played (the seats' players and scores) and the players
        // seated; gives their number.
        static short Record(Room room, TSmallRoundRecord[] rounds, TPrivateRoomPlayerInfo[] players)
        {
            for (int i = 0; i < room.Scores.Count; i++)
            {
                rounds[i].dwOwnerUin = room.Owner;
                rounds[i].dwEndTime = room.EndTimes[i];
                room.Seated.CopyTo(rounds[i].Uin, 0);
                room.Scores[i].CopyTo(rounds[i].Score, 0);
            }
            short count = 0;
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                if (room.Seated[seat] == 0)
                    continue;
                TPrivateRoomPlayerInfo player = players[count++];
                player.dwUin = room.Seated[seat];
                player.szNick = Bytes(SeatNick(seat), 64);
                player.nNickLen = (short)System.Text.Encoding.UTF8.GetByteCount(SeatNick(seat));
            }
            return count;
        }

        // An invitation to a friend: the friend comes a second later and sits at a free seat.
        [On(UnityToTSDK.ReqFriendInvite)]
        static void InviteFriend(ReqFriendInvite message)
        {
            Room room = Entered;
            if (!InFriendRoom || !Self.Friends.Exists(f => f.Uin == message.uiDestUin) || Array.IndexOf(room.Seated, message.uiDestUin) >= 0)
                return;
            Later(1, () =>
            {
                int seat = Array.IndexOf(room.Seated, 0u);
                if (Entered != room || seat < 0)
                    return;
                room.Seated[seat] = message.uiDestUin;
                room.Players++;
                Send(TSDKToUnity.NotifyUserEnter, SeatUser(seat));
            });
        }

        // Standing up between hands (refused while a hand is played): the player's seat is left; it
        // stays the player's until the player sits down again.
        [On(UnityToTSDK.ReqStandUpActive)]
        static void StandUp(U2TMsgCommon message)
        {
            if (!InFriendRoom)
                return;
            T2UMsgUserExit exit = new T2UMsgUserExit();
            exit.playerID = (int)Self.Uin;
            exit.nSeatId = 0;
            exit.nResultID = table != null && table.Status != GAME_STATUS.GS_NOSTART ? 1 : 0;
            Send(TSDKToUnity.NotifyUserExit, exit);
        }

        // The owner sends a player away between hands: the notice, then the player's seat and the
        // room left.
        static void Kick(Room room, int seat)
        {
            if (room.Owner != Self.Uin || seat <= 0 || seat >= Room.Seats || room.Seated[seat] == 0 || (table != null && table.Status != GAME_STATUS.GS_NOSTART))
                return;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_KICK_PLAYER kick = new TCMD_NOTIFY_KICK_PLAYER();
            kick.nKickPlayerSeatID = (short)seat;
            value.stNOTIFY_KICK_PLAYER = kick;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_KICK_PLAYER, value);
            T2UMsgUserExit exit = new T2UMsgUserExit();
            exit.playerID = (int)room.Seated[seat];
            exit.nSeatId = seat;
            Send(TSDKToUnity.NotifyUserExit, exit);
            T2UMsgUserLeaveRoom leave = new T2UMsgUserLeaveRoom();
            leave.playerID = exit.playerID;
            leave.nSeatId = exit.nSeatId;
            Send(TSDKToUnity.NotifyUserLeaveRoom, leave);
            room.Seated[seat] = 0;
            room.Players--;
        }

        // The owner opens the room to all players (1: the player owns no room of that number).
        [On(UnityToTSDK.CRspOneKeyCallFriend)]
        static void OneKeyCall(CRspOneKeyCallFriend message)
        {
            T2UFriendOnekeyCallFriend reply = new T2UFriendOnekeyCallFriend();
            reply.iRoomID = message.iRoomID;
            reply.nResultID = Rooms.Exists(r => r.Number == message.iRoomID.ToString() && r.Owner == Self.Uin) ? 0 : 1;
            reply.szReserved = new byte[32];
            Send(TSDKToUnity.RspFriendOneKeyCallFriend, reply);
        }

        // The platform notice of an invitation: nothing to answer.
        [On(UnityToTSDK.ReqNotifyInvitePlat)]
        static void InvitePlatform(NotifyInvitePlat message)
        {
        }

        // A hand's end in a friend room: one more round in the room's record, told as the room's
        // settlement of the hand (its round with the next banker, the levels and the bottom) in
        // place of the table's; the room's last round ends the room (reason 1), which takes no
        // one any more. False out of a friend room.
        static bool FriendHandSettled(int[] scores, TCMD_NOTIFY_NEW_ROUND round)
        {
            if (!InFriendRoom)
                return false;
            Room room = Entered;
            room.Scores.Add((int[])scores.Clone());
            room.EndTimes.Add((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            room.Closed = room.Scores.Count >= room.Rounds;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT result = new TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT();
            result.chPlayMode = (sbyte)room.Reserve[2];
            result.chIsCross = (sbyte)Option(room, 2);
            result.chRandomStart = (sbyte)Option(room, 3);
            result.nMaxScore = Option(room, 4);
            result.chMaxRound = (sbyte)room.Rounds;
            result.nRoomEndReson = (short)(room.Closed ? 1 : 0);
            result.nBeneathCardLen = (short)round.iBeneathcardnum;
            for (int i = 0; i < round.iBeneathcardnum; i++)
                result.BeneathCard[i] = (short)round.beneathcards[i];
            result.nRoundNum = (short)room.Scores.Count;
            result.nPlayerNum = Record(room, result.astRoundRecord, result.astPlayerInfo);
            TSmallRoundRecord hand = result.astRoundRecord[result.nRoundNum - 1];
            hand.chCurRoundBanker = (sbyte)table.Banker;
            hand.chNextRoundBanker = (sbyte)round.iWhoisbanker;
            hand.chNextRoundBankerTrump = (sbyte)round.iBankerTrumpNum;
            hand.chNextRoundNonBankerTrump = (sbyte)round.iOtherTrumpNum;
            hand.nBeneathRatio = (short)round.iNMultyOfBeneathScore;
            hand.nBeneathScore = (short)Score(table.Bottom);
            hand.nScoreRatio = (short)round.iGameScore;
            hand.iScoreToBean = round.iScoreToBean;
            value.stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT = result;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT, value);
            return true;
        }

        // The friend room's game requests: dismissing the room and the find-friend table's state.
        static bool FriendRoomRequest(SJReqMsgTV request)
        {
            switch ((SJ_MSG_REQUEST_TYPE)request.iType)
            {
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_END_GAME:
                    if (InFriendRoom)
                        Dismiss(Entered);
                    return true;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_KICK_PLAYER:
                    if (InFriendRoom)
                        Kick(Entered, request.stValue.stREQUEST_KICK_PLAYER.nKickPlayerSeatID);
                    return true;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_BASE_INFO_SF:
                    ReplaySf();
                    return true;
            }
            return false;
        }

        // The player asks to dismiss the room: the vote opens, and the others vote a second apart;
        // the room's owner refuses and the room stays, else the room closes.
        static void Dismiss(Room room)
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_REQUEST_END_GAME end = new TCMD_NOTIFY_REQUEST_END_GAME();
            end.nSeatID = 0;
            end.nVoteSecond = 30;
            value.stNOTIFY_REQUEST_END_GAME = end;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REQUEST_END_GAME, value);
            for (int seat = 1; seat < Room.Seats; seat++)
            {
                int voter = seat;
                bool agree = room.Seated[seat] != room.Owner;
                bool last = !agree || seat == Room.Seats - 1;
                Later(seat, () => Vote(room, voter, agree, last));
                if (last)
                    break;
            }
        }

        static void Vote(Room room, int seat, bool agree, bool last)
        {
            if (Entered != room)
                return;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_VOTE_RESULT vote = new TCMD_NOTIFY_VOTE_RESULT();
            vote.nSeatID = (short)seat;
            vote.nAgree = (short)(agree ? 1 : 0);
            vote.nVoteEnd = (short)(last ? 1 : 0);
            value.stNOTIFY_VOTE_RESULT = vote;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_VOTE_RESULT, value);
            if (!agree || !last)
                return;
            // all agreed: the room's end, dismissed (reason 2) with the rounds played, which its
            // history keeps (with none played the client tells the room closed)
            room.Closed = true;
            foreach (Player player in accounts.Values)
                player.RoomInvites.RemoveAll(i => i.Number == room.Number);
            if (table != null)
                table.Status = GAME_STATUS.GS_NOSTART;
            value = new USJMsgTVValue();
            TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT close = new TCMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT();
            close.nRoomEndReson = 2;
            close.chPlayMode = (sbyte)room.Reserve[2];
            close.chIsCross = (sbyte)Option(room, 2);
            close.chRandomStart = (sbyte)Option(room, 3);
            close.nMaxScore = Option(room, 4);
            close.chMaxRound = (sbyte)room.Rounds;
            close.nRoundNum = (short)room.Scores.Count;
            close.nPlayerNum = Record(room, close.astRoundRecord, close.astPlayerInfo);
            value.stNOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT = close;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_PRIVATE_ROOM_SMALL_SETTLE_RESULT, value);
        }

        // The find-friend table as it stands, for a client that comes back to it.
        static void ReplaySf()
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_REPLAY_INFO_SF replay = new TCMD_NOTIFY_REPLAY_INFO_SF();
            replay.dwGame_status = (uint)(table == null || table.Hands == null ? GAME_STATUS.GS_NOSTART : table.Status);
            replay.iFriend = -1;
            if (replay.dwGame_status != (uint)GAME_STATUS.GS_NOSTART)
            {
                replay.iTotalSecond = 15;
                replay.iLeftSecond = 15;
                replay.iBanker = table.Banker;
                replay.iFriend = table.FriendShown ? table.Friend : -1;
                replay.iSetFriendCard = table.FriendCard;
                replay.iOnTurn = table.OnTurn;
                replay.iFirstTurn = table.First;
                replay.iMaxPlayer = Room.Seats;
                replay.iTrumpCard = table.TrumpCard;
                replay.iOrderScore = table.OrderScore;
                replay.nOrderScoreDouble = 110;
                replay.nOrderScoreQuad = 120;
                replay.iNonBankerTotalScore = table.Points;
                replay.iPlayerCardsLen = Math.Min(table.Hands[0].Count, replay.PlayerCards.Length);
                table.Hands[0].CopyTo(0, replay.PlayerCards, 0, replay.iPlayerCardsLen);
                replay.iBeneathCardsLen = table.Bottom.Length;
                table.Bottom.CopyTo(replay.BeneathCards, 0);
                for (int seat = 0; seat < Room.Seats; seat++)
                {
                    Cards(replay.astCurRoundCards[seat], table.Trick[seat]);
                    Cards(replay.astLastRoundCards[seat], table.LastTrick[seat]);
                }
            }
            value.stNOTIFY_REPLAY_INFO_SF = replay;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REPLAY_INFO_SF, value);
        }
    }
}
