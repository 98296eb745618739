/*
 * Unpadded 28-byte record of seven int fields; their declared order fixes each field's byte
 * offset.
 */
using System.Runtime.InteropServices;

namespace RenviNor
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TLuckMissionInfo
    {
        public int iActivityID;
        public int iMissionId;
        public int iTotalCount;
        public int iUsedCount;
        public int iMaxCount;
        public int iCurrentProgress;
        public int iTargetProgress;
    }
}
