/*
 * Drives the activity entry button and window. LoadConfig asks ActivityConfigRender for configs
 * and mission progress, and m_bConfigLoading stops a second request from starting until
 * OnConfigLoaded or OnRecvActivityFaild clears it. OnConfigLoaded stores the data in
 * ActivityModel. It then either only recomputes the red dot, or opens the window through
 * ActivityHandler and initializes it with ResCallback when needed. TryShowAnnouncement marks a
 * pending show before loading, and award replies return through OnRecvTakeAward and
 * OnRecvLuckTaskAward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Activity;
using Configuration;
using ValviDor;
using UnityEngine;
using ValviDor.Effect;


// 活动入口控制
public class ActivityController : Singleton<ActivityController>
{
    ActivityService m_service = new ActivityService();
    ActivityModel m_model = new ActivityModel();

    //当前要显示活动界面
    public static int ACTIVITY = 0;
    public static int NOTICE = 1;
    /// <summary>
    /// Tab kinds for NeedShowRedDots: ACTIVITY and LUCKACTIVITY take the task branch, and every
    /// other value is handled as a notice list.
    /// </summary>
    public static int LUCKACTIVITY = 3;
    /// <summary>
    /// False makes a finished load only refresh the model and the red dot, leaving the window
    /// alone.
    /// </summary>
    bool m_bShowActivity = false;
    /// <summary>
    /// Set by TryShowAnnouncement; ActivityConfigRender.OnFailed reads it to decide whether to show
    /// a failure box first.
    /// </summary>
    public bool ClickActivityBtn { get; set; }

    //活动配置拉取中
    bool m_bConfigLoading = false;

    //申请面板展示在最上层
    bool m_bWaitShowAnnouncement = false;
    // 显示公告
    bool m_bShowAnnouncement = false;

    /// <summary>
    /// Assigned from ShowWindow in OnConfigLoaded, so it stays null until the first load that opens
    /// the window.
    /// </summary>
    ActivityHandler m_activityHandler;
    ActivityConfigRender m_configRender;

    // 关闭活动界面弹
    public delegate void ActivityClose();
    public ActivityClose delegateActivityClose;
    /// <summary>
    /// When set during a popup-driven open, ResCallback chains its OnPanelClose as the close
    /// callback, and failures close it.
    /// </summary>
    public ActivityPopupController PopControl;

    ActivityCenter m_activityWeb;
    ActivitiesUI m_activitiesUI;

    public string sKeyStr = "";
    public string websKeyStr = "";

    private GameObject redDot;

      /// <summary>
    /// 打开指定的页面
    /// </summary>
    int m_page = -1;

    void Awake()
    {
        GameObject uiNode = UIManager.GetInstance().uiroot.gameObject;
        GameObject WebViewUI = uiNode.transform.Find("ActivityCenter").gameObject;
        m_activityWeb = WebViewUI.transform.GetComponent<ActivityCenter>();

        redDot = transform.parent.FindChild("EntriesBase/Entries/Activity/Sprite").gameObject;
        GameObject bubbleBg = transform.parent.FindChild("EntriesBase/Entries/Activity/actBubble_bg").gameObject;
        // The first run requests the bubble with 100 and sets the flag; later runs show the stored
        // bubble text when it is not empty.
        if (!LocalStorage.isHaveActivityBuble)
        {
            m_activityWeb.RuquestActivityBuble(100);
            LocalStorage.isHaveActivityBuble = true;
        }
        else
        {
            if (LocalStorage.activityBubleLabStr != string.Empty)
            {
                bubbleBg.SetActive(true);
                GameObject buble = bubbleBg.transform.Find("Sprite/bubbleLab").gameObject;
                UILabel bubbleLab = buble.GetComponent<UILabel>();
                bubbleLab.text = LocalStorage.activityBubleLabStr;
            }
        }

        // UI 头部  四个页签 初始化
        m_activitiesUI = uiNode.GetComponentInChildren<ActivitiesUI>();
        CheckRedDot();
    }

    public void ActivitiesUInit(SelectUIActivities[] info)
    {
        m_activitiesUI.Init(info);
    }

    void OnEnable()
   {
        GameManager.GetTsdkManager().RegisterMessageHandler<RenviNor.T2UMsgRedDot>(RenviNor.TSDKToUnity.OnGetRedDot, true, (x, y) =>
        {
            sKeyStr = TSDKWrapper.GetString(y.sKey).Replace("�", string.Empty);
            websKeyStr = TSDKWrapper.GetString(y.websKey).Replace("�", string.Empty);
            Logger.Log("OnGetRedDot:" + y.show_red_dot + "--sKey:" + sKeyStr + "--websKey:" + websKeyStr);
        });
        RenviNor.U2TMsgCommon cmd = new RenviNor.U2TMsgCommon();
        cmd.cmdId = RenviNor.TSDKCmd.QY_CMD_GET_RED_DOT;
        GameManager.GetTsdkManager().OnRenviNor(cmd);
    }

    //清空数据
    public void ResetRedDotsCheckArray()
    {
        if (m_model != null)
            m_model.ClearCheckArray();
    }

    //显示活动界面
    public void TryShowAnnouncement(bool isPop = false)
    {
        // isPop true marks a popup-driven open: ClickActivityBtn becomes false, so a failed load
        // skips the failure box, and the bubble request at the end is skipped.
        m_bShowAnnouncement = isPop;
        ClickActivityBtn = !isPop;
        m_bWaitShowAnnouncement = true;
        // If a load is already running this returns early, and the pending flag set above is
        // consumed by that running load's OnConfigLoaded.
        LoadConfig();

        // An already initialized handler shows the window at once with the old model, and the load
        // refreshes it when it finishes.
        if (m_activityHandler != null && m_activityHandler.IsInit())
        {
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_ActivityUI);
        }

        if (!m_bShowAnnouncement)
            m_activityWeb.RuquestActivityBuble(200);
    }

    public void LoadConfig(bool bShowActivity = true)
    {
        Logger.Log("ActivityController:LoadConfig:m_bConfigLoading:{0}", m_bConfigLoading ? "true" : "false");
        if (m_bConfigLoading)
            return;

        if (m_configRender == null)
        {
            //实例化
            Logger.Log("ActivityController:LoadConfig:m_configRender is Null!");
            m_configRender = new ActivityConfigRender();
            //委托事件
            m_configRender.delegateConfigLoaded = OnConfigLoaded;
            m_configRender.configLoadFaild = OnRecvActivityFaild;
        }
        m_bShowActivity = bShowActivity;
        // Cleared only by OnConfigLoaded or OnRecvActivityFaild, so until one of them runs, every
        // LoadConfig call returns early.
        m_bConfigLoading = true;
        m_configRender.loadConfig();//读取配置文件
    }

    void OnConfigLoaded(IList<ActivityConfig> config, List<TaskData> taskDatas, RenviNor.TLuckMissionInfo luckTask)
    {
        Logger.Log("ActivityController:OnconfigLoaded:configlist:" + config.Count);
        m_bConfigLoading = false;
        m_model.SetConfig(config);
        m_model.SetTaskData(taskDatas);
        m_model.SetLuckTaskData(luckTask);

        if (!m_bShowActivity)
        {
            CheckRedDot();
            return;
        }

        //第一次显示
        if (!UIManager.GetInstance().GetShowWindow(WindowID.WindowID_ActivityUI))
        {
            m_activityHandler = (ActivityHandler)UIManager.GetInstance().ShowWindow(WindowID.WindowID_ActivityUI);
        }

        // A pending show either switches an initialized handler to its top tab or runs ResCallback
        // to initialize it; a plain reload calls Reset instead.
        if (m_bWaitShowAnnouncement)
        {
            m_bWaitShowAnnouncement = false;
            if (m_activityHandler.IsInit())
            {
                m_activityHandler.SetTopTabActivity(true);
            }
            else
            {
                ResCallback();
            }
        }
        else
        {
            m_activityHandler.Reset();
        }
    }

    public bool NeedShowRedDots(ActivityData data,int kind,int index)
    {
        // Checks run in order: for activity kinds, a rollable luck task or a claimable gift lights
        // the dot before the checked array can clear it; for notices only the checked array is
        // tested here.
        if (kind == ActivityController.ACTIVITY || kind == ActivityController.LUCKACTIVITY)
        {
            if (data.luckTaskData.iActivityID > 0 && ActivityModel.IsLuckTaskCanRolling(data.luckTaskData))
            {
                return true;
            }

            if (data.taskData != null && ActivityModel.IsTaskCanTakeGift(data.taskData))
            {
                return true;
            }

            if (m_model.ActivityCheckedArray != null && m_model.ActivityCheckedArray.Count > index && m_model.ActivityCheckedArray[index])
            {
                return false;
            }
        }
        else
        {
            if (m_model.NoticeCheckedArray != null && m_model.NoticeCheckedArray.Count > index && m_model.NoticeCheckedArray[index])
            {
                return false;
            }

        }

        // Example: an activity with redFlag 1, no stored key for its id, and taskData status 3
        // with nothing claimable ends at false; with status 2 it returns true.
        if (data == null)
        {
            return false;
        }

        if (data.config.redFlag == 0)
        {
            return false;
        }

        // HasKey prefixes the config id with the user's Uin, so the stored mark is kept per user.
        if (PlayerPrefsHelper.HasKey(data.config.id.ToString()))
        {
            return false;
        }

        if (data.taskData == null || (data.taskData != null && data.taskData.status < 3))
        {
            return true;
        }
        return false;
    }

    public bool ShowRedDots(List<ActivityData> list, int tabKind)
    {
        if (list == null)
        {
            return false;
        }
        // Each entry is tested with its list index; the claimable-gift and luck-rolling checks
        // apply to every tab kind, so a notice with a claimable task also lights the dot.
        return list.Where((data,i) => NeedShowRedDots(data,tabKind,i) || ActivityModel.IsTaskCanTakeGift(data.taskData) || ActivityModel.IsLuckTaskCanRolling(data.luckTaskData)).Any();
    }

    public void CheckRedDot()
    {
        UpdateRedDot(false);
     
        bool activityShow = ShowRedDots(m_model.activity,ActivityController.ACTIVITY);
        // The activity result sets the dot and the notice result can only turn it on, so it shows
        // when either list qualifies.
        UpdateRedDot(activityShow);

        activityShow = ShowRedDots(m_model.announcement,ActivityController.NOTICE);
        if (activityShow)
        {
            UpdateRedDot(true);
        }
    }

    public void UpdateRedDot(bool show)
    {
        redDot.SetActive(show);
    }

    public void ResCallback()
    {
        if (m_bShowAnnouncement && PopControl != null)
        {
            delegateActivityClose = PopControl.OnPanelClose;
        }

        // Wires the model and the award, luck-award and jump callbacks into the handler, then
        // records the open time in server time and the highest activity id under per-user keys.
        m_activityHandler.Init(m_model, OnTakeAward, OnLuckTakeAward, OnToAction);
        m_activityHandler.delegateClose = OnActivityClose;
        m_activityHandler.gameObject.transform.localPosition = new Vector3(0, 0,-10);
        m_activityHandler.gameObject.SetActive(true);
        m_activityHandler.UpdateTabRedDots();
        System.DateTime now = LocalStorage.ToServerTime(System.DateTime.Now);
        PlayerPrefsHelper.SetString(PlayerPrefsKey.string_lastOpenActivityTime, now.ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefsHelper.SetInt(PlayerPrefsKey.int_lastMaxActivityID, m_model.GetMaxActivityID());
        // -1 means no page was requested; the value is reset after use, so later opens return to
        // the top tab.
        if (m_page != -1)
        {
            m_activityHandler.ShowPage(m_page);
            m_page = -1;
        }
        else
        {
            m_activityHandler.SetTopTabActivity(true);
        }
    }

    void OnTakeAward(int missionID, int configid)
    {
        UIRoot uiRoot = UIManager.GetInstance().uiroot;
        m_service.TakeAward(missionID, configid);

    }
    void OnLuckTakeAward(int missionID, ActivityData data, Action<int> startRolling)
    {
        m_service.TakeLuckActivityAward(missionID, data.config.id, data.config.awardList, startRolling);
    }
    void OnToAction(Link link)
    {
        JumpLinkController.OnJumpAction(link, OnActivityClose);
    }

    // 关闭管理器
    void OnActivityClose()
    {
        // Does nothing before the handler exists; the close delegate runs once and is then
        // cleared, and popup state is reset.
        if (m_activityHandler == null)
        {
            return;
        }
        UIManager.GetInstance().HideWindow(WindowID.WindowID_ActivityUI);

        if (delegateActivityClose != null)
        {
            delegateActivityClose();
            delegateActivityClose = null;

        }
        if (m_bShowAnnouncement)
        {
            m_bShowAnnouncement = false;
            PopControl = null;
        }
    }

    public void FetchMyActivityTask()
    {
        Logger.Log("FetchMyActivityTask");
        LoadConfig();
    }

    public int GetTaskStatus(int nID)
    {
        return m_model.GetTaskStatus(nID);
    }

    public void OnRecvActivityFaild()
    {
        // Clearing the loading flag lets the next LoadConfig start a new request.
        m_bConfigLoading = false;
        if (PopControl != null)
        {
            PopControl.OnPanelClose();
        }
    }

    #region 处理领奖消息
    public void OnRecvLuckTaskAward(RenviNor.T2UMsgActivityAward msg, Action<int> startRolling)
    {
        // Only the first reward's index is passed to startRolling; with no rewards the roll never
        // starts.
        if (msg.iRewardInfoNum > 0)
        {
            startRolling(msg.astRewardInfoList[0].iRewardIndex);
        }
    }

    public void OnRecvTakeAward(RenviNor.T2UMsgActivityAward msg)
    {
        if (msg.iResult == 0)
        {
            // Success reloads config to refresh progress, shows each reward in the receive window,
            // and refreshes money and diamond counts.
            LoadConfig();
            Receive receiveUI = (Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive);

            for (int i = 0; i < msg.iRewardInfoNum; i++)
            {
                RenviNor.TRewarInfo awardInfo = msg.astRewardInfoList[i];
                receiveUI.SetIcon(awardInfo.iItemId, Receive.IconType.Default, awardInfo.iItemCount);
            }
            GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin);
            CGIManager.GetDiamondNumber();
        }
        else
        {
            UIManager.GetInstance().ShowMessageBox("领取奖励失败",
                () =>
                {

                }, false, false);

            Logger.Log("ActivityController====Error=====OnRecvTakeAward  iResult = {0}", msg.iResult);
        }
    }
    #endregion
    public void OnRecvFailure()
    {
        Logger.Log("活动中心 进度数据拉取失败！   网络错误，请稍后重试");
        Prompt.Show("网络错误，请稍后重试。");
        if (PopControl != null)
        {
            PopControl.OnPanelClose();
        }
    }
}
