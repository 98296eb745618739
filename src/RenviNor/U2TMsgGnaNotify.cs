/*
 * Twelve-byte unpadded request: int cmdID, uint iVersion, int iMarqeeSceneType.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgGnaNotify
    {
        public int cmdID;
        public uint iVersion;
        public int iMarqeeSceneType;
    }
}
