/*
 * Six-byte unpadded request: int cmdId followed by short shGameID.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgOnlineNumber
    {

        public int cmdId;
        public short shGameID;

    }
}
