// Part of the SDK and game-server stand-in (not the real server): the table. Four seats, the
// player at server seat 0 and three stand-in players; ready and start, a random deal of two decks
// (4 x 25 and 8 bottom cards), the trump call, the bottom cards to the caller and back, tricks in
// turn (the stand-in players play cards of the led shape from their hands, else any), the points
// the non-banker side takes and the settlement from them; trust, chat and leaving. Game messages
// are the project's ZalnoMex classes, packed as the client unpacks them.
using System;
using System.Collections.Generic;
using RenviNor;
using ValviDor.Rules.Facade;
using ZalnoMex;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Room
        {
            public List<int>[] Hands;
            public int[] Bottom = new int[8];
            public int Banker = 4;          // server seat, 4 while no one has called
            public int TrumpCard;           // shape << 4 | point of the call
            public int[] Levels = { 2, 2 }; // the level of seats 0/2 and of seats 1/3
            public int First;
            public int[][] Trick = new int[4][];
            public int Points;
            public bool Trust;
        }

        static readonly Random random = new Random();
        static Room table;

        static int TrumpShape { get { return (table.TrumpCard >> 4) & 0x0f; } }
        static int TrumpPoint { get { return table.Levels[table.Banker == 4 ? 0 : table.Banker % 2]; } }
        // The trump point as a card's point: the ace's level 14 is point 1.
        static byte RulePoint { get { return (byte)(TrumpPoint == 14 ? 1 : TrumpPoint); } }

        // Sit down (or change table), the four players, all ready, and a new hand.
        [On(UnityToTSDK.ReqReady)]
        [On(UnityToTSDK.ReqChangeTable)]
        static void Ready(U2TMsgCommon message)
        {
            if (table == null)
            {
                table = Rooms.Count > 0 ? Rooms[Rooms.Count - 1] : new Room();
            }
            T2UOnSitDownResult sit = new T2UOnSitDownResult();
            Send(TSDKToUnity.NotifySitDownResult, sit);
            T2UMsgUserList list = new T2UMsgUserList();
            list.playerNum = Room.Seats;
            list.userItem = new T2UMsgUserEnter[Room.Seats];
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                T2UMsgUserEnter user = new T2UMsgUserEnter();
                user.playerUin = Self.Uin + (uint)seat;
                user.playerId = (int)user.playerUin;
                user.seatId = (short)seat;
                user.tableId = 1;
                string nick = seat == 0 ? Self.Nick : "Player " + seat;
                user.Nick = Bytes(nick, 64);
                user.nNickLen = (short)nick.Length;
                user.HeadUrl = Bytes(string.Empty, 256);
                user.szOpenId = Bytes(seat == 0 ? Self.OpenId : string.Empty, 64);
                user.llMoney = seat == 0 ? Self.Beans : 10000;
                list.userItem[seat] = user;
            }
            Send(TSDKToUnity.NotifyUserList, list);
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                T2UMsgUserReady ready = new T2UMsgUserReady();
                ready.playerId = list.userItem[seat].playerId;
                Send(TSDKToUnity.NotifyUserReady, ready);
            }
            Send(TSDKToUnity.NotifyStartGame);
            Deal();
        }

        // The base settings, then 25 cards to each seat from two shuffled decks; 8 stay at the bottom.
        static void Deal()
        {
            List<int> deck = new List<int>();
            for (int d = 0; d < 2; d++)
            {
                for (int shape = 1; shape <= 4; shape++)
                    for (int point = 1; point <= 13; point++)
                        deck.Add(shape << 4 | point);
                deck.Add(0x0e);
                deck.Add(0x0f);
            }
            for (int i = deck.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int t = deck[i]; deck[i] = deck[j]; deck[j] = t;
            }
            table.Hands = new List<int>[Room.Seats];
            for (int seat = 0; seat < Room.Seats; seat++)
                table.Hands[seat] = deck.GetRange(seat * 25, 25);
            deck.CopyTo(100, table.Bottom, 0, 8);
            table.Trick = new int[4][];
            table.Points = 0;
            table.TrumpCard = 0;

            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_BASE_INFO info = new TCMD_NOTIFY_BASE_INFO();
            info.stM_server_setting.iSetofCards = 2;
            info.stM_server_setting.iBaseTrumpNumber = 2;
            info.stM_server_setting.iFinalTrumpNumber = 14;
            value.stNOTIFY_BASE_INFO = info;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_BASE_INFO, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_FIRSTSENDCARDS cards = new TCMD_NOTIFY_FIRSTSENDCARDS();
            cards.iM_cardlenth = 25;
            table.Hands[0].CopyTo(cards.m_cards);
            cards.iNWhoIsBanker = table.Banker;
            cards.iNBankerTrumpNum = TrumpPoint;
            cards.iNOtherTrumpNum = table.Levels[table.Banker == 4 ? 1 : (table.Banker + 1) % 2];
            value.stNOTIFY_FIRSTSENDCARDS = cards;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_FIRSTSENDCARDS, value);
        }

        // The client's game requests, by their type.
        [On(UnityToTSDK.SendGameMessage)]
        static void Game(U2TMsgGameMessage message)
        {
            SJReqMsgTV request = new SJReqMsgTV();
            int used = 0;
            request.unpack(ref message.messageBody, message.msgBodyLen, ref used, 0);
            switch ((SJ_MSG_REQUEST_TYPE)request.iType)
            {
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_ORDER:
                    Order(request.stValue.stREQUEST_ORDER);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_BENEATH:
                    SetBeneath(request.stValue.stREQUEST_SET_BENEATH);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARDS:
                    TCMD_REQUEST_GIVE_CARDS give = request.stValue.stREQUEST_GIVE_CARDS;
                    Play(0, Copy(give.m_cards, give.iCardnum));
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS:
                    TChooseCards chosen = (TChooseCards)request.stValue.stREQUEST_TRUST_ON_GIVE_CARDS.astTLVInfo[0].stValue.select(3);
                    Play(0, Copy(chosen.Cards, chosen.iCardsNum));
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST:
                    Trust(request.stValue.stREQUEST_TRUST.chBTrust == 1);
                    break;
                default:
                    Console.WriteLine("UnityAdapter_shared: table request " + request.iType + " taken");
                    break;
            }
        }

        // The player's call makes them the banker; the bottom cards go to them.
        static void Order(TCMD_REQUEST_ORDER request)
        {
            table.TrumpCard = request.iCharcard;
            table.Banker = 0;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_ORDER order = new TCMD_NOTIFY_ORDER();
            order.iWhoeschair = 0;
            order.iNum = request.iNum;
            order.iCharcard = request.iCharcard;
            order.chIsbanker = 1;
            order.iNAntiRatio = 1;
            value.stNOTIFY_ORDER = order;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_SHOW_BENEATH show = new TCMD_NOTIFY_SHOW_BENEATH();
            show.iGameStatus = (int)GAME_STATUS.GS_ORDER_GETBENEATH;
            show.iWhoIsOrderer = 0;
            show.iBankerChair = 0;
            show.iTimeOfSetBeneath = 30;
            show.chTrump = (sbyte)request.iCharcard;
            show.chTrumpCount = (sbyte)request.iNum;
            show.chAntiRatio = 1;
            show.iBeneathCardsNum = 8;
            table.Bottom.CopyTo(show.BeneathCards, 0);
            value.stNOTIFY_SHOW_BENEATH = show;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SHOW_BENEATH, value);
            table.Hands[0].AddRange(table.Bottom);
        }

        // The banker's 8 cards go to the bottom; the banker leads.
        static void SetBeneath(TCMD_REQUEST_SET_BENEATH request)
        {
            for (int i = 0; i < request.iCardnum && i < 8; i++)
            {
                table.Hands[0].Remove(request.m_beneath_cards[i]);
                table.Bottom[i] = request.m_beneath_cards[i];
            }
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_BENEATH_CONFIRM confirm = new TCMD_NOTIFY_SET_BENEATH_CONFIRM();
            confirm.iNBankerchair = table.Banker;
            confirm.iOrdererchair = table.Banker;
            confirm.iCardnum = 8;
            table.Bottom.CopyTo(confirm.Card, 0);
            value.stNOTIFY_SET_BENEATH_CONFIRM = confirm;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_CONFIRM, value);
            table.First = table.Banker;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE, new USJMsgTVValue());
            Continue(table.Banker);
        }

        // A play: its cards leave the hand and every seat sees them; then the stand-in players on
        // turn play, until it is the player's turn or the hand is over.
        static void Play(int seat, int[] cards)
        {
            foreach (int card in cards)
                table.Hands[seat].Remove(card);
            table.Trick[seat] = cards;
            int next = (seat + 1) % Room.Seats;
            bool finished = table.Trick[next] != null;
            bool addScore = false;
            if (finished)
            {
                int[][] plays = new int[Room.Seats][];
                for (int i = 0; i < Room.Seats; i++)
                    plays[i] = table.Trick[(table.First + i) % Room.Seats];
                next = (table.First + Table.Deals(plays, (byte)TrumpShape, RulePoint).HighestIndex) % Room.Seats;
                addScore = next % 2 != table.Banker % 2;
                if (addScore)
                    foreach (int[] play in plays)
                        table.Points += Score(play);
            }
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_GIVE_CARDS give = new TCMD_NOTIFY_GIVE_CARDS();
            give.iCardnum = cards.Length;
            cards.CopyTo(give.m_cards, 0);
            give.iM_realcardsnum = cards.Length;
            cards.CopyTo(give.m_realcards, 0);
            give.iWhogivethiscards = seat;
            give.iWhoisonturn = next;
            give.chBFinishThisLound = (sbyte)(finished ? 1 : 0);
            give.chBNeedAddScore = (sbyte)(addScore ? 1 : 0);
            give.iM_timetogivecard = 15;
            value.stNOTIFY_GIVE_CARDS = give;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE_CARDS, value);
            if (finished)
            {
                table.Trick = new int[4][];
                table.First = next;
                if (table.Hands[0].Count == 0)
                {
                    Settle(next);
                    return;
                }
            }
            Continue(next);
        }

        // The stand-in players on turn play: as many cards as were led, of the led shape first;
        // a leader plays one card.
        static void Continue(int seat)
        {
            if (seat == 0 && !table.Trust)
                return;
            List<int> hand = table.Hands[seat];
            int[] lead = table.Trick[table.First];
            if (lead == null)
            {
                Play(seat, new int[] { hand[0] });
                return;
            }
            List<int> play = new List<int>();
            int shape = (int)Info.Shape(lead, (byte)TrumpShape, RulePoint);
            foreach (int card in hand)
                if (play.Count < lead.Length && (int)Info.Shape(new int[] { card }, (byte)TrumpShape, RulePoint) == shape)
                    play.Add(card);
            foreach (int card in hand)
                if (play.Count < lead.Length && !play.Contains(card))
                    play.Add(card);
            Play(seat, play.ToArray());
        }

        // The end of the hand: the bottom's points go to the side that took the last trick when it
        // is the non-banker side (twice); under 80 points the banker's side goes up (3 levels at 0,
        // 2 under 40), else the next seat banks and its side goes up a level for each 40 over 80.
        static void Settle(int lastWinner)
        {
            int multiple = lastWinner % 2 != table.Banker % 2 ? 2 : 0;
            table.Points += multiple * Score(table.Bottom);
            int side = table.Banker % 2;
            int up;
            int banker = table.Banker;
            if (table.Points < 80)
            {
                up = table.Points == 0 ? 3 : table.Points < 40 ? 2 : 1;
                banker = (table.Banker + 2) % Room.Seats;
            }
            else
            {
                side = 1 - side;
                up = (table.Points - 80) / 40;
                banker = (table.Banker + 1) % Room.Seats;
            }
            table.Levels[side] = Math.Min(14, table.Levels[side] + up);

            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_MONEY_SCORE money = new TCMD_NOTIFY_MONEY_SCORE();
            money.iIs_score_or_money = 1;
            for (int seat = 0; seat < Room.Seats; seat++)
                money.m_score[seat] = (seat % 2 == side ? 1 : -1) * 10 * Math.Max(1, up);
            value.stNOTIFY_MONEY_SCORE = money;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_MONEY_SCORE, value);
            Self.Beans += money.m_score[0];

            value = new USJMsgTVValue();
            TCMD_NOTIFY_NEW_ROUND round = new TCMD_NOTIFY_NEW_ROUND();
            round.iBeneathcardnum = 8;
            table.Bottom.CopyTo(round.beneathcards, 0);
            round.iNMultyOfBeneathScore = multiple;
            round.iWhoisbanker = banker;
            round.iBankerTrumpNum = table.Levels[banker % 2];
            round.iOtherTrumpNum = table.Levels[(banker + 1) % 2];
            round.iGameScore = table.Points;
            value.stNOTIFY_NEW_ROUND = round;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_NEW_ROUND, value);
            table.Banker = banker;
            table.Trust = false;
        }

        // Trust on: the stand-in plays for the player, now if it is their turn.
        static void Trust(bool on)
        {
            table.Trust = on;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_TRUST trust = new TCMD_NOTIFY_TRUST();
            trust.iSeatID = 0;
            trust.chBTrust = (sbyte)(on ? 1 : 0);
            value.stNOTIFY_TRUST = trust;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_TRUST, value);
            if (on && table.Hands != null && table.Hands[0].Count > 0 && table.Trick[0] == null && (table.Trick[table.First] != null || table.First == 0))
                Continue(0);
        }

        // Chat is shown at every seat, the sender's too.
        [On((UnityToTSDK)205)]
        static void Chat(U2TMsgChat message)
        {
            T2UOnChat chat = new T2UOnChat();
            chat.playerId = message.playerId;
            chat.tableId = message.tableId;
            chat.type = message.type;
            chat.talkId = message.talkId;
            chat.talktextLen = message.talktextLen;
            chat.TalkText = new byte[1024];
            Array.Copy(message.TalkText, chat.TalkText, Math.Min(message.TalkText.Length, chat.TalkText.Length));
            Send(TSDKToUnity.OnNotifyChat, chat);
        }

        [On(UnityToTSDK.ReqLeaveRoom)]
        static void Leave(U2TMsgCommon message)
        {
            table = null;
        }

        // A game message from the server: a SoNotifyMsgTV in the body of a T2UMsgGameMsg.
        static void Push(SJ_MSG_NOTIFY_TYPE type, USJMsgTVValue value)
        {
            SoNotifyMsgTV notify = new SoNotifyMsgTV();
            notify.iType = (int)type;
            notify.stValue = value;
            T2UMsgGameMsg message = new T2UMsgGameMsg();
            message.byMessageBody = new byte[32768];
            int used = 0;
            notify.pack(ref message.byMessageBody, message.byMessageBody.Length, ref used, 0);
            message.nMessageLen = used;
            Send(TSDKToUnity.NotifyGameMessage, message);
        }

        static int[] Copy(int[] cards, int count)
        {
            int[] copy = new int[count];
            Array.Copy(cards, copy, count);
            return copy;
        }

        // 5 counts 5 points, 10 and K 10.
        static int Score(int[] cards)
        {
            int score = 0;
            foreach (int card in cards)
            {
                int point = card & 0x0f;
                score += point == 5 ? 5 : point == 10 || point == 13 ? 10 : 0;
            }
            return score;
        }
    }
}
