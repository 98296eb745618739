// Part of the stand-in for the native SDK and the game server (not the real ones): the return bonus
// event's replies. The status of its four tasks (login, day 1 to day 3 hands) from the player's
// record, which starts on the day back: the login done (1), the first day's task done once the
// player has played ReturnBonusGamesPerDay hands today, the later days still to come (0).
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public const int ReturnBonusGamesPerDay = 3;

        [On(UnityToTSDK.ReqReturnBonusReadTaskStatus)]
        static void ReturnBonusReadTaskStatus(U2TMsgCommon message)
        {
            ReturnBonus.Response.Status status = new ReturnBonus.Response.Status();
            status.status = new[] { 1, Self.Today.Games >= ReturnBonusGamesPerDay ? 1 : 0, 0, 0 };
            Send(TSDKToUnity.OnNotifyReturnBonusReadTaskStatus, status);
        }
    }
}
