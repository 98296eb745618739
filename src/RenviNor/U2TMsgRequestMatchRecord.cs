/*
 * Four-byte unpadded request holding a single int, cmdID.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRequestMatchRecord
    {
        public int cmdID;
    }
}
