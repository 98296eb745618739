using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Debug = UnityEngine.Debug;
using Apollo;
using System.Net.NetworkInformation;
using System.Xml;
using System.Xml.Serialization;
using MiniJSON;

using ZalnoMex;
using System.Security.Cryptography;
using System.Threading;
using ValviDor.Model;

public class TSDKWrapper : MonoBehaviour
{
    // tsdk callback delegate type
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnRenviNorCallBackDelegate(int lLen, int cCmdId, System.IntPtr pDataBuf);

    public delegate void TSDKHandler<T>(int ILen, T message); 
    private const int MAX_GAMEMESSAGE_LENGTH = 1024;
    private bool initialized = false;

    // tsdk api, will call unity delegate function
    [DllImport("UnityAdapter_shared", CallingConvention = CallingConvention.Cdecl)]
    public static extern void InitCallBackFunc(OnRenviNorCallBackDelegate OnRenviNorCallBackFunc, System.IntPtr pDataBuf);

    //tsdk api, sync update routine, like mono's update()
    [DllImport("UnityAdapter_shared", CallingConvention = CallingConvention.Cdecl)]
    public static extern int UpdateFrame(float dt);

    // tsdk api, unity call tsdk api

    [DllImport("UnityAdapter_shared", CallingConvention = CallingConvention.Cdecl)]
    private static extern int OnRenviNor(int lLen, System.IntPtr pDataBuf);

    // api interface dispatcher, we will use this instead of message call back
    public void RegisterMessageHandler<T>(RenviNor.TSDKToUnity cCmdId, bool useOnce, TSDKHandler<T> onSuccess)
    {
        AddMessageHandler(cCmdId, useOnce, onSuccess, null, 0);
    }

    public void RegisterMessageHandler(RenviNor.TSDKToUnity cCmdId, bool useOnce, System.Action onSuccess)
    {
        AddMessageHandler(cCmdId, useOnce, onSuccess, null);
    }
    //Registering message handler with a time 
    public void RegisterMessageHandlerWithTimeLimit<T>(RenviNor.TSDKToUnity cCmdId, TSDKHandler<T> onSuccess, Action onFail, int exceedTime = 8)
    {
        AddMessageHandler(cCmdId, true, onSuccess, onFail, exceedTime);
    }
    public void RegisterMessageHandlerWithTimeLimit(RenviNor.TSDKToUnity cCmdId, System.Action onSuccess, Action onFail, int exceedTime = 8)
    {
        AddMessageHandler(cCmdId, true, onSuccess, onFail, exceedTime);
    }
    private class HandlerEntry
    {
        public System.Action<int, System.IntPtr> OnSuccess { get; set; }
        public System.Action OnFail { get; set; }
        public bool Sync { get; set; }
        public float LeftSeconds { get; set; }
    }

    private Dictionary<RenviNor.TSDKToUnity, HandlerEntry> handlers =
        new Dictionary<RenviNor.TSDKToUnity, HandlerEntry>();

    private static int currentUniqueID = 1; 


    private void AddMessageHandler<T>(RenviNor.TSDKToUnity cCmdId, bool useOnce, TSDKHandler<T> onSuccess, System.Action onFail, int exceedTime)
    {
        UnRegisterMessageHandler(cCmdId);//remove the old message if exist
        if (Application.internetReachability == NetworkReachability.NotReachable && onFail != null)
        {
            onFail();
        }
        else
        {
            handlersToAdd.Add(cCmdId, new HandlerEntry()
            {        
                OnSuccess = (x, y) =>
                {             
                    T message = (T)Marshal.PtrToStructure(y, typeof(T));                   
                    onSuccess(x, message);
                },
                OnFail = onFail,
                Sync = useOnce, 
                LeftSeconds = exceedTime
            });
        }
    }

    private void AddMessageHandler(RenviNor.TSDKToUnity cCmdId, bool useOnce,  System.Action onSuccess, System.Action onFail = null, int exceedTime = 8)
    {
        UnRegisterMessageHandler(cCmdId);//remove the old message if exist
        if (Application.internetReachability == NetworkReachability.NotReachable && onFail != null)
        {
            onFail();
        }
        else
        {
            handlersToAdd.Add(cCmdId, new HandlerEntry()
            {
                OnSuccess = (x,y) =>
                {
                    onSuccess();
                },
                OnFail = onFail,
                Sync = useOnce,
                LeftSeconds = exceedTime
            });
        }
    }
    private List<RenviNor.TSDKToUnity> handlersToDelete = new List<RenviNor.TSDKToUnity>();
    private Dictionary<RenviNor.TSDKToUnity, HandlerEntry> handlersToAdd =
        new Dictionary<RenviNor.TSDKToUnity, HandlerEntry>();


    public static int NextUniqueID
    {
        get { return currentUniqueID++; }
    }
    public void UnRegisterMessageHandler(RenviNor.TSDKToUnity cCmdId)
    {
        handlersToDelete.Add(cCmdId);
        handlersToAdd.Remove(cCmdId);// Remove cCmdId from RegisterHandlers
    }

    public int OnRenviNor(object message)
    {
        int cbSize = Marshal.SizeOf(message);

        System.IntPtr pBuffer = Marshal.AllocHGlobal(cbSize);
        Marshal.StructureToPtr(message, pBuffer, false);
        int iResult = OnRenviNor(cbSize, pBuffer);
        Marshal.FreeHGlobal(pBuffer);

        return iResult;
    }

    //void function(int iCmd, int len, byte* buf)
    private void DispatchRenviNor(int lLen, int cCmdId, System.IntPtr pDataBuf)
    {
        RenviNor.TSDKToUnity cmd = (RenviNor.TSDKToUnity)cCmdId;  
        if (handlers.ContainsKey(cmd))
        {
            HandlerEntry handler = handlers[cmd];
            if (handler.Sync)
            { 
                try
                {
                    handler.OnSuccess(lLen, pDataBuf);
                }
                catch
                {
                }
                UnRegisterMessageHandler(cmd);
            }
            else
            {
                try
                {
                    handler.OnSuccess(lLen, pDataBuf);
                }
                catch
                {
                }              
            }
        }
        else
        {
            foreach (KeyValuePair<RenviNor.TSDKToUnity, HandlerEntry> temp in handlersToAdd)
            {
                if (temp.Key == cmd)
                {//Find cCmdId corresponding handler,execute callback
                    if (temp.Value.Sync)
                    {
                        handlersToAdd.Remove(temp.Key);
                    }
                    try
                    {
                        temp.Value.OnSuccess(lLen, pDataBuf);
                    }
                    catch (Exception e)
                    {
                        Logger.Log("DispatchRenviNor  cCmdId = {0} Exception = {1}", cCmdId, e.Message);
                    }
                    break;
                }
            }           
        }
    }

    public static byte[] GetBytes(string str, int targetArraySize)
    {
        if (str == null)
        {
            str = string.Empty;
        }
        byte[] targetArray = new byte[targetArraySize];
        Encoding.UTF8.GetBytes(str + "\0", 0, str.Length + 1, targetArray, 0);
        return targetArray;
    }

    public static byte[] GetBytes(string str, int targetArraySize, Encoding encoding)
    {
        byte[] targetArray = new byte[targetArraySize];
        encoding.GetBytes(str + "\0", 0, str.Length + 1, targetArray, 0);
        return targetArray;
    }

    public static string GetString(byte[] arr, int startIndex=0)
    {
        if (arr == null)
            return string.Empty;
        int len = 0;
        for(; len !=arr.Length; len ++)
        {
            if (arr[len] == 0)
                break;
        }
       
        return Encoding.UTF8.GetString(arr, startIndex, len);
    }

    public static string GetString(byte[] arr, int length, int startIndex = 0)
    {
        return Encoding.UTF8.GetString(arr, startIndex, length);
    }

    void Awake()
    {
        RenviNor.U2TMsgInitialize cmd;
        cmd.cmdId = (int)RenviNor.UnityToTSDK.MsgInitialize;
        cmd.gameId = ValviDorPublicDefine.GAMEID;
        cmd.ver = GetBytes(GameManager.Version, 32);

        int nSize = Marshal.SizeOf(cmd);
        System.IntPtr pBuffer = Marshal.AllocHGlobal(nSize);
        Marshal.StructureToPtr(cmd, pBuffer, false);
        InitCallBackFunc(renviNorCallBack, pBuffer);
        int iResult = OnRenviNor(nSize, pBuffer);
        Marshal.FreeHGlobal(pBuffer);
        initialized = true;

        RenviNor.U2TMsgCommon cmdCityInfo;
        cmdCityInfo.cmdId = (int)RenviNor.UnityToTSDK.ReqSanGuoPlatform;
        OnRenviNor(cmdCityInfo);

        RenviNor.U2TMsgSetAppInfo cmdSetAppInfo;
        cmdSetAppInfo.cmdId = (int)RenviNor.UnityToTSDK.MsgSetAppInfo;
        string pf;
#if UNITY_IOS
        pf = "IOS";
#else
        pf = "Android";
#endif
        cmdSetAppInfo.platform = GetBytes(pf, 128);
        cmdSetAppInfo.version = GetBytes(GameManager.Version, 128);
        OnRenviNor(cmdSetAppInfo);
    }

    private static readonly OnRenviNorCallBackDelegate renviNorCallBack = DispatchRenviNorWrapper;

    [Apollo.MonoPInvokeCallback(typeof(OnRenviNorCallBackDelegate))]
    private static void DispatchRenviNorWrapper(int lLen, int cCmdId, System.IntPtr pDataBuf)
    {
        GameManager.GetTsdkManager().DispatchRenviNor(lLen, cCmdId, pDataBuf);
    } 

    void UpdateTimerWrapper()
    {
    }

    void Update()
    {
        //execute the callback if exist 
        if (initialized)
        {
            UpdateFrame(Time.deltaTime);
        }
        
         //Remove the handlers marked for deletion
        foreach (RenviNor.TSDKToUnity s in handlersToDelete)
        {
            handlers.Remove(s);
        }
        handlersToDelete.Clear();
        foreach (KeyValuePair<RenviNor.TSDKToUnity, HandlerEntry> handler in handlersToAdd)
        {
            if (handler.Value != null)
            {                           
                handlers.Add(handler.Key, handler.Value);
            }
        }

        handlersToAdd.Clear();

        //Execute the callback if the handler exceed the time.
        foreach (KeyValuePair<RenviNor.TSDKToUnity, HandlerEntry> handler in handlers)
        {
            var entry = handler.Value;
            if (entry != null && entry.OnFail != null)
            {
                entry.LeftSeconds -= Time.deltaTime;
                if (entry.LeftSeconds <= 0)
                {
                    try
                    {
                        entry.OnFail();
                    }
                    catch
                    { 
                    }
                    UnRegisterMessageHandler(handler.Key);           
                }
            }
        }
    }

    //down keep sync with tsdk_adapter.h
    public void ResetTSDK(bool platformLogout)//platformLogout:Cache logout is a local operation，reset the TSDK
    {
        Logger.Log("ResetTSDK:platformLogout=" + platformLogout);
        RenviNor.U2TMsgReset cmd;
        cmd.cmdId = (int)RenviNor.UnityToTSDK.MsgReset;
        cmd.bPlatformLogout = platformLogout;
        OnRenviNor(cmd);
    }

    public bool IsConnectNetwork()
    {
        bool isConnentNetWork = false;
        switch ((NetWorkApnType)LocalStorage.CurrentApn)
        {
            case NetWorkApnType.E_APN_2G:
            case NetWorkApnType.E_APN_3G:
            case NetWorkApnType.E_APN_4G:
                isConnentNetWork = true;
                break;
            case NetWorkApnType.E_APN_WIFI:
            case NetWorkApnType.E_APN_UNKNOWN:
                isConnentNetWork = true;
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    isConnentNetWork = false;
                }
                break;
            case NetWorkApnType.E_APN_UNREACHABLE:
                isConnentNetWork = false;
                break;
        }

        Logger.Log("Application.internetReachability = " + Application.internetReachability + ", LocalStorage.CurrentApn = " + LocalStorage.CurrentApn + ", isConnentNetWork = " + isConnentNetWork);

        return isConnentNetWork;
    }

    public void PrepareLoginHandler()
    {
        //online apn change notify
        RenviNor.TSDKToUnity message = RenviNor.TSDKToUnity.NotifyNetworkChange;
        RegisterMessageHandler<RenviNor.T2UNetworkChange>(message, false, (x, port) =>
        {
            Logger.Log("NetworkChange:" + port.currentApn);
            LocalStorage.CurrentApn = port.currentApn;
            int port1 = port.currentApn;
            EventCenter.RaiseEvent(EventID.Event_NetworkChange, port1);
        });

 
        message = RenviNor.TSDKToUnity.NotifyNetworkPingTime;
        RegisterMessageHandler<RenviNor.T2UNetworkPingTime>(message, false, (x, port) =>
        {
            Logger.Log("NotifyNetworkPingTime y.status={0},y.time={1}", port.status, port.time);
            LocalStorage.networkStrength = Mathf.Clamp(port.status, 1, 4);
            LocalStorage.networkDelayTime = port.time;
        });

        //login uin callback
        RegisterMessageHandler<RenviNor.T2UMsgSetLoginUin>(RenviNor.TSDKToUnity.NotifyLoginUin, true,
        (x, loginResponse) =>
        {
            Logger.Log("NotifyLoginUin:" + loginResponse.loginUin);

            LocalStorage.Uin = loginResponse.loginUin;

            if (LoginManager.CurrentPlatform == ApolloPlatform.Guest)
            {
                LocalStorage.NickString = "V" + LocalStorage.Uin;
            }

#if UNITY_IOS
			UnityEngine.iPhone.SetNoBackupFlag(Application.persistentDataPath);
#elif UNITY_ANDROID
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            LocalStorage.bRegisterPush = jo.Call<bool>("registerPush", string.Empty + LocalStorage.Uin);
			Logger.Log("registerPush:" + LocalStorage.Uin);
#endif
            LocalStorage.isSerConnect = true;
            
            RegisterRefreshTokenCallBack();
        });

        // self info callback
        message = RenviNor.TSDKToUnity.OnNotifySelfInfo;
        RegisterMessageHandler<RenviNor.T2UMsgSelfInfo>(message, true, (x, self) =>
        {
            LocalStorage.SelfInfo = self;
        });

        //user is Punished Err message
        message = RenviNor.TSDKToUnity.NotifyForcedVerifyShowTips;
        RegisterMessageHandler<RenviNor.T2UMsgForcedVerifyShowTips>(message, true, (x, onlineNumber) =>
        {
            LocalStorage.PunishExpiredMsg = onlineNumber;
        });

        //online number callback
        message = RenviNor.TSDKToUnity.RspOnlineNumber;
        RegisterMessageHandler<RenviNor.T2UMsgOnlineNumber>(message, false, (x, response) =>
        {
            for (int i = 0; i < response.sceneNum; i++)
            {
                var one = response.onlineInfo[i];
                SceneOnlineNum.SetOnlineNumber((uint)one.sceneID, one.onlineNum);
            }
        });

        //money callback
        message = RenviNor.TSDKToUnity.RspQueryMoney;
        RegisterMessageHandler<RenviNor.T2UMsgQueryMoney>(message, false, (x, moneyResponse) =>
        {
            Logger.Log("  init  xxxx --- SET VALUE success = {0} money = {1} queryFlag = {2}", moneyResponse.success, moneyResponse.money, moneyResponse.queryFlag);
            if (moneyResponse.success)
            {
                if (moneyResponse.queryFlag == 1)
                {
                    LocalStorage.Coin = moneyResponse.money;//coin
                }
                else if (moneyResponse.queryFlag == 2)
                {
                    LocalStorage.Diamond = moneyResponse.money;//diamond
                }
            }
        });

        message = RenviNor.TSDKToUnity.RspGameLoginEnd;

        Logger.Log("PrepareLoginHandler RegisterMessageHandlerWithTimeLimit:" + DateTime.Now.ToString());
        RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgGameLoginEnd>(message, (len, endResponse) =>
        {
            EventCenter.RaiseEvent(EventID.Event_LoginEvent, endResponse.nResult);
            if (endResponse.nResult != 0)
            {
                ResetTSDK(true);
                return;
            }


            //TSS初始化
            ApolloAccountInfo info = LoginManager.GetAccountInfo(false);

            if (info == null)
            { 
                Alert.ShowLoginTokenExpiredAlert();
                return;
            }

            Logger.Log(string.Format("TSS: gameUin = {0}", LocalStorage.Uin));

            if (info.Platform == ApolloPlatform.QQ)
            {   
                TssUnityManager.Instance.OnLogin(TssUnityManager.PLATFORM.QQ, info.OpenId);
            }
            else if (info.Platform == ApolloPlatform.Wechat)
            {
                TssUnityManager.Instance.OnLogin(TssUnityManager.PLATFORM.WECHAT, info.OpenId);
            }
            else if (info.Platform == ApolloPlatform.Guest)
            {
                TssUnityManager.Instance.OnLogin(TssUnityManager.PLATFORM.GUEST, info.OpenId);
            }

            ConfigProvider.OnConfigFileReloaded += OnConfigReload;
            StartCoroutine("PrepareConfigAndEnter");
        }, PrepareLoginFailed, 30);//time out set it to 30 senconds

        UnRegisterRefreshTokenCallBack();
    }
    public void PrepareLoginFailed()
    {
        Logger.Log("PrepareLoginFailed:" + DateTime.Now.ToString());
        ResetTSDK(false);

        EventCenter.RaiseEvent(EventID.Event_LoginEvent, ApolloResult.Timeout);
    }



    //when login success,load the config file which the value dont't defined
    public IEnumerator PrepareConfigAndEnter()
    {
        yield return StartCoroutine(GameManager.GetConfigManager()
                                               .PrepareConfigFile());

        OtherMsgCenter otherMsgCenter = OtherMsgCenter.Instance;
        LocalStorage.CanShowQuickStatrtButton = true;
        RequestIsGuide();
        yield return StartCoroutine(this.LoadLastSkinInfo());
    }

    private IEnumerator LoadLastSkinInfo()
    {
        string _url = string.Empty;
        string _fileName = "Platform_Mobile/SceneSkin_SC/";
        string key = SkinBrowser._CurrentSceneSkinIDKey;
        if (PlayerPrefsHelper.HasKey(key))
        {
            string skinString = PlayerPrefsHelper.GetString(key, string.Empty);

            string[] splits = skinString.Split('&');//[iconUrl,skinID,spriteName,atlasPath]
            int skinID = int.Parse(splits[1]);
            if (skinID != SkinBrowser.defaultSceneSkinID
                && splits.Length > 3
                && !LocalStorage.IsUsingDefaultSkin)
            {
                _fileName = splits[2];
                _url = splits[3];
                yield return StartCoroutine(
                    ImageProvider.Instance.LoadSkinItemImage(null, _fileName, _url));
            }
            else
            {
                yield return null;
            }
        }
        yield return null;
    }



    void OnConfigReload(string filename, ushort stuffID)
    {
        if (GameManager.GetConfigManager().IsAllDownload())
        {
            ConfigProvider.OnConfigFileReloaded -= OnConfigReload;
            GetRealNameFlag(res => { ToolScene.LoadSceneAnsy(SceneNames.XuanChang, false); });

            //get the shopping mall time interval
            PayWrapper payWrapper = PayWrapper.Instance;
            TipTimeConfig[] shoppingTimeInterval = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().ShopTime;
            LocalStorage.ShopPopTips = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().ShopTip.str;
            if (shoppingTimeInterval.Length >= 2)
            {
                TipTimeConfig aShoppingTimeInterval = shoppingTimeInterval[0];
                TipTimeConfig bShoppingTimeInterval = shoppingTimeInterval[1];
                DateTime startTime  = new DateTime(aShoppingTimeInterval.year, aShoppingTimeInterval.month, aShoppingTimeInterval.day, aShoppingTimeInterval.hour, aShoppingTimeInterval.minute, 0);
                DateTime endTime = new DateTime(bShoppingTimeInterval.year, bShoppingTimeInterval.month, bShoppingTimeInterval.day, bShoppingTimeInterval.hour, bShoppingTimeInterval.minute, 0);
                DateTime dt = LocalStorage.ToServerTime(DateTime.Now);
                long nowTimeTicks = dt.Ticks;
                Logger.Log("class:Shop======starTime = {0}  endTime = {1}  nowTimeTicks = {2}" , startTime.Ticks , endTime.Ticks , nowTimeTicks);

                if (nowTimeTicks > startTime.Ticks && nowTimeTicks < endTime.Ticks)
                {
                    LocalStorage.ShowShopPop = true;
                }
                else
                {
                    LocalStorage.ShowShopPop = false;
                }
            }


            TipTimeConfig[] buyDiamondInterval = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().BuyDiamondTime;
            LocalStorage.BuyDiamondTips = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().BuyDiamondTip.str;
            if (buyDiamondInterval.Length >= 2)
            {
                TipTimeConfig aBuyDiamondInterval = buyDiamondInterval[0];
                TipTimeConfig bBuyDiamondInterval = buyDiamondInterval[1];
                DateTime startTime = new DateTime(aBuyDiamondInterval.year, aBuyDiamondInterval.month, aBuyDiamondInterval.day, aBuyDiamondInterval.hour, aBuyDiamondInterval.minute, 0);
                DateTime endTime = new DateTime(bBuyDiamondInterval.year, bBuyDiamondInterval.month, bBuyDiamondInterval.day, bBuyDiamondInterval.hour, bBuyDiamondInterval.minute, 0);
                long nowTimeTicks = LocalStorage.ToServerTime(DateTime.Now).Ticks;
                Logger.Log("class:buyDiamond======starTime={0} endTime = {1} nowTimeTicks = {2}", startTime.Ticks, endTime.Ticks, nowTimeTicks);

                if (nowTimeTicks > startTime.Ticks && nowTimeTicks < endTime.Ticks)
                {
                    LocalStorage.ShowBuyDiamondPop = true;
                }
                else
                {
                    LocalStorage.ShowBuyDiamondPop = false;
                }
            }
        }
    }

    private void UnRegisterRefreshTokenCallBack()
    {
        IApolloAccountService accountService = IApollo.Instance.GetAccountService();

        if (accountService==null)
        {
            Logger.Log("[Token]UnRegisterRefreshTokenCallBack: accountService is null.");
            return;
        }
        accountService.LoginEvent -= OnRefreshLoginEvent;
        Logger.Log("[Token]UnRegisterRefreshTokenCallBack success.");

    }
    private void RegisterRefreshTokenCallBack()
    {
        
        IApolloAccountService accountService = IApollo.Instance.GetAccountService();
        if (accountService == null)
        {
            Logger.Log("[Token]RegisterRefreshTokenCallBack: accountService is null.");
            return;
        }
        accountService.LoginEvent += OnRefreshLoginEvent;
        Logger.Log("[Token]RegisterRefreshTokenCallBack success.");
    }

    public void OnRefreshLoginEvent(ApolloResult result, ApolloAccountInfo accountInfo)
    {
        Logger.Log("[Token]OnRefreshLoginEvent result = "+result.ToString());
        if (result == ApolloResult.Success && accountInfo.Platform == ApolloPlatform.Wechat)
        {
            RefreshTSDKAccessToken(accountInfo);
        }
    }

    private void RefreshTSDKAccessToken(ApolloAccountInfo accountInfo)
    {
        Logger.Log("[Token]RefreshTSDKAccessToken");
        string accessToken = accountInfo.GetToken(ApolloTokenType.Access).Value;
        string pf = accountInfo.Pf;
        string pfKey = accountInfo.PfKey;
        string payToken = Helper.GetPayToken(accountInfo);
        RenviNor.U2TMsgRefreshTSDKLoginToken msg = new RenviNor.U2TMsgRefreshTSDKLoginToken();
        msg.cmdId = (int)RenviNor.UnityToTSDK.RefreshTSDKLoginToken;
        msg.accessToken = TSDKWrapper.GetBytes(accessToken, 1024 + 1);  //Wechat Access Token
        msg.pf = TSDKWrapper.GetBytes(pf, 128 + 1);
        msg.pfKey = TSDKWrapper.GetBytes(pfKey, 128 + 1);
        msg.payToken = TSDKWrapper.GetBytes(payToken, 256);             //QQ Pay Token
        OnRenviNor(msg);
    }


    public void Logout(bool needNotifyServer, int logoutReason = 0)
    {
        Logger.Log("Logout");
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspGameLoginEnd);
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyWhiteListUpdate);
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspOnlineNumber);
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspQueryMoney);
        ResetTSDK(needNotifyServer);

        DateTime dateTime = LocalStorage.ToServerTime(DateTime.Now);
        PlayerPrefsHelper.SetString("RequestBeanControl", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));

#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        LocalStorage.bRegisterPush = jo.Call<bool>("registerPush", "*");
		Logger.Log("registerPush:*");
#endif

        UnRegisterRefreshTokenCallBack();
        MyBag.Data.Clear();
        Mail2.Data.Clear();
        ToolScene.LoadSceneAnsy(SceneNames.Login, false, logoutReason);
    }

    public void LogoutInGuest()
    {
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspGameLoginEnd);
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.OnNotifyWhiteListUpdate);
        UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspOnlineNumber);

        ResetTSDK(true);

        ToolScene.LoadSceneAnsy(SceneNames.Login, false);
    }

    public void GameReady()
    {
        Logger.Log("othermsg-ready Execure.");
        RenviNor.U2TMsgCommon msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.SendPlayerReady;
        OnRenviNor(msg);
    }

    public void ChangeTable(int nChangeFlag = 0)
    {
        Logger.Log("othermsg-ChangeTable Execure.");
        RenviNor.U2TReqChangeTable req;
        req.cmdId = (int)RenviNor.UnityToTSDK.RspChangeTable;
        req.nFlag = nChangeFlag;
        OnRenviNor(req);
    }

    public void UserSitDown(int seatID)
    {
        Logger.Log(string.Format("UserSitDown:{0}", seatID));
        RenviNor.CReqUserSitDown cmd = new RenviNor.CReqUserSitDown();
        cmd.cmdId = (int)RenviNor.UnityToTSDK.MsgUserSitDown;
        cmd.nSeatID = (uint)seatID;
        cmd.nRoomID = 0;
        cmd.nTableID = 0;

        cmd.nDataIDLen = 0;
        cmd.nDataStrLen = 0;
        cmd.szDateId = new byte[30];
        cmd.szDateStr = new byte[30];
        OnRenviNor(cmd);
    }

    public void UserSitDown(byte[] dataId, short dataIDLen, byte[] dataStr, short dataStrLen)
    {
        Logger.Log("UserSitDown Str=" + dataStr);
        RenviNor.CReqUserSitDown cmd = new RenviNor.CReqUserSitDown();
        cmd.cmdId = (int)RenviNor.UnityToTSDK.MsgUserSitDown;
        cmd.nSeatID = 0;
        cmd.nRoomID = 0;
        cmd.nTableID = 0;

        cmd.nDataIDLen = dataIDLen;
        cmd.nDataStrLen = dataStrLen;
        cmd.szDateId = new byte[30];
        cmd.szDateStr = new byte[30];

        if (dataIDLen > 0)
            Array.Copy(dataId, cmd.szDateId, dataIDLen);

        if (dataStrLen > 0)
            Array.Copy(dataStr, cmd.szDateStr, dataStrLen);

        //roomide info
        try
        {
            cmd.nTablePassWordLen = LocalStorage.FriendPrivateRoomTableInfo.TablePasswordLen;
            cmd.szTablePassword = new byte[32];
            if (cmd.nTablePassWordLen > 0)
                Array.Copy(LocalStorage.FriendPrivateRoomTableInfo.TablePassword, cmd.szTablePassword, cmd.nTablePassWordLen);
            Logger.Log("------UserSitDown()----cmd.nTablePassWordLen=" + cmd.nTablePassWordLen);
            cmd.iReqRoundNum = LocalStorage.FriendPrivateRoomTableInfo.ReqRoundNum;
            cmd.iRoomId = LocalStorage.FriendPrivateRoomTableInfo.RoomId;
            cmd.nMaxBeiNum = LocalStorage.FriendPrivateRoomTableInfo.MaxBeiNum;
            cmd.nIsCreaterFriend = LocalStorage.FriendPrivateRoomTableInfo.IsCreaterFriend;

            cmd.nReserveLen = LocalStorage.FriendPrivateRoomTableInfo.ReserveLen;
            cmd.szReserve = new byte[32];
            if (cmd.nReserveLen > 0)
                Array.Copy(LocalStorage.FriendPrivateRoomTableInfo.Reserve, cmd.szReserve, cmd.nReserveLen);
            Logger.Log("------UserSitDown()----cmd.nReserveLen=" + cmd.nReserveLen);
        }
        catch (System.Exception ex)
        {
            Logger.Log("TSDKWrapper.cs UserSitDown() Exception:" + ex.Message);
        }



        OnRenviNor(cmd);
    }



    public void StandUpActive()
    {
        Logger.Log("StandUpActive");
        RenviNor.U2TMsgCommon msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.MsgStandUpActive;
        OnRenviNor(msg);
    }



    public void SendGameMessage(int type, USJReqMsgTVValue value)
    {
        SJReqMsgTV requestBody = new SJReqMsgTV();
        requestBody.iType = type;
        requestBody.stValue = value;

        RenviNor.U2TMsgGameMessage msg = new RenviNor.U2TMsgGameMessage();
        int usedsize = 0;
        msg.messageBody = new byte[TSDKWrapper.MAX_GAMEMESSAGE_LENGTH];
        requestBody.pack(ref msg.messageBody, TSDKWrapper.MAX_GAMEMESSAGE_LENGTH, ref usedsize, 0);
        Logger.Log("tdr pack usedSize : " + usedsize);

        msg.cmdId = (int)RenviNor.UnityToTSDK.MsgGameMessage;
        msg.msgBodyLen = usedsize;
        OnRenviNor(msg);
    }

    public void EnterInterrupt(int sec = 5)
    {
        Logger.Log("EnterInterrupt");
        RenviNor.U2TMsgEnterInterrupt msg = new RenviNor.U2TMsgEnterInterrupt();
        msg.cmdId = (int)RenviNor.UnityToTSDK.EnterInterrupt;
        msg.secTime = sec;
        OnRenviNor(msg);
    }

    public void LeaveInterrupt()
    {
        Logger.Log("LeaveInterrupt");
        RenviNor.U2TMsgCommon msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.LeaveInterrupt;
        OnRenviNor(msg);
        WeiXinExtend();
    }

    public void ReconnectMainsvr()
    {
        Logger.Log("ReconnectMainsvr unSceneID = {0} , shServerID={1}, shRoomID = {2}", LocalStorage.SceneId, LocalStorage.SvrId, LocalStorage.RoomId);
        RenviNor.U2TMsgQuickEnterGame quickenter;
        quickenter.cmdId = (int)RenviNor.UnityToTSDK.ReqQuickEnter;
        quickenter.unSceneID = LocalStorage.SceneId;
        quickenter.shServerID = LocalStorage.SvrId;
        quickenter.shRoomID = LocalStorage.RoomId;
        OnRenviNor(quickenter);
    }

    public void QueryPlayerMoney(uint uin, int reqFlag = 1)
    {
        RenviNor.U2TMsgQueryPlayerMoney player;
        player.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryMoney;
        player.uin = uin;
        player.reqFlag = reqFlag; // 1.Coin 2.Diamond 3.ALL
        OnRenviNor(player);
    }

    public void QueryDiamondRepeat()
    {
        this.StopCoroutine("ExecuteQueryDiamondRepeat");
        this.StartCoroutine("ExecuteQueryDiamondRepeat");
    }

    public IEnumerator ExecuteQueryDiamondRepeat()
    {
        Logger.Log("Query Diamond Number 1");
        CGIManager.GetDiamondNumber();
        yield return new WaitForSeconds(15);

        Logger.Log("Query Diamond Number 2");
        CGIManager.GetDiamondNumber();
        yield return new WaitForSeconds(60);

        Logger.Log("Query Diamond Number 3");
        CGIManager.GetDiamondNumber();
    }

    public void LeaveRoom()
    {
        //network control
        Logger.Log("LeaveRoom");
		RenviNor.U2TMsgCommon req;
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqLeaveRoom;
        OnRenviNor(req);
    }



    public void registerSysReliefBeans()
    {
        this.RegisterMessageHandler<RenviNor.T2UMsgRelief>(
            RenviNor.TSDKToUnity.NotifySysReliefBean, false, (x, tips) =>
            {
                Logger.Log("Sam registerSysReliefBeans");
                LocalStorage.ReliefMsg = tips;
                if (tips.msgType == 1)
                    QueryPlayerMoney(LocalStorage.Uin);
            });
    }

    public void registerWhitelistUpdate()
    {
        LocalStorage.bNeedVersionUpdate = false;
        this.RegisterMessageHandler<RenviNor.T2UMsgWhiteListUpdate>(
            RenviNor.TSDKToUnity.OnNotifyWhiteListUpdate, false, (x, addr) =>
            {
                Logger.Log("WHITELIST OnNotifyWhiteListUpdate");
                int len = addr.Length;
                if (len < 1024 && len > 0)
                {
                    string path = GetString(addr.LocalAddr);
                    Logger.Log("WHITELIST PATH:" + path);
                    LocalStorage.bNeedVersionUpdate = true;
                }
            });
    }

    public void QueryQQVipStatus()
    {
        //QQVip
        this.RegisterMessageHandler<RenviNor.T2UMsgQQVipStatus>(RenviNor.TSDKToUnity.OnNotifyQQVipStatus,
                                                                   true, (x, reply) =>
                                                                   {
                                                                       Logger.Log("QQVIP replay vip = "+reply.isQQVip+", svip =  "+reply.isSuperVip);
                                                                       LocalStorage.VipStatus = reply;
                                                                   });
        //!QQVIP
        RenviNor.U2TMsgCommon cmd;
        cmd.cmdId = (int)RenviNor.UnityToTSDK.QueryQQVipStatus;
        OnRenviNor(cmd);
    }

    public void QueryValviDorPath()
    {
        //EK 
        this.RegisterMessageHandler<RenviNor.T2UMsgGamePath>(
            RenviNor.TSDKToUnity.RspQueryValviDorPath, true, (x, path) =>
            {
                Logger.Log("Recv Query ValviDor Path");
                int len = path.Length;
                if (len <= 1024 && len > 0)
                {
                    string s = GetString(path.Path);
                    Logger.Log("QueryValviDorPath::"+s);
                    LocalStorage.PossibleLogCfgPath = s;
                    DirectoryTool.ValviDorPath = s;
                }
                else
                {
                    LocalStorage.PossibleLogCfgPath = null;
                    Logger.Log("QueryValviDorPath out of RANGE");
                }
            });
        //!EK

        RenviNor.U2TMsgRequestGamePath cmd;
        cmd.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryValviDorPath;
        cmd.nRequestType = 1;
        OnRenviNor(cmd);
    }


    public void RegisterMissionStatusSubject()
    {
        // 1. Register MissionStatus Notify 
        this.RegisterMessageHandler<RenviNor.T2UMissionProgress>(
                RenviNor.TSDKToUnity.NotifyMissionStatus, false, (x, progress) =>
                {
                    Logger.Log("Mission MissionStatus Notify");
                    MissionSystemController.Instance.NotifyMissionProgressUpdate(progress);
                });

        // 2. Register NotifyMissionStatus Interface  
        RenviNor.U2TMsgCommon registerMissionStatus;
        registerMissionStatus.cmdId = (int)RenviNor.UnityToTSDK.ReqRegisterMissionStatus;
        OnRenviNor(registerMissionStatus);
    }

    public void QueryMissionStatus(int count, int[] content)
    {
        // 1. Register MissionStatus Notify
        this.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgMissionStatusMgr>(
                RenviNor.TSDKToUnity.NotifyPullMissionStatus,
                (x, progress) =>
                {
                    Logger.Log("Mission Active QueryMissionStatus Notify");
                    //Sending the whole mission content, set to notify mission system controller
                    MissionSystemController.Instance.NotifyMissionStatus(progress);
                }, () =>
                {
                    MissionSystemController.Instance.NotifyMissionStatusTimeout();
                    Logger.Log("Mission Active MissionStatus Notify Failed");

                }, 15);

        // 2. Register QueryMissionStatus Interface  
        RenviNor.U2TMsgRequestMissionStatus pullMissionStatus;
        pullMissionStatus.cmdId = (int)RenviNor.UnityToTSDK.ReqPullMissionStatus;
        pullMissionStatus.size = count;
        pullMissionStatus.nTransparent = 0;//admin ValviDor 0;, admin ddz: 1
        pullMissionStatus.vecMissionID = new int[64];
        for (int i = 0; i < count; ++i)
            pullMissionStatus.vecMissionID[i] = content[i];

        OnRenviNor(pullMissionStatus);
    }

    public void QueryTutorialMissionStatus(int count, int[] content)
    {
        // 1. Register MissionStatus Notify
        this.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgMissionStatusMgr>(
                RenviNor.TSDKToUnity.NotifyPullTutorialMissionStatus,
                (x, progress) =>
                {
                    Logger.Log("Mission Active QueryTutorialMissionStatus Notify");
                    LocalStorage.M81Stat = progress.missionStatus[0].missionStatus;
                    Lobby.Tutorial.EntryPopupController programController =
                        GameObject.FindObjectOfType<Lobby.Tutorial.EntryPopupController>();
                    if (programController != null)
                        programController.GetMissionStatus();
                }, () =>
                {
                    MissionSystemController.Instance.NotifyMissionStatusTimeout();
                    Logger.Log("Mission Active MissionStatus Notify Failed");

                }, 15);

        // 2. Register QueryMissionStatus Interface  
        RenviNor.U2TMsgRequestMissionStatus pullMissionStatus;
        pullMissionStatus.cmdId = (int)RenviNor.UnityToTSDK.ReqPullMissionStatus;
        pullMissionStatus.size = count;
        pullMissionStatus.nTransparent = 0;//admin ValviDor 0;, admin ddz: 1
        pullMissionStatus.vecMissionID = new int[64];
        for (int i = 0; i < count; ++i)
        {
            pullMissionStatus.vecMissionID[i] = content[i];
            Logger.Log("Mission Ms IDs = "+ pullMissionStatus.vecMissionID[i].ToString());
        }

        Logger.Log("Mission Ms Num = " + pullMissionStatus.size);
        OnRenviNor(pullMissionStatus);
    }

    public void PullAllMissions()
    {
        //server need to prepare data
        this.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMissions>(
                RenviNor.TSDKToUnity.NotifyMissions,
                (x, missions) =>
                {
                    MissionSystemController.Instance.NotifyAllMissions(missions);
                }, () =>
                {
                    MissionSystemController.Instance.NotifyAllMissionsTimeout();
                }, 15);

        RenviNor.U2TMsgCommon pullMission;
        pullMission.cmdId = (int)RenviNor.UnityToTSDK.ReqPullMissions;
        OnRenviNor(pullMission);
    }

    public void AcceptMissionAward(int id, int type)
    {
        this.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMissionAward>(
                RenviNor.TSDKToUnity.NotifyGetAward,
                (x, award) =>
                {
                    Logger.Log("Mission NotifyAllMissions");
                    MissionSystemController.Instance.bDoGetAward = false;
                    MissionSystemController.Instance.NotifyMissionAward(award);
                }, () =>
                {
                    MissionSystemController.Instance.bDoGetAward = false;
                    MissionSystemController.Instance.NotifyMissionAwardTimeout();
                    Logger.Log("Mission NotifyAllMissions Failed");
                }, 10);

        MissionSystemController.Instance.bDoGetAward = true;
        RenviNor.U2TMsgRequestMissionAward acceptMissionAward;
        acceptMissionAward.cmdId = (int)RenviNor.UnityToTSDK.ReqGetAward;
        acceptMissionAward.missionID = id;
        acceptMissionAward.missionType = type;
        OnRenviNor(acceptMissionAward);
    }

    public void ReportRookieGiveUp()
    {
        RenviNor.U2TMsgCommon giveup;
        giveup.cmdId = (int)RenviNor.UnityToTSDK.RspGiveupRookie;
        OnRenviNor(giveup);
    }

    public void RequestIsGuide()
    {
        TSDKWrapper t = GameManager.GetTsdkManager();
        t.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgPersonalInfo>(
            RenviNor.TSDKToUnity.NotifyPersonalInfo, (x, y) =>
            {
                LocalStorage.SelfRank = y;
                Logger.Log("RequestIsGuide: {0} title_raw = {1}", y.game_count, GetString(y.title_raw));
                if (PlayerPrefsHelper.GetInt(LocalStorage.Uin + "isGuide", -1) == -1)
                {
                    if (y.game_count == 0)
                    {
                        PlayerPrefsHelper.SetInt(LocalStorage.Uin + "isGuide", 1);
                    }
                    else
                    {
                        PlayerPrefsHelper.SetInt(LocalStorage.Uin + "isGuide", 0);
                    }
                }
                LocalStorage.GameAmount = y.game_count;
            },
                () => { }, 8);

        RenviNor.U2TMsgRequestPersonalInfo req1;
        req1.cmdId = (int)RenviNor.UnityToTSDK.ReqPersonalInfo;
        req1.uin = LocalStorage.Uin;//uin
        req1.accountType = (int)Helper.ToTSDKPlatform(LoginManager.CurrentPlatform);
        req1.clientType = ValviDorPublicDefine.CLIENTTYPE;

        GameManager.GetTsdkManager().OnRenviNor(req1);
    }



    public void RequestBrokeShopConfig(bool isSendCmd = true)
    {
        UnityEngine.Debug.Log(" RequestBrokeShopConfig===============================================================");
        TSDKWrapper t = GameManager.GetTsdkManager();

        t.RegisterMessageHandler<RenviNor.T2UCustomizeConfig>(RenviNor.TSDKToUnity.OnNotifyBrokeShopConfig, true, (x, y) =>
        {
            if (y.result == 0)
            {
                for (int i = 0; i < y.configNum; i++)
                {
                    Logger.Log("RequestBrokeShopConfig.customizeConfigContents[{0}].iID={1},configLen={2}", i, y.customizeConfigContents[i].iID, y.customizeConfigContents[i].configLen);
                    if (y.customizeConfigContents[i].iID == 2)
                    {
                        if (y.customizeConfigContents[i].configLen != 0)
                        {
                            XmlSerializer brokeShopCinfigSerializer = new XmlSerializer(typeof(BrokeShopConfig));
                            TextReader xmlreader = new StreamReader(new MemoryStream(y.customizeConfigContents[i].configContent));
                            LocalStorage.LocalBrokeShopConfig = (BrokeShopConfig)brokeShopCinfigSerializer.Deserialize(XmlReader.Create(xmlreader, new XmlReaderSettings { XmlResolver = null }));
                            Logger.Log("RequestBrokeShopConfig.configContent={0}", GetString(y.customizeConfigContents[i].configContent));
                            xmlreader.Close();
                            xmlreader.Dispose();
                        }
                        else
                        {
                            LocalStorage.LocalBrokeShopConfig = null;
                        }
                        break;
                    }
                }
                Logger.Log("RequestBrokeShopConfig.configNum={0}", y.configNum);
            }
            else
            {
                //size is 0,iChangeFlag = 0,iDataLen = 0
                Logger.Log("RequestBrokeShopConfig fail, result:{0}", y.result);
            }

        });

        if (isSendCmd)
        {
            RenviNor.U2TMsgCustomizeConfig req = new RenviNor.U2TMsgCustomizeConfig();
            req.cmdId = (int)RenviNor.UnityToTSDK.ReqCustomizeConfig;
            req.iConfigNum = 1;
            req.iConfigIDs = new int[10];
            req.iConfigIDs[0] = 2;

            GameManager.GetTsdkManager().OnRenviNor(req);
        }

    }


    public void PullOnlineFriends(int beginIndex, int maxFriendNum)
    {
        RenviNor.ReqOnlineFriend req;
        req.cmdId = (int)RenviNor.UnityToTSDK.CReqOnlineFriend;
        req.beginIndex = beginIndex;
        req.maxFriendNum = maxFriendNum;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void SendOneKeyCallFriend(int roomID, int isVisible)
    {
        RenviNor.CRspOneKeyCallFriend req;
        req.cmdId = (int)RenviNor.UnityToTSDK.CRspOneKeyCallFriend;
        req.iRoomID = roomID;
        req.nIsVisible = isVisible;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void SendUserSkinInfo(string info)
    {
        RenviNor.U2TManipulatePlayerConfig req;
        req.cmdId = (int)RenviNor.UnityToTSDK.ManipulatePlayerConfig;
        req.nTransparentLen = 0;
        req.szTransparent = new byte[256];
        req.iCmd = RenviNor.Cmd_Player.CmdSetSkin;
        req.iDataType = RenviNor.DataTypePlayer.DataTypeCustom;
        byte[] aa = System.Text.Encoding.Default.GetBytes(info);
        req.nDataLen = (short)aa.Length;
        req.szData = new byte[MAX_GAMEMESSAGE_LENGTH];
        Array.Copy(aa, req.szData, req.nDataLen);
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void SendEnterPrivateGame(uint unSceneID)
    {
        RenviNor.EnterPrivateGame req = new RenviNor.EnterPrivateGame();
        req.cmdId = (int)RenviNor.UnityToTSDK.EnterPrivateGame;
        req.unSceneID = unSceneID;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void GetQueryDateInfo(string roomID, short roomIDLen, byte[] roomKey, short roomKeyLen)
    {
        Logger.Log("GetQueryDateInfo: roomID={0}  roomKey={1}", roomID, ByteArrayToBinaryString(roomKey));
        RenviNor.ReqQueryDateInfo req;
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqQueryDateInfo;
        req.szDateID = roomKey;
        req.szDateIDLen = roomKeyLen;
        req.szDateStr = GetBytes(roomID, 30);
        req.szDateStrLen = roomIDLen;
        if (LocalStorage.isSerConnect)
        {
            Logger.Log("GetQueryDateInfo: LocalStorage.isSerConnect=>{0}", LocalStorage.isSerConnect);
            GameManager.GetTsdkManager().OnRenviNor(req);
        }
        else
        // if server is not connected,sending query data is store it
        {
            Logger.Log("GetQueryDateInfo: LocalStorage.disConnect==>{0}", LocalStorage.isSerConnect);
            LocalStorage.queryDateInfo.cmdId = req.cmdId;
            LocalStorage.queryDateInfo.szDateID = roomKey;
            LocalStorage.queryDateInfo.szDateIDLen = req.szDateIDLen;
            LocalStorage.queryDateInfo.szDateStr = GetBytes(roomID, 30);
            LocalStorage.queryDateInfo.szDateStrLen = req.szDateStrLen;
            LocalStorage.isQueryDateWait = true;
        }
    }

    static string ByteArrayToBinaryString(byte[] byteArray)
    {
        int num = byteArray.Length * 8;
        StringBuilder sb = new StringBuilder(num);

        for (int i = 0; i < byteArray.Length; i++)
        {
            sb.Append(byte2BinString(byteArray[i]));
        }
        return sb.ToString();
    }

    static string byte2BinString(byte b)
    {
        return Convert.ToString(b, 2).PadLeft(8, '0');
    }

    public void InviteFriendToPlay(uint uiDestUin, int nSceneID, int nTipsIndex, short shAlbumURLLen, byte[] abAlbumURL)
    {
        Logger.Log("InviteFriendToPlay:=======unUin=======>>>{0}", uiDestUin);
        Logger.Log("InviteFriendToPlay:========m_shAlbumURLLen======>>>{0}", shAlbumURLLen);
        Logger.Log("InviteFriendToPlay:========AvatarURL======>>>{0}", TSDKWrapper.GetString(abAlbumURL));
        RenviNor.ReqFriendInvite req;
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendInvite;
        req.uiDestUin = uiDestUin;
        req.nSceneID = nSceneID;
        req.nTipsIndex = nTipsIndex;
        req.szDateID = LocalStorage.FriendRoomInfo.RoomKey;
        req.szDateIDLen = LocalStorage.FriendRoomInfo.RoomKeyLength;
        req.szDateStr = GetBytes(LocalStorage.FriendRoomInfo.RoomId, 30);
        req.szDateStrLen = LocalStorage.FriendRoomInfo.RoomIdLength;
        req.shAlbumURLLen = shAlbumURLLen;
        req.abAlbumURL = abAlbumURL;
        Logger.Log("InviteFriendToPlay:========cmd.abAlbumURL   cmd.abAlbumURL======>>>{0}", TSDKWrapper.GetString(req.abAlbumURL));
        GameManager.GetTsdkManager().OnRenviNor(req);
        SendNotifyInvitePlat(LocalStorage.FriendRoomInfo.RoomId, LocalStorage.FriendRoomInfo.RoomIdLength, LocalStorage.FriendRoomInfo.RoomKey, LocalStorage.FriendRoomInfo.RoomKeyLength);
    }

    public void GetFriendTogetherList(int nStartIndex, int nShowNum)
    {
        RenviNor.ReqFriendTogetherList req;
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqFriendTogetherList;
        req.nStartIndex = nStartIndex;
        req.nShowNum = nShowNum;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void GetFriendFreeDateInfo()
    {
        RenviNor.FriendFreeDateInfo req;
        req.mCmdID = (int)RenviNor.UnityToTSDK.ReqFriendFreeDateInfo;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void GetRoomCardGiftInfo(ENUM_ROOMCARD_TICKET_GIVE_TPYE type)
    {
        RenviNor.FriendRoomCardInfo req = new RenviNor.FriendRoomCardInfo();
        req.mCmdID = (int)RenviNor.UnityToTSDK.ReqFriendGiveTicketAndCard;
        req.nReserveLen = 1;
        if (type == ENUM_ROOMCARD_TICKET_GIVE_TPYE.GIVE_ROOMCARD)
        {
            req.szReserve = new byte[256];
            req.szReserve[0] = 1;
        }
        else if (type == ENUM_ROOMCARD_TICKET_GIVE_TPYE.GIVE_TICKET)
        {
            req.szReserve = new byte[256];
            req.szReserve[0] = 2;
        }
        else
        {
            req.nReserveLen = 0;
        }

        GameManager.GetTsdkManager().OnRenviNor(req);
    }

    public void GetRankCompetitionInfoList(RenviNor.RankCompetitionInfoReq competitionInfoReq)
    {
        competitionInfoReq.cmdId = (int)RenviNor.UnityToTSDK.ReqRankCompetitionInfo;
        GameManager.GetTsdkManager().OnRenviNor(competitionInfoReq);
    }

    public void SendNotifyInvitePlat(string dataStr, short dataStrLen, byte[] dataID, short dataIDLen)
    {
        RenviNor.NotifyInvitePlat req = new RenviNor.NotifyInvitePlat();
        req.cmdId = (int)RenviNor.UnityToTSDK.SendNotifyInvitePlat;
        req.szDateID = dataID;
        req.szDateIDLen = dataIDLen;
        req.szDateStr = GetBytes(dataStr, 30);
        req.szDateStrLen = dataStrLen;
        GameManager.GetTsdkManager().OnRenviNor(req);
    }

	/// <summary>
	/// 线程注册微信登陆过期之后的登陆处理
	/// </summary>
	private void WeiXinExtend()
	{
		IApolloAccountService accountService = IApollo.Instance.GetAccountService();
        ApolloAccountInfo info = new ApolloAccountInfo();
        ApolloResult result = accountService.GetRecord(ref info);
        Logger.Log("WeiXinExtend, result = " + result.ToString());
        if (info == null)
		{
			return;
		}
        Logger.Log("WeiXinExtend, info.Platform = " + info.Platform);
        if (info.Platform == ApolloPlatform.Wechat)
		{
			if (result == ApolloResult.TokenInvalid || result == ApolloResult.Empty)
			{
				Logger.Log("WeiXinExtend::RefreshAccessToken");
				accountService.RefreshAccessToken();
                accountService.LoginEvent += delegate(ApolloResult loginResult, ApolloAccountInfo accountInfo)
                {
                    Logger.Log("WeiXinExtend:" + loginResult);
                    if (loginResult != ApolloResult.Success)
                    {
                        Alert.ShowLoginTokenExpiredAlert();
                    }
                };
			}
		}
	}

	public void RefreshMidasInfo()
	{
		PayWrapper.Instance.GetMpInfo(GetMidasInfo);
	}

    private StoreMPInfo CreateMpInfo(Dictionary<string,object> info)
    {
        StoreMPInfo storeMpInfo = new StoreMPInfo();
        Dictionary<string, object> mgInfo = new Dictionary<string, object>();
        if (info.ContainsKey("single_ex"))
        {
            mgInfo = info["single_ex"] as Dictionary<string, object>;
        }else
        {
            mgInfo = new Dictionary<string,object>(info);
        }
        storeMpInfo.Num = Convert.ToInt32(mgInfo["num"]);
        storeMpInfo.SendType = Convert.ToInt32(mgInfo["send_type"]);
        storeMpInfo.SendRate = Convert.ToInt32(mgInfo["send_rate"]);
        storeMpInfo.SendNum = Convert.ToInt32(mgInfo["send_num"]);
        if (mgInfo["send_ext"].GetType() == typeof(string))
        {
            storeMpInfo.SendExt = (string)mgInfo["send_ext"];
        }
        if (mgInfo["ex_send"].GetType() == typeof(string))
        {
            storeMpInfo.ExSendST = (string)mgInfo["ex_send"];
        }           else if(mgInfo["ex_send"].GetType() == typeof(List<object>))
        {
            List<object> exsends = (List<object>)mgInfo["ex_send"];
            if (exsends.Count > 0)
            {
                storeMpInfo.ExSend = new List<string>();
                for (int i = 0; i < exsends.Count; i++)
                {
                    Dictionary<string, object> exSend = (Dictionary<string, object>)exsends[i];
                    storeMpInfo.ExSend.Add((string)exSend["name"]);
                }
            }
        }

        if (storeMpInfo.SendExt == "限1次")
        {
            storeMpInfo.Only = true;
        }else
        {
            storeMpInfo.Only = false;
        }
        return storeMpInfo;
    }

    public static void LoadActivityUI(Action ac)
    {
        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UCustomizeConfig>(
          RenviNor.TSDKToUnity.OnNotifyCustomizeConfig, (x, y) =>
          {
              ac();
              if (y.result == 0)
              {
                  for (int i = 0; i < y.configNum; i++)
                  {
                      if (y.customizeConfigContents[i].iID == 130)
                      {
                          byte[] input = new byte[y.customizeConfigContents[i].configLen];
                          Array.Copy(y.customizeConfigContents[i].configContent, 0, input, 0, y.customizeConfigContents[i].configLen);
                          XmlSerializer serializer = new XmlSerializer(typeof(AllSelectUIActivities));
                          StreamReader reader = new StreamReader(new MemoryStream(y.customizeConfigContents[i].configContent, 0, y.customizeConfigContents[i].configLen));
                          AllSelectUIActivities deserializeOB = serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { XmlResolver = null })) as AllSelectUIActivities;
                          ActivityController.Instance.ActivitiesUInit(deserializeOB.SelectUiAct);
                          reader.Close();
                          reader.Dispose();
                      }
                  }
              }
          }, ac, 10);

        RenviNor.U2TMsgCustomizeConfig msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqCustomizeConfig;
        int[] configids = new int[] { 130 };
        msg.iConfigNum = configids.Length;
        msg.iConfigIDs = new int[10];
        msg.confVersion = GameManager.GetTsdkManager().VERSION();
        configids.CopyTo(msg.iConfigIDs, 0);
        GameManager.GetTsdkManager().OnRenviNor(msg);

        Logger.Log("******RequestCustomizeConfig!******");
    }

    public static void BrokeShopRequest(Action ac)
    {
        UnityEngine.Debug.Log(" RequestBrokeShopConfig===============================================================");
        RenviNor.TSDKToUnity key = RenviNor.TSDKToUnity.OnNotifyBrokeShopConfig;

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UCustomizeConfig>(
            key,
            (x, y) =>
            {
                ac();

                if (y.result == 0)
                {
                    for (int i = 0; i < y.configNum; i++)
                    {
                        Logger.Log("RequestBrokeShopConfig.customizeConfigContents[{0}].iID={1},configLen={2}", i, y.customizeConfigContents[i].iID, y.customizeConfigContents[i].configLen);
                        if (y.customizeConfigContents[i].iID == 2)
                        {
                            if (y.customizeConfigContents[i].configLen != 0)
                            {
                                XmlSerializer brokeShopCinfigSerializer = new XmlSerializer(typeof(BrokeShopConfig));
                                TextReader xmlreader = new StreamReader(new MemoryStream(y.customizeConfigContents[i].configContent, 0, y.customizeConfigContents[i].configLen));
                                LocalStorage.LocalBrokeShopConfig = (BrokeShopConfig)brokeShopCinfigSerializer.Deserialize(XmlReader.Create(xmlreader, new XmlReaderSettings { XmlResolver = null }));
                                Logger.Log("RequestBrokeShopConfig.configContent={0}", GetString(y.customizeConfigContents[i].configContent));
                                xmlreader.Close();
                                xmlreader.Dispose();
                            }
                            else
                            {
                                LocalStorage.LocalBrokeShopConfig = null;
                            }
                            break;
                        }
                    };
                    Logger.Log("RequestBrokeShopConfig.configNum={0}", y.configNum);
                }
                else
                {
                    //size is 0,iChangeFlag = 0,iDataLen = 0
                    Logger.Log("RequestBrokeShopConfig fail, result:{0}", y.result);
                }

            }, 
            ac,
            10);

        RenviNor.U2TMsgCustomizeConfig req = new RenviNor.U2TMsgCustomizeConfig();
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqCustomizeConfig;
        req.iConfigNum = 1;
        req.iConfigIDs = new int[10];
        req.iConfigIDs[0] = 2;

        GameManager.GetTsdkManager().OnRenviNor(req);
    }

	private void GetMidasInfo(ApolloBufferBase info)
	{
        ApolloPayResponseInfo _info = info as ApolloPayResponseInfo;
        if (_info.mpStatus == ApolloPayMpStatus.Success)
		{
            Logger.Log("GetMidasInfo"+_info.rstMsg);
            Dictionary<string, object> dict = Json.Deserialize(_info.rstMsg) as Dictionary<string, object>;
            LocalStorage.ShopRate = Convert.ToInt32(dict["rate"]);
            Dictionary<string, object> mpInfo = dict["mp_info"] as Dictionary<string, object>;
            LocalStorage.FirstMpInfo = null;
            LocalStorage.UtpMpInfo = new List<StoreMPInfo>();
            if (mpInfo.ContainsKey("first_mpinfo"))
            {
                Dictionary<string, object> firstMpInfo = mpInfo["first_mpinfo"] as Dictionary<string, object>;
                if (firstMpInfo != null)
                {
                    LocalStorage.FirstMpInfo = CreateMpInfo(firstMpInfo);
                }
            }
            if (mpInfo.ContainsKey("utp_mpinfo"))
            {
                List<object> utpMpInfo = mpInfo["utp_mpinfo"] as List<object>;
                if (utpMpInfo != null && utpMpInfo.Count > 0)
                {
                    for (int i = 0; i < utpMpInfo.Count; i++)
                    {
                        Dictionary<string, object> uMpInfo = utpMpInfo[i] as Dictionary<string, object>;
                        if (uMpInfo != null)
                        {
                            LocalStorage.UtpMpInfo.Add(CreateMpInfo(uMpInfo));
                        }
                    }
                }
            }
		}
		LocalStorage.IsRefreshMpInfo = true;
	}

	/// <summary>
	/// .online xml , sync with the editor
	/// </summary>
	/// <returns></returns>
	public int VERSION()
	{
		int ver = 0;
		string version = GameManager.Version;
		string[] vers = version.Split(new char[] { '.'});
		ver = (int.Parse(vers[0]) * 10000 + int.Parse(vers[1]) * 1000 + int.Parse(vers[2])*10);
		return ver;
	}


	public void StartPlayerkeySaveinvoke()
	{
		CancelInvoke("save");
		Invoke("save", 0.5f);
	}
	public void save()
	{
        PlayerPrefsHelper.SavePlayerPrefsToLocal();
    }

    public int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return (int)(time - origin).TotalSeconds;

    }

    public static string GetMd5Hash(string input)
    {
        MD5 md5Hash = MD5.Create();

        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
         
        StringBuilder sBuilder = new StringBuilder();
         
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        return sBuilder.ToString();

    }

    public static string SHA1(string content, string encodeName = "utf-8")
    {
        try
        {
            Encoding encode = Encoding.GetEncoding(encodeName);
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            byte[] bytes_sha1_in = encode.GetBytes(content);
            byte[] bytes_sha1_out = sha1.ComputeHash(bytes_sha1_in);
            sha1.Clear();
            sha1.Dispose();
            string str_sha1_out = BitConverter.ToString(bytes_sha1_out);
            str_sha1_out = str_sha1_out.Replace("-", string.Empty);
            return str_sha1_out;
        }
        catch (Exception ex)
        {
            throw new Exception("SHA1加密出错：" + ex.Message);
        }
    }


    /// <summary>
    /// 请求跑马灯信息
    /// </summary>
    public static void GnaNotifyRequest(int SceneFlag, Action doSomething = null)
    {
        TSDKWrapper t = GameManager.GetTsdkManager();
        RenviNor.TSDKToUnity key = RenviNor.TSDKToUnity.OnNotifyGnaNotify;

        t.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgGnaNotify>(
            key,
            (x, y) =>
            {
                LocalStorage.LedStres.Clear();
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < y.nNMarqeeNum; i++)
                {
                    if (y.SceneFlag[i] == SceneFlag && SceneFlag == (int)RenviNor.TSDKScene.ShuiGuoPiaoPiao)
                    {
                        string result = GetString(y.aszAszMarqeeBufs[i].Buf);

                        int startIndex = 11;
                        string message = result.Substring(startIndex, result.Length - 3 - startIndex);

                        string[] data = message.Split(',');
                        bool isLeft = false;
                        string leftStr = "[FFFFFF]";//left contact color
                        string rightStr = "[DBBF54]";//right contact color
                        for (int m = 0; m < data.Length; m++)
                        {
                            data[m] = data[m].Replace("{", string.Empty);
                            data[m] = data[m].Replace("}", string.Empty);
                            data[m] = data[m].Replace("\"", string.Empty);
                            string[] stringkey = data[m].Split(':');
                            if (stringkey[0].Equals("text"))
                            {
                                str.Append(isLeft == false ? leftStr : rightStr);
                                str.Append(stringkey[1]);
                                str.Append("[-]");
                                isLeft = !isLeft;
                            }
                        }

                        LocalStorage.LedStres.Add(str.ToString());
                        str.Length = 0;
                    }
                }
                if (doSomething != null)
                {
                    doSomething();
                }

            }, 
            () =>
            {
                Logger.Log("TSDKWrapper:GnaNotifyRequest: Error!!!!!");
            },
            10);

        Ver0 ver = Ver0.Current;

        RenviNor.U2TMsgGnaNotify msg;
        msg.cmdID = (int)RenviNor.UnityToTSDK.ReqGnaNotify;
        msg.iVersion = (uint)ver.VersionCode;
        msg.iMarqeeSceneType = SceneFlag;
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }

    //全服排行
    public void RequestTstRank()
    {

        IOSPrivateConfig.TstMatchConfig tst = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().tstMatchConfig;

        if (tst == null || Ver0.Current < new Ver0(tst.configItem.minVersion) || Ver0.Current >= new Ver0(tst.configItem.maxVersion)
            || tst.configItem.MatchListOpen == 0)
            return;

        TSDKWrapper t = GameManager.GetTsdkManager();
        t.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UNotifyTstRankInfo>(
            RenviNor.TSDKToUnity.NotifyTstRankInfo, (x, y) =>
            {
                Logger.Log("全服排行数量 = {0}, 城市排行数量 = {1} 我的大师分 = {2} 我的城市排行 = {3}  我的全服排行 = {4} iResult = {5}",
                    y.nGlobalRankNum, y.nCityRankNum, y.iScore, y.iMyCityRank, y.iMyGlobalRank, y.iResult);
                LocalStorage.TstRankInfo = y;
                if (RefreshTstRankInfo != null)
                {
                    RefreshTstRankInfo();
                }
            },
                () =>
                {
                    Logger.Log("RequestTstRank   请求锦标赛排行数据超时");
                },
                10);

        RenviNor.U2TMsgRequestTstRank req;
        req.cmdId = (int)RenviNor.UnityToTSDK.ReqTstRank;
        req.iRankStart = 0;
        req.nTopCount = 100;
        req.cityKey = 0;
        req.rankId = int.Parse(GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().TstRankId);

        req.nickName = GetBytes(LocalStorage.NickString, 64);
        req.nickNameLen = req.nickName.Length;
        GameManager.GetTsdkManager().OnRenviNor(req);
        Logger.Log("RequestTstRank   请求锦标赛排行数据 rankId = {0}", req.rankId);
    }

    public static System.Action RefreshTstRankInfo;

    public void GetDeviceModel()
    {
    }

    public void DealPermission()
    {
    }

    public void GetSystemVersionCode()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Logger.Log("LoadSystemVersion");
                    jo.Call("LoadSystemVersion");
                }
            }
        }
        catch (UnityException ue)
        {
            Logger.Log("LoadSystemVersion UnityException" + ue.ToString());
        }
#endif
    }

    public void NotifyShareSucc()
    {
        TSDKWrapper t = GameManager.GetTsdkManager();
        t.RegisterMessageHandler<RenviNor.T2UNotifyShareSucc>(
            RenviNor.TSDKToUnity.OnNotifyShareSucc, true, (x, y) =>
            {
                Logger.Log("UIEventManager:NotifyShareSucc:ShareStatusInfo:result:{0},rewardCount:{1}", y.result, y.itemNum);
                LocalStorage.shareActivityData.result = y.result;
                LocalStorage.shareActivityData.rewardNum = y.itemNum;
                LocalStorage.shareActivityData.rewardItem = new RenviNor.ShareSuccRewardInfo[y.itemNum];
                var shareTips = GameObject.FindObjectsOfType<ShareActivityTipController>();
                foreach (ShareActivityTipController item in shareTips)
                {
                    item.ItemRefrash();
                }

                string str = "分享成功! ";
                if (y.itemNum >= 1)
                {
                    str += "恭喜获得：";
                }
                CfgAvailableItem[] items = GameManager.GetConfigManager().GetConfig<StoreConfig>().AvailableItems;
                for (int i = 0; i < y.itemNum; i++)
                {
                    LocalStorage.shareActivityData.rewardItem[i] = y.rewardItem[i];
                    for (int j = 0; j < items.Length; j++)
                    {
                        if (items[j].ID == y.rewardItem[i].itemID)
                        {
                            str += y.rewardItem[i].itemNum.ToString() + items[j].Unit + items[j].Name;
                            str += (i != y.itemNum - 1) ? "、" : "。";
                        }
                    }
                }
                if (y.result == 4)
                {
                    UIManager.GetInstance().
                        ShowMessageBox(str, delegate { },false,false);
                }
            }
            );

        RenviNor.U2TMsgCommon request;
        request.cmdId = (int)RenviNor.UnityToTSDK.ReqNotifyShareSucc;
        GameManager.GetTsdkManager().OnRenviNor(request);

        Logger.Log("TSDKWrapper: NotifyShareSucc");
    }

    //0: 已经实名认证 1:未实名认证 -1:出错
    private void GetRealNameFlag(Action<int> resultAction)
    {
        string url = string.Empty;
        string appid = string.Empty;
        if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
        {
            url = "http://msdk.qq.com/profile/qqget_first_reg?";
            appid = "YOUR_QQ_APP_ID";
        }
        else if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            url = "http://msdk.qq.com/profile/wxget_first_reg?";
            appid = "YOUR_WECHAT_APP_ID";
        }
        else
        {
            resultAction(-1);
            return;
        }
        
        var info = LoginManager.GetAccountInfo(false);
        if (info == null)    
        {
            Logger.Log("GetRealNameFlag  loginfo == null ");
            resultAction(-1);
            return;
        }

        System.TimeSpan cha = (DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)));
        // 时间戳
        long timeStamp = (long)cha.TotalSeconds;
        string key = "YOUR_MSDK_APP_KEY";
        string url1 = string.Format("timestamp={0}&appid={1}&sig={2}&openid={3}&encode={4}",
            timeStamp,
            appid,
            GetMd5Hash(key + timeStamp),
            info.OpenId,
            2); //0: 返回GBK编码格式的字符串  1: 返回UNICODE编码格式的字符串  2: 返回UTF8编码格式的字符串  3: 返回UTF7编码格式的字符串

        string postData = string.Format("{{\"accessToken\":\"{0}\"}}", info.GetToken(ApolloTokenType.Access).Value);
        CGIManager.RequestCgi(CGIType.NONE, url + url1, postData, RenviNor.UnityToTSDK.ReqActivityLuckReward, RenviNor.TSDKToUnity.RspActivityLuckReward, (msg) =>
            {
                LocalStorage.IsRealName = 0;
                Logger.Log("GetRealNameFlag  msg = {0} ", msg);
                var dict = (Dictionary<string, object>)Json.Deserialize(msg);
                var result = (long)dict["ret"];
                if (result == 0)
                {
                    var realNameFlagStr = dict["realname_flag"].ToString();
                    int realNameFlagStrTemp = 0;
                    int.TryParse(realNameFlagStr, out realNameFlagStrTemp);

                    LocalStorage.IsRealName = realNameFlagStrTemp;

                    var needPopStr = dict["need_pop"].ToString();
                    int needPopTemp = 0;
                    if (int.TryParse(needPopStr, out needPopTemp) && needPopTemp == 1)
                    {
                        UIManager.GetInstance().
                            ShowMessageBox("您的实名信息已存在于腾讯平台的帐号实名库，目前可以正常登录腾讯游戏进行体验，请确认", delegate
                            {
                                resultAction((int)result);
                            },true,false);
                        return;
                    }
                }
                Logger.Log("GetRealNameFlag  result = {0} ", result);
                resultAction((int)result);
            },
            null);
    }

    public void QueryFriendBeanList()
    {
        TSDKWrapper t = GameManager.GetTsdkManager();
        t.RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgQueryBeanList>(
            RenviNor.TSDKToUnity.NotifyPresentList, (x, y) =>
            {

                Logger.Log("QueryFriendBeanList   y.result = {0}", y.result);
                if (y.result != 0)
                {
                    return;
                }
                Logger.Log("QueryFriendBeanList   y.FriendNumber = {0}", y.FriendNumber);
                if (y.FriendNumber == 0)
                {
                    if (LocalStorage.GiveBeanInfoList != null && LocalStorage.GiveBeanInfoList.Count > 0)
                    {
                        LocalStorage.GiveBeanInfoList.Clear();
                    }
                    EventCenter.RaiseEvent(EventID.Event_GiveBeanInfoListChanged);
                }
                else
                {
                    LocalStorage.GiveBeanInfoList.Clear();
                    for (int i = 0; i < y.FriendNumber; ++i)
                    {
                        uint uin = y.FriendList[i];
                        GiveBeanInfo givebean = new GiveBeanInfo();
                        givebean.uin = uin;
                        RenviNor.FriendNickAndHeadUrl temp = y.NickAndHead[i];
                        string url = GetString(temp.szHeadUrl);
                        //URL: last is '/'??
                        if (!url.EndsWith("/"))
                        {
                            url += '/';
                        }
                        if (Helper.ToTSDKPlatform(LoginManager.CurrentPlatform) == TSDKPlatform.QQ)
                        {
                            url += "100";
                        }
                        else if (Helper.ToTSDKPlatform(LoginManager.CurrentPlatform) == TSDKPlatform.WeChat)
                        {
                            url += "96";
                        }
                        givebean.avarturl = url;
                        givebean.name = GetString(temp.szNick);
                        LocalStorage.GiveBeanInfoList.Add(givebean);
                    }
                    LocalStorage.PresentDonerCount = y.PresentDonerCount;
                    EventCenter.RaiseEvent(EventID.Event_GiveBeanInfoListChanged);
                }
            },
                () =>
                {

                },
                8);
        RenviNor.U2TMsgQueryPresentList msg;
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqPresentList;
        msg.Sequence = 0;
        GameManager.GetTsdkManager().OnRenviNor(msg);
    }

    public void UpdateOnlineNumber()
    {
        RenviNor.U2TMsgOnlineNumber msg = new RenviNor.U2TMsgOnlineNumber();
        msg.cmdId = (int)RenviNor.UnityToTSDK.ReqOnlineNumber;
        OnRenviNor(msg);
    }
}
