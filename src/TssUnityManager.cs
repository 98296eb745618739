/*
 * Creates one persistent GameObject hosting this component on first access to Instance, and passes
 * login details and foreground or background state to TssSdk. Once a minute, but only after
 * Initialize has run, it reads a report block from native memory and copies its bytes into a
 * request with the logged-in account's open ID and nickname. It sends that request through the
 * TSDK wrapper from GameManager, then frees the block. Replies with the matching message ID go
 * back into TssSdk through a handler registered in Initialize. Exceptions in the periodic step are
 * caught and ignored.
 */
using Apollo;
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public sealed class TssUnityManager : MonoBehaviour
{
    /// <summary>
    /// GUEST, or any value other than QQ and WECHAT, makes OnLogin return without setting user
    /// info.
    /// </summary>
    public enum PLATFORM
    {
        QQ = 1,
        WECHAT = 2,
        GUEST = 5,
    }

    private const uint TssGameCode = 2054;
    /// <summary>
    /// Seconds between report polls, passed to InvokeRepeating in Start.
    /// </summary>
    private const float Interval = 60.0f;

    private bool _already_initialized = false;
    
    /// <summary>
    /// Separate from _instance, so after OnApplicationQuit sets _instance to null, Instance returns
    /// null rather than creating a new object.
    /// </summary>
    private static bool _already_created = false;
    private static TssUnityManager _instance;
    
    public static TssUnityManager Instance
    {
        get
        {
            if (!_already_created)
            {
                // DontDestroyOnLoad keeps this object, and with it the repeating timer, alive
                // across scene loads.
                GameObject go = new GameObject("TssUnityManager");
                _instance = go.AddComponent<TssUnityManager>();
				UnityEngine.Object.DontDestroyOnLoad(go);
                _already_created = true;
            }
            return _instance;
        }
    }
    
    public void OnLogin(PLATFORM platform, string openId)
    {
        TssSdk.EENTRYID entry_id;
        string channel_id;

        switch (platform)
        {
            case PLATFORM.QQ:
                entry_id = TssSdk.EENTRYID.ENTRY_ID_QQ;
                channel_id = "YOUR_QQ_APP_ID";
                break;
            case PLATFORM.WECHAT:
                entry_id = TssSdk.EENTRYID.ENTRY_ID_MM;
                channel_id = "YOUR_WECHAT_APP_ID";
                break;
            default:
                return;
        }

        TssSdk.TssSdkSetUserInfoEx(entry_id, openId, channel_id, 0, string.Empty);
        Logger.Log(string.Format("TSS: SetUserInfo. ({0}, {1}, {2})", Enum.GetName(typeof(PLATFORM), entry_id), openId, channel_id));
    }

    public void Initialize()
    {
        // A repeated call does nothing, so the SDK start and callback registration happen once per
        // component.
        if (!_already_initialized)
        {
            TssSdk.TssSdkInit(TssGameCode);
            RegisterTSDKCallback();
            Logger.Log(string.Format("TSS: Initialized. (game: {0})", TssGameCode));
            _already_initialized = true;
        }
    }

    private void Awake()
    {
        _already_initialized = false;
    }

    void Start()
    {
        // The first poll runs immediately, with delay 0, and then every Interval seconds; the
        // method is found by its name, so renaming OnTssInterval stops the polling.
        InvokeRepeating("OnTssInterval", 0, Interval);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Logger.Log("TSS: Application paused.");
            TssSdk.TssSdkSetGameStatus(TssSdk.EGAMESTATUS.GAME_STATUS_BACKEND);
        }
        else
        {
            Logger.Log("TSS: Application restored.");
            TssSdk.TssSdkSetGameStatus(TssSdk.EGAMESTATUS.GAME_STATUS_FRONTEND);
        }
    }

    void OnApplicationQuit()
    {
        _instance = null;
    }

    void OnTssInterval()
    {
        try
        {
            if (!_already_initialized)
            {
                return;
            }

            IntPtr data = TssSdk.tss_get_report_data();
            // A zero pointer means there is no pending report to send.
            if (data == IntPtr.Zero)
            {
                return;
            }

            TssSdk.AntiDataInfo anti_data = new TssSdk.AntiDataInfo();
            // The block holds a 2-byte length at offset 0 and a pointer packed right after it at
            // offset 2, 8 bytes wide in a 64-bit process and 4 in a 32-bit one.
            if (TssSdk.Is64bit())
            {
                short anti_data_len = Marshal.ReadInt16(data, 0);
                long anti_data_ptr = Marshal.ReadInt64(data, 2);
                // Reinterpreting the short as ushort allows lengths up to 65535.
                anti_data.anti_data_len = (ushort)anti_data_len;
                anti_data.anti_data = new IntPtr(anti_data_ptr);
            }
            else if (TssSdk.Is32bit())
            {
                short anti_data_len = Marshal.ReadInt16(data, 0);
                int anti_data_ptr = Marshal.ReadInt32(data, 2);
                anti_data.anti_data_len = (ushort)anti_data_len;
                anti_data.anti_data = new IntPtr(anti_data_ptr);
            }
            else
            {
                return;
            }

            // 发送消息
            RenviNor.U2TMsgSafeSDKData req = new RenviNor.U2TMsgSafeSDKData();
            req.cmdId = (short)RenviNor.UnityToTSDK.MSG_ID_U2T_MSG_SAFE_SDKDATA_REQ;

            var account = LoginManager.GetAccountInfo(false);
            // Without an account, nothing is sent on this tick.
            if (account == null) {
                return;
            }
            req.openID      = TSDKWrapper.GetBytes(account.OpenId, 256);
            req.nickName    = TSDKWrapper.GetBytes(LocalStorage.NickString, 256);
            // Wechat accounts get type 1, and every other platform gets 0.
            if (account.Platform == ApolloPlatform.Wechat) {
                req.accountType = 1;
            } else {
                req.accountType = 0;
            }
            req.appId = (int)TssGameCode;
            req.gameId = 243;
            req.operationType = 3;
            req.data = new byte[10240];
            // Copies exactly anti_data_len bytes to the start of the 10240-byte buffer, and
            // dataLength records how many of them are used.
            Marshal.Copy(anti_data.anti_data, req.data, 0, anti_data.anti_data_len);
            req.dataLength = (short)anti_data.anti_data_len;

            TSDKWrapper tsdk = GameManager.GetTsdkManager();
            tsdk.OnRenviNor(req);

            // Reached only when every earlier step succeeds without returning early or throwing.
            TssSdk.tss_del_report_data(data);
        }
        catch (Exception)
        {
        }
        
    }
    /// <summary>
    /// Static, so the handler delegate is built once and the same instance is reused by later
    /// registrations.
    /// </summary>
    private static TSDKWrapper.TSDKHandler<RenviNor.T2UMsgSafeSDKData> blc;
    private void RegisterTSDKCallback()
    {
        TSDKWrapper tsdk = GameManager.GetTsdkManager();
        
        RenviNor.TSDKToUnity msg_id = RenviNor.TSDKToUnity.MSG_ID_T2U_MSG_SAFE_SDKDATA_RSP;
        bool ans = false;
        if(blc == null)
        {
            blc = new TSDKWrapper.TSDKHandler<RenviNor.T2UMsgSafeSDKData>((msg_id1, message) => {
                // Feeds the reply's bytes and length back to the SDK; the message ID parameter is
                // not used.
                TssSdk.TssSdkRcvAntiData(message.data, (ushort)message.dataLength);
            });
        }
        tsdk.RegisterMessageHandler<RenviNor.T2UMsgSafeSDKData>(msg_id, ans, blc);
    }
}
