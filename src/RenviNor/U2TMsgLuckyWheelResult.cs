/*
 * Unpadded request of six ints, a 64-byte inline buffer and ruleID at offset 88, 92 bytes in
 * total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgLuckyWheelResult
    {
        public int cmdId;
        public int iConfigID;
        public int iDiamondCost;
        public int iReserver;
        public int clientVersion;

        public int nickNameLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] nickName;
        public int ruleID;
    }
}
