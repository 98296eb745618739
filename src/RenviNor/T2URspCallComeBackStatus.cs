/*
 * Fixed, unpadded binary layout of a response. It holds a short, two inline 256-entry uint arrays,
 * four ints, two uints and an embedded TCallRewardConfig, for 2050 + 24 + 6660 = 8734 bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2URspCallComeBackStatus
    {
        public short nFriendNum;

        /// <summary>
        /// Both arrays are laid out inline, so the marshaler expects exactly 256 elements in each.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public uint[] FriendUin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public uint[] FriendStatus;

        public int iIsFirstInDay;
        public int iLeftCount;
        public int iRet;
        public int iTotalCount;

        public uint dwRewardID;
        public uint dwRewardCount;

        public TCallRewardConfig stCallRewardConfig;
    }
}
