/*
 * Unpadded request of two ints, a short, then 30 inline uints at offset 10, 130 bytes in all.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgIgnoreDoner
    {
        public int cmdId;
        public int Sequence;
        public short IgnoreNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public uint[] IgnoreFriendList;
    }
}
