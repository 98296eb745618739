/*
 * Unpadded 104-byte record of two ints followed by eight inline 12-byte TReward entries.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TCallReward
    {
        public int iCallNum;
        public int iRewardNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public TReward[] astReward;
    }
}
