using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct COnlineFriendListRsp
    {
        public int friendNum;

        /// <summary>
        /// Marshalled inline as exactly 30 entries with no padding; the layout must match the
        /// native struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public OnlineFriendInfo[] friendInfos;
    }
}
