// Part of the stand-in for the native SDK and the game server (not the real ones): the return bonus
// event's replies. Its check tells the days the player was away: from the last sign-in before
// today in the player's record (an account the stand-in makes is a returning player's, its record
// holding a sign-in ReturnBonusDaysAway days back). Its values: the beans of its four tasks (login,
// day 1 to day 3 hands) and the hands a day. The status of the tasks from the player's record,
// which starts on the day back: the login done (1), the first day's task done once the player has
// played ReturnBonusGamesPerDay hands today, the later days still to come (0).
using System;
using System.Linq;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public const int ReturnBonusGamesPerDay = 3;
        public const int ReturnBonusDaysAway = 7;
        public static readonly int[] ReturnBonusBeans = { 2000, 3000, 5000, 8000 };

        [On(UnityToTSDK.ReqReturnBonusCheck)]
        static void ReturnBonusCheck(U2TMsgCommon message)
        {
            ReturnBonus.Response.Check check = new ReturnBonus.Response.Check();
            check.leaveDays = (DateTime.Today - Self.LoginDays.Where(d => d < DateTime.Today).DefaultIfEmpty(DateTime.Today).Max()).Days;
            Send(TSDKToUnity.OnNotifyReturnBonusCheck, check);
        }

        [On(UnityToTSDK.ReqReturnBonusReadConfigValues)]
        static void ReturnBonusReadConfigValues(U2TMsgCommon message)
        {
            ReturnBonus.Response.ConfigValues values = new ReturnBonus.Response.ConfigValues();
            values.bonusAmount = ReturnBonusBeans;
            values.requiredGamesPerDay = ReturnBonusGamesPerDay;
            Send(TSDKToUnity.OnNotifyReturnBonusReadConfigValues, values);
        }

        [On(UnityToTSDK.ReqReturnBonusReadTaskStatus)]
        static void ReturnBonusReadTaskStatus(U2TMsgCommon message)
        {
            ReturnBonus.Response.Status status = new ReturnBonus.Response.Status();
            status.status = new[] { 1, Self.Today.Games >= ReturnBonusGamesPerDay ? 1 : 0, 0, 0 };
            Send(TSDKToUnity.OnNotifyReturnBonusReadTaskStatus, status);
        }
    }
}
