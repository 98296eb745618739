/*
 * Builds the post-match victory panel. Start adds a blurred backdrop, sets up the back, sign-up
 * and share buttons, and picks one of two exit flows from the room flags in PlaySceneData. In
 * olympic, tst, breakthrough and speed rooms every exit leaves the game and loads the XuanChang
 * scene. In other rooms the panel destroys itself and hands control back to CompetitionGameUI.
 * Rewards are filled in through SetDesc or through SetBreakthroughMatchReward, and
 * ShowBreakthroughMatchLevelUI only touches the item group that SetBreakthroughMatchReward stored.
 * LocalStorage.isNoNeedReConnect stays true from Start until OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValviDor.Model;

namespace ValviDor.Victory
{
    public class VictoryUI : MonoBehaviour
    {
        /// <summary>
        /// Passed to the share window on each flaunt click. It is false until the first
        /// breakthrough-room share and true for later clicks.
        /// </summary>
        bool hasShowSharePanel;
        /// <summary>
        /// Field set only by SetBreakthroughMatchReward; SetDesc uses its own local of the same
        /// name, so it stays null unless the breakthrough reward path ran first with a positive
        /// item count.
        /// </summary>
        GameObject itemGroupGrid;

        // Use this for initialization
        void Start()
        {
            // Reset on each start, so the first share click on this panel passes false.
            hasShowSharePanel = false;
            // Stays true while the panel exists, and OnDestroy sets it back to false.
            LocalStorage.isNoNeedReConnect = true;
            var mainUIRoot = UIManager.GetInstance().uiroot.gameObject;
            var blurBackGo = GameManager.GetResManager().LoadResource("Prefabs/Match/BlurBack") as GameObject;
            // NGUITools.AddChild parents the blur backdrop under this panel.
            var blurBack = NGUITools.AddChild(gameObject, blurBackGo);
            var blur = blurBack.GetComponent<BlurBackground>();
            blur.gameObject.SetActive(true);
            blur.Blur(null, null);
            blur.Show();
            CompetitionGameUI compeData = mainUIRoot.GetComponent<CompetitionGameUI>();
            MainGameViewController mainGame = mainUIRoot.GetComponent<MainGameViewController>();
            PlaySceneData psd = mainUIRoot.GetComponent<PlaySceneData>();
            UIButton backBtn = gameObject.transform.Find("VictoryPanel/back_btn").GetComponent<UIButton>();
            // These four room kinds share one flow: the tip says rewards go to mail, and the back
            // button calls psd.ExitGame and then loads the XuanChang scene.
            if (psd.isOlympicRoom || psd.isTstRoom || psd.isBreakthroughRoom || psd.isSpeedRoom)
            {
                UILabel tip = gameObject.transform.Find("VictoryPanel/winTip").GetComponent<UILabel>();
                tip.text = "奖励已发放到邮件，请查收";
                // onClick.Add appends to the button's delegate list. The UIEventListener
                // assignments below replace any earlier handler instead.
                backBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => {
                    Logger.Log("MATCH [VictoryUI] backBtn");
                    //为了刷新游戏财富，转接场景
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                }));

                UILabel br = transform.Find("VictoryPanel/RankID_lab").GetComponent<UILabel>();
                // Alpha 0 hides the rank label in breakthrough rooms while its object stays
                // active, so SetRank can still write to it.
                br.alpha = psd.isBreakthroughRoom ? 0 : 1;
                transform.Find("VictoryPanel/pai_01").gameObject.SetActive(!psd.isBreakthroughRoom);
                transform.Find("VictoryPanel/pai_02").gameObject.SetActive(!psd.isBreakthroughRoom);
                transform.Find("VictoryPanel/pai_03").gameObject.SetActive(!psd.isBreakthroughRoom);
                transform.Find("VictoryPanel/pai_04").gameObject.SetActive(!psd.isBreakthroughRoom);
                // Decorate shows only in breakthrough rooms, and the pai and bean decorations only
                // outside them.
                transform.Find("VictoryPanel/Decorate").gameObject.SetActive(psd.isBreakthroughRoom);

                gameObject.transform.Find("VictoryPanel/front_bean1").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/front_bean2").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/back_bean1").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/back_bean2").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/front_bean1_bg").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/front_bean_bg2").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/back_bean_bg1").gameObject.SetActive(!psd.isBreakthroughRoom);
                gameObject.transform.Find("VictoryPanel/back_bean_bg2").gameObject.SetActive(!psd.isBreakthroughRoom);
            }
            else
            {
                // Other rooms keep the player in the competition: the handler destroys the
                // backdrop and this panel, removes the match share view and refreshes the rank UI.
                backBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => {
                    Logger.Log("MATCH [VictoryUI] backBtn");
                    UnityEngine.Object.Destroy(blurBack);
                    UnityEngine.Object.Destroy(gameObject);
                    MatchShare.Remove();
                    compeData.UpdateRankUI(false);
                }));
            }

            //报名下一场
            Transform signUpNext = gameObject.transform.Find("VictoryPanel/signUp_btn");
            // Sign-up works like the back button. In the four match rooms it exits to XuanChang,
            // and elsewhere it destroys the panel and asks CompetitionGameUI to enrol in the next
            // match.
            if(psd.isOlympicRoom || psd.isTstRoom || psd.isBreakthroughRoom || psd.isSpeedRoom)
            {
                UIEventListener.Get(signUpNext.gameObject).onClick = (a) =>
                {
                    Logger.Log("MATCH [VictoryUI] signUpNext");
                    //为了刷新游戏财富，转接场景
                    psd.ExitGame();
                    ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                };
            }else
            {
                UIEventListener.Get(signUpNext.gameObject).onClick = (a) =>
                {
                    Logger.Log("MATCH [VictoryUI] signUpNext");
                    UnityEngine.Object.Destroy(blurBack);
                    UnityEngine.Object.Destroy(gameObject);
                    compeData.RequestEnrollMatch();
                };
            }
            //炫耀一下
            Transform flauntBtn = gameObject.transform.Find("VictoryPanel/flaunt_btn");
            // When sharing is off by config, or the login is a guest or a PC login, the flaunt and
            // sign-up buttons lose their sprite and label. signUp_btn_mid is then shown in their
            // place, with the same room-dependent handler.
            if (!IOSFunctionConfig.Enabled("share") || LoginManager.IsGuest || LoginManager.CurrentPlatform == Apollo.ApolloPlatform.PCLogin)
            {
                flauntBtn.GetComponent<UISprite>().enabled = false;
                flauntBtn.transform.Find("btn_lab").gameObject.SetActive(false);
                signUpNext.GetComponent<UISprite>().enabled = false;
                signUpNext.transform.Find("btn_lab").gameObject.SetActive(false);
                //报名下一场
                Transform signUpNextMid = gameObject.transform.Find("VictoryPanel/signUp_btn_mid");
                signUpNextMid.gameObject.SetActive(true);
                if (psd.isOlympicRoom || psd.isTstRoom || psd.isBreakthroughRoom || psd.isSpeedRoom)
                {
                    UIEventListener.Get(signUpNextMid.gameObject).onClick = (a) =>
                    {
                        Logger.Log("MATCH [VictoryUI] signUp_btn_mid");
                        //为了刷新游戏财富，转接场景
                        psd.ExitGame();
                        ToolScene.LoadSceneAnsy(SceneNames.XuanChang);
                    };
                }
                else
                {
                    UIEventListener.Get(signUpNextMid.gameObject).onClick = (a) =>
                    {
                        Logger.Log("MATCH [VictoryUI] signUp_btn_mid");
                        UnityEngine.Object.Destroy(blurBack);
                        UnityEngine.Object.Destroy(gameObject);
                        compeData.RequestEnrollMatch();
                    };
                }
            }
            // Runs last, so the flaunt handler is bound whether or not the share buttons were
            // hidden above.
            SetButtonEvent();
        }

        void OnDestroy()
        {
            LocalStorage.isNoNeedReConnect = false;
        }

        public void SetRank(int rank)
        {
            UILabel rankLabel = gameObject.transform.Find("VictoryPanel/RankID_lab").GetComponent<UILabel>();
            // Uses the same rank text format as the ranking rows: rank 3 is placed between 第 and
            // 名.
            rankLabel.text = "第" + rank + "名";
        }

        public void SetDesc(string desc)
        {
            Logger.Log("MATCH [Share] desStr=====2222=====" + desc);
            // desc holds entries separated by ';', and each entry has fields separated by ','.
            // Field 1 is the item id looked up in the bag config, field 2 is the amount, and field
            // 3 is the text put before "x". Field 0 is not read. Ticket and other item entries
            // need four fields, while bean and diamond entries need three.
            string[] descStrArr = desc.Split(';');
            Vector3 vecPos = Vector3.zero;
            // The entry count sets the group offset: 1 entry stays at x 0, 2 entries go to x 75, 3
            // entries go to x 40, and any other count keeps Vector3.zero. For example,
            // "a,1,5;b,2,6" splits into 2 entries and uses ItemGroup2 at x 75.
            switch (descStrArr.Length)
            {
                case 1:
                    vecPos = new Vector3(0f, 0, 0);
                    break;
                case 2:
                    vecPos = new Vector3(75, 0, 0);
                    break;
                case 3:
                    vecPos = new Vector3(40, 0, 0);
                    break;
            }

            bool hasItem = false;
            GameObject vWordBg = gameObject.transform.Find("VictoryPanel/v_word_bg").gameObject;
            // The group name comes from the entry count, so v_word_bg needs an ItemGroupN child
            // for every count that can arrive.
            GameObject itemGroupGrid = vWordBg.transform.Find("ItemGroup" + descStrArr.Length).gameObject;
            itemGroupGrid.SetActive(true);
            itemGroupGrid.transform.localPosition = vecPos;
            for (int i = 0; i < descStrArr.Length;i++)
            {
                string[] itemStr = descStrArr[i].Split(',');
                // Set when any entry carries id 40000001. If no entry does, the bean decorations
                // are hidden after the loop.
                if (int.Parse(itemStr[1]) == 40000001)
                {
                    hasItem = true;
                }
                Dictionary<int, CfgAvailableItem> allAvailableItem = MyBag.Data.AllAvailableItems();
                // Entries whose id is not in the bag config are skipped, and their Item_labN slot
                // is left as it was.
                if (allAvailableItem.ContainsKey(int.Parse(itemStr[1])))
                {
                    CfgAvailableItem item = allAvailableItem[int.Parse(itemStr[1])];
                    // Slots follow entry position, so the third entry fills Item_lab2 even when an
                    // earlier entry was skipped.
                    UIWidget itemLab = itemGroupGrid.transform.Find("Item_lab" + i).GetComponent<UIWidget>();
                    UILabel label = itemLab.transform.Find("Label").GetComponent<UILabel>();
                    // Beans and diamonds show only the amount, with a fixed icon. Tickets and
                    // other items show the text, then "x", then the amount. Tickets use a fixed
                    // icon, and other items use a texture built from the item config.
                    switch (item.Type)
                    {
                        case Item.Type.Bean:
                            label.text = itemStr[2];
                            itemLab.transform.Find("Item_icon").gameObject.SetActive(true);
                            break;
                        case Item.Type.Diamond:
                            label.text = itemStr[2];
                            itemLab.transform.Find("Item_icon1").gameObject.SetActive(true);
                            break;
                        case Item.Type.Ticket:
                            label.text = itemStr[3] + "x" + itemStr[2];
                            itemLab.transform.Find("Item_icon2").gameObject.SetActive(true);
                            break;
                        default:
                            label.text = itemStr[3] + "x" + itemStr[2];
                            UITexture itemTexture = itemLab.transform.Find("Item_texture").GetComponent<UITexture>();
                            itemTexture.gameObject.SetActive(true);
                            // An empty _url loads FileName from ItemIcon under StreamingAssets.
                            // Otherwise FileName and _url are passed to SetLoadItemImage.
                            if (item._url.Equals(string.Empty))
                            {
                                ImageProvider.Instance.SetLocalImage(itemTexture, DirectoryTool.LocalPathToStreamingAssetsPath("ItemIcon/" + item.FileName));
                            }
                            else
                            {
                                ImageProvider.Instance.SetLoadItemImage(itemTexture, item.FileName, item._url);
                            }
                            break;
                    }
                }
            }

            // Hides the same bean decorations that Start hides for breakthrough rooms.
            if (!hasItem)
            {
                gameObject.transform.Find("VictoryPanel/front_bean1").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/front_bean2").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/back_bean1").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/back_bean2").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/front_bean1_bg").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/front_bean_bg2").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/back_bean_bg1").gameObject.SetActive(false);
                gameObject.transform.Find("VictoryPanel/back_bean_bg2").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 展示奥赛结算UI
        /// </summary>
        /// <param name="desc"></param>
        public void ShowOlypicMatchUI(string desc)
        {
            // Both sign-up labels change, because the share check in Start decides whether
            // signUp_btn or signUp_btn_mid is the visible button.
            UILabel lab = gameObject.transform.Find("VictoryPanel/signUp_btn/btn_lab").GetComponent<UILabel>();
            lab.text = "我知道了";
            UILabel lab2 = gameObject.transform.Find("VictoryPanel/signUp_btn_mid/btn_lab").GetComponent<UILabel>();
            lab2.text = "我知道了";
            SetDesc(desc);
        }

        /// <summary>
        /// 关卡赛奖励
        /// </summary>
        public void SetBreakthroughMatchReward()
        {
            // Reads PlaySceneData.Instance rather than the component Start found on the UI root.
            if (PlaySceneData.Instance.isBreakthroughRoom)
            {
                // The button labels change before the reward check, so they change even when there
                // is no reward.
                UILabel lab = gameObject.transform.Find("VictoryPanel/signUp_btn/btn_lab").GetComponent<UILabel>();
                lab.text = "我知道了";
                UILabel lab2 = gameObject.transform.Find("VictoryPanel/signUp_btn_mid/btn_lab").GetComponent<UILabel>();
                lab2.text = "我知道了";
                var reward = PlaySceneData.Instance.m_MyChuanGuanReward;
                // Without a reward the method ends here and the itemGroupGrid field stays unset,
                // so ShowBreakthroughMatchLevelUI skips the item group.
                if(reward == null || reward.iItemNum <= 0){
                    return;
                }

                Vector3 vecPos = Vector3.zero;
                // These offsets differ from SetDesc: 1 item goes to x 75, 2 items to x 100, 3
                // items to x 40, and any other count keeps Vector3.zero. The group is again picked
                // by name, so 2 items use ItemGroup2.
                switch (reward.iItemNum)
                {
                    case 1:
                        vecPos = new Vector3(75, 0, 0);
                        break;
                    case 2:
                        vecPos = new Vector3(100, 0, 0);
                        break;
                    case 3:
                        vecPos = new Vector3(40, 0, 0);
                        break;
                }

                GameObject vWordBg = gameObject.transform.Find("VictoryPanel/v_word_bg").gameObject;
                // Stored in the field so that ShowBreakthroughMatchLevelUI can reach it later.
                itemGroupGrid = vWordBg.transform.Find("ItemGroup" + reward.iItemNum).gameObject;
                itemGroupGrid.SetActive(true);
                itemGroupGrid.transform.localPosition = vecPos;
                UILabel describe = itemGroupGrid.transform.Find("Describe").GetComponent<UILabel>();
                describe.gameObject.SetActive(true);
                // A PASS result gets a fixed cleared message. Any other result names the level
                // reached, using Helper.NumberToCard(OurLevel).
                if(PlaySceneData.Instance.m_MyBreakthroughMatchResult == (int)E_BREAKTHROUGH_MATCH_RESULT.PASS)
                {
                    describe.text = string.Format("恭喜[FADA1E]通关[-]，获得");
                }else
                {
                    describe.text = string.Format("恭喜升到[FADA1E]{0}[-]，获得", Helper.NumberToCard(PlaySceneData.Instance.OurLevel));
                }
                Dictionary<int, CfgAvailableItem> allAvailableItem = MyBag.Data.AllAvailableItems();
                // Slots stay null for ids missing from the bag config; they are dropped before the
                // anchoring loop below.
                UIWidget[] itemLabArr = new UIWidget[reward.iItemNum];
                // Reads astReward up to iItemNum, so astReward must hold at least iItemNum
                // entries.
                for (int i = 0; i < reward.iItemNum; i++)
                {
                    if (allAvailableItem.ContainsKey(reward.astReward[i].iID))
                    {
                        CfgAvailableItem item = allAvailableItem[reward.astReward[i].iID];
                        UIWidget itemLab = itemGroupGrid.transform.Find("Item_lab" + i).GetComponent<UIWidget>();
                        UILabel label = itemLab.transform.Find("Label").GetComponent<UILabel>();
                        itemLabArr[i] = itemLab;
                        // Follows the same display rules as SetDesc, but the name and amount come
                        // from the item config and the reward entry instead of text fields.
                        switch (item.Type)
                        {
                            case Item.Type.Bean:
                                label.text = reward.astReward[i].iNum.ToString();
                                itemLab.transform.Find("Item_icon").gameObject.SetActive(true);
                                break;
                            case Item.Type.Diamond:
                                label.text = reward.astReward[i].iNum.ToString();
                                itemLab.transform.Find("Item_icon1").gameObject.SetActive(true);
                                break;
                            case Item.Type.Ticket:
                                label.text = item.Name + "x" + reward.astReward[i].iNum.ToString();
                                itemLab.transform.Find("Item_icon2").gameObject.SetActive(true);
                                break;
                            default:
                                label.text = item.Name + "x" + reward.astReward[i].iNum.ToString();
                                UITexture itemTexture = itemLab.transform.Find("Item_texture").GetComponent<UITexture>();
                                itemTexture.gameObject.SetActive(true);
                                if (item._url.Equals(string.Empty))
                                {
                                    ImageProvider.Instance.SetLocalImage(itemTexture, DirectoryTool.LocalPathToStreamingAssetsPath("ItemIcon/" + item.FileName));
                                }
                                else
                                {
                                    ImageProvider.Instance.SetLoadItemImage(itemTexture, item.FileName, item._url);
                                }
                                break;
                        }
                    }
                }
                itemLabArr = System.Array.FindAll(itemLabArr, w => w != null);

                //设置字体间距
                int[] itemWHArr = new int[2];
                // Lays the row out left to right. The describe label is anchored beside the first
                // item, and each later item is anchored to the Label of the item before it,
                // keeping its current size. The first item itself is not re-anchored.
                for (int i = 0; i < itemLabArr.Length; i++)
                {
                    if (i == 0)
                    {
                        // The describe label's size is taken before SetAnchor, so its width and
                        // height survive the re-anchoring.
                        itemWHArr[0] = describe.width;
                        itemWHArr[1] = describe.height;

                        // Relative 0 on both sides ties the label to the first item's left edge.
                        // With width 200 it spans -270 to -70, ending 70 units before the item.
                        // Top and bottom at 0.5 plus or minus half the height centre it, so height
                        // 40 gives -20 to 20.
                        describe.SetAnchor(itemLabArr[0].gameObject);
                        describe.leftAnchor.relative = 0;
                        describe.leftAnchor.absolute = -(itemWHArr[0] + 70);

                        describe.rightAnchor.relative = 0f;
                        describe.rightAnchor.absolute = -70;

                        describe.bottomAnchor.relative = 0.5f;
                        describe.bottomAnchor.absolute = -(itemWHArr[1] / 2);

                        describe.topAnchor.relative = 0.5f;
                        describe.topAnchor.absolute = itemWHArr[1] / 2;
                    }
                    else
                    {
                        // Each later item starts 80 units right of the previous Label's right edge
                        // and keeps its width. Width 120 gives 80 to 200, centred vertically on
                        // that Label.
                        itemWHArr[0] = itemLabArr[i].width;
                        itemWHArr[1] = itemLabArr[i].height;

                        itemLabArr[i].SetAnchor(itemLabArr[i - 1].transform.Find("Label").gameObject);
                        itemLabArr[i].leftAnchor.relative = 1f;
                        itemLabArr[i].leftAnchor.absolute = 80;

                        itemLabArr[i].rightAnchor.relative = 1f;
                        itemLabArr[i].rightAnchor.absolute = itemWHArr[0] + 80;

                        itemLabArr[i].bottomAnchor.relative = 0.5f;
                        itemLabArr[i].bottomAnchor.absolute = -(itemWHArr[1] / 2);

                        itemLabArr[i].topAnchor.relative = 0.5f;
                        itemLabArr[i].topAnchor.absolute = itemWHArr[1] / 2;
                    }
                }
            }
        }

        /// <summary>
        /// 展示关卡赛结算信息UI(等级卡)
        /// </summary>
        public void ShowBreakthroughMatchLevelUI()
        {
            // Only breakthrough rooms show the level card panel.
            if(PlaySceneData.Instance.isBreakthroughRoom)
            {
                Logger.Log("MATCH [VictoryUI] ShowBreathMatchLevelUI, OurLevel={0},Result={1}", PlaySceneData.Instance.OurLevel, PlaySceneData.Instance.m_MyBreakthroughMatchResult);
                // Turning the stored group off and on in one step makes Unity run OnDisable and
                // then OnEnable on its active components.
                if (itemGroupGrid != null)
                {
                    itemGroupGrid.gameObject.SetActive(false);

                    itemGroupGrid.gameObject.SetActive(true);
                }
                Transform levelPos = transform.Find("VictoryPanel/LevelPanelPos");
                Transform matchPassSprite = transform.Find("VictoryPanel/BreakthroughMatchPass");
                // Nothing is shown when LevelPanelPos is missing.
                if (levelPos != null)
                {
                    // On PASS the panel shows level 14 and receives the pass sprite. On any other
                    // result it shows OurLevel and receives null for the sprite.
                    int level = PlaySceneData.Instance.m_MyBreakthroughMatchResult != (int)E_BREAKTHROUGH_MATCH_RESULT.PASS ? PlaySceneData.Instance.OurLevel : 14;
                    matchPassSprite = PlaySceneData.Instance.m_MyBreakthroughMatchResult != (int)E_BREAKTHROUGH_MATCH_RESULT.PASS ? null : matchPassSprite;
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_LevelCardsPanel, levelPos, level, ValviDor.Match.LevelPanelType.Victory, matchPassSprite);
                }
            }
        }

        public void SetButtonEvent()
        {
            Transform signUpNext = gameObject.transform.Find("VictoryPanel/signUp_btn");
            Transform flauntBtn = gameObject.transform.Find("VictoryPanel/flaunt_btn");
            // In breakthrough rooms the click hides this panel and opens the breakthrough share
            // window, passing false the first time and true after that. In other rooms it hides
            // the buttons and the win tip, then calls MatchShare.Show with the flag, which that
            // branch leaves unchanged.
            UIEventListener.Get(flauntBtn.gameObject).onClick = (a) =>
            {
                Logger.Log("MATCH [VictoryUI] flaunt_btn");
                if(PlaySceneData.Instance.isBreakthroughRoom)
                {
                    gameObject.SetActive(false);
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_BreakthroughMatchShare, hasShowSharePanel);
                    hasShowSharePanel = true;
                }else
                {
                    flauntBtn.GetComponent<UISprite>().enabled = false;
                    signUpNext.GetComponent<UISprite>().enabled = false;
                    flauntBtn.transform.Find("btn_lab").gameObject.SetActive(false);
                    signUpNext.transform.Find("btn_lab").gameObject.SetActive(false);
                    gameObject.transform.Find("VictoryPanel/winTip").gameObject.SetActive(false);
                    MatchShare.Show(hasShowSharePanel);
                }
            };
        }

        /// <summary>
        /// Turns the Animator off so it stops driving the panel, and hides the ParticlePlayOnce
        /// object when it exists.
        /// </summary>
        public void OnAnimationFinished()
        {
            Logger.Log("Animator isActiveAndEnabled = " + GetComponent<Animator>().isActiveAndEnabled);
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                animator.enabled = false;
            }

            Transform particle = transform.Find("VictoryPanel/ParticlePlayOnce");
            if (particle != null)
            {
                particle.gameObject.SetActive(false);
            }
        }
    }
}
