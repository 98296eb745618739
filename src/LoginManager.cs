/*
 * Runs the login screen: it sets up the Apollo SDK, decides at start whether to auto-login from a
 * stored account record, and turns QQ, WeChat and guest button presses into a login request sent
 * through the TSDK manager. Each button path checks the login lock, the user-agreement toggle and
 * the network, then sets the static CurrentPlatform, which StartLogin reads to pick the login type
 * and app id. The login result comes back later through EventCenter into LoginEvent, which either
 * keeps the loading view up on success or shows a message and brings back the platform login bar.
 * A ten-second lock, counted down by LockPress through Invoke, blocks repeated presses while a
 * request is in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录管理类
/// </summary>
public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Holder for the retry countdown text; showLimitTips shows it only while the login lock is
    /// active, and LockPress hides it again.
    /// </summary>
    public GameObject textObj;

    /// <summary>
    /// Countdown label that LockPress fills with the remaining seconds; cleared when the lock ends.
    /// </summary>
    public UILabel textTips;
    /// <summary>
    /// User-agreement checkbox. Every button path refuses to log in while it is unchecked, and it
    /// is synced from LocalStorage.AcceptUserAgreement.
    /// </summary>
    public UIToggle togSel;
    /// <summary>
    /// Hint shown when a login button is pressed without the agreement checked; Update hides it
    /// after _selTipsShowTime runs out.
    /// </summary>
    public GameObject selTips;

    static Apollo.ApolloAccountInfo AAinfo;
    /// <summary>
    /// Static, so it outlives this component and is still set when the scene loads again;
    /// StartLogin, LoginEvent and IsGuest all read it.
    /// </summary>
    public static Apollo.ApolloPlatform CurrentPlatform = Apollo.ApolloPlatform.None;
    /// <summary>
    /// Channel id parsed in StartLogin and kept for other code to read.
    /// </summary>
    public static Int32 ChannelID;
    /// <summary>
    /// Per-instance cache of the guest warning flag. It stays null until the first
    /// RequestGuestLoginWarningConfig response or failure sets it.
    /// </summary>
    private bool? s_GuestLoginWarning = null;

    /// <summary>
    /// Instance that asked for the latest WeChat token refresh in AutoLoginWithRecord. The refresh
    /// handler is added once and reads this target.
    /// </summary>
    private static LoginManager s_refreshAtkTarget = null;
    /// <summary>
    /// Set once the RefreshAtkEvent handler in AutoLoginWithRecord is added. Because it is static,
    /// later instances only update s_refreshAtkTarget and do not add the handler again.
    /// </summary>
    private static bool s_refreshAtkSubscribed = false;

    /// <summary>
    /// 获取账户信息
    /// </summary>
    /// <returns></returns>
    public static Apollo.ApolloAccountInfo GetAccountInfo(bool isLogin = false)
    {
        // Reads the stored account record. The caller gets the record only when GetRecord returns
        // Success; any other result gives null.
        Apollo.ApolloAccountInfo accountInfo = new Apollo.ApolloAccountInfo();
        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();
        Apollo.ApolloResult result = accountService.GetRecord(ref accountInfo);

        Logger.Log("isLogin = " + isLogin + ", GetAccountInfo ApolloResult res = " + result);
        if (!isLogin)
        {
            // A WeChat record with an expired token asks for a refresh unless the caller is
            // logging in. This call still returns null, because the result checked below stays
            // TokenInvalid; the refreshed record reaches TsdkManager.OnRefreshLoginEvent only
            // through the handler added here.
            if ((result == Apollo.ApolloResult.TokenInvalid))
            {
                if (accountInfo.Platform == Apollo.ApolloPlatform.Wechat)
                {
                    if (result == Apollo.ApolloResult.TokenInvalid)
                    {
                        Logger.Log("LoginManager::RefreshAccessToken");
                        accountService.RefreshAccessToken();
                        // A new handler is added to RefreshAtkEvent on every call that reaches
                        // this branch.
                        accountService.RefreshAtkEvent += (res1, accountList) =>
                        {
                            Logger.Log("RefreshAtkEvent:" + res1);
                            if (GameManager.GetTsdkManager() != null)
                            {
                                Apollo.ApolloAccountInfo accountInfo1 = new Apollo.ApolloAccountInfo();
                                result = Apollo.IApollo.Instance.GetAccountService().GetRecord(ref accountInfo1);
                                GameManager.GetTsdkManager().OnRefreshLoginEvent(result, accountInfo1);
                            }
                        };
                    }
                }
            }
        }
        // Null stands for every non-Success result, so callers cannot tell a missing record from
        // an expired token.
        if (result != Apollo.ApolloResult.Success)
        {
            return null;
        }
        else
        {
            return accountInfo;
        }
    }

    public static bool IsGuest
    {
        get { return CurrentPlatform == Apollo.ApolloPlatform.Guest; }
    }

    /// <summary>
    /// Floating tip objects made by Clickliangzhu. Older tips are pushed up each time a new one is
    /// added.
    /// </summary>
    private List<GameObject> tipsObjs = new List<GameObject>();

    /// <summary>
    /// True while a login request is pending. The button handlers then only call showLimitTips, and
    /// LockPress clears the flag when the countdown ends.
    /// </summary>
    private bool _isLockedLogin = false;
    /// <summary>
    /// Once set, this makes Update skip all input handling. In the shown code it is only ever set
    /// to false.
    /// </summary>
    private bool _isCompelledUpdate = false;
    /// <summary>
    /// Marks a WeChat login that went through the not-installed path; LoginEvent copies it to
    /// LocalStorage.isQRWechatLogin on success.
    /// </summary>
    private bool _isQrWechatLogin = false;
    private float _selTipsShowTime = 0.0f;
    private bool _isShowLoginNeedTimes = false;
    /// <summary>
    /// Seconds left on the login lock. It is set to 10 when a request starts and lowered by
    /// LockPress once a second.
    /// </summary>
    private int _repeatTimes = 0;
    private GameObject _loadingObj;
    private GameObject _androidLoginObject;
    private GameObject _iOsLoginHasWeChatObject;
    private GameObject _iOsLoginNoWeChatObject;
    private GameObject _tipsObj;
    private GameObject _loginAnimation;

    private void Awake()
    {
        InitGameMangager();
        // Find returns null for a missing child, so renaming any of these child objects makes
        // Awake throw a NullReferenceException at .gameObject.
        _androidLoginObject = this.transform.Find("LoginBariAndroid").gameObject;
        _iOsLoginHasWeChatObject = this.transform.Find("LoginBariOSHasWeChat").gameObject;
        _iOsLoginNoWeChatObject = this.transform.Find("LoginBariOSNoWeChat").gameObject;
        _tipsObj = this.transform.Find("Weaith").gameObject;
        // All three login bars start hidden; ShowLoading(false) later turns on exactly one of
        // them.
        _androidLoginObject.SetActive(false);
        _iOsLoginHasWeChatObject.SetActive(false);
        _iOsLoginNoWeChatObject.SetActive(false);

        SettingPanel.SyncAudioSetting();
        SettingPanel.SyncCardMarginSetting();

        LocalStorage.UserAgreementChanged += UserAgreementChanged;

        // GameManager must exist by now, which is why InitGameMangager runs first in Awake.
        GameManager.GetTsdkManager().registerWhitelistUpdate();
        GameManager.GetTsdkManager().QueryValviDorPath();

        togSel.value = LocalStorage.AcceptUserAgreement == 1;

        _loadingObj = this.transform.Find("Loading").gameObject;
        _loadingObj.SetActive(false);

        // Both handlers are removed again in OnDestroy, so a reloaded scene does not keep calls
        // into a destroyed instance.
        EventCenter.AddEventHandler(EventID.Event_LoginEvent, LoginEvent);
        EventCenter.AddEventHandler(EventID.Event_LoadLevelFinished, OnLoadLevelFinished);
    }

    private void InitGameMangager()
    {
        // Makes sure a GameManager component exists before any GameManager.Get* call, by creating
        // one when the named object cannot be found.
        string gameMgr = "GameManager";
        var gmgr = GameObject.Find("GameManagerInstance");
        if (gmgr == null)
        {
            GameObject go = new GameObject(gameMgr);
            go.name = gameMgr;
            gmgr = go;
            gmgr.AddComponent<GameManager>();
        }
    }

    private void OnEnable()
    {
        // The splash flag is kept in LocalStorage, so the movie plays only on the first enable
        // that sees it unset, not on every return to this screen.
        if (!LocalStorage.HasPlaySplash)
        {
            Logger.Log("sam play Splash");
            Handheld.PlayFullScreenMovie("Splash/logo.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
            LocalStorage.HasPlaySplash = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        Logger.Log("Login Manager started. this is a production build. ");

        // Apollo must be initialized before the service lookups below; reportService and
        // quickLoginService are used without null checks.
        initApollo();
        Logger.Log("NAXX registerMSDKCrashReport start");
        registerMSDKCrashReport();
        Logger.Log("NAXX registerMSDKCrashReport end");

        Apollo.IApolloReportService reportService = Apollo.IApollo.Instance.GetService(Apollo.ApolloServiceType.ReportService) as Apollo.IApolloReportService;
        reportService.EnableExceptionHandler(LogSeverity.LogException);

        Apollo.IApolloQuickLoginService quickLoginService = Apollo.IApollo.Instance.GetService(Apollo.ApolloServiceType.QuickLogin) as Apollo.IApolloQuickLoginService;
        // A pending WeChat account switch starts a WeChat login at once and clears the flag, so it
        // runs only once.
        if (LocalStorage.WXSwitchUser)
        {
            LoginWithApolloService(Apollo.ApolloPlatform.Wechat);
            LocalStorage.WXSwitchUser = false;
        }

        // Reset before the wake-up callback is registered, so the flag reflects only a wake-up
        // delivered to this callback.
        LocalStorage.LoginFromWXGameCenter = false;
        quickLoginService.SetQuickLoginNotify(delegate(Apollo.ApolloWakeupInfo x)
        {
            LocalStorage.WakeupInfo = x;
            if (x.MessageExt == "WX_GameCenter")
            {
                LocalStorage.LoginFromWXGameCenter = true;
            }
        });

        // With the agreement accepted and a WeChat game-center launch, the wake-up OpenId is
        // compared with the stored record. If they differ, a switch prompt appears: for QQ or
        // guest records one callback just restores the login bar, for WeChat records it continues
        // the WeChat login, and QuickLoginChangeId is passed as the other callback. A null record
        // or a matching OpenId goes straight to the WeChat flow.
        if (LocalStorage.AcceptUserAgreement > 0)
        {
            if (LocalStorage.LoginFromWXGameCenter)
            {
                Apollo.ApolloAccountInfo info = GetAccountInfo(false);
                if (info != null && LocalStorage.WakeupInfo.OpenId != info.OpenId)
                {

                    if (info.Platform == Apollo.ApolloPlatform.QQ || info.Platform == Apollo.ApolloPlatform.Guest)
                    {
                        UIManager.GetInstance().ShowMessageBox("账号与当前游戏登录账号不一致，是否切换账号？", () =>
                        {
                            this.ShowLoading(false);
                        }, QuickLoginChangeId, false, "quedingbutton", false);
                    }
                    else if (info.Platform == Apollo.ApolloPlatform.Wechat)
                    {
                        UIManager.GetInstance().ShowMessageBox("账号与当前游戏登录账号不一致，是否切换账号？", () =>
                        {
                            onWeChatButtonClick(null);
                        }, QuickLoginChangeId, false, "quedingbutton", false);
                    }

                }
                else
                {
                    onWeChatButtonClick(null);
                }
            }
            else
            {
                this.ShowLoading(false);
            }
        }
        else
        {
            // Without an accepted agreement, no login is attempted; the login bar and the
            // agreement window (mode 0) are shown instead.
            this.ShowLoading(false);
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_UserAgreement, new object[] { 0 });
        }

        TssUnityManager.Instance.Initialize();

        PlayWelcomeMusic();

        initNotifyClientExe();

        // A game-center launch has already been handled above, so guest switching and auto-login
        // are skipped.
        if (LocalStorage.LoginFromWXGameCenter)
        {
            return;
        }

        _isQrWechatLogin = false;
        LocalStorage.isQRWechatLogin = false;

        // IsGuest reads the static CurrentPlatform left from the previous session on this screen.
        // A requested account change from guest to QQ or WeChat is replayed through the button
        // handler, then cleared.
        if (IsGuest)
        {
            switch (LocalStorage.ChangeAccountType)
            {
                case Apollo.ApolloPlatform.QQ:
                    onQQButtonClick(null);
                    break;
                case Apollo.ApolloPlatform.Wechat:
                    onWeChatButtonClick(null);
                    break;
                case Apollo.ApolloPlatform.None:
                    break;
                default:
                    break;
            }
            LocalStorage.ChangeAccountType = Apollo.ApolloPlatform.None;
        }
        else
        {
            _isCompelledUpdate = false;
            if (CheckNetwork())
            {
                // Its return value is ignored; when it does not log in, the login bar set up by
                // ShowLoading(false) stays as the way forward.
                AutoLoginWithRecord();
            }
        }
    }

    private void initApollo()
    {
        Apollo.ApolloInfo apolloInfo = new Apollo.ApolloInfo("YOUR_QQ_APP_ID", "YOUR_WECHAT_APP_ID", 102400, string.Empty);
        Apollo.IApollo.Instance.Initialize(apolloInfo);
        Apollo.ApolloReportService.Instance.ApolloReportInit(true, true);
        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();
        // These two flags decide later paths: a missing WeChat app sends onWeChatButtonClick down
        // the QR path, and on non-Android platforms it chooses which login bar ShowLoading shows.
        LocalStorage.isQQInstalled = accountService.IsPlatformInstalled(Apollo.ApolloPlatform.QQ);
        LocalStorage.isWechatInstalled = accountService.IsPlatformInstalled(Apollo.ApolloPlatform.Wechat);

        if (LocalStorage.isQQInstalled && LocalStorage.isWechatInstalled)
        {
            Logger.Log("Apollo Login module installed success!");
        }
        else
        {
            Logger.Log("Apollo Login module installed failed!");
        }
    }

    private void initNotifyClientExe()
    {
        // Any notify result other than 10200 makes the TSDK manager log out; 10200 does nothing.
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgNotifyClientExe>(RenviNor.TSDKToUnity.OnNotifyClientExe, false,
            (seq, ret) =>
            {
                if (ret.result == 10200)
                {

                }
                else
                {
                    GameManager.GetTsdkManager().Logout(true, 1);
                }
            });
    }

    //检查网络状态是否可达
    private bool CheckNetwork()
    {
        // Only device-level reachability is checked. When it fails, a message box is shown and the
        // caller skips its login step.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("请检查网络后重试哦。", () =>
            {

            }, false, false);

            return false;
        }
        else
        {
            return true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Blocks the exit prompt and the hint timer while the flag is set.
        if (_isCompelledUpdate) return;//强制升级的过程中屏蔽登录功能

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Alert.ShowExitAlert();
        }

        // Counts down the agreement hint; the button handlers set the timer to 3 seconds, so the
        // hint hides about three seconds after the last press.
        if (selTips.activeSelf)
        {
            _selTipsShowTime -= Time.deltaTime;
            if (_selTipsShowTime < 0.0f)
            {
                selTips.SetActive(false);
            }
        }
    }

    private void LoginEvent(params object[] args)
    {
        bool isQuickLogin = true;
        // args[0] must be an ApolloResult; the cast throws for any other type.
        Apollo.ApolloResult result = (Apollo.ApolloResult)args[0];
        Logger.Log("MSDK Login result is:" + result);
        // Real-name verification unlocks the buttons and shows the login bar without a message.
        if (result == Apollo.ApolloResult.NeedRealNameAuth)
        {
            _isLockedLogin = false;
            _isShowLoginNeedTimes = false;
            ShowLoading(false);
        }
        else
        {
            // isQuickLogin is always true here, so the stored value is simply whether this login
            // took the QR WeChat path. Success returns early and leaves the loading view up for
            // the next scene.
            if (result == Apollo.ApolloResult.Success)
            {
                GameManager.GetTsdkManager().DealPermission();
                LocalStorage.isQRWechatLogin = (this._isQrWechatLogin == isQuickLogin);
                _isLockedLogin = false;
                _isShowLoginNeedTimes = false;
                return;
            }
            // A missing app only gets an alert for WeChat; other platforms fall through to
            // restoring the login bar.
            if (result == Apollo.ApolloResult.PlatformNotInstall)
            {
                if (CurrentPlatform == Apollo.ApolloPlatform.Wechat)
                {
                    Alert.ShowPlatformNotInstallAlert(Apollo.ApolloPlatform.Wechat);
                }
            }
            else if (result == Apollo.ApolloResult.UserCancel)
            {
                if (CurrentPlatform == Apollo.ApolloPlatform.Wechat)
                {
                    UIManager.GetInstance().ShowMessageBox("您取消了微信授权，要授权才可以登录", () =>
                    {
                        _isShowLoginNeedTimes = true;
                    }, false, false);
                }
                else if (CurrentPlatform == Apollo.ApolloPlatform.QQ)
                {
                    UIManager.GetInstance().ShowMessageBox("您取消了QQ授权，要授权才可以登录", () =>
                    {
                        _isShowLoginNeedTimes = true;
                    }, false, false);
                }
            }
            else if (result == Apollo.ApolloResult.NetworkException
              || result == Apollo.ApolloResult.Unknown)//网络异常
            {
                //网络异常
                UIManager.GetInstance().ShowMessageBox("请检查网络后重试哦。", () =>
                {
                    _isShowLoginNeedTimes = true;
                }, false, false);
            }
            else if (result == Apollo.ApolloResult.Timeout)
            {
                //登陆超时
                UIManager.GetInstance().ShowMessageBox("登录超时，请稍后再试。", () =>
                {
                    _isShowLoginNeedTimes = true;
                }, false, false);
            }
            else
            {
                Logger.Log("MSDK Login Error !");
                UIManager.GetInstance().ShowMessageBox("系统繁忙请稍后再试哦。", () =>
                {
                    _isShowLoginNeedTimes = true;
                }, false, false);
            }
            // Every failure path except success ends by hiding the loading view and showing the
            // login bar again.
            ShowLoading(false);
        }
    }

    //用ApolloService登录账户
    private void LoginWithApolloService()
    {
        Logger.Log("MSDK LoginWithApolloService platform is " + CurrentPlatform);
        Logger.Log("beyond start:" + _repeatTimes);
        // Locks the buttons for a ten-second countdown. LockPress is found by name through Invoke,
        // so renaming that method silently stops the countdown.
        _isLockedLogin = true;
        _repeatTimes = 10;
        this.StartLogin();
        this.Invoke("LockPress", 1);
    }

    public void LoginWithApolloService(Apollo.ApolloPlatform platform)
    {
        Logger.Log("MSDK LoginWithApolloService platform:" + platform);
        Logger.Log("last currentPlatform = " + CurrentPlatform + "; new currentPlatform = " + platform);
        // The static platform must be set before the login call, because StartLogin reads it to
        // choose the login type.
        LoginManager.CurrentPlatform = platform;
        LoginWithApolloService();

    }

    private void showLimitTips()
    {
        // A press before LockPress has first run only moves the count from 10 to 9 and shows
        // nothing, so the first tick then reads 8. Later presses while locked show the countdown
        // text.
        if (_repeatTimes == 10)
        {
            _repeatTimes = 9;
        }
        else if (_isLockedLogin && textTips != null && textObj != null)
        {
            textObj.gameObject.SetActive(true);
            Logger.Log("beyond textTips.text:" + textTips.text);
        }
    }

    private void LockPress()
    {
        // Runs once a second through Invoke. Starting from 10, the label reads 9, 8 and so on down
        // to 1, and the run at 0 unlocks; it also stops early as soon as _isLockedLogin is cleared
        // elsewhere.
        this._repeatTimes--;
        Logger.Log("beyond _repeatTimes:" + _repeatTimes);
        if (_repeatTimes <= 0 || !_isLockedLogin)
        {
            _isLockedLogin = false;
            _isShowLoginNeedTimes = false;

            if (textTips != null && textObj != null)
            {
                textTips.text = string.Empty;
                textObj.gameObject.SetActive(false);
                Logger.Log("beyond textTips.gameObject.SetActive(false)");
            }
        }
        else
        {
            // Schedules the next tick before the label is updated; the chain ends only through the
            // branch above.
            this.Invoke("LockPress", 1);
            if (textTips != null)
            {
                textTips.text = String.Empty + _repeatTimes + "s后重试登录";
                Logger.Log("beyond set textTips.text:" + _repeatTimes + "seconds retry");
            }
        }
    }

    /// <summary>
    /// Logs in with the platform of the stored record instead of a fresh authorization. The lock is
    /// cleared right after StartLogin, so the next LockPress tick ends the countdown early.
    /// </summary>
    private void QuickLoginWithRecord()
    {
        Logger.Log("QuickLoginWithRecord!");
        Logger.Log("Timeout check: " + _repeatTimes);
        _isLockedLogin = true;
        _repeatTimes = 10;
        this.Invoke("LockPress", 1);

        Logger.Log("Apollo acq acnt svc");
        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();

        Apollo.ApolloAccountInfo loginInfo = new Apollo.ApolloAccountInfo();
        Logger.Log("Apollo get rec");
        if (accountService != null)
        {
            Logger.Log("Apollo svc is not null");
            // A failed GetRecord leaves loginInfo in its default state, and StartLogin then runs
            // with whatever platform that holds.
            accountService.GetRecord(ref loginInfo);
        }
        Logger.Log("Apollo login over");
        if (null == loginInfo)
        {
            Logger.Log("Apollo loginfo null");
            return;
        }
        CurrentPlatform = loginInfo.Platform;
        this.StartLogin();
        _isLockedLogin = false;


    }

    /// <summary>
    /// 通过MSDK的方式登录判断function
    /// </summary>
    /// <returns>账户的平台或则是否已经登录过</returns>
    private bool CheckToLoginMSDKByWeiXin()
    {
        //调用MSDK接口判断是否登录过；
        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();
        // Goes through GetAccountInfo, so an expired WeChat token here also triggers a token
        // refresh and adds a refresh handler as a side effect.
        Apollo.ApolloAccountInfo loginInfo = GetAccountInfo(false);

        if (loginInfo != null && loginInfo.Platform == Apollo.ApolloPlatform.Wechat)
        {
            Logger.Log("CheckToLoginMSDKByWeiXin::GetRecord Success");
            return true;
        }
        else
        {
            Logger.Log("CheckToLoginMSDKByWeiXin::GetRecord Failed!");
            return false;
        }
    }

    private bool CheckToLoginMSDKByQQ()
    {
        //调用MSDK接口判断是否登录过
        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();
        Apollo.ApolloAccountInfo loginInfo = new Apollo.ApolloAccountInfo();
        // Unlike the WeChat check, this reads the record directly, so no token refresh happens;
        // both QQ platform and a Success result are needed.
        Apollo.ApolloResult ret = accountService.GetRecord(ref loginInfo);
        if (loginInfo.Platform == Apollo.ApolloPlatform.QQ &&
            ret == Apollo.ApolloResult.Success)
        {
            Logger.Log("CheckToLoginMSDKByQQ::GetRecord Success");
            return true;
        }
        else
        {
            Logger.Log("CheckToLoginMSDKByQQ::GetRecord Failed Result is " + ret);
            return false;
        }
    }


    /// <summary>
    /// Forces the platform to WeChat and runs a full authorization rather than reusing the stored
    /// record.
    /// </summary>
    public void QuickLoginChangeId()
    {
        CurrentPlatform = Apollo.ApolloPlatform.Wechat;
        if (CheckNetwork())
        {
            this.LoginWithApolloService();
        }
    }

    public void onWeChatButtonClick(GameObject button)
    {
        Logger.Log("WeChatButtonClick");
        // Guards run in a fixed order: the lock first, then the agreement checkbox, and only then
        // is the platform changed. So a refused press leaves CurrentPlatform as it was.
        if (_isLockedLogin)
        {
            showLimitTips();
            return;
        }
        if (!togSel.value)
        {
            selTips.SetActive(true);
            _selTipsShowTime = 3.0f;
            return;
        }
        CurrentPlatform = Apollo.ApolloPlatform.Wechat;

        _isQrWechatLogin = false;
        // Without the WeChat app, login goes straight to the SDK without the network check, and
        // the attempt is marked as QR so LoginEvent records it.
        if (!LocalStorage.isWechatInstalled)
        {
            Logger.Log("!LocalStorage.isWechatInstalled");
            _isQrWechatLogin = true;
            LoginWithApolloService(Apollo.ApolloPlatform.Wechat);
            return;
        }

        if (CheckNetwork())
        {
            // A stored WeChat record with a valid token reuses it; otherwise a full authorization
            // starts.
            if (CheckToLoginMSDKByWeiXin())
            {
                QuickLoginWithRecord();
            }
            else
            {
                LoginWithApolloService();
            }
        }
    }

    public void onQQButtonClick(GameObject button)
    {
        Logger.Log("QQButtonClick");

        if (_isLockedLogin)
        {
            showLimitTips();
            return;
        }
        if (!togSel.value)
        {
            selTips.SetActive(true);
            _selTipsShowTime = 3.0f;
            return;
        }

        CurrentPlatform = Apollo.ApolloPlatform.QQ;
        _isQrWechatLogin = false;
        if (CheckNetwork())
        {
            if (CheckToLoginMSDKByQQ())
            {
                QuickLoginWithRecord();
            }
            else
            {
                LoginWithApolloService();
            }
        }
    }

    public void onGuestButtonClick(GameObject obj)
    {
        // Guest login waits for the warning config request first; GuestLogin_Action runs when the
        // coroutine finishes.
        StartCoroutine(RequestGuestLoginWarningConfig(true));
    }

    private void GuestLogin_Action()
    {
        Logger.Log("GuestButtonClick");

        if (_isLockedLogin)
        {
            showLimitTips();
            return;
        }
        if (!togSel.value)
        {
            selTips.SetActive(true);
            _selTipsShowTime = 3.0f;
            return;
        }
        CurrentPlatform = Apollo.ApolloPlatform.Guest;
        LoginWithApolloService();
    }

	private IEnumerator RequestGuestLoginWarningConfig(bool launchGuestLogin = false)
	{
		bool duplicateResponse = false;
		// Fetches the flag only while it is unset; later calls skip the request and go straight to
		// the guest login step.
		if( ! s_GuestLoginWarning.HasValue ) {
			string url = "http://login-config.example/m/sj/app/guestwarn.html";
			WWW www = new WWW( url );
			yield return www;
			// Another coroutine may have set the value during the wait. Its response then counts
			// as a duplicate, and this call does not start a second guest login.
			if( s_GuestLoginWarning.HasValue ) {
				duplicateResponse = true;
			}
			if( !s_GuestLoginWarning.HasValue ) {
				if ( null == www.error ) {
					try{
					// The flag is true only when the first character of the body is "1". An empty
					// body makes Substring throw, which is caught and stored as false, as is any
					// request error.
					s_GuestLoginWarning = (www.text.Substring(0,1) == "1");
					}catch(Exception ){
						s_GuestLoginWarning = false;
					}
				}
				else {
					s_GuestLoginWarning = false;
				}
			}
		}

		if( launchGuestLogin && !duplicateResponse ) {
			//launch Guest Login after response
			GuestLogin_Action();
		}
	}

    /// <summary>
    /// Only sets the platform to guest after the lock check; it does not start a login.
    /// </summary>
    public void onGuestContinueButtonClick(GameObject button)
    {
        Logger.Log("onGuestContinueButtonClick");

        if (_isLockedLogin)
        {
            showLimitTips();
            return;
        }

        CurrentPlatform = Apollo.ApolloPlatform.Guest;
    }

    /// <summary>
    /// Sends an id and password login. Each is encoded into a 20-byte field, and isPressed stays
    /// true for two seconds through an Invoke by method name.
    /// </summary>
    private void ctLogin(string id, string password)
    {
        isPressed = true;
        Logger.Log("onCtLoginHanlder_Called");
        RenviNor.U2TMsgCtLogin ctLoginMessage;
        ctLoginMessage.cmdId = (int)RenviNor.UnityToTSDK.CtLogin;
        ctLoginMessage.uin = TSDKWrapper.GetBytes(id, 20);
        ctLoginMessage.pwd = TSDKWrapper.GetBytes(password, 20);

        LocalStorage.Reset();

        GameManager.GetTsdkManager().PrepareLoginHandler();
        GameManager.GetTsdkManager().OnRenviNor(ctLoginMessage);
        this.Invoke("setPressedLoginFlagValue", 2.0f);
    }

    bool isPressed = false;

    /// <summary>
    /// Invoke target called by name from ctLogin; renaming it breaks that call without a compile
    /// error.
    /// </summary>
    void setPressedLoginFlagValue()
    {
        isPressed = false;
    }

    public void onLogoutButtonClick(GameObject button)
    {
        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();
        accountService.Logout();
        Logger.Log("========Logout=====");
    }

    /// <summary>
    /// Returns true only when it called StartLogin. That needs an accepted agreement, a Success
    /// record, LocalStorage.Uin equal to 0, and a platform that is neither guest nor none.
    /// </summary>
    private bool AutoLoginWithRecord()
    {
        if (LocalStorage.AcceptUserAgreement == 0)
        {
            return false;
        }

        Apollo.IApolloAccountService accountService = Apollo.IApollo.Instance.GetAccountService();

        Apollo.ApolloAccountInfo loginInfo = new Apollo.ApolloAccountInfo();
        Apollo.ApolloResult result = accountService.GetRecord(ref loginInfo);

        if (null == loginInfo) return false;
        // A known platform in the record overwrites the static CurrentPlatform even when no login
        // follows.
        if (loginInfo.Platform != Apollo.ApolloPlatform.None)
        {
            CurrentPlatform = loginInfo.Platform;
        }

        if (loginInfo.Platform == Apollo.ApolloPlatform.Wechat && result == Apollo.ApolloResult.TokenInvalid)
        {
            Logger.Log("AutoLoginWithRecord::RefreshAccessToken");
            // The static target records the latest caller, so the single shared handler retries on
            // that instance.
            s_refreshAtkTarget = this;
            accountService.RefreshAccessToken();
            if (!s_refreshAtkSubscribed)
            {
                s_refreshAtkSubscribed = true;
                accountService.RefreshAtkEvent += (res, accountList) =>
                {
                    Logger.Log("RefreshAtkEvent:" + res);
                    // The target is cleared before the retry, so AutoLoginWithRecord can set it
                    // again if the refreshed token is still invalid. A failed refresh does not
                    // retry, but the record is still forwarded below.
                    LoginManager target = s_refreshAtkTarget;
                    s_refreshAtkTarget = null;
                    if (res == Apollo.ApolloResult.Success && target != null)
                    {
                        target.AutoLoginWithRecord();
                    }

                    if (GameManager.GetTsdkManager() != null)
                    {
                        Apollo.ApolloAccountInfo accountInfo = new Apollo.ApolloAccountInfo();
                        Apollo.ApolloResult result1 = accountService.GetRecord(ref accountInfo);
                        GameManager.GetTsdkManager().OnRefreshLoginEvent(result1, accountInfo);
                    }
                };
            }
            return false;
        }
        else if (result == Apollo.ApolloResult.Success && LocalStorage.Uin == 0 &&
                loginInfo.Platform != Apollo.ApolloPlatform.Guest && loginInfo.Platform != Apollo.ApolloPlatform.None)
        {
            Logger.Log("AutoLoginWithRecord::GetRecord Success");
            StartLogin();
        }
        else
        {
            Logger.Log("AutoLoginWithRecord::GetRecord Failed Result is = {0}  Platform = {1}", result, loginInfo.Platform);
            return false;
        }

        return true;
    }

    public void showGuestGuide()
    {
    }

    public void ShowAgreement1(GameObject button)
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_UserAgreement, new object[] { 1 });
    }

    public void ShowAgreement2(GameObject button)
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_UserAgreement, new object[] { 2 });
    }

    /// <summary>
    /// args[0] is unboxed as int and then cast to LoginOutReason; a WeChat or QQ reason replays
    /// that button's full checks, other reasons do nothing.
    /// </summary>
    private void OnLoadLevelFinished(params object[] args)
    {
        LoginOutReason res = (LoginOutReason)(int)args[0];
        switch (res)
        {
            case LoginOutReason.ForWeChat:
                onWeChatButtonClick(null);
                break;
            case LoginOutReason.ForQQ:
                onQQButtonClick(null);
                break;
            default:
                break;
        }
    }

    private void StartLogin()
    {
        // Without a TSDK manager nothing happens, not even the loading view.
        if (GameManager.GetTsdkManager() == null)
            return;
        ShowLoading(true);
        // Clears local session data before the new login info is sent.
        LocalStorage.Reset();
        //portal的活动没有最新的  需要重新读取一次
        ActivityConfigRender.IsLoadedConfig = false;
        GameManager.GetTsdkManager().PrepareLoginHandler();

        // Platforms other than WeChat, QQ or guest send login type 0 with an empty app id.
        sbyte loginType = 0;
        String appId = string.Empty;
        switch (CurrentPlatform)
        {
            case Apollo.ApolloPlatform.Wechat:
                loginType = 1; // wx
                appId = "YOUR_WECHAT_APP_ID";
                break;
            case Apollo.ApolloPlatform.QQ:
                loginType = 2; // qq
                appId = "YOUR_QQ_APP_ID";
                break;
            case Apollo.ApolloPlatform.Guest:
                loginType = 3; // guest
                appId = "G_YOUR_QQ_APP_ID";
                break;
        }

        Logger.Log("StartLogin: CurrentPlatform:{0} ", CurrentPlatform);
        bool isFromQQGameCenter = false;
        // A QQ login counts as a game-center launch when any wake-up extension pair has key
        // launchfrom and value sq_gamecenter.
        if (LocalStorage.WakeupInfo != null)
        {
            if (CurrentPlatform == Apollo.ApolloPlatform.QQ)
            {
                foreach (Apollo.ApolloKVPair pair in LocalStorage.WakeupInfo.ExtensionInfo)
                {
                    if (pair.Key == "launchfrom" && pair.Value == "sq_gamecenter")
                    {
                        isFromQQGameCenter = true;
                    }
                }
            }
        }

        Apollo.IApolloCommonService apolloCommonService = Apollo.IApollo.Instance.GetService(Apollo.ApolloServiceType.Common) as Apollo.IApolloCommonService;

        RenviNor.U2TMsgSetLoginInfo setLoginInfo = new RenviNor.U2TMsgSetLoginInfo();
        setLoginInfo.cmdId = (int)RenviNor.UnityToTSDK.SetLoginInfo;
        setLoginInfo.loginType = loginType;
        // The app id is encoded into a 32-byte field.
        setLoginInfo.appId = TSDKWrapper.GetBytes(appId, 32);
        // Int32.Parse throws if the SDK channel id is not a plain integer string, which would
        // abort StartLogin after the loading view is already showing.
        setLoginInfo.channelId = Int32.Parse(apolloCommonService.GetChannelId());
        // Either the QQ check above or the WeChat game-center flag set in Start marks this login
        // as coming from a game center.
        setLoginInfo.fromGameCenter = isFromQQGameCenter || LocalStorage.LoginFromWXGameCenter;

        GameManager.GetTsdkManager().OnRenviNor(setLoginInfo);
        ChannelID = setLoginInfo.channelId;
        Logger.Log("[StartLogin] ChannelID=" + ChannelID);
    }

    private void registerMSDKCrashReport()
    {
        try
        {
            // Asks the current Android activity to register its crash listener; a failure that
            // surfaces as UnityException is only logged.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Logger.Log("NAXX ready to register!");
                    jo.Call("RegisterCrashListener");
                }
            }
        }
        catch (UnityException ex)
        {
            Logger.Log("NAXX UnityException" + ex.ToString());
        }
    }

    private void PlayWelcomeMusic()
    {
        GameTools.PlaySound(TSoundKindType.kSoundKind_Background, TSoundType.kGameSound_Welcome);
    }

    public void Clickliangzhu()
    {
        // Walks the list backwards so RemoveAt does not skip items. Destroyed tips compare equal
        // to null in Unity and are dropped; live ones move up by 35 units, scaled by this object's
        // world height scale.
        for (int i = tipsObjs.Count - 1; i >= 0; i--)
        {
            if (tipsObjs[i] == null)
            {
                tipsObjs.RemoveAt(i);
            }
            else
            {
                tipsObjs[i].transform.Translate(Vector3.up * 35.0f * transform.lossyScale.y);
            }
        }

        // Each new tip is created at this object's local origin and faded in by its TweenAlpha.
        // The prefab must have that component, because GetComponent is used without a null check.
        GameManager.GetResManager().LoadPrefabAsync("Prefabs/Game/FriendRoomTip", (float process, bool isDone, GameObject obj) =>
        {
            if (!isDone || obj == null)
                return;

            var go = Instantiate(obj) as GameObject;

            TweenAlpha tween = go.GetComponent<TweenAlpha>();
            tween.ResetToBeginning();
            tween.PlayForward();
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            tipsObjs.Add(go);
        });
    }

    private void UserAgreementChanged()
    {
        // The handler removes itself, so only the first agreement change after Awake updates the
        // checkbox.
        LocalStorage.UserAgreementChanged -= UserAgreementChanged;
        togSel.value = LocalStorage.AcceptUserAgreement == 1;
    }

    private void ShowLoading(bool bLoading)
    {
        // Switches between the loading view and the login UI; with loading on, every login bar and
        // the tips object are hidden.
        _loadingObj.SetActive(bLoading);
        if (bLoading)
        {
            _tipsObj.SetActive(false);
            _androidLoginObject.SetActive(false);
            _iOsLoginHasWeChatObject.SetActive(false);
            _iOsLoginNoWeChatObject.SetActive(false);
        }
        else
        {
            _tipsObj.SetActive(true);
            // Android always shows its own bar. Elsewhere the WeChat bar appears when the app is
            // installed or CommonConfig.NoWechat.isShowWechatBtn is set, and the no-WeChat bar
            // appears otherwise.
            if (Application.platform == RuntimePlatform.Android)
            {
                _androidLoginObject.SetActive(true);
            }
            else
            {
                bool isShowWechatBtn = false;
                CommonConfig commonConfig = GameManager.GetConfigManager().GetConfig<CommonConfig>();
                if (commonConfig != null && commonConfig.NoWechat != null)
                {
                    Logger.Log("CommonConfig   读取成功");
                    isShowWechatBtn = commonConfig.NoWechat.isShowWechatBtn;
                }
                if (LocalStorage.isWechatInstalled || isShowWechatBtn)
                {
                    _iOsLoginHasWeChatObject.SetActive(true);
                }
                else
                {
                    _iOsLoginNoWeChatObject.SetActive(true);
                }
            }
        }
    }

    private void OnDestroy()
    {
        EventCenter.RemoveEventHandler(EventID.Event_LoginEvent, LoginEvent);
        EventCenter.RemoveEventHandler(EventID.Event_LoadLevelFinished, OnLoadLevelFinished);
    }
}
