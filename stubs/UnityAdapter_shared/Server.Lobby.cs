// Stand-in for the native SDK and the game server (not the real ones): the replies of the lobby's
// matches. The server's series are those of the match config it serves
// (StreamingAssets/MatchConfig.xml.243): the Olympic list under OlympicSettings' OverallMatchId and
// the Tst list under RollType's TST id. Each series has one game, open for sign-up and for entering
// until it starts ten minutes after the server first lists it, with reminders before; sign-up
// costs the series' bean fee, once per player until their match in it ends; starting a joined
// game gives the room of the series' scene, and entering it sits the player there. Series-list replies go out under the match id, as the client registers them. The marquee
// of a roll type (RollType) tells its series' prizes and their winners; the best records are the
// player's match results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public class Series
        {
            public int Id;
            public int MatchId;
            public int SceneId;
            public int GameId;
            public int StartTime;
            public int Fee;
            public int Prize;               // the first place's beans
            public string Name;
            public int Roll;                // the marquee's roll type
            public List<uint> Joined = new List<uint>();
        }

        // Result codes the client knows: beans short of the fee; a second sign-up (shown as a
        // generic error).
        const short ErrBeanNotEnough = 16663;
        const short ErrAlreadyJoined = 16607;
        const int OpenForEnter = 3;
        // The reminders before a game's start (seconds), the first a minute after its listing.
        const string StartAlerts = "540,300,60";

        static List<Series> series;
        static int tstMatchId;

        public static List<Series> AllSeries()
        {
            if (series != null)
            {
                return series;
            }
            series = new List<Series>();
            XElement root = XElement.Load(Path.Combine(UnityEngine.Application.streamingAssetsPath, "MatchConfig.xml.243"));
            XElement rolls = root.Element("RollType").Element("Type");
            AddSeries(root.Element("MatchList"), (int)root.Element("OlympicSettings").Element("OverallMatchId"), (int)rolls.Element("Olympic"));
            tstMatchId = (int)rolls.Element("TST");
            AddSeries(root.Element("TSTList"), tstMatchId, tstMatchId);
            return series;
        }

        static void AddSeries(XElement list, int matchId, int roll)
        {
            int start = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 600;
            foreach (XElement item in list.Elements("Item"))
            {
                if (item.Element("SeriesId") == null)
                {
                    continue;
                }
                Series s = new Series();
                s.Id = (int)item.Element("SeriesId");
                s.MatchId = matchId;
                s.Roll = roll;
                s.Name = (string)item.Attribute("name");
                s.SceneId = item.Element("SceneId") == null ? 0 : (int)item.Element("SceneId");
                s.GameId = s.Id * 100 + 1;
                s.StartTime = start;
                s.Fee = (int)item.Element("BeanPerScore").Attribute("ticked");
                s.Prize = Prize(item);
                series.Add(s);
            }
        }

        // The first place's beans of a match: its first award.
        static int Prize(XElement item)
        {
            return int.Parse(new string(((string)item.Element("Awards").Element("Award")).TakeWhile(char.IsDigit).ToArray()));
        }

        // The first place's beans of the match played in a scene (its scene id, or the id of a
        // match that names no scene).
        static int MatchPrize(uint scene)
        {
            XElement item = Config("MatchConfig.xml.243").Descendants("Item").FirstOrDefault(i => (uint)i.Attribute("id") == scene || (uint?)i.Element("SceneId") == scene);
            return item == null ? 0 : Prize(item);
        }

        static CTGameInfo Game(Series s)
        {
            CTGameInfo game = new CTGameInfo();
            game.iIsAlreadyJoin = s.Joined.Contains(Self.Uin) ? 1 : 0;
            game.iId = s.GameId;
            game.iSeriesId = s.Id;
            game.iStartTime = s.StartTime;
            game.iEndTime = s.StartTime;
            game.iStatus = OpenForEnter;
            game.iPlayerNum = s.Joined.Count;
            return game;
        }

        [On(UnityToTSDK.ReqMatchSeries)]
        static void FetchSeriesList(ReqFetchSeriesList message)
        {
            RspFetchSeriesList list = new RspFetchSeriesList();
            list.astSeriesList = new CTSeriesInfo[16];
            list.astAlertConfigList = new CTAlertConfigInfo[16];
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            foreach (Series s in AllSeries())
            {
                if (s.MatchId != message.nMatchId || list.nSeriesListLen == list.astSeriesList.Length)
                {
                    continue;
                }
                CTSeriesInfo info = new CTSeriesInfo();
                info.iId = s.Id;
                info.iMatchId = s.MatchId;
                info.iMinPlayer = Room.Seats;
                info.iServerTimeStamp = now;
                info.iJoinCountdownTime = s.StartTime - now;
                info.iStartCountdownTime = s.StartTime - now;
                info.nTicketLen = 1;
                info.astTicket = new CTTicketInfo[3];
                info.astTicket[0].iType = 2;
                info.astTicket[0].iNum = s.Fee;
                info.stCurGame = Game(s);
                list.astSeriesList[list.nSeriesListLen++] = info;
                CTAlertConfigInfo alert = new CTAlertConfigInfo();
                alert.iSeries_id = s.Id;
                alert.szAlertConfigStr = Bytes(StartAlerts, 50);
                alert.nAlertConfigStrLen = (short)StartAlerts.Length;
                list.astAlertConfigList[list.nAlertConfigListLen++] = alert;
            }
            Send((TSDKToUnity)message.nMatchId, list);
        }

        [On(UnityToTSDK.ReqJoinGame)]
        static void JoinGame(ReqJoinGame message)
        {
            Series s = AllSeries().Find(x => x.Id == message.nSeriesId);
            RspJoinGame join = new RspJoinGame();
            join.iSeriesId = message.nSeriesId;
            join.iGameId = message.nGameId;
            if (s == null || s.GameId != message.nGameId || s.Joined.Contains(Self.Uin))
            {
                join.nResultID = ErrAlreadyJoined;
            }
            else if (Self.Beans < s.Fee)
            {
                join.nResultID = ErrBeanNotEnough;
            }
            else
            {
                Self.Beans -= s.Fee;
                s.Joined.Add(Self.Uin);
                join.stCurGame = Game(s);
            }
            Send(TSDKToUnity.OnNotifyJoinGame, join);
        }

        // A joined game's room: the series' scene, a room of its own on server 1.
        [On(UnityToTSDK.ReqStartMatchGame)]
        static void StartMatchGame(ReqStartGame message)
        {
            Series s = AllSeries().Find(x => x.Id == message.nSeriesId);
            RspStartGame start = new RspStartGame();
            if (s == null || !s.Joined.Contains(Self.Uin))
            {
                start.nResultID = 1;
                Send(TSDKToUnity.OnNotifyStartMatchGame, start);
                return;
            }
            start.stSvrInfo.iServerId = 1;
            start.stSvrInfo.iRoomId = s.Id % 1000;
            start.stSvrInfo.iSceneId = s.SceneId;
            start.stSvrInfo.iSeriesId = s.Id;
            start.stSvrInfo.iGameId = s.GameId;
            string ticket = s.Id + ":" + Self.Uin;
            start.szTicketKey = Bytes(ticket, 128);
            start.nTicketKeyLen = (short)ticket.Length;
            Send(TSDKToUnity.OnNotifyStartMatchGame, start);
        }

        // A game's ranking: its players in the order they joined, none scored before it starts.
        [On(UnityToTSDK.ReqGameRank)]
        static void GameRank(ReqGameRank message)
        {
            Series s = AllSeries().Find(x => x.Id == message.nSeriesId);
            RspGameRank rank = new RspGameRank();
            rank.iSeriesId = message.nSeriesId;
            rank.iGameId = message.nGameId;
            rank.astRankList = new CTPlayerRankInfo[32];
            if (s == null)
            {
                rank.nResultID = 1;
                Send(TSDKToUnity.OnNotifyGameRank, rank);
                return;
            }
            rank.iTotalNum = s.Joined.Count;
            for (int i = message.nStart; i < s.Joined.Count && rank.nRankListLen < Math.Min(message.nCount, rank.astRankList.Length); i++)
            {
                Player player = Find(s.Joined[i]);
                string nick = player == null ? s.Joined[i].ToString() : player.Nick;
                CTPlayerRankInfo row = new CTPlayerRankInfo();
                row.nRank = i + 1;
                row.szNick = Bytes(nick, 64);
                row.nNickLen = (short)System.Text.Encoding.UTF8.GetByteCount(nick);
                rank.astRankList[rank.nRankListLen++] = row;
            }
            Send(TSDKToUnity.OnNotifyGameRank, rank);
        }

        // The Tst ranking: the players who played a Tst series' match, by their best match points.
        [On(UnityToTSDK.ReqTstRank)]
        static void TstRank(U2TMsgRequestTstRank message)
        {
            T2UNotifyTstRankInfo rank = new T2UNotifyTstRankInfo();
            rank.dwUin = Self.Uin;
            rank.astGlobalRank = new TstRankInfo[400];
            rank.astCityRank = new TstRankInfo[200];
            List<uint> players = new List<uint>();
            foreach (KeyValuePair<uint, List<MatchRecordInfo>> player in matchRecords)
            {
                if (player.Value.Exists(r => AllSeries().Exists(s => s.MatchId == tstMatchId && s.SceneId == r.matchID)))
                {
                    players.Add(player.Key);
                }
            }
            players.Sort((a, b) => Best(b).CompareTo(Best(a)));
            for (int i = message.iRankStart; i < players.Count && rank.nGlobalRankNum < rank.astGlobalRank.Length; i++)
            {
                TstRankInfo row = new TstRankInfo();
                row.dwUin = players[i];
                row.iRank = i + 1;
                bestScores.TryGetValue(players[i], out row.iBestScore);
                rank.astGlobalRank[rank.nGlobalRankNum++] = row;
                if (players[i] == Self.Uin)
                {
                    rank.iMyGlobalRank = i + 1;
                    rank.iScore = row.iBestScore;
                }
            }
            Send(TSDKToUnity.RspTstRank, rank);
        }

        // The marquee of a roll type: each of its series' prize, and each player who won it.
        [On(UnityToTSDK.ReqRollText)]
        static void RollText(U2TReqRollText message)
        {
            T2UResRollText roll = new T2UResRollText();
            roll.astMarqueeList = new RollItemInfo[16];
            List<string> lines = new List<string>();
            foreach (Series s in AllSeries().FindAll(x => x.Roll == message.nMatchId))
            {
                lines.Add(s.Name + "火热进行中，冠军奖励" + s.Prize + "欢乐豆");
                foreach (KeyValuePair<uint, List<MatchRecordInfo>> player in matchRecords)
                {
                    if (player.Value.Exists(r => r.matchID == s.SceneId && r.recordResult == 1))
                    {
                        lines.Add("恭喜" + Find(player.Key).Nick + "获得" + s.Name + "冠军");
                    }
                }
            }
            foreach (string line in lines.Take(roll.astMarqueeList.Length))
            {
                roll.astMarqueeList[roll.nMarqueeListLen].szText = Bytes(line, 512);
                roll.astMarqueeList[roll.nMarqueeListLen++].nTextLen = (short)System.Text.Encoding.UTF8.GetByteCount(line);
            }
            Send(TSDKToUnity.OnNotifyRollTextInfo, roll);
        }

        // The player's best records: one a match played, as the client's request names its reply.
        [On(UnityToTSDK.ReqMatchRecord)]
        static void MatchRecord(U2TMsgRequestMatchRecord message)
        {
            T2UNotifyMatchRecord reply = new T2UNotifyMatchRecord();
            reply.info = new MatchRecordInfo[32];
            List<MatchRecordInfo> records;
            if (matchRecords.TryGetValue(Self.Uin, out records))
            {
                records.Take(reply.info.Length).ToArray().CopyTo(reply.info, 0);
                reply.recordCount = Math.Min(records.Count, reply.info.Length);
            }
            Send((TSDKToUnity)message.cmdID, reply);
        }

        static int Best(uint uin)
        {
            int best;
            return bestScores.TryGetValue(uin, out best) ? best : 0;
        }

        // Entering a joined game's room opens the player's match session there, at a new table (back
        // in the room whose hand the player left, the player's session and that hand go on).
        [On(UnityToTSDK.EnterRoom)]
        static void EnterMatchRoom(U2TMsgEnterRoom message)
        {
            Room room = Rooms.Find(r => r.SceneId == message.unSceneID && r.RoomId == message.shRoomID);
            if (room == null)
            {
                room = new Room();
                room.SceneId = message.unSceneID;
                room.ServerId = message.shSvrID;
                room.RoomId = message.shRoomID;
                Rooms.Add(room);
            }
            if (!LeftInGame(room))
            {
                table = null;
                OpenMatchSession();
            }
            SendEntered(room);
            BackAtTable(room);
        }
    }
}
