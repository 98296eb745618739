/*
 * Unpadded request of an int, a short, a 256-byte buffer, an int, 30 inline ints and a trailing
 * int, 4 + 2 + 256 + 4 + 120 + 4 = 390 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgMailRead
    {
        //protocol id
        public int cmdId;

        //transparent length
        public short transparentLen;

        //transparent, almost 256
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szTransparent;

        // mail num
        public int msgNum;
        /// <summary>
        /// With no padding, msgID begins at offset 266 and resever at 386.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] msgID;
        public int resever;
    }
}
