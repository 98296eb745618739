/*
 * Twelve-byte unpadded record of three int fields.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TRewarInfo
    {
        public int iRewardIndex;
        public int iItemId;
        public int iItemCount;
    }
}
