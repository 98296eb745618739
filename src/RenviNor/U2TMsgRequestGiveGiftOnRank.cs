/*
 * Unpadded request of an int, a uint, 256- and 1024-byte inline buffers, then an int and a uint, 8
 * + 1280 + 8 = 1296 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestGiveGiftOnRank
    {
        public int cmd;
        public uint sourceUin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] sourceNick;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] sourceAvatar;
        /// <summary>
        /// Starts at offset 1288, with targetUin at 1292.
        /// </summary>
        public int itemId;
        public uint targetUin;
    }
}
