/*
 * Unpadded request of four four-byte fields and two 256-byte inline buffers, 16 + 512 = 528 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgFriendAction
    {
        public int cmdId;
        public int action;
        public uint uin;
        public int accountType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] myNickname;

        /// <summary>
        /// Starts at offset 272, right after myNickname.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] myAvatarUrl;
    }
}
