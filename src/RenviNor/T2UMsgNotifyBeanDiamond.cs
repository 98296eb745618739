/*
 * Packed: 8-byte beanNumber then 4-byte diamondNumber, 12 bytes, no trailing padding.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgNotifyBeanDiamond
{
    public long beanNumber;
    public int diamondNumber;
}
}
