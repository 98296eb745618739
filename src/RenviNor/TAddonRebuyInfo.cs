/*
 * Unpadded layout of sixteen four-byte fields, 64 bytes in all: seven addon values, seven rebuy
 * values, then two money-type ints.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TAddonRebuyInfo
    {
        public int iAddonMaxTimes;
        public int iAddonLeftTimes;
        public int iAddonCostMoney;
        /// <summary>
        /// This field and iAddonDieoutPointBeg are uint among int neighbours; both are four bytes,
        /// so only their interpretation differs, not the offsets.
        /// </summary>
        public uint iAddonyGetPoint;
        public uint iAddonDieoutPointBeg;
        public int iAddonDieoutPointEnd;
        public int iAddWaitTime;

        public int iRebuyMaxTimes;
        public int iRebuyLeftTimes;
        public uint iRebuyCostMoney;

        public uint iRebuyGetPoint;
        public int iRebuyDieoutPointBeg;
        public int iRebuyDieoutPointEnd;
        public int iRebuyWaitTime;

        public int iAddOnMoneyType;
        public int iRebuyMoneyType;
    }
}
