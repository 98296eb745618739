/*
 * Packed 1,720-byte record: a 4-byte playerNum, then exactly four inline 429-byte T2UMsgUserEnter
 * entries.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgUserList
    {
        public int playerNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public T2UMsgUserEnter[] userItem;
    }
}
