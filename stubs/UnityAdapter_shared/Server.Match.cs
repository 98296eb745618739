// Stand-in for the native SDK and the game server (not the real ones): the in-match requests of a
// match room (412 introduction, 414 sign-up, 415 quit, 416 match info) and the round-status
// pushes. The server keeps the player's stage in the match of the room last entered: signed up or
// not, the session that a sign-up (or entering a match room) opens, the round and its status. A
// settled hand (MatchHandSettled, called by the table's settlement) ends the round: a loss
// eliminates the player, a win promotes them to the next round, and the last round's win ends the
// match with its result.
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        const int StageInit = 0;
        const int StageSign = 1;
        const int StageFail = 2;
        const int RoundWaitAssign = 0;
        const int RoundWaitToUpgrade = 3;
        const int RoundUpgrade = 4;
        const int RoundDieOut = 5;
        const int RoundEndWithResult = 7;
        const int MatchRounds = 2;
        const int MatchPollMilliseconds = 3000;
        const int MatchStartPoint = 1000;

        static int matchStage = StageInit;
        static int matchSession = -1;
        static int lastSession;
        static int matchRound = 1;
        static int matchRoundStatus = RoundWaitAssign;

        static void OpenMatchSession()
        {
            matchStage = StageSign;
            matchSession = ++lastSession;
            matchRound = 1;
            matchRoundStatus = RoundWaitAssign;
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
            info.iRank = 1;
            info.iTotalPeople = Room.Seats;
            info.iPromotionRank = Room.Seats / 2;
            info.iPointRadix = 100;
            info.iCurrencyRadix = 100;
            return info;
        }

        // The end of a hand at a match table: score is what the player won (negative for a loss).
        public static void MatchHandSettled(long score)
        {
            if (matchSession < 0)
            {
                return;
            }
            if (score < 0)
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
            }
            Send(TSDKToUnity.OnNotifyMatchMatchInfo, MatchInfoNow());
            if (matchRoundStatus != RoundWaitAssign)
            {
                matchSession = -1;
            }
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
            RspSignUpInfo info = new RspSignUpInfo();
            info.iInt32CurPlayerNum = 1;
            info.iInt32LeftPlayerNum = Room.Seats - 1;
            Send(TSDKToUnity.OnNotifyMatchSignUpInfo, info);
        }

        [On(UnityToTSDK.ReqMatchQuit)]
        static void MatchQuit(U2TChallengeUnJoinReq message)
        {
            matchStage = StageInit;
            matchSession = -1;
            Send(TSDKToUnity.OnNotifyMatchQuit, new RspSignUp());
        }

        [On(UnityToTSDK.ReqMatchInfo)]
        static void MatchInfo(U2TChallengeMatchInfoReq message)
        {
            Send(TSDKToUnity.OnNotifyMatchMatchInfo, MatchInfoNow());
        }
    }
}
