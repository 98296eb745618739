/*
 * Eight-byte unpadded request: int cmdId then uint unSequenceID.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgQueryLockStatus
    {
        public int cmdId;
        public uint unSequenceID;
    }
}
