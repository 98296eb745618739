using System.Runtime.InteropServices;

namespace RenviNor
{
    /// <summary>
    /// The lock a player holds on a room when joining a match: whether it is locked, and the
    /// server and room of the lock.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CLockDetail
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool bIsLocked;
        public short shLockSvrID;
        public short shLockRoomID;
    }
}
