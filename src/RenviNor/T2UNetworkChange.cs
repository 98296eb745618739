/*
 * Packed single 32-bit currentApn value, four bytes when marshaled.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UNetworkChange
{
    public int currentApn;
}
}
