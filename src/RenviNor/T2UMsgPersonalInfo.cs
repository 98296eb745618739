/*
 * Packed 1,090-byte player profile record; with Pack = 1 the long credit sits at offset 4, and
 * every later field follows it with no padding.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct T2UMsgPersonalInfo
{
    public uint uin;
    public long credit;
    public float winrate;

        /// <summary>
        /// Fixed 1,024-byte raw buffer; unlike other buffers here, no length field sits beside it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] title_raw;
    public int game_count;
    public int relationship;
    public int Charm;
    public int CharmToday;
    public int CharmLevel;
    public int AddCharmLimit;
    public int GoldPrizeNum;
    public int SilverPrizeNum;
    public int CopperPrizeNum;
    public int MasterPoint;
    public short nCardLevel;
    public short nLifeStar;
    public short nRoundCount;
    public int iTonGuanCount;
}
}
