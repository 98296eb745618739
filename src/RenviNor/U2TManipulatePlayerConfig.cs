/*
 * Unpadded request of an int, a short, a 256-byte inline buffer, two ints, a short and a 1024-byte
 * inline buffer, 1296 bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TManipulatePlayerConfig
    {
        public int cmdId;

        public short nTransparentLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szTransparent;
        public int iCmd;
        public int iDataType;
        /// <summary>
        /// With Pack = 1, this short sits at offset 270 and szData starts at 272.
        /// </summary>
        public short nDataLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szData;
    }
}
