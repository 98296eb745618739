/*
 * Unpadded request of three ints followed by 50 inline GroupConfigInfo entries starting at offset
 * 12; the total size depends on GroupConfigInfo's layout.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgGroupCustomizeConfig
    {
        public int cmdId;
        public int iConfigNum;
        public int confVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public GroupConfigInfo[] configs;
    }
}
