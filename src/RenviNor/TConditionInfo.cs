/*
 * Unpadded record of three ints followed by a 1024-byte inline buffer, 12 + 1024 = 1036 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TConditionInfo
    {
        public int iTotal;
        public int iCurrentProgress;
        public int iDescLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szDesc;
    }
}
