/*
 * Unpadded record of an int, a short and an int, then ten inline 1042-byte TChildInfo entries, 10
 * + 10420 = 10430 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TMissionInfo
    {
        public int iMissionID;
        public short nMissionStatus;
        public int iChildInfoNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public TChildInfo[] astChildInfoList;
    }
}
