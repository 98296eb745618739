/*
 * Shows one match's details in a four-tab popup: info labels, a rules text, a reward ranking list
 * and the player's stored best record, then lets the player share that record to QQ or WeChat.
 * ShowWindow takes a match ID and an optional match item object, and ShowMatchDetails looks the
 * match up in config, fills every tab and styles the share buttons. The cached scroll view, grid
 * and start positions from Initialize are reused by tab switches and every refresh. ShareDetails
 * starts the ExportShare coroutine, which builds the share text and link from fields set during
 * ShowMatchDetails. OnShare later reports a successful share once per send.
 */
using System;
using System.Collections;
using Apollo;
using Config;
using Config.Match;
using Lobby.Match;
using ValviDor.Model;
using ValviDor.Report;
using UnityEngine;

public class MatchDetailsPanel : UIBaseWindow
{
    #region Private Member	
    /// <summary>
    /// Values are compared against the matchType stored in a best-record entry, which picks the
    /// title, cup and rank logic in ShowMatchDetails.
    /// </summary>
    private enum enMatchType
    {
        MATCH_TYPE_OLYPIC = 1,// 实物赛
        MATCH_TYPE_CHUANG_GUAN = 2,// 闯关赛

    }

    private PlaySceneData psd;
    private uint currentMatchID; /// 比赛ID

    public UIToggle[] TabButtons;

    public DetailsPanelSignupButton DetailsPanelSignupButton;
    /// <summary>
    /// Set by ShowMatchDetails and read later by ExportShare for the match name, so sharing relies
    /// on details having been shown first.
    /// </summary>
    private Config.Match.MatchItem item;

    /// <summary>
    /// True only between a share request being sent and its first successful callback, so OnShare
    /// counts each share at most once; OnEnable clears it.
    /// </summary>
    private bool haveShare = false;

    /// <summary>
    /// Remembers whether the last share went to a chat session or to the timeline/space, so OnShare
    /// can pick the matching share type.
    /// </summary>
    bool lastRequestIsSession;
    #endregion

    #region Public Member

    /// <summary>
    /// Tab index 1 holds the rules and index 2 the reward ranking grid; each is scrolled back to
    /// its cached start position when its toggle is on.
    /// </summary>
    public void Tab_OnValueChange()
    {
        if (TabButtons[1].value)
        {
            StartCoroutine(Coroutine_Tab2Label_ResizeCollider());
        }
        if (TabButtons[2].value)
        {
            _matchRankingGrid.transform.localPosition = _rankingGridPos;
            _matchRankingGrid.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            _matchRankingGrid.GetComponent<UIScrollView>().ResetPosition();
            _matchRankingGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Waits until the end of the frame before resizing the label collider and resetting the scroll
    /// view, so the reset runs after the current frame's updates rather than inside the toggle
    /// callback.
    /// </summary>
    private IEnumerator Coroutine_Tab2Label_ResizeCollider()
    {
        yield return new WaitForEndOfFrame();
        UILabel rulesLabel = this.gameObject.transform.Find("MatchDetailsSprite/Tab2Details/ScrollView/Tab2Label").GetComponent<UILabel>();
        rulesLabel.ResizeCollider();
        _ruleScrollView.transform.localPosition = _ruleScrollPos;
        _ruleScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        _ruleScrollView.ResetPosition();
    }


    /// <summary>
    /// Wiring happens once on Awake; Initialize must run here because Tab_OnValueChange and
    /// ShowMatchDetails use the scroll view, grid and positions it caches.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WIndowID_MatchDetailsPanel;

        UIButton closeButton = transform.Find("CloseSprite").GetComponent<UIButton>();
        closeButton.onClick.Add(new EventDelegate(() =>
        {
            UIManager.GetInstance().HideWindow(windowID);
        }));

        // Both buttons share one path; the flag chooses a chat session (true) or the
        // timeline/space (false).
        UIEventListener.Get(btnShareSession).onClick = (obj) => { ShareDetails(true); };
        UIEventListener.Get(btnShareSns).onClick = (obj) => { ShareDetails(false); };

        psd = GetComponent<PlaySceneData>();
        Initialize();
    }
    #endregion
    #region
    /// <summary>
    /// Remembers the ranking grid's start position, which later resets go back to. The rule scroll
    /// position is captured here as well.
    /// </summary>
    void Initialize()
    {
        _ruleScrollView = transform.Find("MatchDetailsSprite/Tab2Details/ScrollView").GetComponent<UIScrollView>();
        _ruleScrollPos = _ruleScrollView.transform.localPosition;
        _matchRankingGrid = transform.Find("MatchDetailsSprite/Tab3Details/RankingGrid").gameObject;
        _rankingGridPos = _matchRankingGrid.transform.localPosition;
    }
	/// <summary>
    ///  初始化窗口数据
    /// </summary>
    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    /// <summary>
    /// 显示窗口,继承自UIBaseWindow
    /// </summary>
    /// <param name="data"></param>
    public override void ShowWindow(params object[] data)
    {
        // Expects data[0] to be a boxed uint match ID and data[1] to exist, possibly null; a boxed
        // value of another type makes the cast throw.
        base.ShowWindow(data);

        if (null != data)
        {
            SetMatchID((uint)data[0]);

            if (data[1] != null)
            {
                // The component is kept only if it is a MatchItemObject; SignUpMatch uses it to
                // forward the click.
                SetMatchItemComponent(data[1]);
            }
        }

        // Runs even when data is null, in which case the previously set match ID is shown again.
        ShowMatchDetails();
    }

    /// <summary>
    /// 隐藏窗口,继承自UIBaseWindow
    /// </summary>
    public override void HideWindow(System.Action action = null)
    {
        base.HideWindow(action);

        // Balances the subscription made in ShowMatchDetails for signup matches; removing a
        // handler that was never added does nothing.
        Olympic.VolatileProvider.OnUpdated -= UpdateSignupButton;
    }
    public override void DestroyWindow()
    {
        base.DestroyWindow();
        Olympic.VolatileProvider.OnUpdated -= UpdateSignupButton;
    }

    /// <summary>
    /// 注册ApolloShareEvent事件
    /// 监听分享后台返回
    /// </summary>
    public void OnEnable()
    {
        // Resets the share flag each time the panel is enabled so a callback from an earlier share
        // is not counted.
        haveShare = false;
        IApolloSnsService apolloSnsService = IApollo.Instance.GetService(ApolloServiceType.Sns) as IApolloSnsService;
        apolloSnsService.onShareEvent += OnShare;
    }

    /// <summary>
    /// 取消注册ApolloShareEvent事件
    /// </summary>
    public void OnDisable()
    {
        IApolloSnsService apolloSnsService = IApollo.Instance.GetService(ApolloServiceType.Sns) as IApolloSnsService;
        apolloSnsService.onShareEvent -= OnShare;
    }

    /// <summary>
    /// 显示比赛详情
    /// </summary>
    public void ShowMatchDetails()
    {
        // Returns without touching the UI when the match config is missing; an unknown match ID
        // instead closes the window.
        Config.Match.Root mc = GameManager.GetConfigManager().GetConfig<Config.Match.Root>();
        if (mc == null || mc.Match == null)
        {
            Logger.Log("[ShowMatchDetails] Error mc.Match is null.");
            return;
        }
        Logger.Log("mc.Match.length:" + mc.Match.Length);
        Config.Match.MatchItem item = mc.GetMatch(currentMatchID);
        if (item == null)
        {
            Logger.Log("ShowMatchDetails 未找到相关配置:  {0}", currentMatchID);
            UIManager.GetInstance().HideWindow(windowID);
            return;
        }

        // Stores the match in the field so ExportShare can read it after this method returns.
        SetMatchItem(item);
        // 比赛信息
        if (item.Type == MatchType.Signup)
        {
            // Only signup matches refresh the signup button when the provider data changes;
            // HideWindow and DestroyWindow remove this handler.
            Olympic.VolatileProvider.OnUpdated += UpdateSignupButton;
        }

        // Only the first six detail entries have labels; further entries are ignored, and labels
        // beyond the entry count keep their old text.
        for (int i = 0; i < item.Details.Length; ++i)
        {
            Config.Match.Detail detail = item.Details[i];
            switch (i)
            {
                case 0:
                    UILabel infoLabel1 = transform.Find("MatchDetailsSprite/Tab1Details/Label1").GetComponent<UILabel>();
                    infoLabel1.text = detail.Text;
                    break;
                case 1:
                    UILabel infoLabel2 = transform.Find("MatchDetailsSprite/Tab1Details/Label2").GetComponent<UILabel>();
                    infoLabel2.text = detail.Text;
                    break;
                case 2:
                    UILabel infoLabel3 = transform.Find("MatchDetailsSprite/Tab1Details/Label3").GetComponent<UILabel>();
                    infoLabel3.text = detail.Text;
                    break;
                case 3:
                    UILabel infoLabel4 = transform.Find("MatchDetailsSprite/Tab1Details/Label4").GetComponent<UILabel>();
                    infoLabel4.text = detail.Text;
                    break;
                case 4:
                    UILabel infoLabel5 = transform.Find("MatchDetailsSprite/Tab1Details/Label5").GetComponent<UILabel>();
                    infoLabel5.text = detail.Text;
                    break;
                case 5:
                    UILabel infoLabel6 = transform.Find("MatchDetailsSprite/Tab1Details/Label6").GetComponent<UILabel>();
                    infoLabel6.text = detail.Text;
                    break;
                default:
                    break;
            }
        }

        // 比赛规则
        UILabel rulesLabel = this.gameObject.transform.Find("MatchDetailsSprite/Tab2Details/ScrollView/Tab2Label").GetComponent<UILabel>();
        rulesLabel.text = item.Rules.Text;
        // The collider is resized right after the text changes, and the scroll view is then put
        // back at its cached start so a long rules text starts at the top.
        rulesLabel.ResizeCollider();
        _ruleScrollView.transform.localPosition = _ruleScrollPos;
        _ruleScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        _ruleScrollView.ResetPosition();

        //比赛奖励

        //清除上一个比赛奖励
        DelectGameObjectChild(_matchRankingGrid);
        // Rows are rebuilt from a prefab for each award; the first three rows get ranking icons,
        // and the first row hides its end line sprite.
        GameObject awardsRankingObj = (GameObject)GameManager.GetResManager().LoadResource("Prefabs/MatchRankingRow");
        for (int i = 0; i < item.Awards.Length; i++)
        {
            Config.Match.Award pair = item.Awards[i];
            GameObject rankingObj = NGUITools.AddChild(_matchRankingGrid, awardsRankingObj);
            rankingObj.transform.Find("RankingLabel").GetComponent<UILabel>().text = pair.Label;
            rankingObj.transform.Find("RewardLabel").GetComponent<UILabel>().text = pair.Name;
            UISprite sprite = rankingObj.transform.Find("RankingSprite").GetComponent<UISprite>();
            if (i == 0)
            {
                sprite.spriteName = "iconlobby1";
                sprite.gameObject.SetActive(true);
                rankingObj.transform.Find("EndLineSprite").GetComponent<UISprite>().alpha = 0;
            }
            else if (i == 1)
            {
                sprite.spriteName = "iconlobby2";
                sprite.gameObject.SetActive(true);
            }
            else if (i == 2)
            {
                sprite.spriteName = "iconlobby3";
                sprite.gameObject.SetActive(true);
            }
        }
        // Resets the grid to its cached start and asks the UIGrid to lay out the new rows on its
        // next update.
        _matchRankingGrid.transform.localPosition = _rankingGridPos;
        _matchRankingGrid.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        _matchRankingGrid.GetComponent<UIScrollView>().ResetPosition();
        _matchRankingGrid.GetComponent<UIGrid>().repositionNow = true;

        //自己的最佳纪录
        _matchRankText = string.Empty;


        GameObject noRecordPanel = this.transform.Find("MatchDetailsSprite/Tab4Details/Fail Sign").gameObject;
        GameObject haveRecordPanel = this.transform.Find("MatchDetailsSprite/Tab4Details/Content").gameObject;

        // Cleared before the scan so a match without a stored record shows the no-record panel.
        isHaveRecord = false;
        RenviNor.MatchRecordInfo info = new RenviNor.MatchRecordInfo();
        // Scans every stored record and matches on either the match ID or the optional scene ID;
        // when several match, the last one wins because info is overwritten.
        for (int i = 0; i < LocalStorage.MatchBestRecord.recordCount; ++i)
        {
            if (item.ID == LocalStorage.MatchBestRecord.info[i].matchID || (item.SceneId != null && item.SceneId.Value == LocalStorage.MatchBestRecord.info[i].matchID))
            {
                isHaveRecord = true;
                info = LocalStorage.MatchBestRecord.info[i];
            }
        }

        if (!isHaveRecord)
        {
            noRecordPanel.SetActive(true);
            haveRecordPanel.SetActive(false);
        }
        else
        {
            noRecordPanel.SetActive(false);
            haveRecordPanel.SetActive(true);

            //奖杯
            string title = string.Empty;
            string cup = string.Empty;
            _matchType = info.matchType;
            // Type 1 ranks by placement: 1 gives gold, 2 silver, 3 bronze, anything else a medal
            // with the place number, e.g. result 5 gives "第5名".
            if (info.matchType == (int)enMatchType.MATCH_TYPE_OLYPIC)
            {
                recordRank = info.recordResult;
                if (info.recordResult == 1)
                {
                    // For a first place the title depends on how many wins are stored; a count of
                    // 0 or below leaves the title and cup empty.
                    if (info.recordCount > 1)
                    {
                        title = "第" + info.recordCount + "次夺冠";
                        cup = "icon_gold";
                        _matchRankText = "第" + info.recordCount + "次获得冠军";
                    }
                    else if (info.recordCount == 1)
                    {
                        title = "第一次夺冠";
                        cup = "icon_gold";
                        _matchRankText = "获得冠军";
                    }
                }
                else if (info.recordResult == 2)
                {
                    title = "最佳战绩：" + "亚军";
                    cup = "icon_silver";
                    _matchRankText = "获得亚军";
                }
                else if (info.recordResult == 3)
                {
                    title = "最佳战绩：" + "季军";
                    cup = "icon_bronze";
                    _matchRankText = "获得季军";
                }
                else
                {
                    title = "最佳战绩：" + "第" + info.recordResult + "名";
                    cup = "icon_medal";
                    _matchRankText = "获得第" + info.recordResult + "名";
                }
            }
            else if (info.matchType == (int)enMatchType.MATCH_TYPE_CHUANG_GUAN)
            {
                // Type 2 records how far the player got through the 13 card ranks; a result of 0
                // counts as having beaten A, giving the top rank 13.
                if (info.recordResult == 0)
                {
                    recordRank = 13;
                    title = "最佳战绩：" + "打过A";
                    _matchRankText = "打过A";
                }
                else
                {
                    // For result r the card shown is MBCCard[r - 1] and the rank is 13 - r; e.g. r
                    // = 3 shows "Q" and rank 10, r = 13 shows "2" and rank 0.
                    recordRank = 13 - info.recordResult;
                    title = "最佳战绩：" + "打到" + MBCCard[info.recordResult - 1];
                    _matchRankText = "打到" + MBCCard[info.recordResult - 1];
                }
                cup = "icon_medal";
            }


            recordCup.GetComponent<UISprite>().spriteName = cup;
            // recordTime is read as seconds after 1970-01-01 and formatted as a date with no time
            // zone conversion.
            System.DateTime startTime = new System.DateTime(1970, 1, 1);
            recordTime.GetComponent<UILabel>().text = startTime.AddSeconds(info.recordTime).ToString("yyyy年MM月dd日");
            recordTitle.GetComponent<UILabel>().text = title;

            CfgAvailableItem[] availableItems = GameManager.GetConfigManager().GetConfig<StoreConfig>().AvailableItems;
            // With rewards the title and time labels move up to make room for the reward row;
            // without them they move down and the divider and detail label are hidden.
            bool haveReward = info.itemNum > 0 ? true : false;
            recordTitle.transform.localPosition = haveReward ? new Vector3(-20, 45, 0) : new Vector3(-20, -16, 0);
            recordTime.transform.localPosition = haveReward ? new Vector3(-20, 5, 0) : new Vector3(-20, -58, 0);
            haveRecordPanel.transform.Find("Spr_line").gameObject.SetActive(haveReward);
            haveRecordPanel.transform.Find("LabDetail").gameObject.SetActive(haveReward);
            url_rewardString = string.Empty;
            // Each reward slot finds its item in the store config by ID; a reward whose ID is not
            // found leaves the slot's icon and name unchanged but still shows the slot.
            for(int i = 0 ;i< info.itemNum;i++)
            {
                UITexture rewardIcon = recordRewardItem[i].transform.Find("RewardIcon").GetComponent<UITexture>();
                UILabel rewardName = recordRewardItem[i].transform.Find("RewardName").GetComponent<UILabel>();
                CfgAvailableItem RewardItem = null;
                for (int j = 0; j < availableItems.Length; j++)
                {
                    if (availableItems[j].ID == info.rewardItem[i].rewardID)
                    {
                        RewardItem = availableItems[j];
                        int reward_Num = info.rewardItem[i].rewardNum;
                        string str = string.Empty;
                        // Amounts above 10000 are shown in units of 10000 with a "W" suffix: 20000
                        // gives "2W", 12345 gives 12345/100 = 123, then 123/100f = 1.23, so
                        // "1.23W"; exactly 10000 falls through to the plain number.
                        if (reward_Num > 10000)
                        {
                            if (reward_Num % 10000 != 0)
                            {
                                float num = reward_Num / 100 / 100f;
                                str = num.ToString() + "W";
                            }
                            else
                            {
                                int num = reward_Num / 10000;
                                str = num.ToString() + "W";
                            }
                        }
                        else
                        {
                            str = reward_Num + string.Empty;
                        }

                        string url = availableItems[j]._url;
                        ImageProvider.Instance.SetLoadItemImage(rewardIcon, availableItems[j].FileName, url);
                        // Only the text of the last matched reward is kept, and it is what the
                        // share description and link report as the prize.
                        url_rewardString = str + RewardItem.Unit + RewardItem.Name + string.Empty;
                        // These two item IDs show the bare amount; every other item gets an "x"
                        // prefix.
                        if (availableItems[j].ID == 40000001 || availableItems[j].ID == 40000010)
                        {
                            rewardName.text = string.Empty + str;
                        }
                        else
                        {
                            rewardName.text = "x" + str;
                        }
                    }
                }
                recordRewardItem[i].SetActive(true);
            }
            // There are four reward slots; those past itemNum are hidden from the end, e.g.
            // itemNum 1 hides slots 3, 2 and 1.
            for(int i = 0 ;i<4 - info.itemNum;i++)
            {
                recordRewardItem[3 - i].SetActive(false);
            }
        }

        // Sharing is hidden when the share feature is off, for guests and for PC logins; the
        // buttons are still styled below either way.
        bool isEnabledShow = true;
        if (!IOSFunctionConfig.Enabled("share") || LoginManager.IsGuest || LoginManager.CurrentPlatform == ApolloPlatform.PCLogin)
            isEnabledShow = false;
        // QQ logins get blue buttons with QQ and space icons; every other platform gets green
        // buttons with WeChat and moments icons.
        if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
        {
            btnShareSession.transform.GetComponent<UISprite>().spriteName = "Btn_popup_blue";
            btnShareSession.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_qq";
            btnShareSession.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0, 109.0f / 255, 172.0f / 255);

            UIButtonChild buttonChild = btnShareSession.transform.GetComponent<UIButtonChild>();
            if (buttonChild != null)
            {
                buttonChild.SetLabelEffectColor(UIButtonChild.ColorType.Blue);
            }
            btnShareSns.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_qzone";
            btnShareSns.transform.Find("Label").GetComponent<UILabel>().text = "发到空间";

            UIButtonChild buttonChildSns = btnShareSns.transform.GetComponent<UIButtonChild>();
            if (buttonChildSns != null)
            {
                buttonChildSns.Sprites.Normal = "Btn_icon_qzone";
                buttonChildSns.Sprites.Disabled = "Btn_icon_qzone_grey";
            }
        }
        else
        {
            btnShareSession.transform.GetComponent<UISprite>().spriteName = "Btn_popup_green";
            btnShareSession.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
            btnShareSession.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0, 132.0f/ 255, 25.0f/ 255);

            UIButtonChild buttonChild = btnShareSession.transform.GetComponent<UIButtonChild>();
            if (buttonChild != null)
            {
                buttonChild.SetLabelEffectColor(UIButtonChild.ColorType.Green);
            }
            btnShareSns.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_moments";
            btnShareSns.transform.Find("Label").GetComponent<UILabel>().text = "发朋友圈";

            UIButtonChild buttonChildSns = btnShareSns.transform.GetComponent<UIButtonChild>();
            if (buttonChildSns != null)
            {
                buttonChildSns.Sprites.Normal = "Btn_icon_moments";
                buttonChildSns.Sprites.Disabled = "Btn_icon_moments_grey";
            }
        }
        btnShareSession.SetActive(isEnabledShow);
        btnShareSns.SetActive(isEnabledShow);
        // The signup button is configured last, from the same match item that was just shown.
        DetailsPanelSignupButton.Set(item);
    }
    void UpdateSignupButton()
    {
        DetailsPanelSignupButton.UpdateAppearance();
    }
    /// <summary>
    /// 清除比赛奖励
    /// </summary>
    public void DelectGameObjectChild(GameObject  father)
    {
        // Destroy is deferred until the end of the frame, so childCount does not shrink during the
        // loop and indexing by i reaches every child.
        for (int i = 0; i < father.transform.childCount; i++)
        {
            Destroy(father.transform.GetChild(i).gameObject);
        }
    }
    public GameObject btnShareSession;
    public GameObject btnShareSns;
    bool isHaveRecord = false;
    /// <summary>
    /// Only starts the share when the platform app is installed; otherwise the player is shown an
    /// alert for that platform.
    /// </summary>
    public void ShareDetails(bool isSession)
    {
        Logger.Log("[MatchDetails ShareDetails] EnterShare isSession=" + isSession);

        IApolloAccountService accountService = IApollo.Instance.GetAccountService();
        if (accountService.IsPlatformInstalled(LoginManager.CurrentPlatform))
        {
            StartCoroutine(ExportShare(isSession));
        }
        else
        {
            Alert.ShowPlatformNotInstallAlert(LoginManager.CurrentPlatform);
        }
    }

    /// <summary>
    /// Waits until the end of the frame before building the share, then loads the bundled icon and
    /// sends to whichever platform is logged in.
    /// </summary>
    protected IEnumerator ExportShare(bool isSession)
    {
        yield return new WaitForEndOfFrame();

        // The game data passed through the link encodes a jump type of 0 and the current lobby
        // type, e.g. lobby type 2 gives "jumpType_0_jumpData_2".
        string jumpType = "0";
        int lobbyType = (int)MatchLobbyPanel.Type;
        string jumpData = lobbyType.ToString();
        string gameData = "jumpType_" + jumpType + "_jumpData_" + jumpData;

        string nickName = LocalStorage.NickString;
        string matchtName = item.Name;
        string rank = this.recordRank.ToString();
        string title = "欢乐升级送礼啦，不信来试试！";

        string desc = string.Empty;
        string baseURL = string.Empty;
        if(isHaveRecord)
        {
            desc = "我在【" + item.Name + "】中" + _matchRankText + "，赢了" + url_rewardString + "，快来围观！不能错过的实物赛火热进行中~";
            // With a record the link carries the rank, escaped nickname, match name, prize text
            // and game data, plus the record type shifted down by one (1 becomes 0, 2 becomes 1).
            baseURL = string.Format("http://matchshare.example/cp/a20170816record/page.html?rank={0}&nick={1}&match={2}&prize={3}&gamedata={4}&matchtype={5}", rank, WWW.EscapeURL(nickName), WWW.EscapeURL(matchtName), WWW.EscapeURL(url_rewardString), WWW.EscapeURL(gameData), (_matchType - 1));
        }
        else
        {
            desc = "我正在玩【" + item.Name + "】，快来跟我一起玩吧！这款游戏很不错哟，玩游戏赢奖品！";
            //匹配、闯关
            baseURL = string.Format("http://matchshare.example/cp/a20170816record/index.html?gamedata={0}&match={1}", WWW.EscapeURL(gameData),WWW.EscapeURL(matchtName));
        }

        Logger.Log("[MatchDetails ShareDetails] gameData :" + gameData);
        Logger.Log("[MatchDetails ShareDetails] baseURL :" + baseURL);

        // The icon bytes are only used as the WeChat thumbnail; the QQ call gets an empty
        // thumbnail URL.
        string imgUrl = DirectoryTool.LocalPathToStreamingAssetsPath("icon.png");
        string thumbImageUrl = string.Empty;
        IApolloSnsService apolloSnsService = IApollo.Instance.GetService(ApolloServiceType.Sns) as IApolloSnsService;

        // Stored before the request is sent so OnShare, which may fire later, knows which share
        // target was used.
        lastRequestIsSession = isSession;

        WWW request = new WWW(imgUrl);
        yield return request;
        if (LoginManager.CurrentPlatform == ApolloPlatform.QQ)
        {
            ApolloShareScene sceneValue = isSession ? ApolloShareScene.QQ_FRIEND_SESSION : ApolloShareScene.QQ_ZONE;

            apolloSnsService.SendToQQ(sceneValue, 
                title,
                desc,
                baseURL,
                thumbImageUrl);
        }
        else if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            // Session shares go to a WeChat friend and the rest to the timeline, mirroring the QQ
            // session or space choice.
            int value = isSession == true ? (int)ApolloShareScene.WX_FRIEND : (int)ApolloShareScene.WX_TIMELINE;
            ApolloShareScene sceneValue = (ApolloShareScene)value;
            apolloSnsService.SendToWeixinWithUrl(sceneValue,
                title,
                desc,
                baseURL,
                "MSG_SHARE_FRIEND_BEST_SCORE", request.bytes, request.bytes.Length, string.Empty);
        }

        // Set after the send so only a callback that follows this request is counted by OnShare.
        haveShare = true;
    }

    /// <summary>
    /// Four reward slots, filled from the front and hidden from the back by ShowMatchDetails.
    /// </summary>
    public GameObject[] recordRewardItem = new GameObject[4];
    private string url_rewardString = string.Empty;
    private string _matchRankText = string.Empty;
    public GameObject recordCup;
    public GameObject recordTitle;
    public GameObject recordTime;
    int recordRank;
    private int _matchType;

    /// <summary>
    /// Thirteen card ranks from A down to 2, indexed by a stored result minus one in
    /// ShowMatchDetails.
    /// </summary>
    string[] MBCCard = new string[] { "A", "K", "Q", "J", "10", "9", "8", "7", "6", "5", "4", "3", "2" };


    private UIScrollView _ruleScrollView;

    /// <summary>
    /// 奖励规则
    /// </summary>
    private GameObject _matchRankingGrid;

    private Vector3 _ruleScrollPos;

    /// <summary>
    ///  赛事规则 Grid
    /// </summary>
    private Vector3 _rankingGridPos;
	
    /// <summary>
    /// 按钮所属的比赛区组件
    /// </summary>
    private MatchItemObject matchItemComponent;

    /// <summary>
    /// 设置当前比赛配置ID
    /// </summary>
    /// <param name="matchID"></param>
    private void SetMatchID(uint matchID)
    {
        currentMatchID = matchID;
    }
    /// <summary>
    /// The as cast leaves the field null when the argument is not a MatchItemObject.
    /// </summary>
    private void SetMatchItemComponent<T>(T component)
    {
        if (component != null)
            matchItemComponent = component as MatchItemObject;
    }
    private void SetMatchItem(Config.Match.MatchItem item)
    {
        this.item = item;
    }
    /// <summary>
    /// Forwards the signup to the major button of the match item that opened this panel, if one was
    /// given, then always closes the panel.
    /// </summary>
    public void SignUpMatch()
    {
        if (matchItemComponent != null)
        {
            MatchItemMajorButton button = matchItemComponent.GetComponentInChildren<MatchItemMajorButton>();
            button.OnClick();
        }
        UIManager.GetInstance().HideWindow(windowID);
    }
    /// <summary>
    /// 点击分享按钮后的回调
    /// </summary>
    /// <param name="shareResponseInfo"></param>
    void OnShare(ApolloShareResult shareResponseInfo)
    {
        Logger.Log("MatchDetailsPanel: OnShare lastRequestIsSession=" + lastRequestIsSession + " shareResponseInfo.result=" + shareResponseInfo.result);
        // Counts a share only on success and only while haveShare is set, then clears the flag so
        // repeated callbacks do nothing.
        if (shareResponseInfo.result == ApolloResult.Success && haveShare)
        {
            haveShare = false;

            // The success notification is sent only when the stored share activity result equals
            // 3.
            if (LocalStorage.shareActivityData.result == 3)
            {
                Logger.Log("MatchDetailsPanel: OnShare NotifyShareSucc");
                GameManager.GetTsdkManager().NotifyShareSucc();
            }

            // The reported share type comes from the login platform and the last request's target:
            // session or space for QQ, session or timeline for every other platform.
            UserBehavior.ShareType type;
            if(LoginManager.CurrentPlatform == ApolloPlatform.QQ)
            {
                if (lastRequestIsSession)
                    type = UserBehavior.ShareType.MatchRecord_QQpointtopoint;
                else
                    type = UserBehavior.ShareType.MatchRecord_Qzone;
            }
            else
            {
                if (lastRequestIsSession)
                    type = UserBehavior.ShareType.MatchRecord_WCpointtopoint;
                else
                    type = UserBehavior.ShareType.MatchRecord_WCtimeline;
            }

            UserBehavior.Share(type);
        }
    }
    #endregion

}
