/*
 * Packed 4,420-byte mail entry: a 4-byte msgID followed by nine fixed byte buffers of 1,024, 128,
 * 64, 1,024, 64, 1,024, 1,024, 32 and 32 bytes; none has a length field beside it.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgSMailMsg
{
    public int msgID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] sketch;

        /// <summary>
        /// This uin is a 128-byte buffer, unlike the 4-byte uint uin in T2UMsgMailInfo.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] uin;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] nickName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] msgContext;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] time;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] btnCgiURL;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] rewardInfo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] btnShowType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] action;
}
}
