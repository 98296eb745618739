/*
 * Fills one activity detail page from an ActivityData and turns its buttons into calls to
 * delegates that the owner assigns. SetData places the banner, validity time, description, reward
 * icons and task progress top to bottom in a scroll container, adding up each section's returned
 * height to size that container. It then sets up whichever bottom area fits the data: a single
 * task button, a multi-task milestone bar, or a lucky-draw panel. Init must run first, because it
 * caches the model, the container and the item dictionary and wires the fixed buttons. SetTaskBtn
 * writes m_missionID, m_bottomBtnAction and m_actionLink, and the click handlers later read them.
 * isRolling blocks the draw and picture buttons while a draw animation plays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Activity;
using ValviDor;
using Effect = ValviDor.Effect;

/// <summary>
/// Attached to the page's root object; every child lookup below uses paths relative to its
/// transform.
/// </summary>
public class ActivityPageHandler : MonoBehaviour {
    #region UI callbacks
    /// <summary>
    /// Raised by the bottom button in claim mode with the mission id last recorded by SetTaskBtn
    /// and the activity config id.
    /// </summary>
    public delegate void TakeAward(int missionID, int configId);
    public TakeAward delegateTakeAward;
    /// <summary>
    /// The owner receives a startRolling callback and should call it with the won award index once
    /// the draw result is known; that callback is StarRolling.
    /// </summary>
    public delegate void TakeLuckAward(int missionID, ActivityData data, Action<int> startRolling);
    public TakeLuckAward delegateTakeLuckAward;
    /// <summary>
    /// Raised with m_actionLink when the bottom button is in link mode or the lucky-draw picture
    /// button is pressed.
    /// </summary>
    public delegate void ToAction(Link link);
    public ToAction delegateToAction;
    #endregion

    private const string sprite_name_bean = "Buybean1";
    private const string sprite_name_diamond = "Buydaimend1";

    private const int progressAward_start = -10;
    /// <summary>
    /// Width over which the multi-task milestone markers are spread; SetMutlTaskBottomBtn divides
    /// it by the child count, so 4 children give 578 / 4 = 144 units per step.
    /// </summary>
    private const int progressAward_length = 578;

    /// <summary>
    /// The scroll view's Container; SetData positions every content section inside it.
    /// </summary>
    private Transform m_tfParent;
    private enum BottomBtnAction {
        GetAward,
        ToAction
    }
    /// <summary>
    /// Written by SetTaskBtn only when it shows a claim button or finds a link; in every other case
    /// it keeps the value from the previous call.
    /// </summary>
    private BottomBtnAction m_bottomBtnAction;
    /// <summary>
    /// Overwritten on every SetTaskBtn call, so the last configured task wins; in multi-task mode,
    /// clicking a milestone marker changes it.
    /// </summary>
    private int m_missionID;

    private ActivityModel m_model;
    private ActivityData m_activityData;
    /// <summary>
    /// Null until StarRolling stores the won index; LuckRollingEnd shows no reward window while it
    /// is null.
    /// </summary>
    private int? luckAwardIndex { get; set; }
    /// <summary>
    /// Set when a draw starts and cleared when the animation ends or the lucky-draw panel is
    /// rebuilt; it suppresses repeated draw and picture clicks.
    /// </summary>
    public bool isRolling { get; private set; }
	/// <summary>
	/// First milestone marker in the prefab; SetMutlTaskBottomBtn clones it when more markers are
	/// needed than already exist.
	/// </summary>
	private Transform m_mutilTaskAwardTemplate;
	private UIAtlas m_defaultAwardAtlas;
	
    /// <summary>
    /// A single Link instance that is reused; SetTaskBtn overwrites its fields in place whenever an
    /// action string yields a link.
    /// </summary>
    private Link m_actionLink = new Link();
	/// <summary>
	/// Maps item id to the item config that supplies the icon file name and download url; Init
	/// replaces the empty default with the bag's item list.
	/// </summary>
	private Dictionary<int, CfgAvailableItem> itemDict = new Dictionary<int, CfgAvailableItem>();

    /*--------------------------------------------------------------------*/
    public void Init(ActivityModel model) {
        m_model = model;
        // Init must run before SetData, because every section lookup goes through this cached
        // container.
        m_tfParent = transform.Find("Scroll View/Container");

        Transform tf = transform.Find("Bottom_Texture/Btn");
        if (tf != null) {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            // Both bottom buttons share one handler, which chooses its behaviour from
            // m_bottomBtnAction at click time.
            btn.onClick.Add(new EventDelegate(OnBottomBtnClicked));
        }
        tf = transform.Find("BottomAward/Btn");
        if (tf != null) {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(OnBottomBtnClicked));
        }
        tf = transform.Find("Mode_LuckyDraw/Btn_Draw");
        if (tf != null) {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            // The lambda captures the button so that RollBtnClick can disable that same button
            // when a draw starts.
            btn.onClick.Add(new EventDelegate(() => { RollBtnClick(btn.transform); }));
        }
        tf = transform.Find("Mode_LuckyDraw/TaskDescription/Btn_To");
        if (tf != null) {
            UIButton btn = tf.gameObject.GetComponent<UIButton>();
            btn.onClick.Add(new EventDelegate(OnPicActionClicked));
        }
		
		m_mutilTaskAwardTemplate = transform.Find("BottomAward/TaskProgress/Award/1");
		
		// Loaded once here, so items added to the bag later are not seen by this page until Init
		// runs again.
		itemDict = MyBag.Data.AllAvailableItems();	
    }

    public void SetData(ActivityData data) {
        Logger.Log("SetData");
        // A null argument leaves the page exactly as it was after the previous call.
        if (data == null) {
            return;
        }
		m_activityData = data;
        SetTitle(data.config.title);
        // Sections stack downward from -20: each one is placed at the current nPosY, and its
        // height is subtracted. For example, banner 135, time 0, description (40 + 27) and reward
        // 150 give -20 - 135 - 67 - 150 = -372.
        float nPosY = -20f;
        //BUG[4310] 活动轮播图美化
        nPosY -= SetImageBanner(data);
        nPosY -= SetTime(data, nPosY);
        nPosY -= SetTextDescription(data, nPosY);
        nPosY -= SetAward(data, nPosY);
        nPosY -= SetTaskProgress(data, nPosY);
        // The rule button and the bottom areas float outside the stacked content and add no
        // height.
        SetRule(data);
        SetBottomBtn(data);

        // Runs after SetBottomBtn so that in multi-task mode its own clip region replaces whatever
        // SetBottomBtn left.
        SetMutlTaskBottomBtn(data);
        SetLuckTaskBottomBtn(data);

        // Must come after the bottom-area setup, because the minimum height it applies is read
        // from the clip region those calls choose.
        SetContainerHeight(-nPosY);
        UIScrollView scrollView = m_tfParent.parent.gameObject.GetComponent<UIScrollView>();
        // Scrolls back to the top so that a newly filled page does not keep the previous page's
        // scroll offset.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// A task with exactly one child is treated as a single task; only two or more children switch
    /// to the milestone layout.
    /// </summary>
    private bool IsMutlTask(ActivityData data) {
        return data != null && data.taskData != null && data.taskData.children != null && data.taskData.children.Count > 1;
    }

    /// <summary>
    /// Returns 135 when the banner is shown and 0 otherwise. The banner string uses the same
    /// comma-separated key=value format as actions, and only its image key matters here.
    /// </summary>
    public int SetImageBanner(ActivityData data) {
        Transform tf = m_tfParent.Find("Banner");
        if (tf == null) {
            return 0;
        }
        if (data.config.banner == string.Empty) {
            tf.gameObject.SetActive(false);
            return 0;
        }
        string image = string.Empty;
        string link = string.Empty;
        int webType = 0;
        GetImageAndLink(data.config.banner, ref image, ref link, ref webType);
        // A banner string without an image key hides the banner, just as an empty one does.
        if (image.Length == 0) {
            tf.gameObject.SetActive(false);
            return 0;
        }
        tf.gameObject.SetActive(true);
        UITexture texture = tf.gameObject.GetComponent<UITexture>();
        ImageProvider.Instance.SetRemoteImage(texture, image, false, false);
        Transform tfTime = tf.Find("Time");
        // The banner counts as 135 tall whether or not it has a time overlay.
        if(tfTime == null){
            return 135;
        }
        Transform tfText = tfTime.Find("Text");
        if(tfText != null){
            UILabel text = tfText.gameObject.GetComponent<UILabel>();
            // The value "0" shows a fixed label, "-1" hides the overlay, and anything else must
            // parse together with the end time, or the overlay is hidden.
            if(data.config.beginValidTime == "0"){
                tfTime.gameObject.SetActive(true);
                text.text = "永久";
            }else if(data.config.beginValidTime == "-1"){
                tfTime.gameObject.SetActive(false);
            }else{
                DateTime begin,end;
                begin = System.DateTime.Now;
                end = System.DateTime.Now;
                // TryParse overwrites the Now defaults; the text becomes
                // year.month.day-year.month.day without zero padding.
                if(DateTime.TryParse(data.config.beginValidTime, out begin) && DateTime.TryParse(data.config.endValidTime, out end)){
                    tfTime.gameObject.SetActive(true);
                    string strTime = begin.Year.ToString()
                        + "." + begin.Month.ToString()
                        + "." + begin.Day.ToString()
                        + "-" + end.Year.ToString()
                        + "." + end.Month.ToString()
                        + "." + end.Day.ToString();
                    text.text = "" + strTime;
                }else{
                    tfTime.gameObject.SetActive(false);
                }
            }
        }
        return 135;
    }

    private void SetContainerHeight(float nHeight) {
        Transform scrollView = transform.Find("Scroll View");
        Transform tfContainer = scrollView.Find("Container");
        UIWidget widget = tfContainer.gameObject.GetComponent<UIWidget>();
        UIPanel panel = scrollView.gameObject.GetComponent<UIPanel>();
        // Visible height is the clip height minus the soft fade at the top and bottom, so a clip
        // height of 342 with softness 10 leaves 322.
        float panelHeight = panel.baseClipRegion.w - 2 * panel.clipSoftness.y;
        // Short content is stretched to the visible height so that the scroll view has nothing to
        // scroll, rather than snapping around an undersized widget.
        if (nHeight < panelHeight) {
            nHeight = panelHeight;
        }
        widget.height = (int)nHeight;
    }

    private void SetTitle(string title) {
        Transform tfTitle = transform.Find("Title_Text");
        if (tfTitle != null) {
            UILabel text = tfTitle.gameObject.GetComponent<UILabel>();
            text.text = title;
        }
    }
    // return height of time
    private int SetTime(ActivityData data, float posY) {
        Transform tfTime = m_tfParent.Find("Time");
        if (tfTime == null) {
            return 0;
        }
        // This checks only the string, so a banner string without an image still hides this time
        // row even though SetImageBanner hid the banner as well.
        if(data.config.banner != null && data.config.banner.Length > 0){
            tfTime.gameObject.SetActive(false);
            return 0;
        }
        Transform tfText = tfTime.Find("Text");
        if (tfText != null) {
            tfTime.localPosition = new Vector3(tfTime.localPosition.x, posY, tfTime.localPosition.z);
            UILabel text = tfText.gameObject.GetComponent<UILabel>();
            // The same three cases as the banner overlay: "0" gives a fixed label, "-1" hides, and
            // otherwise both dates must parse. A shown row adds 28 to the stacking offset.
            if(data.config.beginValidTime == "0"){
                tfTime.gameObject.SetActive(true);
                text.text = "永久";
                return 28;
            }else if(data.config.beginValidTime == "-1"){
                tfTime.gameObject.SetActive(false);
                return 0;
            }else{
                DateTime begin,end;
                begin = System.DateTime.Now;
                end = System.DateTime.Now;
                if(DateTime.TryParse(data.config.beginValidTime, out begin) && DateTime.TryParse(data.config.endValidTime, out end)){
                    tfTime.gameObject.SetActive(true);
                    string strTime = begin.Year.ToString()
                        + "." + begin.Month.ToString()
                        + "." + begin.Day.ToString()
                        + "-" + end.Year.ToString()
                        + "." + end.Month.ToString()
                        + "." + end.Day.ToString();
                    text.text = "" + strTime;
                    return 28;
                }else{
                    tfTime.gameObject.SetActive(false);
                    return 0;
                }
            }
        }
        return 0;
    }

    // return height of group
    private int SetTextDescription(ActivityData data, float posY) {
        Transform tfTextDescription = m_tfParent.Find("Info");
        if (tfTextDescription != null) {
            tfTextDescription.localPosition = new Vector3(tfTextDescription.localPosition.x, posY, 0f);
            UILabel text = tfTextDescription.gameObject.GetComponent<UILabel>();
            text.text = data.config.description;
            // Hidden for lucky-draw activities, where SetLuckTaskBottomBtn shows the description
            // inside the draw panel; the label height plus 27 is returned either way.
            tfTextDescription.gameObject.SetActive(data.luckTaskData.iActivityID == 0);
            return text.height + 27;
        }
        return 0;
    }

    // return height of group
    private float SetAward(ActivityData data, float posY) {
        Transform tfReward = m_tfParent.Find("Reward");
		
        // Shown only for a single task that has an entry in the model's award table; multi-task
        // pages show their gifts in the bottom area instead.
        if (data.taskData != null && m_model.award.ContainsKey(data.taskData.id) && !IsMutlTask(data))
        {
            tfReward.gameObject.SetActive(true);
            tfReward.localPosition = new Vector3(tfReward.localPosition.x, posY, 0f);
            int numOfGift = 0;
            var award = m_model.award[data.taskData.id];
            // At most four gifts fit in slots Gift1 to Gift4. A gift whose id is missing from
            // itemDict still turns its slot on, but keeps that slot's earlier label and icon.
            for (int i = 0; i < award.Count && i < 4; i++) {
                var tfGift = tfReward.Find("Gift" + (numOfGift + 1));
                tfGift.gameObject.SetActive(true);
				if ( itemDict != null && itemDict.ContainsKey(award[i].nID) )
				{
					tfGift.Find("Label").GetComponent<UILabel>().text = "" + award[i].count;
					UITexture icon = tfGift.Find("Texture").GetComponent<UITexture>();
					// Scene skins get a wide 70x40 icon; every other item type gets a square 65x65
					// icon.
					if (itemDict[award[i].nID]._type.Equals("sceneSkin"))
					{
						 icon.width = 70;
						 icon.height = 40;
					}
					else
					{
						 icon.width = 65;
						 icon.height = 65;
					}
					ImageProvider.Instance.SetLoadItemImage(icon, itemDict[award[i].nID].FileName, itemDict[award[i].nID]._url);
				}
                ++numOfGift;
            }
            // Turns off the slots left over from a page with more gifts, so with 2 awards Gift3
            // and Gift4 are hidden.
            if (numOfGift < 4) {
                for (int i = numOfGift; i < 4; i++) {
                    var tfGift = tfReward.Find("Gift" + (i + 1));
                    tfGift.gameObject.SetActive(false);
                }
            }
            // Fixed height, whatever number of gifts is shown.
            return 150;
        } else {
            tfReward.gameObject.SetActive(false);
            return 0;
        }
    }

    // return height of task progress
    private float SetTaskProgress(ActivityData data, float posY) {
        bool bIsExist = false;
        float nJianjuH = 0f;
        Transform tfProgress = m_tfParent.Find("Progress");
        // Because multi-task pages are excluded, this branch only runs with exactly one child, so
        // at most one row is built.
        if (data.taskData != null && data.taskData.children != null && data.taskData.children.Count > 0 && !IsMutlTask(data)) {
            while (tfProgress.childCount > 0) {
                Transform tfChild = tfProgress.GetChild(0);
                // Detaching first makes childCount drop at once; Destroy only takes effect at the
                // end of the frame, so without this the loop would never end.
                tfChild.parent = null;
                GameObject.Destroy(tfChild.gameObject);
            }
            float nBeginX = 0f;
            float nBeginY = 0f;
            // Rows step 67 units downward; each row adds 67 to the returned height, and 22 more is
            // added once at the end, so one row returns 89.
            float nJianjuHeight = -67;      //间距
            GameObject goOrignal = GameManager.GetResManager().LoadResource("Prefabs/Game/TaskProgress") as GameObject;
            for (int i = 0; i < data.taskData.children.Count; i++) {
                GameObject goTaskProgress = GameObject.Instantiate(goOrignal) as GameObject;
                goTaskProgress.transform.parent = tfProgress;
                goTaskProgress.transform.localScale = Vector3.one;
                goTaskProgress.transform.localPosition = new Vector3(nBeginX, nBeginY+i*nJianjuHeight, 0f);
                nJianjuH += -nJianjuHeight;
                UILabel text = goTaskProgress.GetComponent<UILabel>();
                text.text = data.taskData.children[i].descript;
                Transform tfNum = goTaskProgress.transform.Find("Num");
                text = tfNum.gameObject.GetComponent<UILabel>();
                text.text = "(" + data.taskData.children[i].process + "/" + data.taskData.children[i].total + ")";
                Transform tfSlider = goTaskProgress.transform.Find("progress");
                // A zero total skips the slider to avoid dividing by zero, leaving the prefab's
                // slider value.
                if (tfSlider != null && data.taskData.children[i].total != 0) {
                    UISlider slider = tfSlider.gameObject.GetComponent<UISlider>();
                    slider.value = data.taskData.children[i].process / (float)data.taskData.children[i].total;
                }
            }
            if (data.taskData.children.Count > 0) {
                bIsExist = true;
                tfProgress.gameObject.SetActive(true);
                tfProgress.localPosition = new Vector3(tfProgress.localPosition.x, posY, 0f);
                nJianjuH += 22;
            }
        }
        if (!bIsExist) {
            tfProgress.gameObject.SetActive(false);
        }
        return nJianjuH;
    }
	
    private void SetRule(ActivityData data) {
		Transform tfRule = m_tfParent.Find ("Rule");
		// The literal text "null" is treated the same as no rule, and the rule button is hidden.
		if (data.config.rule != null && data.config.rule.Length > 0 && data.config.rule != "null")
		{
			tfRule.gameObject.SetActive (true);
			// Cleared before adding so that repeated SetData calls do not stack handlers; the
			// lambda uses the rule text from this call's data.
			tfRule.GetComponent<UIButton>().onClick.Clear();
			tfRule.GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>{
				ShowRule(data.config.rule);
			}));
		}
		else
		{
			tfRule.gameObject.SetActive(false);
		}
	}

	private void ShowRule(string rule)
	{
		Transform uiRoot = UIManager.GetInstance ().uiroot.transform;
		// Each click creates a fresh popup under the UI root; its close button destroys that
		// instance.
		GameObject goRuler = NGUITools.AddChild (uiRoot.gameObject, 
			GameManager.GetResManager().LoadResource("Prefabs/Game/ActivityRule") as GameObject);
		Transform tfText = goRuler.transform.Find ("Scroll View/text");
		UILabel desLabel = tfText.gameObject.GetComponent<UILabel> ();
		desLabel.text = rule;
		UIButton btnClose = goRuler.transform.Find ("close").GetComponent<UIButton>();
		btnClose.onClick.Add(new EventDelegate(()=>{
			Destroy(goRuler);
		}));
	}

    //多任务活动中的领取奖励按钮设置
    private void SetMutlTaskBottomBtn(ActivityData data) {
        Transform tfBottomAward = transform.Find("BottomAward");
        if (!IsMutlTask(data)) {
            tfBottomAward.gameObject.SetActive(false);
            return;
        } else {
            tfBottomAward.gameObject.SetActive(true);
        }

        int childrenCount = 1;
        if (data.taskData != null && data.taskData.children != null) {
            childrenCount = data.taskData.children.Count;
        }
        // Markers are evenly spaced whatever the targets are, and this spacing matches the equal
        // slider slices used by SetMutilTaskProgress.
        int interval = progressAward_length / childrenCount;
        Transform tfParentAwards = tfBottomAward.Find("TaskProgress/Award");
        for (int i = 0; i < childrenCount; ++i) {
            Transform tfAward = null;
            // Existing markers are reused in order, and the template is cloned only for indexes
            // beyond them.
            if (i < tfParentAwards.childCount) {
                tfAward = tfParentAwards.GetChild(i);
            } else {
                GameObject award = GameObject.Instantiate(m_mutilTaskAwardTemplate.gameObject) as GameObject;
                award.transform.parent = tfParentAwards;
                award.transform.localScale = Vector3.one;
                award.transform.localPosition = m_mutilTaskAwardTemplate.localPosition;
                tfAward = award.transform;
            }

            // Marker i sits at (i+1) x interval, so 4 children place markers at 144, 288, 432 and
            // 576.
            tfAward.localPosition = new Vector3((i+1)*interval, tfAward.localPosition.y, tfAward.localPosition.z);
            tfAward.gameObject.SetActive(true);
            UIButton btnReward = tfAward.Find("btn").gameObject.GetComponent<UIButton>();
            btnReward.onClick.Clear();
            // Cleared first so that each marker has exactly one click handler after repeated
            // refreshes.
            btnReward.onClick.Add(new EventDelegate(OnMutilTaskAwardClick));

			Transform tfLabel = tfAward.Find("Label");
            UILabel label = tfLabel.gameObject.GetComponent<UILabel>();
            
            if (data.taskData == null) {
                Logger.Log("[SetMutlTaskBottomBtn] #{0} data.taskData is null.", i);
            } else {
                // For the last marker the parent task's id and status are written first, and then
                // replaced by that child's id and status when the child is non-null.
                if (i == childrenCount - 1) {
                    tfAward.gameObject.name = "" + data.taskData.id;
                    SetMutilTaskAwardStatus(tfAward, data.taskData.status);
                }
                if (data.taskData.children != null && data.taskData.children.Count > 0 && data.taskData.children[i] != null) {
                    // The marker's object name carries the task id; OnMutilTaskAwardClick parses
                    // it back and SetMutilBottomBtnAndGift matches the pointer against it.
                    tfAward.gameObject.name = "" + data.taskData.children[i].id;
                    SetMutilTaskAwardStatus(tfAward, data.taskData.children[i].status);
                    if (data.taskData.children != null && data.taskData.children.Count > 0) {
                        // Each marker's label shows that milestone's target total.
                        label.text = "" + data.taskData.children[i].total;
                    }
                }
            }
            
        }
        // Hides markers left over from a page that had more milestones.
        if (tfParentAwards.childCount > childrenCount) {
            for (int i = childrenCount; i < tfParentAwards.childCount; ++i) {
                tfParentAwards.GetChild(i).gameObject.SetActive(false);
            }
        }

        var tfNum = tfBottomAward.Find("TaskProgress/Num");
        UILabel numText = tfNum.gameObject.GetComponent<UILabel>();
        // The count next to the bar uses the last child's progress and total, the final target.
        numText.text = "(" + data.taskData.children[childrenCount-1].process + "/" + data.taskData.children[childrenCount-1].total + ")";

        var tfSlider = tfBottomAward.Find("TaskProgress/progress");
        UISlider slider = tfSlider.gameObject.GetComponent<UISlider>();
        SetMutilTaskProgress(data.taskData, slider);

        SetMutilTaskAward(data.taskData, tfBottomAward);

        // adjust the show area of scrollView
        Transform tfScrollView = transform.Find("Scroll View");
        UIPanel tfPanel = tfScrollView.gameObject.GetComponent<UIPanel>();
        // The multi-task bottom area is taller, so the content clip region shrinks to a fixed 245
        // units.
        tfPanel.baseClipRegion = new Vector4(0f, -50f, 680, 245f);
    }

    // set the left reward and progress slider
    private void SetMutilTaskAward(TaskData task, Transform tfParent) {
        for (int i = 0; i < task.children.Count; ++i) {
            if (task.children[i].status == 3) {
                SetMutilBottomBtnAndGift(true, task.children[i].id, task.children[i].status, m_activityData.config.action, tfParent);
                return;
            }
        }
        if (task.status == 3) {
            // The parent's claim uses an empty action, because a claim button never reads the
            // link.
            SetMutilBottomBtnAndGift(true, task.id, task.status, "", tfParent);
            return;
        }
        for (int i = 0; i < task.children.Count; ++i) {
            if (task.children[i].status == 2) {
                SetMutilBottomBtnAndGift(true, task.children[i].id, task.children[i].status, m_activityData.config.action, tfParent);
                return;
            }
        }
        if (task.status == 2) {
            SetMutilBottomBtnAndGift(true, task.id, task.status, m_activityData.config.action, tfParent);
            return;
        }
        SetMutilBottomBtnAndGift(true, task.id, task.status, m_activityData.config.action, tfParent);
        return;
    }

    /// <summary>
    /// SetTaskBtn records nID as the mission to claim. Gifts are replaced only when the award table
    /// has nID; otherwise the previous gifts stay visible.
    /// </summary>
    private void SetMutilBottomBtnAndGift(bool bHasTask, int nID, int status, string action, Transform tfParent) {
        SetTaskBtn(bHasTask, nID, status, action, tfParent);

        if (m_model.award.ContainsKey(nID)) {
            SetMutilTaskGift(m_model.award[nID]);
        }

        Transform tfParentAwards = tfParent.Find("TaskProgress/Award");
        if (tfParentAwards != null) {
            for (int i = 0; i < tfParentAwards.childCount; ++i) {
                var award = tfParentAwards.GetChild(i);
                Transform tfPointer = award.Find("Pointer");
                // Exactly the marker whose name equals nID shows its pointer, marking the selected
                // milestone.
                if (award.gameObject.name == nID.ToString()) {
                    tfPointer.gameObject.SetActive(true);
                } else {
                    tfPointer.gameObject.SetActive(false);
                }
            }
        }
    }

    private void SetMutilTaskGift(List<Award> awardList) {
        Transform tfReward = transform.Find("BottomAward/Reward");
        int numOfGift = 0;
        if (awardList != null) {
            // The multi-task reward row has three slots; gifts missing from itemDict keep their
            // slot's earlier content, as in SetAward.
            for (int i = 0; i < awardList.Count && i < 3; i++) {
                var tfGift = tfReward.Find("Gift" + (numOfGift + 1));
                tfGift.gameObject.SetActive(true);
				if ( itemDict != null && itemDict.ContainsKey(awardList[i].nID) )
				{
					tfGift.Find("Label").GetComponent<UILabel>().text = "" + awardList[i].count;
					UITexture icon = tfGift.Find("Texture").GetComponent<UITexture>();
					ImageProvider.Instance.SetLoadItemImage(icon, itemDict[awardList[i].nID].FileName, itemDict[awardList[i].nID]._url);
				}
                ++numOfGift;
            }
        }
        if (numOfGift < 3) {
            for (int i = numOfGift; i < 3; i++) {
                var tfGift = tfReward.Find("Gift" + (i + 1));
                tfGift.gameObject.SetActive(false);
            }
        }
        // The row shifts left 50 units per extra gift to stay centred: 1 gift sits at 123, 2 at
        // 73, and 3 (or none) at 23.
        if (numOfGift == 1) {
            tfReward.localPosition = new Vector3(123f, tfReward.localPosition.y, tfReward.localPosition.z);
        } else if (numOfGift == 2) {
            tfReward.localPosition = new Vector3(73f, tfReward.localPosition.y, tfReward.localPosition.z);
        } else {
            tfReward.localPosition = new Vector3(23f, tfReward.localPosition.y, tfReward.localPosition.z);
        }
    }

    /// <summary>
    /// 设置多任务的进度条
    /// </summary>
    /// <param name="task"></param>
    private void SetMutilTaskProgress(TaskData task, UISlider slider) {
        if (task.children == null || task.children.Count == 0) {
            return;
        }
        // Every child is measured with the last child's progress value, which makes the child
        // totals work as rising thresholds on one counter.
        int taskProcess = task.children[task.children.Count - 1].process;
        if (taskProcess == 0) {
            slider.value = 0f;
            return;
        }

        if (taskProcess >= task.children[task.children.Count - 1].total) {
            slider.value = 1f;
            return;
        }

        int nextIndex = 0;

        // nextIndex ends as the number of thresholds already reached, given that totals rise from
        // child to child.
        for (int i = 0; i < task.children.Count; ++i) {
            if (taskProcess >= task.children[i].total) {
                nextIndex = i + 1;
            }
        }

        int lastTotal = 0;
        if (nextIndex > 0) {
            lastTotal = task.children[nextIndex - 1].total;
        }

        int nextTotal = 0;
        if (nextIndex < task.children.Count) {
            nextTotal = task.children[nextIndex].total;
        } else {
            nextTotal = task.children[0].total;
        }

        float step = 1f / task.children.Count;

        // Worked example: totals 10, 30, 60 and progress 20 give nextIndex 1, lastTotal 10 and
        // nextTotal 30. subStep is (20-10)/(30-10) = 0.5, and the slider is (1+0.5) x 1/3 = 0.5.
        float subStep = (taskProcess - (float)lastTotal) / (nextTotal - (float)lastTotal);

        slider.value = (nextIndex + subStep) * step;
    }

    private void SetMutilTaskAwardStatus(Transform tfAward, int status) {
        Transform tfBtnReward = tfAward.Find("btn");
        Animation btnAnimation = tfBtnReward.gameObject.GetComponent<Animation>();
        // Only a claimable milestone (status 3) plays its button animation to draw attention.
        if (status == 3) {
            btnAnimation.enabled = true;
        } else {
            btnAnimation.enabled = false;
        }
    }

    /// <summary>
    /// 多任务，奖励按钮回调
    /// </summary>
    private void OnMutilTaskAwardClick() {
        // UIButton.current is the button being clicked; its parent marker's name holds the task id
        // that SetMutlTaskBottomBtn wrote.
        string parentName = UIButton.current.transform.parent.gameObject.name;
        int id = System.Int32.Parse(parentName);

        // The parent task id is checked first, then each child; a match repoints the bottom
        // button, the gifts and the pointer.
        if (id == m_activityData.taskData.id) {
            SetMutilBottomBtnAndGift(true, m_activityData.taskData.id, m_activityData.taskData.status, m_activityData.config.action, transform.Find("BottomAward"));
            return;
        }

        for (int i = 0; i < m_activityData.taskData.children.Count; ++i) {
            if (id == m_activityData.taskData.children[i].id) {
                SetMutilBottomBtnAndGift(true, m_activityData.taskData.children[i].id, m_activityData.taskData.children[i].status, m_activityData.config.action, transform.Find("BottomAward"));
            }
        }
    }

    private void SetBottomBtn(ActivityData data) {
        Logger.Log("SetBottomBtn");
        Transform tfBottom = transform.Find("Bottom_Texture");
        // Multi-task pages use the BottomAward area instead, and SetMutlTaskBottomBtn sets their
        // clip region.
        if (IsMutlTask(data)) {
            tfBottom.gameObject.SetActive(false);
            return;
        } else {
            tfBottom.gameObject.SetActive(true);
        }
        bool bIsExist = false;
        // Ordinary activities configure the button from the task's real status. Lucky-draw pages,
        // and pages without task data, take the link-only path with the lucky-draw mission id.
        if (data.luckTaskData.iActivityID == 0 && data.taskData != null) {
            bIsExist = SetTaskBtn(true, data.taskData.id, data.taskData.status, data.config.action, tfBottom);
        } else {
            bIsExist = SetTaskBtn(false, data.luckTaskData.iMissionId, 0, data.config.action, tfBottom);
        }
        Transform tfScrollView = transform.Find("Scroll View");
        UIPanel tfPanel = tfScrollView.gameObject.GetComponent<UIPanel>();
        // With a button the content clip is 342 high; without one it grows to 445 and moves down
        // to fill the freed space.
        if (bIsExist) {
            tfBottom.gameObject.SetActive(true);
            tfPanel.baseClipRegion = new Vector4(0f, -102f, 680, 342f);
        } else {
            tfBottom.gameObject.SetActive(false);
            tfPanel.baseClipRegion = new Vector4(0f, -152f, 680, 445f);
        }
        //luckTask
        if (data.luckTaskData.iActivityID > 0) {
            tfBottom.gameObject.SetActive(false);
            tfPanel.baseClipRegion = new Vector4(0f, -5f, 680, 150f);
        }
    }

    /// <summary>
    /// Returns whether a bottom button belongs on the page. It records nID as m_missionID, and for
    /// claim or link buttons it also sets the click mode and, for links, m_actionLink.
    /// </summary>
    private bool SetTaskBtn(bool bHasTask, int nID, int status, string action, Transform tfParent) {
        bool bIsExist = false;
        Transform tfBtn = tfParent.Find("Btn");
        UIButton btn = tfBtn.GetComponent<UIButton>();
        UILabel label = tfBtn.Find("Label").GetComponent<UILabel>();
        Transform tfBtnDis = tfParent.Find("Btn_Dis");
        m_missionID = nID;
        if (bHasTask) {
            Logger.Log("bHasTask:"+bHasTask+", status:"+status);
            bIsExist = true;
            // Status 3 gives an enabled claim button with an orange outline, and the handler
            // claims the reward.
            if (status == 3) {      //领取奖励按钮
                m_bottomBtnAction = BottomBtnAction.GetAward;
                tfBtn.gameObject.SetActive(true);
                btn.isEnabled = true;
                if (label != null) {
                    label.GetComponent<UILabel>().text = "领取奖励";
                    label.GetComponent<UILabel>().effectColor = new Color(204f / 255f, 82f / 255f, 0f/255f, 255f / 255f);;
                }
                tfBtnDis.gameObject.SetActive(false);
            } else if (status == 4) {
                tfBtn.gameObject.SetActive(false);
                tfBtnDis.gameObject.SetActive(true);
            }
            else if (status == 2) {     //跳转按钮
                int jumpType = 0;
                string link = null;
                int webType = 0;
                bool noSign = false;
                GetTextAndLink(action, ref jumpType, ref link, ref webType, ref noSign);
                if (link != null) {
                    Logger.Log("link is :" + link);
                    m_bottomBtnAction = BottomBtnAction.ToAction;
                    tfBtn.gameObject.SetActive(true);
                    tfBtnDis.gameObject.SetActive(false);
                    btn.isEnabled = true;
                    if (label != null) {
                        label.GetComponent<UILabel>().text = "立即参加";
                        label.GetComponent<UILabel>().effectColor = new Color(204f/255f, 82f/255f, 0f/255f, 255f/255f);
                    }
                    m_actionLink.url = link;
                    m_actionLink.webType = webType;
                    m_actionLink.noSign = noSign;
                    m_actionLink.jumpType = jumpType;
                } else {
                    Logger.Log("link is null");
                    tfBtn.gameObject.SetActive(true);
                    tfBtnDis.gameObject.SetActive(false);
                    if (label != null) {
                        label.GetComponent<UILabel>().text = "领取奖励";
                    }
                    btn.isEnabled = false;
                    label.GetComponent<UILabel>().effectColor = new Color(0.3372549f,0.3372549f,0.3372549f,1f);
                }
            } else {            //灰色领取奖励按钮
                Logger.Log("SetTaskBtn last else ");
                tfBtn.gameObject.SetActive(true);
                tfBtnDis.gameObject.SetActive(false);
                if (label != null) {
                    label.GetComponent<UILabel>().text = "领取奖励";
                }
                btn.isEnabled = false;
                label.GetComponent<UILabel>().effectColor = new Color(0.3372549f,0.3372549f,0.3372549f,1f);
            }
        } else {
            // Without a task only a link can produce a button; with no link it returns false and
            // leaves both buttons as they were.
            int jumpType = 0;
            string link = null;
            int webType = 0;
            bool noSign = false;
            GetTextAndLink(action, ref jumpType, ref link, ref webType, ref noSign);
            if (link != null) {
                bIsExist = true;
                m_bottomBtnAction = BottomBtnAction.ToAction;
                // On lucky-draw pages both buttons are hidden, but the link is still stored so
                // that the picture button in the draw panel can use it.
                if (m_activityData.luckTaskData.iActivityID > 0) {
                    tfBtn.gameObject.SetActive(false);
                    tfBtnDis.gameObject.SetActive(false);
                } else {
                    tfBtn.gameObject.SetActive(true);
                    tfBtnDis.gameObject.SetActive(false);
                }
                btn.isEnabled = true;
                if (label != null) {
                    label.GetComponent<UILabel>().text = "立即参加";
                    label.GetComponent<UILabel>().effectColor = new Color(204f / 255f, 82f / 255f, 0f / 255f, 255f / 255f);;
                }
                m_actionLink.url = link;
                m_actionLink.webType = webType;
                m_actionLink.noSign = noSign;
                m_actionLink.jumpType = jumpType;
            }
        }
        return bIsExist;
    }

    #region LuckTask

    private void SetLuckTaskBottomBtn(ActivityData data)
    {
        Transform tf = transform.Find("Mode_LuckyDraw");
        // The panel appears only for lucky-draw activities, those with a non-zero activity id.
        if (data.luckTaskData.iActivityID == 0)
        {
            tf.gameObject.SetActive(false);
            return;
        }
        if (!IsLuckTask(data))
        {
            tf.gameObject.SetActive(false);
            return;
        }
        Transform tfDescription = tf.Find("TaskDescription");
        tfDescription.Find("Lab").GetComponent<UILabel>().text = "• " + data.config.description;
        Transform tfRewardList = tf.Find("RewardList");
        CfgAvailableItem[] items = GameManager.GetConfigManager().GetConfig<StoreConfig>().AvailableItems;
        Dictionary<int, CfgAvailableItem> mItemDict = itemDict;
        // Fills the eight prize slots Item0 to Item7 from entries 0 to 7 of this mission's award
        // list. Each slot's unit and name come from the store config, and its icon comes from
        // itemDict.
        for (int i = 0; i < 8; i++)
        {
            Transform tfI = tfRewardList.Find("Item" + i);
            for (int j = 0; j < items.Length; j++)
            {
                if (items[j].ID == m_model.award[data.config.missionID][i].nID)
                {
                    var iconSprite = tfI.Find("Sprite_Reward").GetComponent<UITexture>();
                    var iconItem = !mItemDict.ContainsKey(items[j].ID) ? null : mItemDict[items[j].ID];
                    if(iconItem != null){
                        ImageProvider.Instance.SetLoadItemImage(iconSprite, iconItem.FileName, iconItem._url);
                    }
                    // The label is the count followed by the unit, then the item name on a new
                    // line, for example 5 and unit "x" give "5x" over the name.
                    tfI.Find("Label_Reward").GetComponent<UILabel>().text =
                        "" + m_model.award[data.config.missionID][i].count + items[j].Unit + "\n" + items[j].Name;
                    break;
                }
            }
        }
        Transform tfButton = tf.Find("Btn_Draw");
        int canDrawCount = 0;
        // Remaining draws are the total minus those used, so 3 total and 1 used leave 2, and the
        // draw button is enabled only while this is above zero.
        canDrawCount = data.luckTaskData.iTotalCount - data.luckTaskData.iUsedCount;
        // Every rebuild clears the rolling flag, so a refresh during an animation unblocks the
        // buttons.
        isRolling = false;
        tfButton.Find("Lab_DrawTime").GetComponent<UILabel>().text = canDrawCount + "次机会";
        tfButton.Find("Lab_DrawProgress").GetComponent<UILabel>().text = "(进度:" +
            data.luckTaskData.iCurrentProgress + "/" +
            data.luckTaskData.iTargetProgress + ")";
        tfButton.GetComponent<UIButton>().isEnabled = canDrawCount > 0;
        tf.gameObject.SetActive(true);
    }

    private void RollBtnClick(Transform obj)
    {
        if (isRolling)
        {
            return;
        }
        // Checked again here because the button may still be enabled from the last rebuild after
        // the remaining count has changed.
        int canDrawCount = m_activityData.luckTaskData.iTotalCount - m_activityData.luckTaskData.iUsedCount;
        if (canDrawCount <= 0)
        {
            return;
        }
        // Disabled at once so that the same draw cannot be sent twice; only the next
        // SetLuckTaskBottomBtn call sets the button's state again.
        obj.GetComponent<UIButton>().isEnabled = false;
        isRolling = true;
        if (delegateTakeLuckAward != null) {
            Logger.Log("RollBtnClick:delegateTakeLuckAward!=null");
        }
        // 获取奖励的结果返回后，解锁界面，开始滚动对应的索引
        delegateTakeLuckAward(m_missionID, m_activityData, StarRolling);
    }

    /// <summary>
    /// Called by the owner with the won prize index; it starts the draw animation on that slot and
    /// gets LuckRollingEnd as the finish callback.
    /// </summary>
    private void StarRolling(int index)
    {
        luckAwardIndex = index;
        ActivityDrawEffect drawEffect = transform.Find("Mode_LuckyDraw/Background/BG_effect").GetComponent<ActivityDrawEffect>();
        drawEffect.InitController (true, index, LuckRollingEnd);
        isRolling = true;
    }
    
    private void LuckRollingEnd()
    {
        // Runs when the animation finishes. It shows the won award, asks for updated diamond and
        // bag data, and then refetches activity tasks so the page can show new counts.
        isRolling = false;
        if (luckAwardIndex == null)
        {
            return;
        }
        if (m_model != null)
        {
            Effect.Receive receiveWindow = (Effect.Receive)UIManager.GetInstance().ShowWindow(WindowID.WindowID_Receive);
            if (receiveWindow)
            {
				// The index is the slot position passed to StarRolling, so it picks the same entry
				// of the mission's award list that SetLuckTaskBottomBtn showed in that slot.
				Award award = m_model.award [m_activityData.config.missionID] [(int)luckAwardIndex];
                receiveWindow.SetIcon(award.nID, Effect.Receive.IconType.Default, award.count);
            }
            GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, TsdkManager.MoneyType.Diamond);
            CGIManager.GetDiamondNumber();
			MyBag.Data.Refresh(null,null);
        }
        // Runs whenever an index was stored, even if no model is set.
        Singleton<ActivityController>.Instance.FetchMyActivityTask();
    }

    /// <summary>运营活动</summary>
    private bool IsLuckTask(ActivityData data)
    {
        // The log calls only record what data is present; the result depends only on a positive
        // activity id.
        if (data.luckTaskData.iActivityID > 0) {
            Logger.Log("ActivityPageHandler:IsLuckTask:data.luckTaskData is not null!");
            if(data.taskData == null){
                Logger.Log("ActivityPageHandler:IsLuckTask:data.taskData is null!");
            }
        }
        return data != null && data.luckTaskData.iActivityID > 0;
    }

    #endregion

    /// <summary>
    /// Parses "key=value" pieces separated by commas: image and link are taken as they are, and
    /// webType only when it is a valid integer. Pieces without '=' and unknown keys are ignored,
    /// and a later duplicate key overwrites an earlier one.
    /// </summary>
    private void GetImageAndLink(string action, ref string image, ref string link, ref int webType)
    {
        if (action != null && action.Length > 0 && action != "null")
        {
            string[] strArray = action.Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; ++i)
            {
                // Only the first '=' splits the piece, so values may contain '=' but never ','.
                int nIndex = strArray[i].IndexOf('=');
                if (nIndex != -1)
                {
                    string strKey = strArray[i].Substring(0, nIndex);
                    string strValue = strArray[i].Substring(nIndex + 1);
                    if (strKey == "image")
                    {
                        image = strValue;
                    } else if (strKey == "link")
                    {
                        link = strValue;
                    } else if (strKey == "webType")
                    {
                        int nWebType = 0;
                        if (Int32.TryParse(strValue, out nWebType))
                        {
                            webType = nWebType;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same format as GetImageAndLink, with jumpType, link, webType and noSign. For example
    /// "jumpType=2,link=x" sets jumpType 2 and link "x" and leaves the rest unchanged.
    /// </summary>
    private void GetTextAndLink(string action, ref int jumpType, ref string link, ref int webType, ref bool noSign)
    {
        if (action != null && action.Length > 0 && action != "null")
        {
            string[] strArray = action.Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; ++i)
            {
                int nIndex = strArray[i].IndexOf('=');
                if (nIndex != -1)
                {
                    string strKey = strArray[i].Substring(0, nIndex);
                    string strValue = strArray[i].Substring(nIndex + 1);
                    if (strKey == "jumpType")
                    {
                        int nJumpType = 0;
                        if (Int32.TryParse(strValue, out nJumpType))
                        {
                            jumpType = nJumpType;
                        }                        
                    } else if (strKey == "link")
                    {
                        // The link stays null when the key is absent; SetTaskBtn relies on that to
                        // decide whether a link button exists.
                        link = strValue;
                    } else if (strKey == "webType")
                    {
                        int nWebType = 0;
                        if (Int32.TryParse(strValue, out nWebType))
                        {
                            webType = nWebType;
                        }
                    } else if (strKey == "noSign")
                    {
                        int nNoSign = 0;
                        // Only the exact value 1 sets noSign; nothing here sets it back to false.
                        if (Int32.TryParse(strValue, out nNoSign) && nNoSign == 1)
                        {
                            noSign = true;
                        }
                    }
                }
            }
        }
    }

    private void OnBottomBtnClicked() {
        if (m_bottomBtnAction == BottomBtnAction.GetAward) {
            // The claim window is checked against server time, not the device clock.
            // A begin or end string that does not parse, such as "0" or "-1", skips its check.
            DateTime curTime = LocalStorage.ToServerTime(System.DateTime.Now);
            DateTime beginTime, endTime;
            if (System.DateTime.TryParse(m_activityData.config.beginValidTime, out beginTime) && curTime < beginTime){
                Logger.Log("SetConfig continue beginTime:" + m_activityData.config.beginValidTime);
                UIManager.GetInstance().ShowMessageBox("活动已过期",()=>{}, false, false);
                return;
            }
            if (System.DateTime.TryParse(m_activityData.config.endValidTime, out endTime) && curTime > endTime){
                Logger.Log("SetConfig continue endTime:" + m_activityData.config.endValidTime);
                UIManager.GetInstance().ShowMessageBox("活动已过期",()=>{}, false, false);
                return;
            }
            // Claims for the mission recorded by the last SetTaskBtn call, which in multi-task
            // mode is the selected milestone.
            if (delegateTakeAward != null) {
                delegateTakeAward(m_missionID, m_activityData.config.id);
            }
		} else if (m_bottomBtnAction == BottomBtnAction.ToAction) {
			// Each link click is reported for the activity before the stored link is handed to the
			// owner.
			if (delegateToAction != null) {
                ValviDor.Report.UserBehavior.ActivityContentClickReport(m_activityData.config.id);
				delegateToAction(m_actionLink);
			}
		}
    }

    private void OnPicActionClicked()
    {
        // Ignored while a draw animation plays, so the page cannot navigate away mid-draw.
        if (isRolling) {
            return;
        }
        if (delegateToAction != null)
        {
            ValviDor.Report.UserBehavior.ActivityContentClickReport(m_activityData.config.id);
            Logger.Log("m_actionLink:" + m_actionLink.url + "__"+m_actionLink.webType + "__" + m_actionLink.jumpType + "__" + m_actionLink.noSign);
            // Sends whatever link SetTaskBtn last stored; if no action string has had a link yet,
            // the fields are still Link's defaults.
            delegateToAction(m_actionLink);
        }
    }
}
