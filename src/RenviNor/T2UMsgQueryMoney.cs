/*
 * Packed 13-byte record: a one-byte success flag, then money at offset 1 and queryFlag at offset
 * 9.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgQueryMoney
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool success;

        public long money;

        public int queryFlag;
    }
}
