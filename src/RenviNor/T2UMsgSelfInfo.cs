/*
 * Packed 1,605-byte record: a 4-byte code, a 512-byte openid buffer, a one-byte gender, then
 * 64-byte nickName and 1,024-byte qqpicture buffers.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgSelfInfo
    {
        public int code;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] openid;

        /// <summary>
        /// Sits at offset 516, so packing places nickName right after it at offset 517.
        /// </summary>
        public byte gender;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] nickName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] qqpicture;
    }
}
