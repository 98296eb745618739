/*
 * Packed 40,040-byte reply: a 4-byte result, a 32-byte serverTime buffer with its length field
 * after it, then a 40,000-byte data buffer.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UResponseCgi
    {
        public int result;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] serverTime;

        public int serverTimeLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40000)]
        public byte[] data;
    }
}
