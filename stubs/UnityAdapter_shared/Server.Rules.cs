// Part of the SDK and game-server stand-in (not the real server): what a table plays by its scene's
// settings, as the client reads them in StreamingAssets/243.xml (fieldType, levelType, chaodi,
// fiveCross). After the bottom is buried: the counter-bury round where chaodi is on (the right goes
// round the other seats from the one before the last to bury, in the client's order; a stand-in
// player gives it up, the player counter-buries with the call the client sends or gives up, its
// give-up taken when its time is up), the five-trump crossing where fiveCross is on (the stand-in
// players pass; the player's five cards go to the partner, who gives five back), the doubling in
// the 炒底, 510K and 连打 fields (the stand-in players do not double; each seat's score is
// multiplied by its doubling and its opponents'), then the banker leads. The levels: 5, 10, K in
// 510K; in 炒底 a table starts at 2 in the first level type's rooms, else at random (2 to A), as
// the table's tip tells; in 连打 a game starts at its range's first level (2, 5, 8, J by the level
// type, 0 to 3, as the room list and the table's tip tell them) and its hands follow on their own
// until a side passes the range's last (5, 8, J, A). In a bean room (difen) a hand's beans are its
// score in the room's base; each deal takes the room's ticket, and a hand's beans stop at the
// room's cap (resultMaxBean), as the table shows them.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ValviDor.Rules.Common;
using ValviDor.Rules.Facade;
using ZalnoMex;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Room
        {
            public int Field;               // the scene's field: 0 classic, 1 炒底, 2 510K, 3 连打, 4 find-friend
            public int LevelType;
            public int Start;               // 炒底 above its first level type: the random level the table starts at
            public bool Chaodi;
            public bool FiveCross;
            public int Holder;              // the seat that took the bottom last
            public int[] Doubles;           // each seat's doubling in this hand: 1, 2 or 4
            public int Difen;               // a bean room's base (底分): the beans a level is worth; 0 elsewhere
            public int Ticket;              // the beans each hand's deal takes (对局门票); 0 none
            public int Cap;                 // the most beans a hand wins or loses (输赢封顶); 0 none
        }

        // The seconds the player has to counter-bury (the client's clock), and the pause between
        // the hands of a 连打 game (the client's small result shows meanwhile).
        const float AntiSeconds = 7f;
        const float ContinuousPause = 9f;
        static readonly int[] Levels510K = { 5, 10, 13 };

        static XDocument Config(string file)
        {
            return XDocument.Load(Path.Combine(UnityEngine.Application.streamingAssetsPath, file));
        }

        // A new table takes its scene's settings and starts at the scene's first level.
        static void SceneRules(Room room)
        {
            XElement scene = Config("243.xml").Descendants("scene").FirstOrDefault(s => (string)s.Attribute("sceneID") == room.SceneId.ToString() && s.Attribute("fieldType") != null);
            if (scene == null)
                return;
            room.Field = (int)scene.Attribute("fieldType");
            room.LevelType = (int)scene.Attribute("levelType");
            room.Chaodi = (string)scene.Attribute("chaodi") == "1";
            room.FiveCross = (string)scene.Attribute("fiveCross") == "1";
            room.Difen = (int?)scene.Attribute("difen") ?? 0;
            room.Ticket = (int?)scene.Attribute("ticket") ?? 0;
            room.Cap = (int?)scene.Attribute("resultMaxBean") ?? 0;
            if (room.Field == 1 && room.LevelType > 0)
                room.Start = random.Next(2, 15);
            room.Levels = new int[] { StartLevel(room), StartLevel(room) };
        }

        // A sit-down's (or a ready's) refusal when the player's beans are out of the scene's range
        // (minBean, maxBean; -1 no top): too few or too many; 0 within it or in a scene with no range.
        static int BeansOutOfRange(uint sceneId, bool sitting)
        {
            XElement scene = Config("243.xml").Descendants("scene").FirstOrDefault(s => (string)s.Attribute("sceneID") == sceneId.ToString() && s.Attribute("minBean") != null);
            if (scene == null)
                return 0;
            if (Self.Beans < (long)scene.Attribute("minBean"))
                return sitting ? 10810 : 10911;
            if ((long)scene.Attribute("maxBean") != -1 && Self.Beans > (long)scene.Attribute("maxBean"))
                return sitting ? 10811 : 10912;
            return 0;
        }

        // A hand's beans within the table's cap (输赢封顶), where it has one.
        static int Capped(int beans)
        {
            return table.Cap > 0 ? Math.Max(-table.Cap, Math.Min(table.Cap, beans)) : beans;
        }

        static int StartLevel(Room room)
        {
            return room.Start > 0 ? room.Start : room.Field == 2 ? Levels510K[0] : room.Field == 3 ? 2 + 3 * room.LevelType : 2;
        }

        // The level a 连打 game must pass to end.
        static int LastLevel(Room room)
        {
            return room.Field == 3 ? StartLevel(room) + 3 : 14;
        }

        // Every hand ends its game but in 连打, whose game ends once a side has passed its range.
        static bool GameOver
        {
            get { return table.Field != 3 || Math.Max(table.Levels[0], table.Levels[1]) > LastLevel(table); }
        }

        // A side's level after going up: in 510K along 5, 10, K, else up to A.
        static int LevelUp(int level, int up)
        {
            if (table.Field != 2)
                return Math.Min(14, level + up);
            return Levels510K[Math.Min(Levels510K.Length - 1, Array.IndexOf(Levels510K, level) + up)];
        }

        // A ready after a 连打 game that ended begins the next one at the range's first level.
        static void NewGame()
        {
            if (table.Field == 3 && GameOver)
            {
                table.Levels = new int[] { StartLevel(table), StartLevel(table) };
                table.Banker = 4;
            }
        }

        // In 连打 the next hand of the game is dealt after the pause, if the table is still waiting.
        static void NextHand()
        {
            if (GameOver)
                return;
            Room waiting = table;
            waiting.Status = GAME_STATUS.GS_CONTINUOUS;
            Later(ContinuousPause, () =>
            {
                if (table == waiting && waiting.Status == GAME_STATUS.GS_CONTINUOUS)
                    Deal();
            });
        }

        // After a bury: the counter-bury round where the scene has it, else the next phase.
        static void AfterBury()
        {
            if (!table.Chaodi)
            {
                Cross();
                return;
            }
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_ANTIBENEATH_START anti = new TCMD_NOTIFY_ANTIBENEATH_START();
            anti.iBankerChair = table.Banker;
            value.stNOTIFY_ANTIBENEATH_START = anti;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_ANTIBENEATH_START, value);
            OfferAnti((table.Holder + 3) % Room.Seats);
        }

        // The counter-bury right from this seat on, counting down as the client does, until it is
        // back at the last to bury.
        static void OfferAnti(int seat)
        {
            table.Status = GAME_STATUS.GS_ANTIBENEATH;
            for (; seat != table.Holder; seat = (seat + 3) % Room.Seats)
            {
                table.OnTurn = seat;
                if (seat == 0)
                {
                    Room waiting = table;
                    int holder = table.Holder;
                    Later(AntiSeconds, () =>
                    {
                        if (table == waiting && waiting.Status == GAME_STATUS.GS_ANTIBENEATH && waiting.OnTurn == 0 && waiting.Holder == holder)
                            QuitAnti();
                    });
                    return;
                }
                USJMsgTVValue value = new USJMsgTVValue();
                TCMD_NOTIFY_QUITE_ANTI quit = new TCMD_NOTIFY_QUITE_ANTI();
                quit.iNChair = seat;
                value.stNOTIFY_QUITE_ANTI = quit;
                Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUITE_ANTI, value);
            }
            Cross();
        }

        // The player gives the counter-bury up.
        static void QuitAnti()
        {
            USJMsgTVValue value = new USJMsgTVValue();
            value.stNOTIFY_QUITE_ANTI = new TCMD_NOTIFY_QUITE_ANTI();
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUITE_ANTI, value);
            OfferAnti(Room.Seats - 1);
        }

        // A seat may cross with five trumps or fewer.
        static bool MayCross(int seat)
        {
            return table.Hands[seat].Count(c => Info.Shape(new int[] { c }, (byte)TrumpShape, RulePoint) == AShape.Trump) <= 5;
        }

        // The five-trump crossing where the scene has it; skipped under a no-trump call or when no
        // seat may cross. The stand-in players who may cross pass at once.
        static void Cross()
        {
            if (!table.FiveCross)
            {
                Double();
                return;
            }
            int match = Enumerable.Range(0, Room.Seats).Count(MayCross);
            table.Status = GAME_STATUS.GS_CROSS;
            table.OnTurn = 0;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_CROSS_START start = new TCMD_NOTIFY_CROSS_START();
            start.nSkipReason = (short)(TrumpShape == 0 ? ZalnoMexMacros.REASON_NO_TRUMP : match == 0 ? ZalnoMexMacros.REASON_NO_MATCH : 0);
            start.nGiveCardSecond = 15;
            start.nReceiveCardSecond = 15;
            value.stNOTIFY_CROSS_START = start;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_CROSS_START, value);
            if (start.nSkipReason != 0)
            {
                Double();
                return;
            }
            int quits = 0;
            for (int seat = 1; seat < Room.Seats; seat++)
                if (MayCross(seat))
                    QuitCross(seat, ++quits, match);
        }

        static void QuitCross(int seat, int quits, int match)
        {
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_QUIT_CROSS quit = new TCMD_NOTIFY_QUIT_CROSS();
            quit.iSeatID = seat;
            quit.nQuitPlayerNum = (short)quits;
            quit.nMatchPlayerNum = (short)match;
            value.stNOTIFY_QUIT_CROSS = quit;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_QUIT_CROSS, value);
        }

        // A seat's cards to its partner, as the client shows them.
        static void SetCross(int seat, int stage, int[] cards)
        {
            foreach (int card in cards)
                table.Hands[seat].Remove(card);
            table.Hands[(seat + 2) % Room.Seats].AddRange(cards);
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_SET_CROSS cross = new TCMD_NOTIFY_SET_CROSS();
            cross.iSeatID = seat;
            cross.iRatio = 1;
            cross.iStage = stage;
            cross.iCardsNum = cards.Length;
            cards.CopyTo(cross.Cards, 0);
            value.stNOTIFY_SET_CROSS = cross;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_SET_CROSS, value);
        }

        // The doubling in the 炒底, 510K and 连打 fields, else the banker leads; the stand-in players
        // do not double, the player's choice is waited for (the client sends no doubling when its
        // time is up). The super doubling takes a double card from the player's bag.
        static void Double()
        {
            if (table.Field < 1 || table.Field > 3)
            {
                Lead();
                return;
            }
            table.Status = GAME_STATUS.GS_DOUBLE;
            table.OnTurn = 0;
            table.Doubles = new int[] { 1, 1, 1, 1 };
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_DOUBLE_SECTION_START start = new TCMD_NOTIFY_DOUBLE_SECTION_START();
            start.nDoubleSecond = 5;
            start.SuperDoubleCardsNum[0] = DoubleCards().Sum(id => Self.Items.ContainsKey(id) ? Self.Items[id] : 0);
            start.nDoubleFinishWaitSecond = 1;
            value.stNOTIFY_DOUBLE_SECTION_START = start;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_DOUBLE_SECTION_START, value);
            for (int seat = 1; seat < Room.Seats; seat++)
                DoubleResult(seat, 1, 0);
        }

        // The item ids of the double cards (item.xml.243).
        static int[] DoubleCards()
        {
            return Config("item.xml.243").Descendants("Item").Where(i => ((string)i.Attribute("type") ?? "").ToLower() == "doublecard").Select(i => (int)i.Attribute("ID")).ToArray();
        }

        static void DoubleResult(int seat, int ratio, short result)
        {
            table.Doubles[seat] = ratio;
            USJMsgTVValue value = new USJMsgTVValue();
            TCMD_NOTIFY_DOUBLE_RESULT doubled = new TCMD_NOTIFY_DOUBLE_RESULT();
            doubled.nSeatID = (short)seat;
            doubled.nResult = result;
            doubled.iPublicRatio = 1;
            table.Doubles.CopyTo(doubled.DoubleRatio, 0);
            value.stNOTIFY_DOUBLE_RESULT = doubled;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_DOUBLE_RESULT, value);
        }

        // Twice the multiple of a seat's score: its own doubling times the sum of its opponents'.
        static int Doubling(int seat)
        {
            return table.Doubles == null ? 2 : table.Doubles[seat] * (table.Doubles[(seat + 1) % Room.Seats] + table.Doubles[(seat + 3) % Room.Seats]);
        }

        // The banker leads.
        static void Lead()
        {
            table.First = table.Banker;
            table.OnTurn = table.Banker;
            table.Status = GAME_STATUS.GS_GIVE;
            Push(SJ_MSG_NOTIFY_TYPE.CMD_NOTIFY_GIVE, new USJMsgTVValue());
            Continue(table.Banker);
        }

        // The player's requests of these phases, taken in the phase and on the player's turn.
        static bool PhaseRequest(SJReqMsgTV request)
        {
            bool onTurn = table.OnTurn == 0;
            switch ((SJ_MSG_REQUEST_TYPE)request.iType)
            {
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUITEANTI:
                    if (onTurn && table.Status == GAME_STATUS.GS_ANTIBENEATH)
                        QuitAnti();
                    return true;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_SET_CROSS:
                    if (onTurn && table.Status == GAME_STATUS.GS_CROSS)
                    {
                        TCMD_REQUEST_SET_CROSS cross = request.stValue.stREQUEST_SET_CROSS;
                        int[] cards = Copy(cross.Cards, cross.iCardsNum);
                        SetCross(0, (int)SJ_CROSS_STAGE.STAGE_RECEIVE_CARDS, cards);
                        // the partner gives back five of its other cards
                        int[] back = table.Hands[2].FindAll(c => Array.IndexOf(cards, c) < 0).GetRange(0, 5).ToArray();
                        SetCross(2, (int)SJ_CROSS_STAGE.STAGE_CROSS_FINISH, back);
                        Double();
                    }
                    return true;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_QUIT_CROSS:
                    if (onTurn && table.Status == GAME_STATUS.GS_CROSS)
                    {
                        // after the stand-in players who may cross
                        QuitCross(0, Enumerable.Range(1, Room.Seats - 1).Count(MayCross) + 1, Enumerable.Range(0, Room.Seats).Count(MayCross));
                        Double();
                    }
                    return true;
                case SJ_MSG_REQUEST_TYPE.CMD_REQUEST_DOUBLE:
                    if (onTurn && table.Status == GAME_STATUS.GS_DOUBLE)
                    {
                        int ratio = request.stValue.stREQUEST_DOUBLE.iRatio;
                        int card = Array.Find(DoubleCards(), id => Self.Items.ContainsKey(id) && Self.Items[id] > 0);
                        if (ratio == 4 && card != 0)
                            Self.Items[card]--;
                        DoubleResult(0, ratio == 4 && card == 0 ? 1 : ratio, (short)(ratio == 4 && card == 0 ? 4 : 0));
                        Lead();
                    }
                    return true;
            }
            return false;
        }
    }
}
