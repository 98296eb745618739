/*
 * Packed 10,244-byte record; the 4-byte dataLength comes after the 10,240-byte data buffer, at
 * offset 10,240.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgSafeSDKData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10240)]
        public byte[] data;

        public int dataLength;
    }
}
