/*
 * Unpadded buffer of an int followed by 90000 inline bytes, 90004 bytes when marshaled.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TDeCompressCnt
    {
        public int msgLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 90000)]
        public byte[] msgBody;
    }
}
