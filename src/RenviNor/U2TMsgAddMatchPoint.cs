/*
 * Unpadded 16-byte request: int cmdId, a uint, then two ints.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgAddMatchPoint
    {
        public int cmdId;
        public uint dwReserved;
        public int iMatchSessionID;
        public int iOperation;
    }
}
