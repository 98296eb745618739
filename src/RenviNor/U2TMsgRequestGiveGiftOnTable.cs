/*
 * Unpadded request of an int, a uint, a short and an int, then a 256-byte inline buffer at offset
 * 14, 270 bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestGiveGiftOnTable
    {
        public int cmd;
        public uint targetUin;
        public short tableId;
        public int itemId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] nickName;
    }
}
