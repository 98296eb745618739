/*
 * Unpadded request of three ints followed by 64 inline ints, 12 + 256 = 268 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestMissionStatus
    {
        public int cmdId;
        public int nTransparent;
        public int size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public int[] vecMissionID;
    }
}
