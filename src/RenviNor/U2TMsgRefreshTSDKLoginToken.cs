/*
 * Unpadded request of an int followed by four fixed inline byte buffers of 1025, 129, 129 and 256
 * bytes, 1543 bytes in total. Packed back to back, pf, pfKey and payToken start at offsets 1029,
 * 1158 and 1287.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsgRefreshTSDKLoginToken
    {
        public int cmdId;

        // 1024+1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1025)]
        public byte[] accessToken;

        // 128+1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] pf;

        // 128+1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] pfKey;

        // 255+1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] payToken;
    }
}
