/*
 * Eight-byte unpadded request of two ints, cmdId and secTime.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgEnterInterrupt
    {
        public int cmdId;
        public int secTime;
    }
}
