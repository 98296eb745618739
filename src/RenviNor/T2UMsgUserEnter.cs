/*
 * Packed 429-byte player record, also embedded four times in T2UMsgUserList; each text buffer is
 * fixed in size and has its own short length field before it.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgUserEnter
{
    public int playerId;
    public uint playerUin;
    public short playerStatus;
    public short tableId;
    public short seatId;
    public short nNickLen;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] Nick;
        
    public short nHeadUrlLen;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] HeadUrl;
    
    /// <summary>
    /// With Pack = 1, llMoney starts unaligned at offset 338.
    /// </summary>
    public long llMoney;
    public long llscore;
    public byte gender;
        
        /// <summary>
        /// One byte each via I1, at offsets 355 and 356.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool isVip;
        
        [MarshalAs(UnmanagedType.I1)]
        public bool isSVip;
    public uint nAccountType;
    public int nClientType;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szOpenId;
}
}
