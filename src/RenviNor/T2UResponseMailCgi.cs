/*
 * Same field layout as T2UResponseCgi, except data holds 2,048 bytes, so the record is 2,088
 * bytes.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UResponseMailCgi
{
    public int result;
    
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] serverTime;
    
    public int serverTimeLength;
    
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
    public byte[] data;
}
}
