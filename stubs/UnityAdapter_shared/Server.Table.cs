// Part of the SDK and game-server stand-in (not the real server): the table. Four seats, the player
// at server seat 0 and three stand-in players, at a new table of the room entered last for each
// sit-down or change of table; ready and start, a random deal of two decks (4 x 25 and 8 bottom
// cards; GAME_SERVER_SEED seeds it), the trump call (the first hand's caller banks, later the
// banker the settlement named), the bottom cards to the banker and back, the counter-bury window
// (the stand-in players give it up), tricks in turn (the stand-in players play cards of the led
// shape from their hands, else any), the points the non-banker side takes and the settlement from
// them, whose beans (and each deal's ticket) move every seat's player's beans and count the hand
// for each (a breakthrough table starts at the player's breakthrough level, and its settlement
// tells the player's life stars and the run's result); trust (the player's turns played one by one,
// TrustPace seconds after each comes, until trust is off), chat, leaving (a lobby room's hand in
// progress is played on for the player under trust, the room locked to the player until it ends,
// and pushed to the player coming back), and the table's state (REPLAY_INFO, REPLAY_INFO_SF) for a
// client that asks for it after a reconnect. A scene of the find-friend field (fieldType 4 in
// StreamingAssets/243.xml) plays that mode's sequence instead: a deal of three decks (4 x 39 and
// 6), score bids, the banker's trump (level 2), bottom cards and friend card, tricks until the
// friend shows, and its settlement. Game messages are the project's ZalnoMex classes, packed as the
// client unpacks them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            public bool Sf;
            public int Friend = -1;         // find-friend mode: the first other seat to play the friend card
            public int FriendCard;
            public int[] Taken;             // find-friend mode: the points each seat took
            public bool FriendShown;
            public int OrderScore;
            public GAME_STATUS Status;
            public int OnTurn;
            public int[][] LastTrick = new int[4][];
            public float TrustDue = -1;     // seconds until the stand-in plays a trusted turn
            public uint LeftBy;             // a lobby room: the player who left its hand in progress
        }

        // The pace of a trusted seat: its turn is played this long after it comes.
        const float TrustPace = 2f;

        // A trusted turn that has come is played once its time is up, if trust is still on.
        static void TableTick(float dt)
        {
            FroomTick(dt);
            if (table != null && table.Away)
                AwayTurn();
            if (table == null || table.TrustDue < 0 || (table.TrustDue -= dt) >= 0)
                return;
            table.TrustDue = -1;
            if (table.Trust && table.OnTurn == 0 && (table.Status == GAME_STATUS.GS_GIVE || table.Status == GAME_STATUS.GS_GIVE_CARD_SF))
                Play(0, Choose(0));
        }

        // The deal's shuffle; GAME_SERVER_SEED, when set, seeds it anew at each sit-down, so that a
        // run deals the same hands.
        static Random random = new Random();
        static Room table;
        // The room the player entered (or sat down in) last.
        static Room Entered;

        static int TrumpShape { get { return (table.TrumpCard >> 4) & 0x0f; } }
        static int TrumpPoint { get { return table.Levels[table.Banker == 4 ? 0 : table.Banker % 2]; } }
        // The trump point as a card's point: the ace's level 14 is point 1; in the find-friend mode
        // the point of the banker's trump card.
        static byte RulePoint { get { return (byte)(table.Sf ? table.TrumpCard & 0x0f : TrumpPoint == 14 ? 1 : TrumpPoint); } }

        // The banker's side: in the find-friend mode the banker and the friend, else the banker's
        // partner opposite.
        static bool BankerSide(int seat)
        {
            return table.Sf ? seat == table.Banker || seat == table.Friend : seat % 2 == table.Banker % 2;
        }

        static bool FindFriendScene(uint sceneId)
        {
            string config = File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "243.xml"));
            return config.Contains("sceneID=\"" + sceneId + "\" fieldType=\"4\"");
        }

        // Sit down (or change table), the four players, all ready, and a new hand; ready again
        // after a hand: the next hand at the same table. Beans out of the room's range refuse it.
        [On(UnityToTSDK.ReqReady)]
        [On(UnityToTSDK.ReqChangeTable)]
        static void Ready(U2TMsgCommon message)
        {
            bool sitting = table == null || message.cmdId == (int)UnityToTSDK.ReqChangeTable;
            int refused = Entered == null ? 0 : BeansOutOfRange(Entered.SceneId, sitting);
            if (refused != 0 && sitting)
            {
                T2UOnSitDownResult refusal = new T2UOnSitDownResult();
                refusal.dwResultID = refused;
                Send(TSDKToUnity.NotifySitDownResult, refusal);
            }
            if (refused != 0 && !sitting)
            {
                T2UUserReadyListResult refusal = new T2UUserReadyListResult();
                refusal.result = refused;
                Send(TSDKToUnity.NotifyUserReadyListResult, refusal);
            }
            if (refused != 0)
                return;
            // Sitting down, or changing table: a new table in the room entered last (none for a
            // table started on its own), its levels at 2 and no banker yet.
            if (sitting)
            {
                string seed = Environment.GetEnvironmentVariable("GAME_SERVER_SEED");
                if (!string.IsNullOrEmpty(seed))
                    random = new Random(int.Parse(seed));
                Room room = Entered ?? new Room();
                table = new Room();
                table.SceneId = room.SceneId;
                table.ServerId = room.ServerId;
                table.RoomId = room.RoomId;
                table.Sf = FindFriendScene(table.SceneId);
                SceneRules(table);
                ChallengeRules(table);
                if (BreakthroughScene(table.SceneId))
                    table.Levels = new int[] { BreakthroughRecord(Self.Uin).nCardLevel, BreakthroughRecord(Self.Uin).nCardLevel };
                if (room.Seated != null)
                    room.Table = table;
            }
            T2UMsgUserList list = UserList();
            // a friend room's players sat down by its own request (SeatInFriendRoom) and stay
            // seated between hands: there a ready is only the ready
            if (!InFriendRoom)
            {
                T2UOnSitDownResult sit = new T2UOnSitDownResult();
                Send(TSDKToUnity.NotifySitDownResult, sit);
                Send(TSDKToUnity.NotifyUserList, list);
            }
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                T2UMsgUserReady ready = new T2UMsgUserReady();
                ready.playerId = list.userItem[seat].playerId;
                Send(TSDKToUnity.NotifyUserReady, ready);
                USJMsgTVValue value = new USJMsgTVValue();
                TCMD_NOTIFY_USER_READY hand = new TCMD_NOTIFY_USER_READY();
                hand.iNChair = seat;
                value.stNOTIFY_USER_READY = hand;
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_USER_READY, value);
            }
            Send(TSDKToUnity.NotifyStartGame);
            NewGame();
            Deal();
        }

        // The base settings, then 25 cards to each seat from two shuffled decks; 8 stay at the bottom
        // (in the find-friend mode 39 from three decks, and 6).
        static void Deal()
        {
            int each = table.Sf ? 39 : 25;
            List<int> deck = new List<int>();
            for (int d = 0; d < (table.Sf ? 3 : 2); d++)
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
                table.Hands[seat] = deck.GetRange(seat * each, each);
            table.Bottom = deck.GetRange(4 * each, deck.Count - 4 * each).ToArray();
            table.Trick = new int[4][];
            table.Points = 0;
            table.ScoreCards.Clear();
            table.TrumpCard = 0;
            table.Status = GAME_STATUS.GS_ORDER;
            // each hand takes the table's ticket
            Self.Beans -= table.Ticket;
            for (int seat = 1; seat < Room.Seats && table.Ticket > 0; seat++)
                SeatBeansMoved(seat, -table.Ticket);
            if (table.Sf)
            {
                DealSf();
                return;
            }

            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_BASE_INFO info = new TCMD_NOTIFY_BASE_INFO();
            info.stM_server_setting.iSetofCards = 2;
            info.stM_server_setting.iBaseTrumpNumber = StartLevel(table);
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
                    // a counter-bury is taken on the player's turn
                    if (table.Status != GAME_STATUS.GS_ANTIBENEATH || table.OnTurn == 0)
                        Order(0, request.stValue.stREQUEST_ORDER.iCharcard, request.stValue.stREQUEST_ORDER.iNum);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_DEAL_FINISH:
                    if (table.Status == GAME_STATUS.GS_ORDER && !table.Sf)
                        NoCall();
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_BENEATH:
                    TCMD_REQUEST_SET_BENEATH beneathRequest = request.stValue.stREQUEST_SET_BENEATH;
                    SetBeneath(Copy(beneathRequest.m_beneath_cards, beneathRequest.iCardnum));
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARDS:
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS:
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARD_SF:
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS_SF:
                    // A play out of the player's turn is not taken.
                    if (table.OnTurn != 0 || (table.Status != GAME_STATUS.GS_GIVE && table.Status != GAME_STATUS.GS_GIVE_CARD_SF))
                        break;
                    // The client's auto-play without chosen cards leaves the choice to the server.
                    int[] cards = Cards(request);
                    Play(0, cards == null || cards.Length == 0 ? Choose(0) : cards);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_BASE_INFO:
                    Replay();
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST:
                    Trust(request.stValue.stREQUEST_TRUST.chBTrust == 1);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_SF:
                    Trust(request.stValue.stREQUEST_TRUST_SF.chBTrust == 1);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_ORDER_SCORE:
                    OrderScore(0, request.stValue.stREQUEST_ORDER_SCORE.nScore);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUIT_ORDER_SCORE:
                    QuitOrderScore();
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_ORDER_TRUMP:
                    OrderTrump(request.stValue.stREQUEST_ORDER_TRUMP.nTrumpCard);
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_BENEATH_SF:
                    TCMD_REQUEST_SET_BENEATH_SF beneath = request.stValue.stREQUEST_SET_BENEATH_SF;
                    SetBeneathSf(Copy(beneath.m_beneath_cards, beneath.iCardnum));
                    break;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_FRIEND:
                    SetFriend(request.stValue.stREQUEST_SET_FRIEND.nSetFriendCard);
                    break;
                default:
                    if (!FriendRoomRequest(request) && !PhaseRequest(request))
                        Console.WriteLine("UnityAdapter_shared: table request " + request.iType + " taken");
                    break;
            }
        }

        // No one called: the next seat to play calls with a card of the level, else a joker.
        static void NoCall()
        {
            List<int> hand = table.Hands[3];
            int card = hand.Find(c => (c & 0x0f) == TrumpPoint && (c >> 4) != 0);
            if (card == 0)
                card = hand.Find(c => (c >> 4) == 0);
            if (card == 0)
                card = hand[0];
            Order(3, card, 1);
        }

        // The player left the hand (the exit box's robot plays on): the server plays the player's
        // part as a stand-in player's, the call left to the next seat, the bury of the last 8, no
        // crossing and no doubling (in the find-friend mode the bid passed, or as the banker the
        // trump, bury and friend card of a stand-in banker), the turns under trust; the hand over,
        // the table is left.
        static void AwayTurn()
        {
            if (table.Status == GAME_STATUS.GS_NOSTART)
                table = null;
            else if (table.Status == GAME_STATUS.GS_ORDER)
                NoCall();
            else if (table.Status == GAME_STATUS.GS_ORDER_SCORE)
                QuitOrderScore();
            else if (table.Status == GAME_STATUS.GS_ORDER_TRUMP && table.Banker == 0)
                StandInTrump();
            else if (table.Status == GAME_STATUS.GS_SET_BENEATH && table.Banker == 0)
                StandInBury();
            else if (table.Status == GAME_STATUS.GS_SET_FRIEND && table.Banker == 0)
                StandInFriend();
            else if ((table.Status == GAME_STATUS.GS_ORDER_GETBENEATH || table.Status == GAME_STATUS.GS_ANTIBENEATH_GETBENEATH) && table.Holder == 0)
                SetBeneath(table.Hands[0].GetRange(table.Hands[0].Count - 8, 8).ToArray());
            else if (table.Status == GAME_STATUS.GS_CROSS && table.OnTurn == 0)
            {
                QuitCross(0, Enumerable.Range(1, Room.Seats - 1).Count(MayCross) + 1, Enumerable.Range(0, Room.Seats).Count(MayCross));
                Double();
            }
            else if (table.Status == GAME_STATUS.GS_DOUBLE && table.OnTurn == 0)
            {
                DoubleResult(0, 1, 0);
                Lead();
            }
        }

        // The cards of a play request: chosen, or chosen by the client's auto-play, in either mode.
        static int[] Cards(SJReqMsgTV request)
        {
            switch ((SJ_MSG_REQUEST_TYPE)request.iType)
            {
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_GIVE_CARDS:
                    TCMD_REQUEST_GIVE_CARDS give = request.stValue.stREQUEST_GIVE_CARDS;
                    return Copy(give.m_cards, give.iCardnum);
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS:
                    if (request.stValue.stREQUEST_TRUST_ON_GIVE_CARDS.nTLVNum == 0)
                        return null;
                    TChooseCards chosen = (TChooseCards)request.stValue.stREQUEST_TRUST_ON_GIVE_CARDS.astTLVInfo[0].stValue.select(3);
                    return Copy(chosen.Cards, chosen.iCardsNum);
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_TRUST_ON_GIVE_CARDS_SF:
                    if (request.stValue.stREQUEST_TRUST_ON_GIVE_CARDS_SF.nTLVNum == 0)
                        return null;
                    TChooseCards chosenSf = (TChooseCards)request.stValue.stREQUEST_TRUST_ON_GIVE_CARDS_SF.astTLVInfo[0].stValue.select(3);
                    return Copy(chosenSf.Cards, chosenSf.iCardsNum);
                default:
                    TCMD_REQUEST_GIVE_CARD_SF giveSf = request.stValue.stREQUEST_GIVE_CARD_SF;
                    int[] cards = new int[giveSf.nCardLen];
                    for (int i = 0; i < cards.Length; i++)
                        cards[i] = giveSf.CardList[i];
                    return cards;
            }
        }

        // A call names the trump; in the first hand the caller becomes the banker, later the banker
        // the last settlement named stays. The bottom cards go to the banker, or to the caller of a
        // counter-bury, and a stand-in takes its last 8 to bury.
        static void Order(int seat, int card, int num)
        {
            table.TrumpCard = card;
            if (table.Banker == 4)
                table.Banker = seat;
            int banker = table.Banker;
            bool anti = table.Status == GAME_STATUS.GS_ANTIBENEATH;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_ORDER order = new TCMD_NOTIFY_ORDER();
            order.iWhoeschair = seat;
            order.iNum = num;
            order.iCharcard = card;
            order.chIsbanker = (sbyte)(seat == banker ? 1 : 0);
            order.chBIsAntiBeneath = (sbyte)(anti ? 1 : 0);
            order.iNAntiRatio = 1;
            value.stNOTIFY_ORDER = order;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER, value);
            if (anti)
            {
                value = new USJMsgTVValue();
                TCMD_NOTIFY_ANTI_BENEATH counter = new TCMD_NOTIFY_ANTI_BENEATH();
                counter.iNAntichair = seat;
                counter.iNtimelong = 30;
                counter.chBIsAnti = 1;
                value.stNOTIFY_ANTI_BENEATH = counter;
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ANTI_BENEATH, value);
            }
            table.Holder = anti ? seat : banker;

            value = new USJMsgTVValue();
            TCMD_NOTIFY_SHOW_BENEATH show = new TCMD_NOTIFY_SHOW_BENEATH();
            show.iGameStatus = (int)(anti ? GAME_STATUS.GS_ANTIBENEATH_GETBENEATH : GAME_STATUS.GS_ORDER_GETBENEATH);
            show.iWhoIsOrderer = seat;
            show.iBankerChair = banker;
            show.iTimeOfSetBeneath = 30;
            show.chTrump = (sbyte)card;
            show.chTrumpCount = (sbyte)num;
            show.chAntiRatio = 1;
            show.iBeneathCardsNum = 8;
            table.Bottom.CopyTo(show.BeneathCards, 0);
            value.stNOTIFY_SHOW_BENEATH = show;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SHOW_BENEATH, value);
            table.Hands[table.Holder].AddRange(table.Bottom);
            table.Status = (GAME_STATUS)show.iGameStatus;
            if (table.Holder != 0)
                SetBeneath(table.Hands[table.Holder].GetRange(table.Hands[table.Holder].Count - 8, 8).ToArray());
        }

        // A seat's cards go from its hand to the bottom.
        static void Bury(int seat, int[] cards)
        {
            for (int i = 0; i < cards.Length && i < table.Bottom.Length; i++)
            {
                table.Hands[seat].Remove(cards[i]);
                table.Bottom[i] = cards[i];
            }
        }

        // The seat that took the bottom buries 8; then the phases after the bury.
        static void SetBeneath(int[] cards)
        {
            Bury(table.Holder, cards);
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_BENEATH_CONFIRM confirm = new TCMD_NOTIFY_SET_BENEATH_CONFIRM();
            confirm.iNBankerchair = table.Banker;
            confirm.iOrdererchair = table.Holder;
            confirm.iCardnum = 8;
            table.Bottom.CopyTo(confirm.Card, 0);
            value.stNOTIFY_SET_BENEATH_CONFIRM = confirm;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_CONFIRM, value);
            AfterBury();
        }

        // A play: its cards leave the hand and every seat sees them; then the stand-in players on
        // turn play, until it is the player's turn or the hand is over.
        static void Play(int seat, int[] cards)
        {
            foreach (int card in cards)
                table.Hands[seat].Remove(card);
            table.Trick[seat] = cards;
            if (table.Sf && table.Friend < 0 && seat != table.Banker && Array.IndexOf(cards, table.FriendCard) >= 0)
                table.Friend = seat;
            // The turn goes round as the client counts the seats (LocalSeatHelper.NextSeat): down.
            int next = (seat + 3) % Room.Seats;
            bool finished = table.Trick[next] != null;
            bool addScore = false;
            if (finished)
            {
                int[][] plays = new int[Room.Seats][];
                for (int i = 0; i < Room.Seats; i++)
                    plays[i] = table.Trick[(table.First + Room.Seats - i) % Room.Seats];
                next = (table.First + Room.Seats - Table.Deals(plays, (byte)TrumpShape, RulePoint).HighestIndex) % Room.Seats;
                addScore = !BankerSide(next);
                if (addScore)
                    foreach (int[] play in plays)
                    {
                        table.Points += Score(play);
                        table.ScoreCards.AddRange(Array.FindAll(play, c => Score(new int[] { c }) > 0));
                    }
            }
            if (table.Sf)
            {
                PlaySf(seat, cards, next, finished, addScore);
            }
            else
            {
                GiveCards(seat, cards, next, finished, addScore);
            }
            table.OnTurn = next;
            if (finished)
            {
                table.LastTrick = table.Trick;
                table.Trick = new int[4][];
                table.First = next;
                if (table.Hands[0].Count == 0)
                {
                    if (table.Sf)
                        SettleSf(next);
                    else
                        Settle(next);
                    return;
                }
            }
            Continue(next);
        }

        static void GiveCards(int seat, int[] cards, int next, bool finished, bool addScore)
        {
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
        }

        // The stand-in players on turn play: as many cards as were led, of the led shape first;
        // a leader plays one card.
        static void Continue(int seat)
        {
            if (seat == 0)
            {
                table.TrustDue = table.Trust ? TrustPace : -1;
                return;
            }
            Play(seat, Choose(seat));
        }

        static int[] Choose(int seat)
        {
            List<int> hand = table.Hands[seat];
            int[] lead = table.Trick[table.First];
            if (lead == null)
                return new int[] { hand[0] };
            List<int> play = new List<int>();
            int shape = (int)Info.Shape(lead, (byte)TrumpShape, RulePoint);
            foreach (int card in hand)
                if (play.Count < lead.Length && (int)Info.Shape(new int[] { card }, (byte)TrumpShape, RulePoint) == shape)
                    play.Add(card);
            foreach (int card in hand)
                if (play.Count < lead.Length && !play.Contains(card))
                    play.Add(card);
            return play.ToArray();
        }

        // The end of the hand: the bottom's points go to the side that took the last trick when it
        // is the non-banker side (twice); under 80 points the banker's side goes up (3 levels at 0,
        // 2 under 40), else the next seat to play banks and its side goes up a level for each 40
        // over 80.
        static void Settle(int lastWinner)
        {
            int multiple = !BankerSide(lastWinner) ? 2 : 0;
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
                banker = (table.Banker + 3) % Room.Seats;
            }
            table.Levels[side] = LevelUp(table.Levels[side], up);

            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_MONEY_SCORE money = new TCMD_NOTIFY_MONEY_SCORE();
            // in a bean room the beans, the room's base a level, else the score
            money.iIs_score_or_money = table.Difen > 0 ? 2 : 1;
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                money.m_score[seat] = (seat % 2 == side ? 1 : -1) * 10 * Math.Max(1, up) * Doubling(seat) / 2;
                money.m_money[seat] = Capped((seat % 2 == side ? 1 : -1) * table.Difen * Math.Max(1, up) * Doubling(seat) / 2);
            }
            value.stNOTIFY_MONEY_SCORE = money;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_MONEY_SCORE, value);
            bool match = matchSession >= 0;
            // a friend room plays for the room's scores, a match with no base for its points: the
            // beans stay
            bool beans = !InFriendRoom && !(match && table.Difen == 0);
            if (beans)
                Self.Beans += Capped(table.Difen > 0 ? money.m_money[0] : money.m_score[0]);
            for (int seat = 1; seat < Room.Seats; seat++)
            {
                if (beans)
                    SeatBeansMoved(seat, Capped(table.Difen > 0 ? money.m_money[seat] : money.m_score[seat]));
                Counted(SeatPlayer(seat), money.m_score[seat] > 0);
            }
            Counted(Self, money.m_score[0] > 0);
            Relief();
            MatchHandSettled(money.m_score);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_NEW_ROUND round = new TCMD_NOTIFY_NEW_ROUND();
            round.iBeneathcardnum = 8;
            table.Bottom.CopyTo(round.beneathcards, 0);
            round.iNMultyOfBeneathScore = multiple;
            round.iWhoisbanker = banker;
            round.iBankerTrumpNum = table.Levels[banker % 2];
            round.iOtherTrumpNum = table.Levels[(banker + 1) % 2];
            round.iGameScore = table.Points;
            round.iScoreToBean = table.Difen;
            round.iTicket = table.Ticket;
            round.iBBeReachLever = GameOver ? 1 : 0;
            // At a match table, the match points each seat won in the hand.
            if (match)
                money.m_score.CopyTo(round.MatchScore, 0);
            BreakthroughHandSettled(money.m_score[0], round);
            value.stNOTIFY_NEW_ROUND = round;
            if (!FriendHandSettled(money.m_score, round))
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_NEW_ROUND, value);
            table.Banker = banker;
            table.Trust = false;
            table.Status = GAME_STATUS.GS_NOSTART;
            NextHand();
        }

        // The table as it stands, for a client that comes back to it (classic mode).
        static void Replay()
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_REPLAY_INFO replay = new TCMD_NOTIFY_REPLAY_INFO();
            replay.stM_server_setting.iSetofCards = 2;
            replay.stM_server_setting.iBaseTrumpNumber = 2;
            replay.stM_server_setting.iFinalTrumpNumber = 14;
            replay.dwGame_status = (uint)(table == null || table.Hands == null ? GAME_STATUS.GS_NOSTART : table.Status);
            replay.iNMinLever = table == null ? 14 : LastLevel(table);
            if (replay.dwGame_status != (uint)GAME_STATUS.GS_NOSTART)
            {
                replay.iM_playercardslenth = table.Hands[0].Count;
                table.Hands[0].CopyTo(replay.m_playercards);
                replay.iM_beneathcardslen = 8;
                table.Bottom.CopyTo(replay.m_beneathcards, 0);
                replay.iScorecardslen = table.ScoreCards.Count;
                table.ScoreCards.CopyTo(replay.m_scorecards);
                for (int seat = 0; seat < Room.Seats; seat++)
                {
                    Cards(replay.astCurRoundCards[seat], table.Trick[seat]);
                    Cards(replay.astLastRoundCards[seat], table.LastTrick[seat]);
                }
                replay.iTrumpNumber = TrumpPoint;
                replay.iOtherTrumpNum = table.Levels[table.Banker == 4 ? 1 : (table.Banker + 1) % 2];
                replay.iTrumpshape = TrumpShape;
                replay.iTrump = table.TrumpCard;
                replay.iNOrderCardNum = table.TrumpCard == 0 ? 0 : 1;
                replay.iNAntiRatio = 1;
                replay.iWhoisorder = table.Banker;
                replay.iWhoisonturn = table.OnTurn;
                replay.iWhoisbanker = table.Banker;
                replay.iWhoisfirst = table.First;
                replay.iNTimeLeft = 15;
            }
            value.stNOTIFY_REPLAY_INFO = replay;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_REPLAY_INFO, value);
        }

        static void Cards(CardInfo info, int[] cards)
        {
            info.nCardsLength = (short)(cards == null ? 0 : cards.Length);
            for (int i = 0; i < info.nCardsLength; i++)
                info.Cards[i] = (short)cards[i];
        }

        // The beans of a multiple in the find-friend settlement.
        const int SfScoreToMoney = 10;

        // Find-friend mode: in a room with a ticket, the hand's ticket, beans of a multiple and cap,
        // which the client tells the player; the deal, then the score bids, the player first.
        static void DealSf()
        {
            table.Banker = 4;
            table.Friend = -1;
            table.FriendShown = false;
            table.Taken = new int[Room.Seats];
            table.Status = GAME_STATUS.GS_ORDER_SCORE;
            USJMsgTVValue value = new USJMsgTVValue();
            if (table.Ticket > 0)
            {
                TCMD_NOTIFY_SETTLE_CONFIG_SF config = new TCMD_NOTIFY_SETTLE_CONFIG_SF();
                config.iTicket = table.Ticket;
                config.iScoreToMoney = SfScoreToMoney;
                config.iMaxWinLose = table.Cap;
                value.stNOTIFY_SETTLE_CONFIG_SF = config;
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SETTLE_CONFIG_SF, value);
                value = new USJMsgTVValue();
            }
            TCMD_NOTIFY_SEND_CARDS_SF cards = new TCMD_NOTIFY_SEND_CARDS_SF();
            cards.iM_cardlenth = table.Hands[0].Count;
            table.Hands[0].CopyTo(cards.m_cards);
            cards.iNWhoIsBanker = 4;
            cards.iNBankerTrumpNum = 2;
            cards.iNOtherTrumpNum = 2;
            value.stNOTIFY_SEND_CARDS_SF = cards;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SEND_CARDS_SF, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_ORDER_SCORE_START start = new TCMD_NOTIFY_ORDER_SCORE_START();
            short[] scores = BidScores;
            start.nStartSeatID = 0;
            start.nNextSeatID = 0;
            start.nStartScore = scores[0];
            start.nOrderScoreTotalSecond = 15;
            start.nOrderScoreDouble = 110;
            start.nOrderScoreQuad = 120;
            start.nOrderScoreLen = (short)scores.Length;
            scores.CopyTo(start.OrderScoreList, 0);
            value.stNOTIFY_ORDER_SCORE_START = start;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_SCORE_START, value);
        }

        // The bid list as the client reads it: its buttons show the list from the end, and the first
        // entry, never sent, is the start score; the others fill the seven buttons.
        static readonly short[] BidScores = { 75, 80, 85, 90, 95, 100, 110, 120 };

        // A bid: the stand-in players pass, so the bidder banks.
        static void OrderScore(int seat, short score)
        {
            table.OrderScore = score;
            table.Banker = seat;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_ORDER_SCORE order = new TCMD_NOTIFY_ORDER_SCORE();
            order.nCurSeatID = (short)seat;
            order.nNextSeatID = -1;
            order.nBanker = (short)seat;
            order.nScore = score;
            order.iRatio = 1;
            value.stNOTIFY_ORDER_SCORE = order;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_SCORE, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_ORDER_TRUMP_START trump = new TCMD_NOTIFY_ORDER_TRUMP_START();
            trump.nBanker = (short)seat;
            trump.nOrderTrumpTotalSecond = 15;
            value.stNOTIFY_ORDER_TRUMP_START = trump;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_TRUMP_START, value);
            table.Status = GAME_STATUS.GS_ORDER_TRUMP;
            if (seat != 0)
                StandInTrump();
        }

        // A stand-in banker names the shape of its first card of a shape as trump, with the level
        // card 2.
        static void StandInTrump()
        {
            int card = table.Hands[table.Banker].Find(c => (c >> 4) != 0);
            OrderTrump((short)(card & 0xf0 | 2));
        }

        // The player passes; the next seat to play bids the lowest score.
        static void QuitOrderScore()
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_QUIT_ORDER_SCORE quit = new TCMD_NOTIFY_QUIT_ORDER_SCORE();
            quit.nCurSeatID = 0;
            quit.nNextSeatID = 3;
            quit.nBanker = -1;
            value.stNOTIFY_QUIT_ORDER_SCORE = quit;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUIT_ORDER_SCORE, value);
            OrderScore(3, BidScores[1]);
        }

        // The trump card, then the bottom cards to the banker.
        static void OrderTrump(short card)
        {
            table.TrumpCard = card;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_ORDER_TRUMP trump = new TCMD_NOTIFY_ORDER_TRUMP();
            trump.nTrumpCard = card;
            value.stNOTIFY_ORDER_TRUMP = trump;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ORDER_TRUMP, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_BENEATH_START start = new TCMD_NOTIFY_SET_BENEATH_START();
            start.nSetBeneathTotalSecond = 30;
            start.nBeneathCardLen = (short)table.Bottom.Length;
            for (int i = 0; i < table.Bottom.Length; i++)
                start.BeneathCardList[i] = (short)table.Bottom[i];
            value.stNOTIFY_SET_BENEATH_START = start;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_START, value);
            table.Hands[table.Banker].AddRange(table.Bottom);
            table.Status = GAME_STATUS.GS_SET_BENEATH;
            if (table.Banker != 0)
                StandInBury();
        }

        // A stand-in banker buries its last cards that are no point cards, by the rule the client
        // keeps to for the player (a point of 5, 10, K or 15, the big joker).
        static void StandInBury()
        {
            List<int> cards = table.Hands[table.Banker].FindAll(c => (c & 0x0f) % 5 != 0 && (c & 0x0f) != 13);
            SetBeneathSf(cards.GetRange(cards.Count - table.Bottom.Length, table.Bottom.Length).ToArray());
        }

        // The banker's 6 cards go to the bottom; the banker names the friend card next.
        static void SetBeneathSf(int[] cards)
        {
            Bury(table.Banker, cards);
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_BENEATH_SF beneath = new TCMD_NOTIFY_SET_BENEATH_SF();
            beneath.iCardnum = table.Bottom.Length;
            table.Bottom.CopyTo(beneath.Card, 0);
            beneath.iNBankerchair = table.Banker;
            beneath.iOrdererchair = table.Banker;
            beneath.iNtimelong = 30;
            value.stNOTIFY_SET_BENEATH_SF = beneath;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_BENEATH_SF, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_FRIEND_START start = new TCMD_NOTIFY_SET_FRIEND_START();
            start.nBanker = (short)table.Banker;
            start.nSetFriendTotalSecond = 15;
            start.nSetFriendCardLen = (short)FriendChoices.Length;
            FriendChoices.CopyTo(start.SetFriendCardList, 0);
            value.stNOTIFY_SET_FRIEND_START = start;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_FRIEND_START, value);
            table.Status = GAME_STATUS.GS_SET_FRIEND;
            if (table.Banker != 0)
                StandInFriend();
        }

        // The aces of the four shapes and the jokers may be named.
        static readonly short[] FriendChoices = { 0x11, 0x21, 0x31, 0x41, 0x0e, 0x0f };

        // A stand-in banker names the first of them it does not hold.
        static void StandInFriend()
        {
            SetFriend(FriendChoices[Math.Max(0, Array.FindIndex(FriendChoices, c => !table.Hands[table.Banker].Contains(c)))]);
        }

        // The friend card is named; the first other seat to play it is the friend. Play starts.
        static void SetFriend(short card)
        {
            table.FriendCard = card;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_FRIEND friend = new TCMD_NOTIFY_SET_FRIEND();
            friend.nBanker = (short)table.Banker;
            friend.nSetFriendCard = card;
            value.stNOTIFY_SET_FRIEND = friend;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_FRIEND, value);

            value = new USJMsgTVValue();
            TCMD_NOTIFY_GIVE_CARD_SF_START start = new TCMD_NOTIFY_GIVE_CARD_SF_START();
            start.nBanker = (short)table.Banker;
            start.nPlayCardTotalSecond = 15;
            start.nTrustTotalSecond = 2;
            value.stNOTIFY_GIVE_CARD_SF_START = start;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE_CARD_SF_START, value);
            table.First = table.Banker;
            table.OnTurn = table.Banker;
            table.Status = GAME_STATUS.GS_GIVE_CARD_SF;
            Continue(table.Banker);
        }

        // A play in the find-friend mode; the friend shows with the friend card (what it took leaves
        // the non-banker side's points), and a trick the non-banker side takes adds its points to
        // the taker's or, once the friend has shown, to the side's total (seat -1, as the client
        // adds it).
        static void PlaySf(int seat, int[] cards, int next, bool finished, bool addScore)
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_GIVE_CARD_SF give = new TCMD_NOTIFY_GIVE_CARD_SF();
            give.nSeatID = (short)seat;
            give.nNextTurnSeatID = (short)next;
            give.nCurMaxGivePlayer = (short)next;
            give.nCurRoundEnd = (short)(finished ? 1 : 0);
            give.nCardLen = (short)cards.Length;
            for (int i = 0; i < cards.Length; i++)
                give.CardList[i] = (short)cards[i];
            value.stNOTIFY_GIVE_CARD_SF = give;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE_CARD_SF, value);
            if (!table.FriendShown && seat == table.Friend && Array.IndexOf(cards, table.FriendCard) >= 0)
            {
                table.FriendShown = true;
                table.Points -= table.Taken[seat];
                value = new USJMsgTVValue();
                TCMD_NOTIFY_FRIEND_APPEAR_SF appear = new TCMD_NOTIFY_FRIEND_APPEAR_SF();
                appear.nFriendSeatID = (short)seat;
                appear.nCard = (short)table.FriendCard;
                appear.nNonBankerTotalScore = (short)table.Points;
                value.stNOTIFY_FRIEND_APPEAR_SF = appear;
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_FRIEND_APPEAR_SF, value);
            }
            if (finished && addScore)
            {
                value = new USJMsgTVValue();
                TCMD_NOTIFY_ADD_SCORE_SF score = new TCMD_NOTIFY_ADD_SCORE_SF();
                score.nSeatID = (short)(table.FriendShown ? -1 : next);
                int n = 0;
                for (int i = 0; i < Room.Seats; i++)
                {
                    foreach (int card in table.Trick[i])
                    {
                        if (Score(new int[] { card }) > 0)
                        {
                            score.nAddScore += (short)Score(new int[] { card });
                            score.CardList[n++] = (short)card;
                        }
                    }
                }
                score.nCardLen = (short)n;
                table.Taken[next] += score.nAddScore;
                score.nTotalScore = (short)(table.FriendShown ? table.Points : table.Taken[next]);
                value.stNOTIFY_ADD_SCORE_SF = score;
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ADD_SCORE_SF, value);
            }
        }

        // The end of a find-friend hand: the bottom's points go to the side that took the last trick
        // (twice to the non-banker side); the banker's side wins when its points, the rest of the
        // three decks' 300, reach the bid (the rule text: 庄家得分高于叫分), the bids past 100 (shown
        // as 100爆 and 100钩) counting as 100.
        static void SettleSf(int lastWinner)
        {
            int bankerPoints = 300 - table.Points - (BankerSide(lastWinner) ? 0 : Score(table.Bottom));
            if (!BankerSide(lastWinner))
                table.Points += 2 * Score(table.Bottom);
            bool bankerWins = bankerPoints >= Math.Min(100, table.OrderScore);
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SETTLE_RESULT_SF settle = new TCMD_NOTIFY_SETTLE_RESULT_SF();
            settle.nBanker = (short)table.Banker;
            settle.nFriend = (short)(table.Friend < 0 ? table.Banker : table.Friend);
            settle.nNonBankerScore = (short)table.Points;
            settle.nOrderScore = (short)table.OrderScore;
            settle.nScoreRatio = 1;
            // The bid's multiple as the client takes it from the bidding's double and quad scores,
            // twice when the non-banker side took nothing; the beans are 10 a multiple.
            settle.nOrderScoreRatio = (short)(table.OrderScore == 120 ? 4 : table.OrderScore == 110 ? 2 : 1);
            settle.nScoreZeroRatio = (short)(table.Points == 0 ? 2 : 1);
            settle.iScoreToMoney = SfScoreToMoney;
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                bool won = BankerSide(seat) == bankerWins;
                settle.LoseDoubleRatio[seat] = 1;
                settle.DonerChange[seat] = Capped((won ? 1 : -1) * settle.iScoreToMoney * settle.nScoreRatio * settle.nOrderScoreRatio * settle.nScoreZeroRatio * settle.LoseDoubleRatio[seat]);
                if (won)
                    settle.nWinner = (short)seat;
            }
            value.stNOTIFY_SETTLE_RESULT_SF = settle;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SETTLE_RESULT_SF, value);
            Self.Beans += settle.DonerChange[0];
            for (int seat = 1; seat < Room.Seats; seat++)
            {
                SeatBeansMoved(seat, settle.DonerChange[seat]);
                Counted(SeatPlayer(seat), settle.DonerChange[seat] > 0);
            }
            Counted(Self, settle.DonerChange[0] > 0);
            Relief();
            table.Trust = false;
            table.Status = GAME_STATUS.GS_NOSTART;
        }

        // The beans of another seat's player move (a deal's ticket, a hand's beans); the change is
        // pushed as the player's own is in a room.
        static void SeatBeansMoved(int seat, long change)
        {
            T2UMsgChangeMoney money = new T2UMsgChangeMoney();
            money.playerId = (int)SeatUin(seat);
            money.tableId = 1;
            money.seatId = (short)seat;
            money.moneyChangeValue = change;
            money.moneyCurValue = SeatPlayer(seat).Beans += change;
            if (!table.Away)
                Send(TSDKToUnity.NotifyChangeMoney, money);
        }

        // Trust on: the stand-in plays for the player's turns as they come, this one too; off: the
        // player plays again.
        static void Trust(bool on)
        {
            table.Trust = on;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_TRUST trust = new TCMD_NOTIFY_TRUST();
            trust.iSeatID = 0;
            trust.chBTrust = (sbyte)(on ? 1 : 0);
            value.stNOTIFY_TRUST = trust;
            if (table.Sf)
            {
                TCMD_NOTIFY_TRUST_SF trustSf = new TCMD_NOTIFY_TRUST_SF();
                trustSf.iSeatID = 0;
                trustSf.chBTrust = trust.chBTrust;
                value.stNOTIFY_TRUST_SF = trustSf;
            }
            Push(table.Sf ? SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_TRUST_SF : SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_TRUST, value);
            if (on && table.OnTurn == 0 && (table.Status == GAME_STATUS.GS_GIVE || table.Status == GAME_STATUS.GS_GIVE_CARD_SF))
                Continue(0);
        }

        // Chat is shown at every seat, the sender's too.
        [On(UnityToTSDK.ReqChat)]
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

        // The room is kept (the owner leaving before its first hand closes it, and its room cards
        // come back); the player leaves its table and is in no room. A lobby room's hand in
        // progress (of either mode, or a match's, whose round then ends the match for the player)
        // is kept and played on for the player under trust, the player locked to the room until it
        // ends.
        [On(UnityToTSDK.ReqLeaveRoom)]
        static void Leave(U2TMsgCommon message)
        {
            if (InFriendRoom && Entered.Owner == Self.Uin && Entered.Scores.Count == 0 && (table == null || table.Status == GAME_STATUS.GS_NOSTART))
            {
                Rooms.Remove(Entered);
                Self.Items[RoomCard] = (Self.Items.ContainsKey(RoomCard) ? Self.Items[RoomCard] : 0) + Entered.Rounds / 8;
            }
            LeaveFriendRoom();
            if (!InFriendRoom && Entered != null && table != null && table.Status != GAME_STATUS.GS_NOSTART)
            {
                Entered.Table = table;
                Entered.LeftBy = Self.Uin;
                table.Away = true;
                Trust(true);
            }
            else
                table = null;
            Entered = null;
        }

        // The player left the room's hand and it is still in progress.
        static bool LeftInGame(Room room)
        {
            return room.LeftBy == Self.Uin && room.Table != null && room.Table.Status != GAME_STATUS.GS_NOSTART;
        }

        // Back in the room whose hand the player left: the table is the player's again, the player
        // plays the player's own turns, and once the client's table is up (a second later) the
        // seats and the hand as it stands are pushed, as to a client that is already seated.
        static void BackAtTable(Room room)
        {
            if (!LeftInGame(room))
                return;
            room.LeftBy = 0;
            table = room.Table;
            table.Away = false;
            table.Trust = false;
            Later(1, () =>
            {
                if (table != room.Table)
                    return;
                Send(TSDKToUnity.NotifyUserList, UserList());
                if (table.Sf)
                    ReplaySf();
                else
                    Replay();
            });
        }

        // The table's four seats, as the user list tells them.
        static T2UMsgUserList UserList()
        {
            T2UMsgUserList list = new T2UMsgUserList();
            list.playerNum = Room.Seats;
            list.userItem = new T2UMsgUserEnter[Room.Seats];
            for (int seat = 0; seat < Room.Seats; seat++)
                list.userItem[seat] = SeatUser(seat);
            return list;
        }

        // A game message from the server: a SoNotifyMsgTV in the body of a T2UMsgGameMsg.
        static void Push(SJ_MSG_NOTIFY_TYPE type, USJMsgTVValue value)
        {
            // a player away from the table is sent nothing of it
            if (table != null && table.Away)
                return;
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
