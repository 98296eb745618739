/*
 * Packed ranking page: a 2-byte result, nine 4-byte header fields, 60 inline 592-byte
 * T2UMsgRankInfo entries, then nReserver, 35,562 bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgRelationRankInfo
    {
        public short shResultID;

        public uint unUin;

        public int nAccountType;

        public int nGameID;

        public int nRankID;

        public int nMyRank;

        public int nAllFriendsCount;

        public int nRankingStart;

        public int nRankingEnd;

        public int nNodeNum;

        /// <summary>
        /// Marshaled as exactly 60 entries, whatever nNodeNum holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public T2UMsgRankInfo[] rankInfos;

        public int nReserver;
    }
}
