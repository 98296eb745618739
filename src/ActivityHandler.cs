/*
 * Runs a popup window with two lists, activities and notices, read from the ActivityModel handed
 * to Init. Each list is drawn as a vertical column of pooled title buttons, and the chosen entry
 * is shown either as a remote picture or through ActivityPageHandler. ShowWindow, Reset and
 * ShowPage pick a list with SetTopTabActivity, which rebuilds the buttons through SelectTitleTab
 * and then calls SetPage. Button clicks go through SetTitleTabSelect, which marks entries as seen
 * in the model's checked arrays and in PlayerPrefs, then refreshes the tab red dots.
 * InitWindowOnAwake must run before Init, because Init uses the Web_Content object that it finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValviDor;
using ValviDor.Report;
using Object = UnityEngine.Object;

public class ActivityHandler : UIBaseWindow
{
    //>>>>>>>>>>>>> Const Defination
    private const float title_tab_pos_x = 15;
    /// <summary>
    /// Same x as the unselected position, so selecting a button never shifts it sideways.
    /// </summary>
    private const float title_tab_pos_x_select = 15;
    private const float title_tab_pos_y_start = 426.0f;
    /// <summary>
    /// Button i sits at y = 426 - 84 * i, so the third button (i = 2) is at 258.
    /// </summary>
    private const float title_tab_pos_y_offset = -84.0f;
    /// <summary>
    /// Visible height of the button list; shorter lists get a filler sprite for the unused space.
    /// </summary>
    private const float title_tab_panel_height = 530.0f;
    /// <summary>
    /// Once the selected index passes this count, UpdateScrollView moves the scroll bar to reach
    /// it.
    /// </summary>
    private const int MaxButtonCount = 6;

    public delegate void Close();
    /// <summary>
    /// Called by OnCloseClicked unless a page is rolling.
    /// </summary>
    public Close delegateClose = null;
    
    /// <summary>
    /// Stays null until Init runs; IsInit tests this.
    /// </summary>
    private ActivityModel m_model = null;
    Transform m_tfPanel = null;
    private ActivityPageHandler m_pageHandler = null;
    private Transform m_picContent = null;
    private Transform m_activityRedDot = null;
    private Transform m_noticeRedDot = null;

    private GameObject m_noneData = null;
    private GameObject m_webData = null;
    /// <summary>
    /// Kept so OnPicClicked can pass the current picture link on.
    /// </summary>
    private ActivityPageHandler.ToAction m_delegateToAction = null;
    /// <summary>
    /// Replaced by TryShowImagePage each time a description is parsed.
    /// </summary>
    private Link m_link = new Link();
    /// <summary>
    /// Pool of title buttons reused by index. It only grows, and entries past the current list
    /// length are hidden rather than destroyed.
    /// </summary>
    private List<ActivityTitleHandler> m_titleHandlerList = new List<ActivityTitleHandler>();
    /// <summary>
    /// -1 means no entry is shown; SetPage stores the shown entry's config id.
    /// </summary>
    private int m_nCurrentPageID = -1;
    /// <summary>
    /// The button most recently passed to SetTitleBtnSelected as selected. SetTitleTabSelect clears
    /// its dot and OnPicClicked reports its id.
    /// </summary>
    private ActivityTitleHandler m_lastHandler = null;

    /// <summary>
    /// The three delegates are forwarded to the page handler. If Web_Content was not found,
    /// m_pageHandler stays null and the rolling checks in the click handlers are skipped.
    /// </summary>
    public void Init(ActivityModel model, ActivityPageHandler.TakeAward delegateTakeAward, 
        ActivityPageHandler.TakeLuckAward delegateTakeLuckAward, ActivityPageHandler.ToAction delegateToAction)
    {
        m_model = model;
        m_delegateToAction = delegateToAction;

        if (null != m_webData)
        {
            m_pageHandler = m_webData.GetComponent<ActivityPageHandler>();

            m_pageHandler.Init(model);
            m_pageHandler.delegateTakeAward = delegateTakeAward;
            m_pageHandler.delegateTakeLuckAward = delegateTakeLuckAward;
            m_pageHandler.delegateToAction = delegateToAction;
        }
        
        // Red dots depend on the model, so they can first be computed here.
        UpdateTabRedDots();
    }
	/// <summary>
	/// Looks up child objects by fixed paths and wires the button callbacks. If GamePanel is absent
	/// it returns early, leaving every reference null.
	/// </summary>
	public override void  InitWindowOnAwake ()
	{
        base.InitWindowOnAwake();

        windowID = WindowID.WindowID_ActivityUI;

        m_tfPanel = transform.Find("GamePanel");
        if (null == m_tfPanel)
        {
            Logger.Log("GamePanel is null on transform.");
            return;
        }
        m_activityRedDot = m_tfPanel.Find("Red_Dots/Activity_Dot");
        m_noticeRedDot = m_tfPanel.Find("Red_Dots/Notice_Dot");

		Transform tf = m_tfPanel.Find("Popwindow_bk/Btn_Close");
        if (null != tf)
        {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(this.OnCloseClicked));
        }

        //top tab
        tf = this.transform.Find("GamePanel/Activetied_Tab/Tab2");
        if (null != tf)
        {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(this.OnTopTabClicked));
        }

        tf = this.transform.Find("GamePanel/Notice_Tab/Tab1");
        if (null != tf)
        {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(this.OnTopTabClicked));
        }

        // Without Web_Content, Init never gets a page handler.
        tf = m_tfPanel.Find("Web_Content");
        if (null != tf)
        {
            m_webData = tf.gameObject;
        }

        m_picContent = m_tfPanel.Find("Pic_Content/Pic");
        if (null != m_picContent)
        {
            UIButton btn = m_picContent.gameObject.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(this.OnPicClicked));
        }

        // Shown by SetPage whenever no entry is selected.
        m_noneData = m_tfPanel.Find("NoneData").gameObject;
	}

	public override void  InitWindowData ()
	{
        this.windowData.AniType = UIWindowAnimationType.TwScale;
	}

    public override void ShowWindow(params object[] data)
    {
        base.ShowWindow(data);
        // A show before Init does nothing beyond the base window, since there is no model to list
        // yet.
        if (IsInit())
        {
            SetTopTabActivity(true);
        }
    }

    /// <summary>
    /// Re-renders after the model changes while trying to keep the shown entry. It looks up the
    /// current id first among activities, then among notices. If the id is in neither list, it
    /// falls back to the first activity.
    /// </summary>
    public void Reset()
    {
        Logger.Log("ActivityHandler:Rest:");
        UpdateTabRedDots();
        if (m_nCurrentPageID == -1)
        {
            Logger.Log("ActvityHandler:Reset:m_nCurrentPageID == -1");
            ShowActivity();
        }
        else
        {
            Logger.Log("ActvityHandler:Reset:m_nCurrentPageID != -1");
            var activityData = m_model.GetActivityDataByID(m_nCurrentPageID);
            if (activityData != null)
            {
                // SetTitleTab highlights the button whose config id matches, instead of the first
                // one.
                SetTitleTab(m_model.activity, ActivityController.ACTIVITY, m_nCurrentPageID);
                SetPage(activityData);
            }
            else
            {
                activityData = m_model.GetAnnouncementDataByID(m_nCurrentPageID);
                if (activityData != null)
                {
                    SetTitleTab(m_model.announcement, ActivityController.NOTICE, m_nCurrentPageID);
                    SetPage(activityData);
                }
                else
                {
                    m_nCurrentPageID = -1;
                    ShowActivity();
                }
            }
        }
    }

    public bool IsInit()
    {
        return (null != m_model);
    }

    public void OnCloseClicked()
    {
        if(null != m_pageHandler) {
            // Closing is ignored while the page handler is rolling.
            if(m_pageHandler.isRolling) {
                return;
            }
        }
        if (null != delegateClose)
        {
            delegateClose();
        }
    }

    void OnTopTabClicked()
    {
        if (null != m_pageHandler && m_pageHandler.isRolling)
        {
            return;
        }

        // Tab2 sits inside Activetied_Tab and Tab1 inside Notice_Tab, so each visible tab group
        // carries the button that switches to the other list.
        string btnName = UIButton.current.name;
        switch (btnName)
        {
            case "Tab1":
                {
                    SetTopTabActivity(true);
                }
                break;
            case "Tab2":
                {
                    SetTopTabActivity(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Looks up the id among activities, then notices. Config type 0 opens the activity list and
    /// any other type opens the notice list; then the visible button with that id is selected. An
    /// unknown id just opens the activity list.
    /// </summary>
    public void ShowPage(int page)
    {
        Logger.Log("ActivityHandler:showPage");
        var data = m_model.GetActivityDataByID(page) ?? m_model.GetAnnouncementDataByID(page);
        if (null == data)
        {
            SetTopTabActivity(true);
        }
        else
        {
            SetTopTabActivity(data.config.type == 0);
            for (int i = 0; i < this.m_titleHandlerList.Count; i++)
            {
                if (this.m_titleHandlerList[i].gameObject.activeSelf)
                {
                    if (m_titleHandlerList[i].data.config.id == page)
                    {
                        Logger.Log("ShowPage() m_titleHandlerList[i].id:" + m_titleHandlerList[i].data.config.id + ", title:" +
                            m_titleHandlerList[i].data.config.title);
                        Logger.Log(!string.IsNullOrEmpty(m_titleHandlerList[i].data.config.action) ? 
                            m_titleHandlerList[i].data.config.action : "action is null");
                        SetTitleTabSelect(m_titleHandlerList[i]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows one tab group, hides the other, and rebuilds the matching list.
    /// </summary>
    public void SetTopTabActivity(bool activity)
    {
        Transform tf = m_tfPanel.Find("Activetied_Tab");
        Transform noticeTf = m_tfPanel.Find("Notice_Tab");
        if (activity)
        {
            tf.gameObject.SetActive(true);
            noticeTf.gameObject.SetActive(false);
            ShowActivity();
        }
        else
        {
            tf.gameObject.SetActive(false);
            noticeTf.gameObject.SetActive(true);
            ShowAnnouncement();
        }
    }
    
    private void ShowActivity()
    {
        // With an empty list the returned 0 is not below Count, so the empty page is shown.
        int select = SelectTitleTab(m_model.activity, ActivityController.ACTIVITY);
        if (m_model.activity != null && select < m_model.activity.Count)
        {
            Logger.Log("ActvityHandler:ShowActivity:m_nCurrentPageID:" + select);
            // This holds the list index only until SetPage overwrites it with the entry's config
            // id.
            m_nCurrentPageID = select;
            SetPage(m_model.activity[select]);
        }
        else
        {
            Logger.Log("ShowActivity() data is null");
            SetPage(null);
        }
    }

    /// <summary>
    /// Fills one pooled button per entry with its title, tag, dot state and unselected position,
    /// then always selects index 0. Only an empty list returns early: its buttons are hidden by
    /// UpdateScrollView and it returns 0.
    /// </summary>
    int SelectTitleTab(List<Activity.ActivityData> list, int kind)
    {
        if (list.Count == 0)
        {
            UpdateScrollView(list, 0);
            return 0;
        }
        int select = -1;
        for (int i = 0; i < list.Count; i++)
        {
            ActivityTitleHandler handler;
            if (i < m_titleHandlerList.Count)
            {
                handler = m_titleHandlerList[i];
                handler.gameObject.SetActive(true);
            }
            else
            {
                handler = instanceTitleHandler();
                m_titleHandlerList.Add(handler);
            }

            Activity.ActivityData data = list[i];
            handler.data = data;
            
            handler.SetTitle(data.config.title);
            // The dot first reflects only whether an award or a lucky roll can be taken now.
            bool receiveable = ActivityModel.IsTaskCanTakeGift(data.taskData) || ActivityModel.IsLuckTaskCanRolling(data.luckTaskData);
            handler.SetReceiveable(receiveable);
            // select stays negative for the whole loop. So every entry that gets its dot only from
            // NeedShowRedDots is passed to UpdateRedDot, which marks it as seen.
            if (!receiveable && Singleton<ActivityController>.Instance.NeedShowRedDots(data, kind, i))
            {
                receiveable = true;
                if (select < 0)
                {
                    UpdateRedDot(handler);
                }
                handler.SetReceiveable(true);
            }

            handler.SetTag(data.config.titleTag);
            if (receiveable)
            {
                // Resets the dot from task state alone, so a dot that came only from
                // NeedShowRedDots is cleared again here.
                handler.SetReceiveable(ActivityModel.IsLuckTaskCanRolling(data.luckTaskData) || ActivityModel.IsTaskCanTakeGift(data.taskData));
                UpdateTabRedDots();
            }
            // Every button is first placed unselected at its slot; for example the fourth entry (i
            // = 3) goes to 426 - 252 = 174.
            SetTitleBtnSelected(handler.gameObject, false, title_tab_pos_y_start + title_tab_pos_y_offset * i);
        }
        
        
        // Always true at this point, so the first button is selected at the top slot, with its dot
        // taken from task state.
        if(select == -1) {
            select = 0;
            
            m_titleHandlerList[0].SetReceiveable(ActivityModel.IsLuckTaskCanRolling(m_titleHandlerList[0].data.luckTaskData) || ActivityModel.IsTaskCanTakeGift(m_titleHandlerList[0].data.taskData));
            SetTitleBtnSelected(m_titleHandlerList[0].gameObject, true, title_tab_pos_y_start);
        }
        UpdateScrollView(list, select);
        return select;
    }

    /// <summary>
    /// Clears the controller's global dot, then sets it again if either list has a dot. Both lists
    /// are still evaluated so that each tab's own dot gets updated.
    /// </summary>
    public void UpdateTabRedDots()
    {
        Singleton<ActivityController>.Instance.UpdateRedDot(false);
        bool flag = this.ShowRedDots(m_model.activity, ActivityController.ACTIVITY);
        if (flag)
        {
            Singleton<ActivityController>.Instance.UpdateRedDot(true);
        }
        flag = this.ShowRedDots(m_model.announcement, ActivityController.NOTICE);
        if (flag)
        {
            Singleton<ActivityController>.Instance.UpdateRedDot(true);
        }
    }

    private void ShowAnnouncement()
    {
        int select = SelectTitleTab(m_model.announcement, ActivityController.NOTICE);
        if (m_model.announcement != null && select < m_model.announcement.Count)
        {
            Logger.Log("ActvityHandler:ShowAnnouncement:m_nCurrentPageID:" + select);
            m_nCurrentPageID = select;
            SetPage(m_model.announcement[select]);
        }
        else
        {
            SetPage(null);
        }
    }

    /// <summary>
    /// Asks the controller whether any entry in the list earns a dot and shows the result on the
    /// tab's dot. Literal kind 0 uses the activity dot and 1 the notice dot; any other kind only
    /// returns the result. A null list returns false and leaves the dots unchanged.
    /// </summary>
    private bool ShowRedDots(List<Activity.ActivityData> list, int tabKind)
    {
        if (list == null)
        {
            return false;
        }
        bool receiveable = Singleton<ActivityController>.Instance.ShowRedDots(list, tabKind);
        if (tabKind == 0)
        {
            if (m_activityRedDot != null)
            {
                m_activityRedDot.gameObject.SetActive(receiveable);
            }
        }
        else if (tabKind == 1 && m_noticeRedDot != null)
        {
            m_noticeRedDot.gameObject.SetActive(receiveable);
        }
        return receiveable;
    }

    /// <summary>
    /// Works like SelectTitleTab but never calls UpdateRedDot. It selects the button whose config
    /// id equals selectID, or the first button when selectID is -1. A null list hides every pooled
    /// button. The return value is always 0.
    /// </summary>
    private int SetTitleTab(List<Activity.ActivityData> list, int kind, int selectID)
    {
        int select = 0;
        if (list == null)
        {
            for (int j = 0; j < m_titleHandlerList.Count; j++)
            {
                m_titleHandlerList[j].gameObject.SetActive(false);
            }
            return select;
        }
        for (int i = 0; i < list.Count; i++)
        {
            ActivityTitleHandler handler;
            if (i < m_titleHandlerList.Count)
            {
                handler = m_titleHandlerList[i];
                handler.gameObject.SetActive(true);
            }
            else
            {
                handler = instanceTitleHandler();
                m_titleHandlerList.Add(handler);
            }

            Activity.ActivityData data = list[i];
            handler.data = data;

            handler.SetTitle(data.config.title);
            bool receiveable = ActivityModel.IsTaskCanTakeGift(data.taskData) || ActivityModel.IsLuckTaskCanRolling(data.luckTaskData);
            handler.SetReceiveable(receiveable);
            if (!receiveable && Singleton<ActivityController>.Instance.NeedShowRedDots(data, kind, i))
            {
                handler.SetReceiveable(true);
            }
            
            handler.SetTag(data.config.titleTag);
            if (selectID == -1)
            {
                SetTitleBtnSelected(handler.gameObject, i == 0, title_tab_pos_y_start + title_tab_pos_y_offset * i);
            }
            else
            {
                SetTitleBtnSelected(handler.gameObject, (data.config.id == selectID), title_tab_pos_y_start + title_tab_pos_y_offset * i);
            }
        }
        // selectID is a config id, which UpdateScrollView treats as a position for scrolling.
        UpdateScrollView(list, selectID);
        return select;
    }

    /// <summary>
    /// Sizes the filler below the last button and hides unused pooled buttons, then resets the
    /// scroll. With 3 entries, |-84 * 3| = 252 &lt; 530, so the filler sits at 426 - 252 + 40 = 214
    /// with height 530 - 252 - 12 = 266. With 7 entries, 588 is not below 530 and the filler is
    /// hidden.
    /// </summary>
    private void UpdateScrollView(List<Activity.ActivityData> list, int selectId)
    {
        //empty
        Transform emptyTransform = m_tfPanel.Find("Button_List/empty_Fill");
        if (emptyTransform != null)
        {
            if (Math.Abs(title_tab_pos_y_offset * list.Count) < title_tab_panel_height)
            {
                emptyTransform.gameObject.SetActive(true);
                emptyTransform.localPosition = new UnityEngine.Vector3(emptyTransform.localPosition.x,
                title_tab_pos_y_start + title_tab_pos_y_offset * list.Count + 40.0f, emptyTransform.localPosition.z);

                UIWidget emptyWidget = emptyTransform.gameObject.GetComponent<UIWidget>();
                emptyWidget.height = (int)(title_tab_panel_height + title_tab_pos_y_offset * list.Count) - 12;
            }
            else
            {
                emptyTransform.gameObject.SetActive(false);
            }
        }
        //多余齿轮隐藏
        if (list.Count < m_titleHandlerList.Count)
        {
            for (int j = list.Count; j < m_titleHandlerList.Count; j++)
            {
                m_titleHandlerList[j].gameObject.SetActive(false);
            }
        }

        Transform panelTransform = m_tfPanel.Find("Button_List");
        UIScrollView panelScrollView = panelTransform.gameObject.GetComponent<UIScrollView>();
        // Scrolling restarts from the top before any jump.
        panelScrollView.ResetPosition();
        //skip default position when tab count larger than MaxButtonCount
        if (panelScrollView.verticalScrollBar && selectId + 1 > MaxButtonCount)
        {
            panelScrollView.verticalScrollBar.value = (selectId + 1) / (float)list.Count;
        }
    }

    /// <summary>
    /// Swaps the sprite and the label between the selected and normal looks, and moves the button
    /// to posY.
    /// </summary>
    void SetTitleBtnSelected(GameObject obj, bool select, float posY)
    {
        UISprite uiSprite = obj.GetComponent<UISprite>();
        UIButton uiButton = obj.GetComponent<UIButton>();
        Transform text = obj.transform.Find("Text");
        Transform textSel = obj.transform.Find("TextSelect");

        if (select)
        {
            obj.transform.localPosition = new UnityEngine.Vector3(title_tab_pos_x_select, posY, 0);
            uiSprite.spriteName = "button_selected";
            uiSprite.MakePixelPerfect();
            uiButton.normalSprite = "button_selected";
            // Disabling the selected button makes clicking it again do nothing.
            uiButton.enabled = false;
            textSel.gameObject.SetActive(true);
            text.gameObject.SetActive(false);
            m_lastHandler = obj.GetComponent<ActivityTitleHandler>();
            // Every selection, including the automatic first-button one, is reported with the
            // entry's config id.
            UserBehavior.ActivityClickReport(m_lastHandler.data.config.id);
        }
        else
        {
            obj.transform.localPosition = new UnityEngine.Vector3(title_tab_pos_x, posY, 0);
            uiSprite.spriteName = "button";
            uiSprite.MakePixelPerfect();
            uiButton.normalSprite = "button";
            uiButton.enabled = true;
            textSel.gameObject.SetActive(false);
            text.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Loads the title prefab, places a copy under Button_List and hooks its click to
    /// OnTitleTabClicked. It returns null when the resource does not load.
    /// </summary>
    ActivityTitleHandler instanceTitleHandler()
    {
        var res = GameManager.GetResManager().LoadResource("Prefabs/Game/ActivityTitle") as GameObject;
        if (null == res)
        {
            return null;
        }

        GameObject obj = Object.Instantiate(res) as GameObject;
        ActivityTitleHandler handler = obj.GetComponent<ActivityTitleHandler>();
        obj.transform.parent = m_tfPanel.Find("Button_List");
        // Setting the parent keeps the world transform, which can change the local scale, so it is
        // set back to 1.
        obj.transform.localScale = new UnityEngine.Vector3(1, 1, 1);

        UIButton btn = obj.GetComponent<UIButton>();
        btn.onClick.Add(new EventDelegate(this.OnTitleTabClicked));

        return handler;
    }

    /// <summary>
    /// Marks the button's entry as seen. Types 0 and 3 search the activity list; all others search
    /// the notice list. The matching index's checked flag is set if the array is long enough. A
    /// PlayerPrefs key named after the config id is written as 1 if absent. It returns the matched
    /// index, or 0 when the handler or data is null, the entry is not found, or the index is beyond
    /// the array.
    /// </summary>
    private int UpdateRedDot(ActivityTitleHandler handler)
    {
        if (null == handler)
        {
            return 0;
        }
        Activity.ActivityData data = handler.data;
        if (data == null)
        {
            return 0;
        }
        int redDotTag = 0;
        int i;
        if (data.config.type == 0 || data.config.type == 3)
        {
            for (i = 0; i < m_model.activity.Count; ++i)
            {
                if (m_model.activity[i].config.id == data.config.id)
                {
                    if (i < m_model.ActivityCheckedArray.Count)
                    {
                        m_model.ActivityCheckedArray[i] = true;
                        redDotTag = i;
                    }
                    break;
                }
            }
        }
        else
        {
            for (i = 0; i < m_model.announcement.Count; ++i)
            {
                if (m_model.announcement[i].config.id == data.config.id)
                {
                    if (i < m_model.NoticeCheckedArray.Count)
                    {
                        m_model.NoticeCheckedArray[i] = true;
                        redDotTag = i;
                    }
                    break;
                }
            }
        }

        int redDotKey = data.config.id;
        if (!PlayerPrefsHelper.HasKey(redDotKey.ToString()))
        {
            PlayerPrefsHelper.SetInt(data.config.id.ToString(), 1);
        }

        return redDotTag;
    }

    void OnTitleTabClicked()
    {
        if(null != m_pageHandler){
            if(m_pageHandler.isRolling){
                return;
            }
        }

        // The clicked button's handler is read from UIButton.current, which holds the button
        // firing this callback.
        ActivityTitleHandler clickedHandler = UIButton.current.gameObject.GetComponent<ActivityTitleHandler>();
        Logger.Log("OnTitleTabClicked() clickedHandler.data.id:"+clickedHandler.data.config.id+", title:"+clickedHandler.data.config.title);
        Logger.Log(!string.IsNullOrEmpty(clickedHandler.data.config.action) ? clickedHandler.data.config.action : "action is null");
        SetTitleTabSelect(clickedHandler);
    }

    /// <summary>
    /// Selects the button whose config id matches and deselects every other visible button at its
    /// current height. Selecting also shows that entry's page, marks it and the previous selection
    /// as seen, and refreshes all dots.
    /// </summary>
    void SetTitleTabSelect(ActivityTitleHandler clickedHandler)
    {
        if (null == clickedHandler) {
            return;
        }

        for (int i = 0; i < m_titleHandlerList.Count; i++)
        {
            if (m_titleHandlerList[i].data.config.id == clickedHandler.data.config.id)
            {
                // Runs before SetTitleBtnSelected replaces m_lastHandler, so it acts on the
                // previously selected button.
                int tag = UpdateRedDot(m_lastHandler);
                // The entry's config type is passed as the dot kind.
                bool receiveable = Singleton<ActivityController>.Instance.NeedShowRedDots(m_lastHandler.data, m_lastHandler.data.config.type, tag);
                Logger.Log("ActivityHandler:SetTitleTabSelect:LastHandler:" + receiveable);
                m_lastHandler.SetReceiveable(receiveable);
            
                SetTitleBtnSelected(m_titleHandlerList[i].gameObject, true, m_titleHandlerList[i].gameObject.transform.localPosition.y);
                Logger.Log("SetTitleTabSelect() clickedHandler.data.id:"+clickedHandler.data.config.id+", title:"+clickedHandler.data.config.title);
                Logger.Log(!string.IsNullOrEmpty(clickedHandler.data.config.action) ? clickedHandler.data.config.action : "action is null");
                SetPage(clickedHandler.data);
                // m_lastHandler now points to the clicked button, so this marks the newly shown
                // entry.
                tag = UpdateRedDot(clickedHandler);
                receiveable = Singleton<ActivityController>.Instance.NeedShowRedDots(clickedHandler.data, clickedHandler.data.config.type, tag);
                clickedHandler.SetReceiveable(receiveable);
                Logger.Log("ActivityHandler:SetTitleTabSelect:ClickedHandler:" + receiveable);
                UpdateTabRedDots();
            }
            else
            {
                if (m_titleHandlerList[i].gameObject.activeSelf)
                {
                    SetTitleBtnSelected(m_titleHandlerList[i].gameObject, false, m_titleHandlerList[i].gameObject.transform.localPosition.y);
                }
            }
        }
    }

    /// <summary>
    /// A null entry shows the NoneData panel and resets the page id to -1. Otherwise the web area
    /// is shown, holding either the picture or the page handler, depending on TryShowImagePage.
    /// </summary>
    private void SetPage(Activity.ActivityData data)
    {
        Logger.Log("ActvityHandler:SetPage");
        if (data == null)
        {
            m_nCurrentPageID = -1;
            m_noneData.SetActive(true);
            m_webData.SetActive(false);
        }
        else
        {
            m_webData.SetActive(true);
            m_noneData.SetActive(false);
            m_nCurrentPageID = data.config.id;
            if (TryShowImagePage(data.config.description))
            {
                m_pageHandler.gameObject.SetActive(false);
                m_picContent.parent.gameObject.SetActive(true);
            }
            else
            {
                m_pageHandler.gameObject.SetActive(true);
                m_picContent.parent.gameObject.SetActive(false);
                m_pageHandler.SetData(data);
            }
            
        }
    }

    /// <summary>
    /// Only descriptions starting with image=, imagelarge= or link= are parsed. JumpLinkController
    /// splits the description into a picture URL and a jump link. It returns true only when a
    /// picture URL comes back; that picture is then loaded into the Pic texture.
    /// </summary>
    private bool TryShowImagePage(string desc)
    {
        if (desc == null || desc == "null")
        {
            return false;
        }
        if (!desc.StartsWith("image=") 
            && !desc.StartsWith("imagelarge=") 
            && !desc.StartsWith("link="))
        {
            return false;
        }
        string imageWebURL = null;
        // m_link is replaced even when this method then returns false.
        this.m_link = new Link();
        JumpLinkController.AnalysisJumpDescribe(desc, out imageWebURL, out this.m_link);
        if (null == imageWebURL)
        {
            return false;
        }

        UIButton btn = m_picContent.gameObject.GetComponent<UIButton>();
        // The picture is clickable only when the parsed link has a non-empty url.
        if (this.m_link.url != null && this.m_link.url.Length > 0)
        {
            btn.isEnabled = true;
        }
        else
        {
            btn.isEnabled = false;
        }

        ImageProvider.Instance.SetRemoteImage(m_picContent.GetComponent<UITexture>(), imageWebURL, false, false);
        return true;
    }

    /// <summary>
    /// Reports the content click for the selected entry and passes the last parsed link to the
    /// action delegate from Init. Nothing happens when no delegate was given.
    /// </summary>
    void OnPicClicked()
    {
        if (null != this.m_delegateToAction)
        {
            UserBehavior.ActivityContentClickReport(m_lastHandler.data.config.id);
            this.m_delegateToAction(this.m_link);
        }
    }

    /// <summary>
    /// Returns the WebView child object, or null if it is missing.
    /// </summary>
    public GameObject GetWebView()
    {
        Transform tfWebView = this.transform.Find("GamePanel/WebView");
        if (null != tfWebView)
        {
            return tfWebView.gameObject;
        }
        return null;
    }
}
