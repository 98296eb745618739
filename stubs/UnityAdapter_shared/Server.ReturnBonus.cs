// Part of the stand-in for the native SDK and the game server (not the real ones): the return bonus
// event's replies. The status of its four tasks (login, day 1 to day 3 matches), as the server keeps it.
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public static int[] ReturnBonusTaskStatus = new int[4];

        [On(UnityToTSDK.ReqReturnBonusReadTaskStatus)]
        static void ReturnBonusReadTaskStatus(U2TMsgCommon message)
        {
            ReturnBonus.Response.Status status = new ReturnBonus.Response.Status();
            status.status = (int[])ReturnBonusTaskStatus.Clone();
            Send(TSDKToUnity.OnNotifyReturnBonusReadTaskStatus, status);
        }
    }
}
