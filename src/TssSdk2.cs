/*
 * Wraps calls into a native library: setup with a game id and key, passing the user's account and
 * role ids, switching a front/back option, and an emulator query. Tp2GetEmulatorName sends a
 * pipe-separated request through the ioctl entry point. It reads a native record made of a length
 * and a data pointer, copies the bytes out, frees the record, and parses key=value pairs from the
 * text. The integer results of the init, user-info and option calls are discarded.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Text;

public static class TssSdk2
{
    /// <summary>
    /// Request number given to tp2_sdk_ioctl by Tp2GetEmulatorName.
    /// </summary>
    private const int TssSdkCmd_IsEmulator = 10;

    [DllImport("tersafe", EntryPoint = "tp2_sdk_init_ex")]
    private static extern int tp2_sdk_init_ex(int gameId, string appKey);

    [DllImport("tersafe", EntryPoint = "tp2_setuserinfo")]
    private static extern int tp2_setuserinfo(int accountType, int worldId, string openId, string roleId);

    [DllImport("tersafe", EntryPoint = "tp2_setoptions")]
    private static extern int tp2_setoptions(int options);

    [DllImport("tersafe", EntryPoint = "tp2_sdk_ioctl")]
    private static extern IntPtr tp2_sdk_ioctl(int request, string param);

    [DllImport("tersafe", EntryPoint = "tp2_free_anti_data")]
    private static extern int tp2_free_anti_data(IntPtr info);
    

    public static void Tp2SdkInitEx(int gameId, string appKey)
    {
        tp2_sdk_init_ex(gameId, appKey);
    }

    public static void Tp2UserLogin(int account_type, int world_id, string open_id, string role_id)
    {
        tp2_setuserinfo(account_type,world_id, open_id,role_id);
    }

    /// <summary>
    /// Only FRONTEND and BACKEND map to an option value; any other status makes no native call.
    /// </summary>
    public static void Tp2SetGamestatus(Tp2GameStatus status)
    {
        switch (status)
        {
            case Tp2GameStatus.FRONTEND:
                tp2_setoptions(0x00001000);
                break;

            case Tp2GameStatus.BACKEND:
                tp2_setoptions(0x00002000);
                break;
        }
    }

    /// <summary>
    /// With persistentDataPath "/data/app" and wait true, the request is
    /// "files_dir=/data/app|wait=1". Returns null if the native call returns a null pointer or the
    /// reply has no emulator_name pair.
    /// </summary>
    public static string Tp2GetEmulatorName(bool wait)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("files_dir=");
        sb.Append(Application.persistentDataPath);
        sb.Append("|wait=");
        if (wait)
        {
            sb.Append("1");
        }
        else
        {
            sb.Append("0");
        }

        IntPtr ptr = tp2_sdk_ioctl(TssSdkCmd_IsEmulator, sb.ToString());
        if (ptr == IntPtr.Zero)
        {
            return null;
        }
        TssSdk.AntiDataInfo antiData = new TssSdk.AntiDataInfo();
        // The record holds a 16-bit length at byte 0 and a pointer at byte 2. The length is read
        // as Int16 and cast to ushort, so 0xFFFF becomes 65535 rather than -1.
        antiData.anti_data_len = (ushort)Marshal.ReadInt16(ptr, 0);
        antiData.anti_data = ReadIntPtr(ptr, 2);

        byte[] data = new byte[antiData.anti_data_len];
        Marshal.Copy(antiData.anti_data, data, 0, antiData.anti_data_len);
        // The record is freed only after the bytes are copied, because anti_data points into that
        // native memory.
        tp2_free_anti_data(ptr);

        string emulator_name = null;
        // A reply of "a=1|emulator_name=X" yields "X". A later emulator_name pair overwrites an
        // earlier one. Pieces without '=' are skipped, and text after a second '=' is dropped.
        string result = System.Text.Encoding.ASCII.GetString(data);
        string[] tmpStr = result.Split(new char[] { '|' });
        foreach (string tmp in tmpStr)
        {
            string[] kvs = tmp.Split(new char[] { '=' });
            if (kvs.Length >= 2)
            {
                string key = kvs[0];
                string value = kvs[1];
                if (string.Compare(key, "emulator_name") == 0)
                {
                    emulator_name = value;
                }
            }
        }
        return emulator_name;
    }

    /// <summary>
    /// Reads 8 bytes when TssSdk.Is64bit is true and 4 otherwise, then turns the result into an
    /// IntPtr.
    /// </summary>
    private static IntPtr ReadIntPtr(IntPtr addr, int off)
    {
        IntPtr ret = IntPtr.Zero;
        if (TssSdk.Is64bit())
        {
            Int64 value = Marshal.ReadInt64(addr, off);
            ret = new IntPtr(value);
        }
        else
        {
            Int32 value = Marshal.ReadInt32(addr, off);
            ret = new IntPtr(value);
        }
        return ret;
    }
}
