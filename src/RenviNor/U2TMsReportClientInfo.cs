/*
 * Unpadded 24-byte request made of six int fields, cmdId first.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct U2TMsReportClientInfo
    {
        public int cmdId;
        public int SNSType;
        public int SNSSubtype;
        public int SnsRcvNum;
        public int SnsCount;
        public int platform;
    }
}
