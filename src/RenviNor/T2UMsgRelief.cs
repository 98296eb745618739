/*
 * Packed 1,032-byte record: two shorts, a fixed 1,024-byte ResultStr buffer, then two more shorts,
 * with nNotifyType at offset 1,028.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgRelief
{
    public short msgType;
    public short nNotifyMsgLen;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
    public byte[] ResultStr;
    
    public short nNotifyType;
    public short nTimeout;
}
}
