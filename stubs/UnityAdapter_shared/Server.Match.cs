// Stand-in for the native SDK and the game server (not the real ones): the in-match requests of a
// match room (412 introduction, 413 record, 414 sign-up, 415 quit, 416 match info, 417 points) and
// the round-status pushes. The server keeps the player's stage in the match of the room last
// entered: signed up or not, playing once seated at a round's table, the session that a sign-up (or
// entering a match room) opens, the round and its status, the player's points. A player waiting to
// be assigned leaves the last round's table and is seated at a new one with the three stand-in
// players when they next ask for the match info (the next round's table waits MatchAssignSeconds,
// while the last round's results show). The sign-ups of a room's match are counted from its
// signed-up players. A settled hand (MatchHandSettled, called by the table's settlement) ends the
// round: a loss (or a hand the player left, played on by the table) eliminates the player, a win
// promotes them to the next round, and the last round's win ends the match with its result. The
// player's rank at the end goes into their records (the lobby's best records) and, in the top
// three, their trophies (the profile's counts). Each hand at a breakthrough table moves the
// player's breakthrough record (level and life stars, which the lobby's rows ask for, 419, and a
// new breakthrough table starts at) and tells its result. A challenge match's table takes the
// ticket its HUD tells at each hand and caps a hand's beans.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Room
        {
            public List<uint> SignedUp = new List<uint>(); // a match room: the players waiting for its match
        }

        const int StageInit = 0;
        const int StageSign = 1;
        const int StageFail = 2;
        const int StagePlay = 3;
        const int RoundWaitAssign = 0;
        const int RoundInPlay = 2;
        const int RoundWaitToUpgrade = 3;
        const int RoundUpgrade = 4;
        const int RoundDieOut = 5;
        const int RoundEndWithResult = 7;
        const int MatchRounds = 2;
        const int MatchPollMilliseconds = 3000;
        const int MatchStartPoint = 1000;
        const float MatchAssignSeconds = 30f;
        const int CurrencyRadix = 100;

        static int matchStage = StageInit;
        static int matchSession = -1;
        static int lastSession;
        static int matchRound = 1;
        static int matchRoundStatus = RoundWaitAssign;
        static float matchAssignAt;
        static int[] matchPoints = new int[Room.Seats]; // the points of the table's seats, the player's at 0
        static readonly System.Collections.Generic.Dictionary<uint, int> bestScores = new System.Collections.Generic.Dictionary<uint, int>();
        // The players' best record in each match (by its scene): the best rank, how often it was
        // reached, when last, and its prize.
        static readonly Dictionary<uint, List<MatchRecordInfo>> matchRecords = new Dictionary<uint, List<MatchRecordInfo>>();
        // The players' finishes first, second and third in the matches: the trophies their profiles
        // count.
        static readonly Dictionary<uint, int[]> matchTrophies = new Dictionary<uint, int[]>();
        // The players' record in the breakthrough matches: the level reached and the life stars left.
        static readonly Dictionary<uint, RspBreakthroughMatchInfo> breakthroughRecords = new Dictionary<uint, RspBreakthroughMatchInfo>();

        static void OpenMatchSession()
        {
            matchStage = StageSign;
            matchSession = ++lastSession;
            matchRound = 1;
            matchRoundStatus = RoundWaitAssign;
            matchAssignAt = UnityEngine.Time.time;
            Array.Fill(matchPoints, MatchStartPoint);
        }

        static RspMatchInfo MatchInfoNow()
        {
            RspMatchInfo info = new RspMatchInfo();
            info.iMatchSessionID = matchSession;
            info.iPlayerStatus = matchStage;
            info.iPlayerRoundStatus = matchRoundStatus;
            info.iRoundIdx = matchRound;
            info.iGameIdx = 1;
            info.iRoundType = matchRound < MatchRounds ? 1 : 2;
            info.iTotalPeople = Room.Seats;
            info.iPromotionRank = Room.Seats / 2;
            // a hand lost in the first round (the points fall below the start) puts the player out
            info.iDieOutPoint = MatchStartPoint;
            // An eliminated player ranks just below the promotion places.
            info.iRank = matchStage == StageFail ? info.iPromotionRank + 1 : 1;
            info.iPointRadix = 100;
            info.iCurrencyRadix = CurrencyRadix;
            return info;
        }

        // The end of a hand at a match table: scores are what each seat won, score the player's
        // (negative for a loss).
        public static void MatchHandSettled(int[] scores)
        {
            long score = scores[0];
            if (matchSession < 0)
            {
                return;
            }
            for (int seat = 0; seat < Room.Seats; seat++)
                matchPoints[seat] += scores[seat];
            // a loss, or a hand the player left (the robot played it), eliminates the player
            if (score < 0 || table.Away)
            {
                matchStage = StageFail;
                matchRoundStatus = RoundDieOut;
            }
            else if (matchRound >= MatchRounds)
            {
                matchRoundStatus = RoundEndWithResult;
            }
            else
            {
                matchRoundStatus = RoundWaitToUpgrade;
                Send(TSDKToUnity.OnNotifyMatchMatchInfo, MatchInfoNow());
                matchRoundStatus = RoundUpgrade;
                Send(TSDKToUnity.OnNotifyMatchMatchInfo, MatchInfoNow());
                matchRound++;
                matchRoundStatus = RoundWaitAssign;
                matchAssignAt = UnityEngine.Time.time + MatchAssignSeconds;
            }
            RspMatchInfo result = MatchInfoNow();
            // The winner's prize, as the victory screen reads it: kind, item, count, name.
            int prize = MatchPrize(table.SceneId);
            if (matchRoundStatus == RoundEndWithResult)
            {
                result.szDesc = Bytes("1,40000001," + prize + ",欢乐豆", 128);
                Self.Beans += prize;
            }
            if (!table.Away)
                Send(TSDKToUnity.OnNotifyMatchMatchInfo, result);
            // The match is over for the player: out of it, nothing more to report.
            if (matchRoundStatus != RoundWaitAssign)
            {
                // A series' game played to its end: the player may sign up for it again.
                Series series = AllSeries().Find(x => x.SceneId == table.SceneId);
                if (series != null)
                {
                    int best;
                    bestScores[Self.Uin] = bestScores.TryGetValue(Self.Uin, out best) ? Math.Max(best, matchPoints[0]) : matchPoints[0];
                    series.Joined.Remove(Self.Uin);
                }
                Record(table.SceneId, result.iRank, matchRoundStatus == RoundEndWithResult ? prize : 0);
                matchSession = -1;
                matchStage = StageInit;
                matchRoundStatus = RoundWaitAssign;
            }
        }

        // The end of a match in the player's records: a better rank than the match's best takes
        // its place, the same rank counts once more.
        static void Record(uint scene, int rank, int prize)
        {
            if (rank >= 1 && rank <= 3)
            {
                if (!matchTrophies.ContainsKey(Self.Uin))
                {
                    matchTrophies[Self.Uin] = new int[3];
                }
                matchTrophies[Self.Uin][rank - 1]++;
            }
            if (!matchRecords.ContainsKey(Self.Uin))
            {
                matchRecords[Self.Uin] = new List<MatchRecordInfo>();
            }
            List<MatchRecordInfo> records = matchRecords[Self.Uin];
            int i = records.FindIndex(r => r.matchID == scene);
            MatchRecordInfo record = i < 0 ? new MatchRecordInfo() : records[i];
            if (i >= 0 && rank > record.recordResult)
            {
                return;
            }
            record.recordCount = i >= 0 && rank == record.recordResult ? record.recordCount + 1 : 1;
            record.matchID = (int)scene;
            record.matchType = 1;
            record.recordResult = rank;
            record.recordTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            record.rewardItem = new MatchRecordRewardItem[10];
            record.itemNum = prize > 0 ? 1 : 0;
            record.rewardItem[0].rewardType = 1;
            record.rewardItem[0].rewardID = BeanItem;
            record.rewardItem[0].rewardNum = prize;
            if (i < 0)
            {
                records.Add(record);
            }
            else
            {
                records[i] = record;
            }
        }

        // A challenge match's table: the base, the ticket and the cap its HUD tells at each hand (底分,
        // 本局门票消耗, 输赢封顶), from the match's BeanPerScore at the match info's currency radix.
        static void ChallengeRules(Room room)
        {
            XElement beans = Config("MatchConfig.xml.243").Root.Element("MatchList").Elements("Item").Where(i => (string)i.Attribute("type") == "challenge" && (uint)i.Attribute("id") == room.SceneId).Elements("BeanPerScore").FirstOrDefault();
            if (beans != null)
            {
                room.Difen = CurrencyRadix * (int)beans.Attribute("difen") / 100;
                room.Ticket = (100 + CurrencyRadix) * (int)beans.Attribute("ticked") / 200;
                room.Cap = (int)beans.Attribute("maxbean");
            }
        }

        static bool BreakthroughScene(uint sceneId)
        {
            return Config("MatchConfig.xml.243").Root.Element("BreakthroughMatchList").Elements("Item").Any(i => (uint)i.Attribute("id") == sceneId);
        }

        // A player's breakthrough record; one who has not played starts at level 2 with 3 life stars.
        static RspBreakthroughMatchInfo BreakthroughRecord(uint uin)
        {
            RspBreakthroughMatchInfo record;
            if (!breakthroughRecords.TryGetValue(uin, out record))
            {
                record.nCardLevel = 2;
                record.nLifeStar = 3;
            }
            return record;
        }

        // The end of a hand at a breakthrough table, in the settlement's player fields: the player's
        // record takes their side's level, a lost hand costs a life star. The hand goes on (1), or
        // ends the run with the last life star (2) or with a hand won at the top level (PASS); an
        // ended run starts again at level 2.
        static void BreakthroughHandSettled(long score, ZalnoMex.TCMD_NOTIFY_NEW_ROUND round)
        {
            if (!BreakthroughScene(table.SceneId))
            {
                return;
            }
            RspBreakthroughMatchInfo record = BreakthroughRecord(Self.Uin);
            bool passed = score > 0 && record.nCardLevel == 14;
            record.nCardLevel = (short)table.Levels[0];
            record.nRoundCount++;
            record.nLifeStar = (short)Math.Max(0, record.nLifeStar - (score < 0 ? 1 : 0));
            breakthroughRecords[Self.Uin] = record;
            round.LifStar[0] = record.nLifeStar;
            round.ChuanGuanRoundCount[0] = record.nRoundCount;
            round.ChuanGuanResult[0] = (short)(passed ? (int)E_BREAKTHROUGH_MATCH_RESULT.PASS : record.nLifeStar == 0 ? 2 : 1);
            if (round.ChuanGuanResult[0] != 1)
            {
                breakthroughRecords.Remove(Self.Uin);
            }
        }

        [On(UnityToTSDK.ReqBreakthroughMatchInfo)]
        static void BreakthroughMatchInfo(ReqBreakthroughMatchInfo message)
        {
            RspBreakthroughMatchInfo info = BreakthroughRecord(message.dwGameUin);
            info.dwGameUin = message.dwGameUin;
            info.iGameID = message.iGameId;
            info.iAccountType = message.iAccountType;
            info.iClientType = message.iClientType;
            Send(TSDKToUnity.OnNotifyBreakthroughMatchInfo, info);
        }

        [On(UnityToTSDK.ReqMatchIntroduction)]
        static void MatchIntroduction(U2TChallengeMatchIntroductionReq message)
        {
            RspMatchIntroduction intro = new RspMatchIntroduction();
            intro.iQueryMatchSessionInterval = MatchPollMilliseconds;
            intro.iSecondsLimitToBuyBean = 10;
            intro.iPlayerStatus = matchStage;
            intro.nStartPoint = MatchStartPoint;
            Send(TSDKToUnity.OnNotifyMatchIntroduction, intro);
        }

        [On(UnityToTSDK.ReqMatchSignup)]
        static void MatchSignup(U2TChallengeJoinReq message)
        {
            OpenMatchSession();
            Send(TSDKToUnity.OnNotifyMatchSignUp, new RspSignUp());
            Room room = Entered ?? new Room();
            if (!room.SignedUp.Contains(Self.Uin))
            {
                room.SignedUp.Add(Self.Uin);
                // A speed match's sign-up takes its ticket: the config's default one, in beans.
                XElement ticket = Config("MatchConfig.xml.243").Root.Element("SpeedMatchList").Elements("Item").Where(i => (uint)i.Attribute("id") == room.SceneId).Elements("ExtraTicketInfo").Elements("item").FirstOrDefault(t => (string)t.Attribute("default") == "1" && (int)t.Attribute("id") == BeanItem);
                Self.Beans -= ticket == null ? 0 : (int)ticket.Attribute("num");
            }
            RspSignUpInfo info = new RspSignUpInfo();
            info.iInt32CurPlayerNum = room.SignedUp.Count;
            info.iInt32LeftPlayerNum = Math.Max(0, Room.Seats - room.SignedUp.Count);
            Send(TSDKToUnity.OnNotifyMatchSignUpInfo, info);
        }

        [On(UnityToTSDK.ReqMatchQuit)]
        static void MatchQuit(U2TChallengeUnJoinReq message)
        {
            matchStage = StageInit;
            matchSession = -1;
            if (Entered != null)
            {
                Entered.SignedUp.Remove(Self.Uin);
            }
            Send(TSDKToUnity.OnNotifyMatchQuit, new RspSignUp());
        }

        [On(UnityToTSDK.ReqMatchInfo)]
        static void MatchInfo(U2TChallengeMatchInfoReq message)
        {
            Send(TSDKToUnity.OnNotifyMatchMatchInfo, MatchInfoNow());
            if (matchSession >= 0 && matchRoundStatus == RoundWaitAssign && UnityEngine.Time.time >= matchAssignAt)
            {
                matchRoundStatus = RoundInPlay;
                matchStage = StagePlay;
                if (Entered != null)
                {
                    Entered.SignedUp.Remove(Self.Uin);
                }
                // The player leaves the last round's table (seat -1: the player's own) for a new one.
                if (table != null)
                {
                    T2UMsgUserExit exit = new T2UMsgUserExit();
                    exit.playerID = (int)Self.Uin;
                    exit.nSeatId = -1;
                    Send(TSDKToUnity.NotifyUserExit, exit);
                    table = null;
                }
                Ready(new U2TMsgCommon());
            }
        }

        [On(UnityToTSDK.ReqMatchPlayerDeatil)]
        static void MatchPlayerDetail(U2TChallengeMatchPlayerDeatilReq message)
        {
            RspMatchPersonalRecord record = new RspMatchPersonalRecord();
            record.uUin = Self.Uin;
            Send(TSDKToUnity.OnNotifyPersonalRecord, record);
        }

        // The points of the table's four, in the order of their rank (a tie by seat).
        [On(UnityToTSDK.ReqMatchRank)]
        static void MatchRank(U2TChallengeMatchRankReq message)
        {
            RspMatchRankData rank = new RspMatchRankData();
            rank.playerData = new RspMatchPlayerRankInfo[32];
            rank.iPlayerNum = Room.Seats;
            for (int seat = 0; seat < Room.Seats; seat++)
            {
                RspMatchPlayerRankInfo row = new RspMatchPlayerRankInfo();
                row.uUin = Self.Uin + (uint)seat;
                row.iTotalScore = matchPoints[seat];
                row.iRank = 1 + Enumerable.Range(0, Room.Seats).Count(o => matchPoints[o] > matchPoints[seat] || (matchPoints[o] == matchPoints[seat] && o < seat));
                string nick = seat == 0 ? Self.Nick : "Player " + seat;
                row.szNickNameStr = Bytes(nick, 64);
                row.nNickLen = (short)System.Text.Encoding.UTF8.GetByteCount(nick ?? string.Empty);
                rank.playerData[row.iRank - 1] = row;
            }
            Send(TSDKToUnity.RspPlayerJiFenInfo, rank);
            Send(TSDKToUnity.OnNotifyMatchRankInGame, rank);
        }
    }
}
