/*
 * Packed 15-byte record; the one-byte bIsLocked flag leaves dwSceneID unaligned at offset 5, and
 * three shorts follow it.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UResponseQuickgame
{
    public int iResultID;
    [MarshalAs(UnmanagedType.I1)]
    public bool bIsLocked;
    public uint dwSceneID;
    public short nSvrID;
    public short nRoomID;
    public short nOnline;
}
}
