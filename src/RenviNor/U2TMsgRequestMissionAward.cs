/*
 * Twelve-byte unpadded request of three ints: cmdId, missionID, missionType.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestMissionAward
    {
        public int cmdId;
        public int missionID;
        public int missionType;
    }
}
