/*
 * Packed record: a 4-byte sceneNum followed by a fixed inline array of 200 SceneOnlineInfo
 * entries.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgOnlineNumber
    {
        public int sceneNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public SceneOnlineInfo[] onlineInfo;
    }
}
