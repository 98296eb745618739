/*
 * Unpadded request of six ints, then a 64-byte inline buffer at offset 24, 88 bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestTstRank
    {
        public int cmdId;
        public int iRankStart;
        public int nTopCount;
        public int cityKey;
        public int rankId;
        public int nickNameLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] nickName;
    }
}
