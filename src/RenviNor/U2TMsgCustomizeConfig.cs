/*
 * Unpadded request of two ints and ten inline ints, with confVersion at offset 48, 52 bytes in
 * all.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgCustomizeConfig
    {
        public int cmdId;
        public int iConfigNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] iConfigIDs;
        public int confVersion;
    }
}
