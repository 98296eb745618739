/*
 * Packed pair of boolean flags marshaled as single bytes, two bytes in total.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgQQVipStatus
{
        /// <summary>
        /// Without I1, a bool would marshal as a 4-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
    public bool isQQVip;
        [MarshalAs(UnmanagedType.I1)]
    public bool isSuperVip;
}
}
