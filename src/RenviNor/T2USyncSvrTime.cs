/*
 * Four-byte sequential layout holding one int, nSvrTime, with no padding.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2USyncSvrTime
    {
        public int nSvrTime;
    }
}
