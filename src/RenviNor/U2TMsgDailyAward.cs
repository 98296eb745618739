/*
 * Unpadded request of two ints and a three-byte inline array, 11 bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgDailyAward
    {
        public int cmdId;
        public int stat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] dummy;
    }
}
