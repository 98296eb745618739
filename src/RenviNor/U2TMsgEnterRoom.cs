/*
 * Unpadded request of an int, two shorts, a uint, a short, an int and a 128-byte inline buffer, 18
 * + 128 = 146 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgEnterRoom
    {
        public int cmdId;
        public short shSvrID;
        public short shRoomID;
        public uint unSceneID;
        public short shLifeStyle;
        /// <summary>
        /// After shLifeStyle, this int lands at offset 14, which is not four-aligned and only
        /// possible because of Pack = 1.
        /// </summary>
        public int nTicketKeyLen;

        // 128
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szTicketKey;
    }
}
