/*
 * Unpadded record of an int, a short, three ints and a 1024-byte inline buffer, 4 + 2 + 12 + 1024
 * = 1042 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TChildInfo
    {
        public int iMissionID;
        /// <summary>
        /// With no padding after this short, iTotal starts at offset 6.
        /// </summary>
        public short nMissionStatus;
        public int iTotal;
        public int iCurrentProgress;
        public int iDescLen;

        // 1024
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szDesc;
    }
}
