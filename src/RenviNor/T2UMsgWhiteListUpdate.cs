/*
 * Packed 1,028-byte record: a 4-byte Length followed by a fixed 1,024-byte LocalAddr buffer.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgWhiteListUpdate
{
    public int Length;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
    public byte[] LocalAddr;
}
}
