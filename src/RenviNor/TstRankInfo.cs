/*
 * Unpadded rank entry of a uint, two ints and a short, then 512 inline bytes, 14 + 512 = 526
 * bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TstRankInfo
    {
        public uint dwUin;
        public int iBestScore;
        public int iRank;
        public short nExtLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] szExtInfo;
    }
}
