/*
 * Packed 592-byte ranking entry: three 4-byte values, a 2-byte length, a 40-byte szOpenID buffer,
 * and an embedded 538-byte T2UMsgFriendPlayerExData.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgRankInfo
    {
        public int nRankIndex;

        public uint unUin;

        public uint nValue;

        public short shOpenIDLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szOpenID;

        public T2UMsgFriendPlayerExData playerExData;
    }
}
