/*
 * Packed 32,772-byte message: a 4-byte length followed by a 32,768-byte body buffer.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgGameMsg
{
    public int nMessageLen;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32768)]
    public byte[] byMessageBody;
}
}
