// Stand-in for the TSS anti-cheat SDK (native vendor code, not available). It accepts every call
// and has nothing to report: tss_get_report_data always answers no data.
using System;

public static class TssSdk
{
    public enum EENTRYID
    {
        ENTRY_ID_QZONE = 1,
        ENTRY_ID_MM = 2,
        ENTRY_ID_QQ = 3,
    }

    public enum EGAMESTATUS
    {
        GAME_STATUS_FRONTEND = 1,
        GAME_STATUS_BACKEND = 2,
    }

    public struct AntiDataInfo
    {
        public ushort anti_data_len;
        public IntPtr anti_data;
    }

    public static void TssSdkInit(uint gameId)
    {
    }

    public static void TssSdkSetUserInfoEx(EENTRYID entryId, string uin, string appId, uint worldId, string roleId)
    {
    }

    public static void TssSdkSetGameStatus(EGAMESTATUS gameStatus)
    {
    }

    public static void TssSdkRcvAntiData(byte[] data, ushort length)
    {
    }

    public static IntPtr tss_get_report_data()
    {
        return IntPtr.Zero;
    }

    public static void tss_del_report_data(IntPtr info)
    {
    }

    public static bool Is64bit()
    {
        return IntPtr.Size == 8;
    }

    public static bool Is32bit()
    {
        return IntPtr.Size == 4;
    }
}
