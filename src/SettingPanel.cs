/*
 * Builds the settings popup: InitWindowOnAwake finds child widgets by fixed hierarchy paths and
 * wires their click handlers, and ShowWindow adapts the account button to platform and guest state
 * and refreshes the scene skin on every show. The music and sound switches flip integers stored
 * under mMusicVolume and mSoundVolume, then SyncAudioSetting applies both to the audio manager's
 * layers. SyncAudioSetting is static, so it can run without a panel instance. The friend-request
 * switch mirrors the friend manager's EnableRequest value through an event subscription that
 * OnDestroy removes. Other public methods hide this window and open another window or an external
 * page.
 */
using System;
using UnityEngine;
using LitJson;
using Apollo;
using RenviNor;

public class SettingPanel : UIBaseWindow
{
    #region switches
    UILabel nickName;
    UILabel uin;
    UIButton lunTan;
    UIButton zhangHao;
    UIButton zhangHaoYouKe;
    UIButton yinYueSwitch;
    UIButton yinXiaoSwitch;
    private GameObject friendReceiveRequestSwitchContainer;
    private UIButton friendReceiveRequestSwitch;
    private UIGrid switchesGrid;
    UIButton tutorial;
    private UIButton changeSkin;
    private UITexture currenSceneSkin;
    private UILabel skinName;

    private RenviNor.T2UFriendRoomCardInfo pi_Ava;

    public enum E_Switch//开关状态0关1开
    {
        Off,
        On
    }

    public enum ShowAnimationSwitch//动画显示开关 0关1开
    {
        OFF , 
        ON
    }
    #endregion

    public SettingPanel() { }

    /// <summary>
    /// Static flag set only by SyncCardMarginSetting; it stays false until that method runs.
    /// </summary>
    public static bool isCardMarginOpen { get; set; }

    /// <summary>
    /// Each path passed to transform.Find must match the prefab hierarchy; if a child is missing,
    /// Find returns null and the chained GetComponent call throws.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        this.windowID = WindowID.WindowID_Set;
        this.nickName = this.transform.Find("Bg/tanchuang2/nickname").GetComponent<UILabel>();
        this.uin = this.transform.Find("Bg/tanchuang2/uin").GetComponent<UILabel>();
        this.lunTan = this.transform.Find("Bg/luntanbg").GetComponent<UIButton>();
        this.zhangHao = this.transform.Find("Bg/tanchuang2/zhanghao").GetComponent<UIButton>();
        this.zhangHaoYouKe = this.transform.Find("Bg/tanchuang2/zhanghaoyouke").GetComponent<UIButton>();
        this.yinYueSwitch = this.transform.Find("Bg/tanchuang2/SwitchesGrid/MusicSwitchContainer/yinyueswitch").GetComponent<UIButton>();
        this.yinXiaoSwitch = this.transform.Find("Bg/tanchuang2/SwitchesGrid/SFXSwitchContainer/yinxiaoswitch").GetComponent<UIButton>();
        this.friendReceiveRequestSwitchContainer = this.transform.Find("Bg/tanchuang2/SwitchesGrid/FriendRequestSwitchContainer").gameObject;
        this.friendReceiveRequestSwitch = this.transform.Find("Bg/tanchuang2/SwitchesGrid/FriendRequestSwitchContainer/friend_request_switch").GetComponent<UIButton>();

        this.switchesGrid = this.transform.Find("Bg/tanchuang2/SwitchesGrid").GetComponent<UIGrid>();

        this.tutorial = this.transform.Find("Bg/tanchuang2/Tutorial_E2").GetComponent<UIButton>();

        this.changeSkin = this.transform.Find("Bg/tanchuang2/CurrentSceneSkin/Btn_ChangeSKin").GetComponent<UIButton>();
        this.currenSceneSkin = this.transform.Find("Bg/tanchuang2/CurrentSceneSkin/Skin/Texture_skin").GetComponent<UITexture>();
        this.skinName = this.transform.Find("Bg/tanchuang2/CurrentSceneSkin/Skin/Lab_name").GetComponent<UILabel>();

        // Name and uin are filled once here, so later changes in LocalStorage are not shown while
        // this panel exists.
        this.nickName.text = LocalStorage.NickString;
        this.uin.text = LocalStorage.Uin.ToString();
        this.lunTan.onClick.Add(new EventDelegate(delegate()
        {
            Logger.Log("showluntan");
            Forum.Show();    
        }
        ));
        //---Tutorial
        tutorial.onClick.Add(new EventDelegate(delegate()
        {
            Logger.Log("LoadLevel Tutorial");
            UIManager.GetInstance().HideWindow(windowID, null);
            ToolScene.LoadSceneAnsy(SceneNames.Tutorial);
        }));
        //---声音控制
        //---背景音乐
        if (PlayerPrefsHelper.GetIntNoUserInfo("mMusicVolume", 1) == (int)E_Switch.On)
        {
            this.yinYueSwitch.GetComponent<UISprite>().spriteName = "UI_Screen06_shezhi_on_01";
        }

        // Each click reads the stored value again rather than the sprite, flips it, and sets both
        // spriteName and normalSprite so the button's state changes keep the new look, then
        // SyncAudioSetting applies it.
        this.yinYueSwitch.onClick.Add(new EventDelegate(delegate()
        {
            if (PlayerPrefsHelper.GetIntNoUserInfo("mMusicVolume", 1) == (int)E_Switch.On)
            {
                PlayerPrefsHelper.SetIntNoUserInfo("mMusicVolume", (int)E_Switch.Off);
                this.yinYueSwitch.GetComponent<UISprite>().spriteName = "UI_Screen06_shezhi_off_01";
                yinYueSwitch.normalSprite = "UI_Screen06_shezhi_off_01";

                Logger.Log("yinyueswitch off");
            }
            else
            {
                PlayerPrefsHelper.SetIntNoUserInfo("mMusicVolume", (int)E_Switch.On);
                this.yinYueSwitch.GetComponent<UISprite>().spriteName = "UI_Screen06_shezhi_on_01";
                yinYueSwitch.normalSprite = "UI_Screen06_shezhi_on_01";

                Logger.Log("yinyueswitch on");
            }
            SyncAudioSetting();
        }));

        //---游戏音效
        if (PlayerPrefsHelper.GetIntNoUserInfo("mSoundVolume", 1) == (int)E_Switch.On)
        {
            this.yinXiaoSwitch.GetComponent<UISprite>().spriteName = "UI_Screen06_shezhi_on_01";
        }

        this.yinXiaoSwitch.onClick.Add(new EventDelegate(delegate()
        {
            if (PlayerPrefsHelper.GetIntNoUserInfo("mSoundVolume", 1) == (int)E_Switch.On)
            {
                PlayerPrefsHelper.SetIntNoUserInfo("mSoundVolume", (int)E_Switch.Off);
                this.yinXiaoSwitch.GetComponent<UISprite>().spriteName = "UI_Screen06_shezhi_off_01";
                yinXiaoSwitch.normalSprite = "UI_Screen06_shezhi_off_01";

                Logger.Log("yinxiaoswitch off");
            }
            else
            {
                PlayerPrefsHelper.SetIntNoUserInfo("mSoundVolume", (int)E_Switch.On);
                this.yinXiaoSwitch.GetComponent<UISprite>().spriteName = "UI_Screen06_shezhi_on_01";
                yinXiaoSwitch.normalSprite = "UI_Screen06_shezhi_on_01";

                Logger.Log("yinxiaoswitch on");
            }
            SyncAudioSetting();
        }));

        // With no friend manager neither branch runs, so the friend switch keeps its prefab look
        // and has no handler.
        if (GameManager.GetFriendManager() != null) {
            if (!LoginManager.IsGuest) {
                // Draws the current value first, then subscribes so later local changes redraw it;
                // OnDestroy removes this subscription.
                this.ToggleFriendReceiveRequestSwitch();
                GameManager.GetFriendManager().EnableRequest.OnLocalValueChange += this.ToggleFriendReceiveRequestSwitch;
                this.friendReceiveRequestSwitch.onClick.Add(new EventDelegate(delegate ()
                {
                    // The button stays disabled until ToggleFriendReceiveRequestSwitch runs from
                    // the OnLocalValueChange event; the request sends the inverse of the current
                    // value.
                    this.friendReceiveRequestSwitch.GetComponent<UIButton>().isEnabled = false;
                    GameManager.GetFriendManager().EnableRequest.SetServerValue(!GameManager.GetFriendManager().EnableRequest.Value);
                }));
            } else {
                // DestroyImmediate removes the switch at once, so the reposition lays out only the
                // remaining switches with cells 1.5 times taller, e.g. a height of 80 becomes 120.
                UnityEngine.Object.DestroyImmediate(friendReceiveRequestSwitchContainer);
                this.switchesGrid.cellHeight *= 1.5f;
                this.switchesGrid.repositionNow = true;
            }
        }
    }

    public override void InitWindowData()
    {
        // Sets the animation type to TwScale, which is also WindowData's default.
        windowData.AniType = UIWindowAnimationType.TwScale;
    }

    /// <summary>
    /// Hides this panel before opening the target window, so the two are not shown together.
    /// </summary>
    public void ShowFankui()
    {
        UIManager.GetInstance().HideWindow(windowID, null);
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Feedback);
    }

    public void ShowAbout()
    {
        UIManager.GetInstance().HideWindow(windowID, null);
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_About);
    }

    public void ShowHelp()
    {
        UIManager.GetInstance().HideWindow(windowID, null);
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Help, true);
    }

    /// <summary>
    /// Runs on every show. Nothing in this class reactivates zhangHao, so once the guest button has
    /// replaced it, that swap holds for the life of the panel.
    /// </summary>
    public override void ShowWindow(params object[] data)
    {
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            this.zhangHao.GetComponent<UISprite>().spriteName = "Btn_popup_green";
            this.zhangHao.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
            this.zhangHao.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0, 0.5176471f, 0.09803922f, 1);
            UIButtonChild buttonChild = this.zhangHao.GetComponent<UIButtonChild>();
            if (buttonChild != null)
            {
                buttonChild.SetLabelEffectColor(UIButtonChild.ColorType.Green);
            }
        }
        if (LoginManager.IsGuest)
        {
            this.zhangHao.gameObject.SetActive(false);
            this.zhangHaoYouKe.gameObject.SetActive(true);
        }

        RefreshSceneSkin();

        // Any argument makes the panel activate its GameObject directly and skip base.ShowWindow;
        // with no arguments the base class does the showing.
        if (data.Length > 0)
        {
            NGUITools.SetActive(gameObject, true);
        }
        else
        {
            base.ShowWindow(data);
        }
    }

    /// <summary>
    /// Scans every store item for an ID equal to the stored skin ID cast to int; if several match,
    /// the last wins. If none match, url and fileName stay empty and skinName keeps its previous
    /// text. ImageProvider then loads the texture from those values.
    /// </summary>
    public void RefreshSceneSkin()
    {
        uint itemid = LocalStorage.currentUsingSceneSkin;
        string url = string.Empty;
        string fileName = string.Empty;
        CfgAvailableItem[] itemCfg = GameManager.GetConfigManager().GetConfig<StoreConfig>().AvailableItems;
        foreach (var item in itemCfg)
        {
            if (item.ID.CompareTo((int)itemid) == 0)
            {
                url = item._url;
                fileName = item.FileName;

                this.skinName.text = item.Name;
            }
        }

        ImageProvider.Instance.SetLoadItemImage(this.currenSceneSkin, fileName, url);

        // A handler is added each time this method runs; it opens the shop window with argument 4
        // and hides this panel.
        this.changeSkin.onClick.Add(new EventDelegate(delegate () {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 4);
            UIManager.GetInstance().HideWindow(windowID, null);
        }));
    }

    /// <summary>
    /// The optional action is passed straight to HideWindow; it defaults to null.
    /// </summary>
    public void OnClose(Action action = null)
    {
        UIManager.GetInstance().HideWindow(windowID, action);
    }

    /// <summary>
    /// Called at awake and from the EnableRequest change event. It re-enables the button that the
    /// click handler disabled and sets both sprite fields from the current value, with true showing
    /// the on sprite.
    /// </summary>
    private void ToggleFriendReceiveRequestSwitch() {
        this.friendReceiveRequestSwitch.GetComponent<UIButton>().isEnabled = true;
        string sprite = GameManager.GetFriendManager().EnableRequest.Value == true ? "UI_Screen06_shezhi_on_01" : "UI_Screen06_shezhi_off_01";
        this.friendReceiveRequestSwitch.GetComponent<UISprite>().spriteName = sprite;
        this.friendReceiveRequestSwitch.GetComponent<UIButton>().normalSprite = sprite;
    }

    /// <summary>
    /// Missing keys default to 1, so audio is unmuted unless the player turned it off. Music maps
    /// to the Background layer; sound effects map to Oneshot and Foreground together.
    /// </summary>
    public static void SyncAudioSetting()
    {
        //音乐设置
        if (PlayerPrefsHelper.GetIntNoUserInfo("mMusicVolume", 1) == (int)E_Switch.On)
        {
            GameManager.GetAudioManager().selectLayerUnmute(AudioLayers.Background);
        }
        else
        {
            GameManager.GetAudioManager().muteLayer(AudioLayers.Background);
        }
        //音效设置
        if (PlayerPrefsHelper.GetIntNoUserInfo("mSoundVolume", 1) == (int)E_Switch.On)
        {
            GameManager.GetAudioManager().selectLayerUnmute(AudioLayers.Oneshot);
            GameManager.GetAudioManager().selectLayerUnmute(AudioLayers.Foreground);
        }
        else
        {
            GameManager.GetAudioManager().muteLayer(AudioLayers.Foreground);
            GameManager.GetAudioManager().muteLayer(AudioLayers.Oneshot);
        }
    }

    /// <summary>
    /// Reads mCardMargin with ON as the default, so the flag is true unless a stored value differs
    /// from ON. No code in this class writes that key.
    /// </summary>
    public static void SyncCardMarginSetting()
    {
        if (PlayerPrefsHelper.GetIntNoUserInfo("mCardMargin", (int)ShowAnimationSwitch.ON) == (int)ShowAnimationSwitch.ON)
        {
            isCardMarginOpen = true;
        }
        else 
        {
            isCardMarginOpen = false;
        }
    }

    /// <summary>
    /// Removes the handler added at awake, so the friend manager's event stops calling into this
    /// destroyed panel.
    /// </summary>
    private void OnDestroy() {
        if (GameManager.GetFriendManager() != null) {
            GameManager.GetFriendManager().EnableRequest.OnLocalValueChange -= this.ToggleFriendReceiveRequestSwitch;
        }
    }


    /// <summary>
    /// Shows a confirmation box. The first callback does nothing and the second calls the Tsdk
    /// manager's Logout with true.
    /// </summary>
    public void Logout()
    {
        UIManager.GetInstance().ShowMessageBox("确定要注销吗？",
                                               () => { },
                                               delegate()
                                               {
                                                   GameManager.GetTsdkManager().Logout(true);


                                               },
                                               false);
    }

    public void ShowYinSiZhengCe()
    {
        Logger.Log("ShowYinSiZhengCe");

        // Each of these three methods gets the common service from IApollo and opens a fixed page.
        // If the service is not an IApolloCommonService, the as cast gives null and OpenUrl
        // throws.
        Apollo.IApolloCommonService commomService = Apollo.IApollo.Instance.GetService(8) as Apollo.IApolloCommonService;
        commomService.OpenUrl("https://game.example/privacy_guide.shtml");
    }

    public void ShowFuWuTiaoKuan()
    {
        Logger.Log("ShowFuWuTiaoKuan");

        Apollo.IApolloCommonService commomService = Apollo.IApollo.Instance.GetService(8) as Apollo.IApolloCommonService;
        commomService.OpenUrl("https://portal.example/cp/a20170209notice/");
    }

    public void ShowFuWuXieYi()
    {
        Logger.Log("ShowFuWuTiaoKuan");

        Apollo.IApolloCommonService commomService = Apollo.IApollo.Instance.GetService(8) as Apollo.IApolloCommonService;
        commomService.OpenUrl("https://portal.example/cp/a20170209notice/");
    }
}
