/*
 * Twelve-byte unpadded record of three ints, embedded eight at a time in TCallReward.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TReward
    {
        public int iType;
        public int iID;
        public int iNumber;
    }
}
