/*
 * Packed 1,036-byte chat record: a 4-byte playerId, four 2-byte fields ending in talktextLen, then
 * a fixed 1,024-byte TalkText buffer.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UOnChat
{
    public int playerId;
    public short tableId;
    public short type;
    public short talkId;
    public short talktextLen;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
    public byte[] TalkText;
}
}
