/*
 * Four-byte unpadded request made of a single int, cmdId.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TChallengeMatchIntroductionReq
    {
        public int cmdId;
    }
}
