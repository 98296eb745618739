/// <summary>
/// Notices controller for situations which corresponds to the user interface
/// Created 27-May-2015
/// </summary>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Apollo;
using Config.Match;

/// <summary>
/// Turns a notice link into an action. Init parses the link into key/value pairs, or keeps it as a
/// web URL when none are found. ButtonName picks the label for the parsed scenetype. Show runs the
/// mapped goto method with the parsed detailtype, or opens the URL, and then invokes
/// GotoClearNotice. One shared instance holds the state between these calls, so Init must come
/// before ButtonName and Show for each link.
/// </summary>
public class NoticeGotoController
{
    /// <summary>
    /// Values come from the scenetype parameter, parsed by name or by number, so member order is
    /// part of the link format. eDefault is 0, eMission 1, eMail 2, and so on up to eFanKui at 12.
    /// Reordering or inserting members changes what existing numeric links open.
    /// </summary>
    public enum Func
    {
        eDefault = default(int),
        eMission,
        eMail,
        eActivity,
        eShop,
        eQuickGame,
        Undetermined,
        eOlympicMatch,
        eFriendUI,
        eInviteReward,
        eTstMatch,
        eChallengeMatch,
        eFanKui
    }

    /// <summary>
    /// Receives the detailtype value, or -1 when it is missing or not an integer.
    /// </summary>
    delegate void Goto(int detail);

    /// <summary>
    /// Both maps hold one entry for each of the 13 Func members. GetFunc only returns defined
    /// members, so a lookup by its result always finds a key.
    /// </summary>
    private Dictionary<Func, Goto> m_GotoMap = new Dictionary<Func, Goto>();
    private Dictionary<Func, string> m_ButtonMap = new Dictionary<Func, string>();
    /// <summary>
    /// Returned by GetInt when the key is absent, the collection is empty, or the value does not
    /// parse.
    /// </summary>
    private const int m_defaultValue = -1;
    private const string m_KeyOne = "scenetype";
    private const string m_KeyTwo = "detailtype";
    private const string LOGPREFIX = "Notice Goto: ";

    /// <summary>
    /// Invoked at the end of every Show call, after either branch; PopupController assigns its
    /// ClearQueue here.
    /// </summary>
    public Action GotoClearNotice;

    private Goto m_NoticeGotoFunc;
    private int m_DetailType = 0;
    private string m_ButtonType = string.Empty;
    private string m_WebUrl = string.Empty;
    private string m_ButtonName = string.Empty;
    /// <summary>
    /// Created afresh by each Init. ButtonName and Show read it, so Init must have run first.
    /// </summary>
    Dictionary<string, string> m_ObjectCollection;

    private NoticeGotoController()
    {
        m_GotoMap.Add(Func.eDefault, GotoDefault);
        m_GotoMap.Add(Func.eMission, GotoMission);
        m_GotoMap.Add(Func.eMail, GotoMail);
        m_GotoMap.Add(Func.eActivity, GotoActivity);
        m_GotoMap.Add(Func.eShop, GotoShop);
        m_GotoMap.Add(Func.eQuickGame, GotoQuickGame);
        m_GotoMap.Add(Func.Undetermined, Undetermined);
        m_GotoMap.Add(Func.eOlympicMatch, GotoOlympicMatch);
        m_GotoMap.Add(Func.eFriendUI, GotoFriendUI);
        m_GotoMap.Add(Func.eInviteReward, GotoInviteRewardPanel);
        m_GotoMap.Add(Func.eTstMatch, GotoTstMatch);
        m_GotoMap.Add(Func.eChallengeMatch, GotoChallengeMatch);
        m_GotoMap.Add(Func.eFanKui, GotoFanKui);

        m_ButtonMap.Add(Func.eDefault, "查  看");
        m_ButtonMap.Add(Func.eMission, "查  看");
        m_ButtonMap.Add(Func.eMail, "马上领取");
        m_ButtonMap.Add(Func.eActivity, "马上领取");
        m_ButtonMap.Add(Func.eShop, "去抢购");
        m_ButtonMap.Add(Func.eQuickGame, "立即开始");
        m_ButtonMap.Add(Func.Undetermined, "立即开始");
        m_ButtonMap.Add(Func.eOlympicMatch, "立即开始");
        m_ButtonMap.Add(Func.eFriendUI, "立即开始");
        m_ButtonMap.Add(Func.eInviteReward, "立即开始");
        m_ButtonMap.Add(Func.eTstMatch, "立即开始");
        m_ButtonMap.Add(Func.eChallengeMatch, "立即开始");
        m_ButtonMap.Add(Func.eFanKui, "查  看");
    }

    #region Goto function
    private void GotoMission(int detail)
    {
        Singleton<UIEventManager>.Instance.ShowMissionSystemGUI();
    }

    /// <summary>
    /// A detailtype of 0 opens friend mail and 1 opens system mail; any other value leaves the type
    /// NotSpecified.
    /// </summary>
    private void GotoMail(int detail)
    {
        Mail2.Type showType = Mail2.Type.NotSpecified;
        if (detail == 0)
        {
            showType = Mail2.Type.FriendMail;
        }
        else if (detail == 1)
        {
            showType = Mail2.Type.SystemMail;
        }

        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Mail, showType);
    }

    private void GotoActivity(int detail)
    {
        Singleton<ActivityController>.Instance.TryShowAnnouncement(false);
    }

    private void GotoShop(int detail)
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, detail);
    }

    /// <summary>
    /// Picks a quick-game scene for the player's bean count from the scene details whose FieldType
    /// equals detail. The first scene in config order with RecommendMinBean &lt; coin &lt;=
    /// RecommendMaxBean wins; a max of -1 means no upper bound. Example: scenes A (min 0, max
    /// 10000) and B (min 10000, max -1) with coin 5000 choose A. With coin 0 neither matches, but 0
    /// is at most the lowest minimum, so A is taken as the fallback.
    /// </summary>
    private void GotoQuickGame(int detail)
    {
        // Nothing happens unless GameManager.GetTsdkManager() yields a true value.
        if (GameManager.GetTsdkManager())
        {
            Logger.Log("Sylvanas field = " + detail);
            IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
            NewSceneDetailItem sceneDetail;
            List<NewSceneDetailItem> filterList = new List<NewSceneDetailItem>();
            if (config.NewSceneDetailList != null)
            {
                var enumerator = config.NewSceneDetailList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    sceneDetail = (NewSceneDetailItem)enumerator.Current;
                    if (sceneDetail.FieldType == detail)
                    {
                        filterList.Add(sceneDetail);
                    }
                }
            }

            if (filterList.Count <= 0)
            {
                Logger.Log("Bad Configuration!!!!!!!Quick enter FAILED");
                return;
            }

            // 65535 marks that no scene has been chosen yet; every later branch tests against it.
            uint matchingID = 65535;
            if (LocalStorage.Coin != null)
            {
                int min = int.MaxValue;
                uint defaultValue = matchingID;
                var enumerator = filterList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    sceneDetail = enumerator.Current;
                    var curMin = sceneDetail.RecommendMinBean;
                    var curMax = sceneDetail.RecommendMaxBean;
                    // min and defaultValue track the scene with the lowest RecommendMinBean seen
                    // so far. The loop only breaks on a match, so when the fallback below runs
                    // they cover the whole list.
                    if (curMin < min)
                    {
                        min = curMin;
                        defaultValue = sceneDetail.SceneID;
                    }
                    var max = curMax != -1 ? curMax : long.MaxValue;
                    Logger.Log("Sylvanas _ciel = " + max);
                    if (LocalStorage.Coin != null && LocalStorage.Coin <= max)
                    {
                        if (LocalStorage.Coin != null && LocalStorage.Coin > curMin)
                        {
                            matchingID = sceneDetail.SceneID;
                            break;
                        }
                    }
                }

                if (matchingID == 65535)
                {
                    // The fallback applies only to a non-negative coin no greater than the lowest
                    // minimum. A coin above every range gets the message box and no game.
                    if (LocalStorage.Coin != null && LocalStorage.Coin <= min)
                    {
                        if (LocalStorage.Coin != null && LocalStorage.Coin >= 0)
                        {
                            matchingID = defaultValue;
                        }
                    }
                }
                if (matchingID == 65535) // 没有找到确缺匹配项
                {
                    UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，高倍场适合您", () => { });
                    return;
                }
            }

            // The marker is still set here only when LocalStorage.Coin is null, because the block
            // above returns in every other unmatched case.
            if (matchingID != 65535)
            {
                LocalStorage.IsQuickGame = true;
                QuickEnterGame.Enter(matchingID, -1, -1,null, ROOM_TYPE.NORMAL);
            }
            else
            {
                Logger.Log("Bad Configuration!!!!!!!Quick enter FAILED by Invalid SceneID");
            }
        }
    }

    /// <summary>
    /// Treats detail as an ID. A challenge or breakthrough match with that ID is entered after its
    /// signup bean limits are checked. Otherwise, a scene detail with that SceneID is entered after
    /// its bean range is checked.
    /// </summary>
    private void Undetermined(int detail)
    {
        if (GameManager.GetTsdkManager())
        {
            MatchItem matchData = GetChallengeTabMatchSceneData((uint)detail);
            if (matchData != null)
            {
                Lobby.Match.MatchLobbyPanel.Type = matchData.Type;
                // A negative MinBean or MaxBean turns off the check for that bound, and a null
                // coin passes both checks.
                if (matchData.SignupLimit.MinBean >= 0)
                {
                    if (LocalStorage.Coin != null && LocalStorage.Coin < matchData.SignupLimit.MinBean)
                    {
                        // Two callbacks are passed; the second one opens the shop window.
                        UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧！", () => { }, () =>
                        {
                            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, default(int));
                        }, false, "quedingbutton");
                        return;
                    }
                }
                if (matchData.SignupLimit.MaxBean >= 0)
                {
                    if (LocalStorage.Coin != null && LocalStorage.Coin > matchData.SignupLimit.MaxBean)
                    {
                        UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，欢迎您参加其他比赛！", () => { });
                        return;
                    }
                }
                QuickEnterGame.Enter(matchData.ID, -1, -1, "正在进入比赛，请稍候…", ROOM_TYPE.NORMAL);
            }
            else
            {
                var sceneData = GetSceneData((uint)detail);
                if (sceneData == null)
                {
                    Logger.Log("Bad Configuration!!!!!!!Load game scene FAILED");
                    return;
                }

                var sceneID = sceneData.SceneID;
                var bean_min = sceneData.MinBean;
                var bean_max = sceneData.MaxBean;
                Logger.Log("sceneID = " + sceneID + " minbean = " + bean_min + " maxbean = " + bean_max);
                if (LocalStorage.Coin != null)
                {
                    // The listed scene IDs skip the minimum-bean check; every other scene requires
                    // coin >= MinBean.
                    switch (sceneID)
                    {
                        case 1243: //辣椒场
                        case 5243: //新手场
                        case 10243://体验场
                        case 14243://快速比赛场
                            break;
                        default:
                            if (LocalStorage.Coin != null && LocalStorage.Coin < bean_min)
                            {
                                UIManager.GetInstance().ShowMessageBox("您的豆子太少啦，去商城买点吧", () =>
                                {
                                    RequestBean.ShowRequestBean();
                                }, () =>
                                {
                                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, default(int));      // 去商城买豆子
                                }, false, "quedingbutton");
                                return;
                            }
                            break;
                    }

                    // A MaxBean of -1 means the scene has no upper limit.
                    if (bean_max != -1)
                    {
                        if (LocalStorage.Coin != null && LocalStorage.Coin > bean_max)
                        {
                            UIManager.GetInstance().ShowMessageBox("您的豆子太多啦，高倍场适合您", () => { });
                            return;
                        }
                    }
                }
                Logger.Log("Hatred Click Button sceneID!!!!" + sceneID);
                QuickEnterGame.Enter(sceneID, -1, -1, null, ROOM_TYPE.NORMAL);
            }
        }
    }

    private void GotoOlympicMatch(int detail)
    {
        GoToMatch(Lobby.Match.MatchType.Olympic);
    }

    private void GotoFriendUI(int detail)
    {
        Singleton<UIEventManager>.Instance.ShowHaoYouTongWan();
    }

    private void GotoInviteRewardPanel(int detail)
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_InviteReward);
    }

    private void GotoTstMatch(int detail)
    {
        GoToMatch(Lobby.Match.MatchType.Tst);
    }

    private void GotoChallengeMatch(int detail)
    {
        GoToMatch(Lobby.Match.MatchType.Challenge);
    }

    /// <summary>
    /// If a MatchLobbyPanel already exists, the tab is switched through Event_MatchTabChange.
    /// Otherwise the static Type is set before the match lobby is opened.
    /// </summary>
    private void GoToMatch(Lobby.Match.MatchType matchType)
    {
        var matchLobby = UnityEngine.Object.FindObjectOfType<Lobby.Match.MatchLobbyPanel>();
        if (matchLobby != null)
        {
            Logger.Log("[GoToMatch] matchLobby is exist !");
            EventCenter.RaiseEvent(EventID.Event_MatchTabChange, matchType);
        }
        else
        {
            // 设置显示类型并跳转到比赛大厅
            Lobby.Match.MatchLobbyPanel.Type = matchType;
            Singleton<UIEventManager>.Instance.FromModeSelect_ToMatchLobby();
        }
    }

    
    /// <summary>
    /// Challenge matches are searched before breakthrough matches, so an ID found in both lists
    /// resolves to the challenge entry. Returns null when neither list has the ID.
    /// </summary>
    private MatchItem GetChallengeTabMatchSceneData(uint sceneID)
    { 
        MatchItem matchData = null;
        IEnumerable<MatchItem> matches = GameManager.GetConfigManager().GetConfig<Config.Match.Root>().ChallengeMatch;
        matchData = GetMatchSceneData(matches, sceneID);
        if (matchData != null)
        {
            return matchData;
        }
        IEnumerable<MatchItem> breakthroughs = GameManager.GetConfigManager().GetConfig<Config.Match.Root>().BreakthroughMatch;
        matchData = GetMatchSceneData(breakthroughs, sceneID);
        if (matchData != null)
        {
            return matchData;
        }
        return matchData;
    }

    /// <summary>
    /// Linear search that returns the first item whose ID equals sceneID. Returns null when matches
    /// is null or no item has that ID.
    /// </summary>
    private MatchItem GetMatchSceneData(IEnumerable<MatchItem> matches, uint sceneID)
    {
        if (matches != null)
        {
            var enumerator = matches.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var matchItem = enumerator.Current;
                if (matchItem.ID == sceneID)
                {
                    return matchItem;
                }
            }
        }
        return null;
    }

    private FriendToPlaySceneinfo GetFriendToPlayData(uint sceneID)
    {
        var scenes = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>().FriendToPlayinfo;
        for (int i = 0; scenes != null && i < scenes.Length; ++i)
        {
            if (sceneID == scenes[i].SceneID)
            {
                return scenes[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first entry with a matching SceneID. It returns null both when the config or its
    /// scene list is not loaded yet and when no entry matches, so callers can't tell these cases
    /// apart.
    /// </summary>
    private NewSceneDetailItem GetSceneData(uint sceneID)
    {
        IEnumerator enumerator = null;

        // dataconfig没加载完，属于异常，则直接返回
        IOSPrivateConfig config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        if (config == null || config.NewSceneDetailList == null)
        {
            return null;
        }

        enumerator = config.NewSceneDetailList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            NewSceneDetailItem sceneData = (NewSceneDetailItem)enumerator.Current;
            if (sceneData.SceneID == sceneID)
            {
                return sceneData;
            }
        }

        return null;
    }

    private void GotoDefault(int detail)
    {
        Logger.Log("Notice Goto: There has no goto function");
    }

    private void GotoFanKui(int detail)
    {
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Feedback, false);
    }
    #endregion

    #region Notice API
    /// <summary>
    /// m_WebUrl is reset here because the instance is shared; Parse sets it again only when no
    /// key/value pair can be extracted.
    /// </summary>
    public void Init(string url)
    {
        m_ObjectCollection = new Dictionary<string, string>();
        m_WebUrl = string.Empty;
        Parse(url, m_ObjectCollection);
    }

    public void Show()
    {
        if (m_WebUrl == string.Empty) //内部跳转
        {
            m_NoticeGotoFunc = null;
            m_NoticeGotoFunc = m_GotoMap[GetFunc(m_KeyOne, m_ObjectCollection)];
            m_DetailType = GetInt(m_KeyTwo, m_ObjectCollection);
            if (m_DetailType > -1 || m_NoticeGotoFunc != null)
            {
                m_NoticeGotoFunc(m_DetailType);
            }
            else
            {
                Logger.Log("Notice Goto: There has no goto function or invalid detailtype");
            }
        }
        else
        {   // 外部跳转
            IApolloCommonService apolloCommonService = IApollo.Instance.GetService(APOLLO_SERVICE_TYPE.APOLLO_SERVICE_COMMON) as IApolloCommonService;
            apolloCommonService.OpenUrl(m_WebUrl);
        }
        // Runs after both internal and external jumps, so the popup queue is cleared whichever way
        // the notice was followed.
        if (GotoClearNotice != null)
        {
            GotoClearNotice();
        }
    }
    #endregion

    /// <summary>
    /// Uses the same scenetype lookup as Show, so a link with no recognised scenetype gets the
    /// eDefault label.
    /// </summary>
    public string ButtonName
    {
        get
        {
            return m_ButtonMap[GetFunc(m_KeyOne, m_ObjectCollection)];
        }
    }

    #region Analyze Tool
    void Parse(string src, Dictionary<string, string> collection)
    {
        if (src == null || src.Length == 0) { return; }

        string[] objects = src.Split(new char[] { '/' });
        if (objects.Length > 3)
        {
            if (src.Contains(m_KeyOne) || src.Contains(m_KeyTwo))
            {
                string last = objects[objects.Length - 1];
                string[] kvList = last.Split(new char[] { '&' });
                foreach (string kv in kvList)
                {
                    string[] kv_split = kv.Split(new char[] { '=' });
                    if (kv_split.Length > 1)
                    {
                        if (collection.ContainsKey(kv_split[0]))
                        {
                            collection[kv_split[0]] = kv_split[1];
                        }
                        else
                        {
                            collection.Add(kv_split[0], kv_split[1]);
                        }
                    }
                }
            }
        }
        // Checked whether or not the parsing branch ran, so any link that yields no pair, such as
        // a plain web address, becomes the external URL. A null or empty src returns before this
        // point and leaves m_WebUrl empty.
        if (collection.Count == 0)
        {
            m_WebUrl = src;
        }
    }

    /// <summary>
    /// Enum.Parse accepts a member name or a number. A number outside the members, such as "99",
    /// parses without error, and IsDefined maps it back to eDefault. A missing key, an empty
    /// collection or unparsable text also gives eDefault.
    /// </summary>
    public Func GetFunc(string objName, Dictionary<string, string> collection)
    {
        Func ret = Func.eDefault;
        if (objName == null || collection.Count == 0) { return ret; }

        if (collection.ContainsKey(objName))
        {
            string value = collection[objName];
            try { ret = (Func)Enum.Parse(typeof(Func), value); }
            catch (ArgumentException) { ret = Func.eDefault; }
            catch (OverflowException) { ret = Func.eDefault; }
            if (!Enum.IsDefined(typeof(Func), ret)) { ret = Func.eDefault; }
        }
        return ret;
    }

    /// <summary>
    /// Returns the key's integer value, or -1 when the key is absent or the value is not an
    /// integer. A detailtype of "-1" therefore looks the same as a missing one.
    /// </summary>
    public int GetInt(string objName, Dictionary<string, string> collection)
    {
        if (objName == null || collection.Count == 0) { return m_defaultValue; }

        if (collection.ContainsKey(objName))
        {
            string value = collection[objName];
            int i = 0;
            if (int.TryParse(value, out i)) { return i; }
        }
        return m_defaultValue;
    }
    #endregion

    private static NoticeGotoController instance = null;
    /// <summary>
    /// Created on first access and then shared, so the parsed link, the web URL and GotoClearNotice
    /// carry over between notices until replaced.
    /// </summary>
    public static NoticeGotoController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NoticeGotoController();
            }
            return instance;
        }
    }
}
