// Stand-in for the native SDK and the game server (not the real ones): the share reward's
// status. The player may share once a day for a reward (the share itself answers in
// Server.Social.cs).
using System;
using System.Text;
using RenviNor;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        // The day of the player's last rewarded share.
        public static DateTime SharedOn;

        // 3: not yet shared today (the tip tells of the reward), 2: shared already.
        [On(UnityToTSDK.ReqShareStatus)]
        static void ShareStatus(U2TMsgCommon message)
        {
            const string tip = "分享牌局即可获得200欢乐豆";
            T2UNotifyShareStatus status = new T2UNotifyShareStatus();
            status.result = SharedOn == DateTime.Today ? 2 : 3;
            status.msg = Bytes(tip, 256);
            status.msgLen = Encoding.UTF8.GetByteCount(tip);
            Send(TSDKToUnity.RspShareStatus, status);
        }
    }
}
