/*
 * Shows the share window for a breakthrough-room match. It finds its widgets once when the window
 * wakes, restyles the two share buttons when the player is on the WeChat platform, and wires them
 * to the ShareCommon component on the same object. ShowWindow fills in the round count and the
 * reward row, and it opens the level-cards panel inside this window. It then decides, from
 * ShareCommon.HasSharedToSns and its own first data argument, whether the SNS button can be used.
 * During a share, SetButtonEnabled hides the buttons and decorations and then shows them again,
 * and the exit handler hides this window and reopens the victory UI's breakthrough level view.
 */
using Apollo;
using ValviDor.Eliminate;
using ValviDor.MakeAmatch;
using ValviDor.Match;
using ValviDor.Model;
using ValviDor.Promotion;
using System.Collections.Generic;
using UnityEngine;

public class BreakthroughMatchShare : UIBaseWindow
{
    private UIButton tuiChuButton;
    private UIButton shareSession;
    private UIButton snsButton;

    private Camera mainCamera;

    private ShareCommon shareLogic;

    private GameObject sisterTextureObj;
    private GameObject sayTip;

    private Transform levelPanelPos;
    /// <summary>
    /// Handed to the level-cards panel only when the match result is 3; see ShowWindow.
    /// </summary>
    private Transform matchPassUI;

    /// <summary>
    /// Set on each ShowWindow from data[0]; together with the static ShareCommon.HasSharedToSns it
    /// decides whether the SNS button is disabled.
    /// </summary>
    private bool hasShowMatchShare = false;

    private UILabel roundNum;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_BreakthroughMatchShare;
        levelPanelPos = transform.Find("Container/LevelPanelPos");
        matchPassUI = transform.Find("BreakthroughMatchPass");
        roundNum = transform.Find("Container/RoundNum").GetComponent<UILabel>();
        // FindObjectOfType returns the first active Camera Unity finds in the scene, which need
        // not be Camera.main.
        mainCamera = FindObjectOfType<Camera>();

        tuiChuButton = transform.Find("tuichuButton").GetComponent<UIButton>();

        shareSession = transform.Find("Share Session").GetComponent<UIButton>();

        snsButton = transform.Find("Share Sns").GetComponent<UIButton>();

        sisterTextureObj = transform.Find("Meizi_ListenMusic").gameObject;

        sayTip = transform.Find("Container/Tip").gameObject;

        // On WeChat the session button is repainted green with the WeChat icon, and the SNS button
        // gets the moments icon and label; other platforms keep the prefab's look.
        if (LoginManager.CurrentPlatform == ApolloPlatform.Wechat)
        {
            shareSession.transform.GetComponent<UISprite>().spriteName = "Btn_popup_green";
            shareSession.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
            shareSession.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0f, 0.5176471f, 0.09803922f, 1f);
            UIButtonChild shareButton = shareSession.transform.GetComponent<UIButtonChild>();
            if (shareButton != null)
            {
                shareButton.SetLabelEffectColor(UIButtonChild.ColorType.Green);
            }
            snsButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_moments";
            snsButton.transform.Find("Label").GetComponent<UILabel>().text = "发朋友圈";
            // Giving UIButtonChild its Normal and Disabled sprites keeps the icon consistent when
            // ShowWindow later sets isEnabled to false.
            UIButtonChild snsBtnChild = snsButton.transform.GetComponent<UIButtonChild>();
            if (snsBtnChild != null)
            {
                snsBtnChild.Sprites.Normal = "Btn_icon_moments";
                snsBtnChild.Sprites.Disabled = "Btn_icon_moments_grey";
            }
        }

        // shareLogic must be found here, because both click lambdas call it.
        shareLogic = GetComponent<ShareCommon>();

        // The session-share handler is added once, at wake time; CheckShare(true, ...) receives
        // one callback that hides the window's controls and one that shows them again.
        shareSession.onClick.Add(new EventDelegate(() =>
        {
            shareLogic.CheckShare(true, () => { SetButtonEnabled(false); }, () => { SetButtonEnabled(true); });
        }));
    }

    public override void InitWindowData()
    {
        this.windowData.AniType = UIWindowAnimationType.None;
    }

    /// <summary>
    /// Hides this window. If a "VictoryRoot" child exists under the UI root, it is reactivated and
    /// its VictoryUI is asked for the breakthrough level view; otherwise only the hide happens.
    /// </summary>
    public void TuichuBtn()
    {
        UIManager.GetInstance().HideWindow(WindowID.WindowID_BreakthroughMatchShare, null);
        Transform parent = UIManager.GetInstance().uiroot.transform;
        Transform victory = parent.Find("VictoryRoot");
        if (victory != null)
        {
            victory.gameObject.SetActive(true);
            victory.GetComponent<ValviDor.Victory.VictoryUI>().ShowBreakthroughMatchLevelUI();
        }
    }

    public override void ShowWindow(params object[] data)
    {
        base.ShowWindow(data);
        // SetData runs before the level panel opens, so the round count and reward row are already
        // filled when the window shows.
        SetData();
        if (levelPanelPos != null)
        {
            // A result of 3 shows level 14 and hands over matchPassUI; any other result shows
            // OurLevel and passes null in its place.
            int level = PlaySceneData.Instance.m_MyBreakthroughMatchResult == 3 ? 14 : PlaySceneData.Instance.OurLevel;                
            matchPassUI = PlaySceneData.Instance.m_MyBreakthroughMatchResult == 3 ? matchPassUI : null;
            UIManager.GetInstance().ShowWindow(
                WindowID.WindowID_LevelCardsPanel,
                levelPanelPos,
                level,
                LevelPanelType.Share,
                matchPassUI
            );
        }
        hasShowMatchShare = false;
        // When present, data[0] must be a bool. With no data, or a null first element, the flag
        // stays false and the SNS button stays usable.
        if (data != null && data.Length > 0 && data[0] != null)
        {
            hasShowMatchShare = (bool)data[0];
        }
        Logger.Log("[BreakthroughMatchShare] ShareCommon.HasSharedToSns = " + ShareCommon.HasSharedToSns + ", hasShowMatchShare = " + hasShowMatchShare);
        // Example: if HasSharedToSns is true and the window is opened with true, the button is
        // disabled and gets no handler; opened with false, a handler is attached even after an
        // earlier share.
        if (ShareCommon.HasSharedToSns && hasShowMatchShare)
        {
            snsButton.isEnabled = false;
        }
        else
        {
            // ShowWindow runs on every show, so clearing first keeps exactly one SNS handler
            // however often the window reopens.
            snsButton.onClick.Clear();
            snsButton.onClick.Add(new EventDelegate(() =>
            {
                shareLogic.CheckShare(false, () => { SetButtonEnabled(false); }, () => { SetButtonEnabled(true); });
            }));
        }
    }

    public void SetData()
    {
        roundNum.text = string.Format("局数:[FFFF00]{0}[-]", LocalStorage.chuangGuanPlayerInfo.myRoundCount);
        SetBreakthroughMatchReward();
    }

    /// <summary>
    /// Fills the reward row only in a breakthrough room with at least one reward item. It shows
    /// ItemGroupN for N = iItemNum, sets that group's Describe label, fills each slot according to
    /// item type, and finally chains the filled slots side by side with NGUI anchors.
    /// </summary>
    public void SetBreakthroughMatchReward()
    {           
        if (PlaySceneData.Instance.isBreakthroughRoom == true)
        {
            ZalnoMex.TChuanGuanReward reward = PlaySceneData.Instance.m_MyChuanGuanReward;
            if (reward == null || reward.iItemNum <= 0) { return; }
            Vector3 pos = Vector3.zero;
            // Counts 1 to 3 get fixed x offsets; any larger count leaves pos at zero, so the group
            // sits at the background's origin.
            switch (reward.iItemNum)
            {
                case 1:
                    pos = new Vector3(75,0,0);
                    break;
                case 2:
                    pos = new Vector3(100,0,0);
                    break;
                case 3:
                    pos = new Vector3(40, 0, 0);
                    break;
            }
            GameObject backGround = transform.Find("v_word_bg").gameObject;
            GameObject itemGroup = backGround.transform.Find("ItemGroup" + reward.iItemNum).gameObject;
            itemGroup.SetActive(true);
            itemGroup.transform.localPosition = pos;
            UILabel describe = itemGroup.transform.Find("Describe").GetComponent<UILabel>();
            describe.gameObject.SetActive(true);
            // Result 3 uses the text without a level; any other result formats OurLevel through
            // NumberToCard.
            if (PlaySceneData.Instance.m_MyBreakthroughMatchResult == 3)
            {
                describe.text = string.Format("恭喜[FADA1E]通关[-]，获得");
            }
            else
            {
                describe.text = string.Format("恭喜升到[FADA1E]{0}[-]，获得", PlaySceneData.Instance.OurLevel.NumberToCard());
            }
            Dictionary<int, CfgAvailableItem> items = MyBag.Data.AllAvailableItems();
            UIWidget[] itemGroupArr = new UIWidget[reward.iItemNum];
            // Slot i is the child "Item_lab"+i. A reward ID missing from the bag's item table
            // leaves itemGroupArr[i] null and that slot untouched.
            for (int i = 0; i < reward.iItemNum; i++)
            {
                if (items.ContainsKey(reward.astReward[i].iID))
                {
                    CfgAvailableItem item = items[reward.astReward[i].iID];
                    UIWidget temp = itemGroup.transform.Find("Item_lab" + i).GetComponent<UIWidget>();
                    UILabel label = temp.transform.Find("Label").GetComponent<UILabel>();
                    itemGroupArr[i] = temp;

                    // Beans, diamonds and tickets switch on a built-in icon. Beans and diamonds
                    // show only the count, while tickets and all other items show "Name x count".
                    switch (item.Type)
                    {
                        case Item.Type.Bean:
                            label.text = reward.astReward[i].iNum.ToString();
                            temp.transform.Find("Item_icon").gameObject.SetActive(true);
                            break;
                        case Item.Type.Diamond:
                            label.text = reward.astReward[i].iNum.ToString();
                            temp.transform.Find("Item_icon1").gameObject.SetActive(true);
                            break;
                        case Item.Type.Ticket:
                            label.text = item.Name + "x" + reward.astReward[i].iNum.ToString();
                            temp.transform.Find("Item_icon2").gameObject.SetActive(true);
                            break;
                        default:
                            label.text = item.Name + "x" + reward.astReward[i].iNum.ToString();
                            UITexture texture = temp.transform.Find("Item_texture").GetComponent<UITexture>();
                            texture.gameObject.SetActive(true);
                            // Items with an empty _url load their icon from StreamingAssets under
                            // ItemIcon/; the rest go through SetLoadItemImage with that URL.
                            if (item._url.Equals(string.Empty))
                            {
                                ImageProvider.Instance.SetLocalImage(texture, DirectoryTool.LocalPathToStreamingAssetsPath("ItemIcon/" + item.FileName));
                            }
                            else
                            {
                                ImageProvider.Instance.SetLoadItemImage(texture, item.FileName, item._url);
                            }
                            break;
                    }
                }
            }
            // Removing the null entries makes each filled slot anchor to the previous filled one,
            // so a skipped reward leaves no gap in the chain.
            itemGroupArr = System.Array.FindAll(itemGroupArr, w => w != null);
            #region set anchor
            int[] size = new int[2];
            for (int i = 0; i < itemGroupArr.Length; i++)
            {
                if (i == 0)
                {
                    // describe's size is read before SetAnchor so that the absolute offsets
                    // reproduce its current width and height.
                    size[0] = describe.width;
                    size[1] = describe.height;
                    // Example: a 200×45 describe label gets left = slot left −270 and right = slot
                    // left −70, so it keeps width 200 and ends 70 px before the first slot; 45/2
                    // gives ±22 by integer division, centred vertically.
                    describe.SetAnchor(itemGroupArr[0].gameObject);
                    describe.leftAnchor.relative = 0;
                    describe.leftAnchor.absolute = -(size[0] + 70);
                    describe.rightAnchor.relative = 0;
                    describe.rightAnchor.absolute = -70;
                    describe.bottomAnchor.relative = 0.5f;
                    describe.bottomAnchor.absolute = -(size[1] / 2);
                    describe.topAnchor.relative = 0.5f;
                    describe.topAnchor.absolute = size[1] / 2;
                }
                else
                {
                    // Each later slot hangs off the previous slot's Label right edge. A 120-wide
                    // slot spans 80 to 200 px past that edge, keeping its own size and sitting
                    // centred vertically.
                    size[0] = itemGroupArr[i].width;
                    size[1] = itemGroupArr[i].height;
                    // This anchors to the previous slot's label.
                    itemGroupArr[i].SetAnchor(itemGroupArr[i - 1].transform.Find("Label").gameObject);
                    itemGroupArr[i].leftAnchor.relative = 1;
                    itemGroupArr[i].leftAnchor.absolute = 80;
                    itemGroupArr[i].rightAnchor.relative = 1;
                    itemGroupArr[i].rightAnchor.absolute = size[0] + 80;
                    itemGroupArr[i].bottomAnchor.relative = 0.5f;
                    itemGroupArr[i].bottomAnchor.absolute = -(size[1] / 2);
                    itemGroupArr[i].topAnchor.relative = 0.5f;
                    itemGroupArr[i].topAnchor.absolute = size[1] / 2;
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Toggles active state rather than isEnabled, so all five objects disappear entirely while a
    /// share runs, and true brings all five back.
    /// </summary>
    public void SetButtonEnabled(bool enabled)
    {
        Logger.Log("BreakthroughMatchShare.cs SetButtonEnable enabled = " + enabled);
        tuiChuButton.gameObject.SetActive(enabled);
        shareSession.gameObject.SetActive(enabled);
        snsButton.gameObject.SetActive(enabled);
        sisterTextureObj.SetActive(enabled);
        sayTip.SetActive(enabled);
    }
}
