/*
 * Twelve-byte unpadded request: int cmdId, uint uin, int accountType.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestItemInfo
    {
        public int cmdId;
        public uint uin;
        public int accountType;
    }
}
