/*
 * Packed mail list: 14 header bytes, then 60 inline T2UMsgSMailMsg records of 4,420 bytes each,
 * 265,214 bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgMailInfo
    {
        public int result;

        public int LeftNum;

        public uint uin;

        public ushort msgNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public T2UMsgSMailMsg[] msg;
    }
}
