/*
 * Packed 514-byte record: a 2-byte show_red_dot value followed by two fixed 256-byte buffers, sKey
 * and websKey.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgRedDot
{
    public short show_red_dot;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] sKey;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] websKey;
}
}
