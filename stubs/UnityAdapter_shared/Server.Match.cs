// Stand-in for the native SDK and the game server (not the real ones): the in-match requests of a
// match room (412 introduction, 414 sign-up, 415 quit, 416 match info). The server keeps the
// player's stage in the match of the room last entered: signed up or not, and the session that a
// sign-up opens, waiting to be seated.
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        const int StageInit = 0;
        const int StageSign = 1;
        const int RoundWaitAssign = 0;
        const int MatchPollMilliseconds = 3000;
        const int MatchStartPoint = 1000;

        static int matchStage = StageInit;
        static int matchSession = -1;
        static int lastSession;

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
            matchStage = StageSign;
            matchSession = ++lastSession;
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
            RspMatchInfo info = new RspMatchInfo();
            info.iMatchSessionID = matchSession;
            info.iPlayerStatus = matchStage;
            info.iPlayerRoundStatus = RoundWaitAssign;
            info.iRoundIdx = 1;
            info.iGameIdx = 1;
            info.iRank = 1;
            info.iTotalPeople = Room.Seats;
            info.iPointRadix = 100;
            info.iCurrencyRadix = 100;
            Send(TSDKToUnity.OnNotifyMatchMatchInfo, info);
        }
    }
}
