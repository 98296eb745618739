/*
 * Unpadded table of one int and 64 inline TCallReward records, 4 + 64 × 104 = 6660 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TCallRewardConfig
    {
        public int iCallRewardNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public TCallReward[] astCallReward;
    }
}
