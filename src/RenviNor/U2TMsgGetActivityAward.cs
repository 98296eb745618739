/*
 * Unpadded request of five ints followed by a 2048-byte inline buffer, 20 + 2048 = 2068 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgGetActivityAward
    {
        public int cmdId;
        public int iMissionID;
        public int clientVersion;

        public int iConfigID;

        public int nItemListLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public byte[] szItemList;
    }
}
