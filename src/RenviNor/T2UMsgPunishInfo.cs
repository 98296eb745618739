/*
 * Packed 1,036-byte record: two command ints, a length int, then a fixed 1,024-byte error buffer.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgPunishInfo
{
    public int nFirstCmd;

    public int nSecCmd;

    public int nErrMsgLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szErrMsg;
}
}
