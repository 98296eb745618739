/*
 * Sixteen-byte unpadded record of four uint fields, whose declared order fixes their offsets.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TDateSvrInfoDef
    {
        public uint dwSvrID;
        public uint dwRoomID;
        public uint dwExpireTime;
        public uint dwSceneID;
    }
}
