/*
 * Holds the current server's five int identifiers in a packed, sequential layout for interop;
 * ToString prints them in series, game, server, room, scene order.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    ///<summary>
    /// 当前服信息
    /// </summary>
    [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct CTSvrInfo
    {
        public int iServerId;
        public int iRoomId;
        public int iSceneId;
        public int iSeriesId;
        public int iGameId;
        public override string ToString ()
        {
            return string.Format ("Series{0} Game{1} Svr{2} Room{3} Scene{4}",
                iSeriesId, iGameId, iServerId, iRoomId, iSceneId);
        }
    }
}
