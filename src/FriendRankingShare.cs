/*
 * Builds the friend-room score ranking that is shown for sharing. On each show it clears the old
 * rows, sorts the stored ranking by total score, and creates one row per player in a grid, filling
 * in the avatar, name, rounds, score, owner mark and rank badge. SetUIByItemNum stretches the
 * background for more than four players and records the resulting positions, which
 * SetButtonEnabled later restores. Both share buttons go through ShareCommon.CheckShare. Its
 * callbacks switch SetButtonEnabled between a capture layout (the whole list unclipped, the camera
 * zoomed out) and the normal scroll layout.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;



public class FriendRankingShare : UIBaseWindow
{

    /// <summary>
    /// Number of rows the background art fits without stretching. Each row beyond it grows the
    /// background, lifts the grid and enlarges the camera size in SetButtonEnabled.
    /// </summary>
    private static readonly int NORMAL_SHOW_PLAYER_NUM = 4;
    /// <summary>
    /// Orthographic size restored in the normal layout, and the base that the capture zoom adds to.
    /// </summary>
    private static readonly float NORMAL_CAMERA_SIZE = 1f;

    private UIButton tuiChuButton;

    private UIButton shareSession;

    private UIButton snsButton;

    private UIPanel shareScrollView; // 微信分享面板

    private GameObject shareBGSp;
    private GameObject shareBG; // 对战记录数据背景图

    private GameObject itemPrefabYellow; 
    private GameObject itemPrefabGreen; // 玩家条目 预制体
    private GameObject itemGrid; // UIGrid 挂载物体
    /// <summary>
    /// Reused for each created row, so after rendering it holds the last row.
    /// </summary>
    private GameObject item; // 玩家条目 预制体
    private static GameObject share; // 分享面板

    private Camera mainCamera;

    private ShareCommon shareLogic;
    /// <summary>
    /// Set from ShowWindow's first argument. Together with ShareCommon.HasSharedToSns it decides
    /// whether the SNS button is disabled.
    /// </summary>
    private bool isSameRecordRankData;

    private List<GameObject> items = new List<GameObject>();//items


    /// <summary>
    /// Player count from the stored ranking. It drives the background growth, the grid offset and
    /// the camera zoom.
    /// </summary>
    private int itemNum;

    private Vector3 shareBGStartPos;

    /// <summary>
    /// Height, collider size and position are captured once at awake, so each show can reset to
    /// them before stretching for the new player count.
    /// </summary>
    private int shareBGBaseHeight;
    private Vector3 shareBGBaseColliderSize;
    private Vector3 shareBGBasePos;

    /// <summary>
    /// Snapshots taken by SetUIByItemNum after stretching. SetButtonEnabled(true) restores them.
    /// </summary>
    private Vector3 shareScrViewStartPos;
    private Vector3 itemGridStartPos;
    private Vector4 shareScrViewRegion;
   


    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_FriendShareRank;

        share = this.gameObject;
        // Takes the first active Camera found. Its orthographic size is what SetButtonEnabled
        // changes.
        mainCamera = FindObjectOfType<Camera>();

        // -- 退出按钮
        tuiChuButton = transform.Find("BackGround/tuichuButton").GetComponent<UIButton>();
        // -- 分享到微信平台按钮
        shareSession = transform.Find("BackGround/Share Session").GetComponent<UIButton>();
        snsButton = transform.Find("BackGround/Share Sns").GetComponent<UIButton>();



        // Destroy takes effect at the end of the frame, so transform.parent is still reachable
        // afterwards to reactivate the sibling RecordRankPanel.
        tuiChuButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            Destroy(gameObject);

            GameObject recordRankPanel = transform.parent.Find("RecordRankPanel").gameObject;
            if (recordRankPanel != null)
            {
                recordRankPanel.gameObject.SetActive(true);
            }
        }));


        // On the Wechat platform both share buttons are reskinned. The session button turns green,
        // and the SNS button gets new icons for its normal and disabled states and a new label.
        if (LoginManager.CurrentPlatform == Apollo.ApolloPlatform.Wechat)
        {
            shareSession.transform.GetComponent<UISprite>().spriteName = "Btn_popup_green";
            shareSession.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_wechat";
            shareSession.transform.Find("Label").GetComponent<UILabel>().effectColor = new Color(0, 0.5176471f, 0.09803922f);

            UIButtonChild child = shareSession.transform.GetComponent<UIButtonChild>();
            if (child != null)
            {
                child.SetLabelEffectColor(UIButtonChild.ColorType.Green);
            }


            snsButton.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Btn_icon_moments";
            snsButton.transform.Find("Label").GetComponent<UILabel>().text = "发朋友圈";

            UIButtonChild snsBTn = snsButton.transform.GetComponent<UIButtonChild>();
            if (snsBTn != null)
            {
                snsBTn.Sprites.Normal = "Btn_icon_moments";
                snsBTn.Sprites.Disabled = "Btn_icon_moments_grey";
            }
        }





        // ShareCommon must sit on the same GameObject. The session button passes true to
        // CheckShare, and the SNS button (bound in ShowWindow) passes false.
        shareLogic = GetComponent<ShareCommon>();
        shareSession.onClick.Add(new EventDelegate(() =>
        {
            // The first callback switches to the capture layout and the second switches back.
            // ShareCommon decides when each one runs.
            shareLogic.CheckShare(true, () =>
            {
                
                SetButtonEnabled(false);
            }, () =>
            {
                SetButtonEnabled(true);
            });
        }));


        shareScrollView = transform.Find("Scroll View").GetComponent<UIPanel>();

        // The BG/BG texture under the scroll view is the record background. Its parent carries the
        // collider and position that get resized and moved.
        shareBG = shareScrollView.transform.Find("BG/BG").gameObject;
        shareBGSp = transform.Find("BackGround").gameObject;

        shareBGBaseHeight = shareBG.GetComponent<UITexture>().height;
        shareBGBaseColliderSize = shareBG.transform.parent.GetComponent<BoxCollider>().size;
        shareBGBasePos = shareBG.transform.parent.localPosition;


        // Two row prefabs: the first two ranks use yellow, the rest use green.
        itemPrefabYellow = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/SharePlayerInfoItemYellow");
        itemPrefabGreen = GameManager.GetResManager().LoadResource<GameObject>("Prefabs/FriendRoom/SharePlayerInfoItemGreen");
        itemGrid = shareScrollView.transform.Find("Grid").gameObject;
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    /// <summary>
    /// Rows are rebuilt before base.ShowWindow. The SNS handler is cleared and re-added on each
    /// enabled show, so handlers don't stack across repeated shows.
    /// </summary>
    public override void ShowWindow(object[] data)
    {
        ClearItems();
        

        RenderRankPlayerInfoData();
        base.ShowWindow(data);
        isSameRecordRankData = false;
        // With no arguments the data is treated as different, so the SNS button stays enabled.
        if (data.Length > 0)
        {
            isSameRecordRankData = (bool)data[0];
        }


        if (ShareCommon.HasSharedToSns && isSameRecordRankData)
        {
            snsButton.isEnabled = false;
        }
        else
        {
            snsButton.isEnabled = true;
            snsButton.onClick.Clear();
            snsButton.onClick.Add(new EventDelegate(() =>
            {
                shareLogic.CheckShare(false, () =>
                {
                    SetButtonEnabled(false);
                }, () =>
                {
                    SetButtonEnabled(true);
                });
            }));
        }
    }
   
    /// <summary>
    /// Removes each row from the grid and destroys it. It then empties the grid's child list and
    /// resets the scroll position, so the next render starts from the top with no stale rows.
    /// </summary>
    public void  ClearItems()
    {
        if (items != null && items.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                itemGrid.GetComponent<UIGrid>().RemoveChild(items[i].transform);
                Destroy(items[i].gameObject);
            }
        }

        itemGrid.GetComponent<UIGrid>().GetChildList().Clear();
        shareScrollView.transform.GetComponent<UIScrollView>().ResetPosition();
        items.Clear();
    }

    /// <summary>
    /// Does nothing when no ranking is stored. Assumes allScoreRankItemInfo has at least playerNum
    /// entries and recordItemInfo has at least one.
    /// </summary>
    public void RenderRankPlayerInfoData()
    {
        if (LocalStorage.FriendRecordRankInfo != null)
        {
           

            try
            {
                                FriendRecordRankInfo infos = LocalStorage.FriendRecordRankInfo;
                                FriendRecordRankInfo.AllScoreRankItem[] items = LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo;

                                // The sort is written back into the stored object, so later
                                // readers see it ordered by allScore descending. Equal scores keep
                                // their previous order because OrderByDescending is stable. A null
                                // array throws ArgumentNullException, which is logged, and
                                // rendering then continues.
                                infos.allScoreRankItemInfo = items.OrderByDescending((FriendRecordRankInfo.AllScoreRankItem info) => info.allScore).ToArray();

            }
            catch (System.ArgumentNullException ex)
            {
                Logger.Log("CreateScrollViewItems Exception:" + ex.Message);
            }



            if (LocalStorage.FriendRecordRankInfo.playerNum > 0)
            {

                itemNum = LocalStorage.FriendRecordRankInfo.playerNum;

                // Must run before rows are added, so the background fits itemNum and the start
                // positions are captured.
                SetUIByItemNum();

                for (int i = 0; itemNum != 0 && i < itemNum; i++) // 按照大到小的顺序 进行显示
                {

                   
                    // Indices 0 and 1 get the yellow prefab, and every later index gets green.
                    if(i >= 2)
                            item = NGUITools.AddChild(itemGrid, itemPrefabGreen);
                    else
                        item = NGUITools.AddChild(itemGrid, itemPrefabYellow);

                    items.Add(item);
                    var textureObj = item.transform.Find("Face/Img_Face").GetComponent<UITexture>();
                    string abc=LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].avatarURL;
                    var val=LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].accountType;
                    if (!string.IsNullOrEmpty(abc))
                    {
                        // URLs already ending in /100 or /96 are used as they are. Otherwise a
                        // slash is ensured and a suffix is added by account type: type 1 adds 96,
                        // type 2 adds 100, and any other type adds only the slash. Example: a URL
                        // ending in /abc with type 1 becomes /abc/96.
                        if (!abc.EndsWith("/100") && !abc.EndsWith("/96"))
                        {
                            if (!abc.EndsWith("/"))
                            {
                                abc = abc + "/";
                            }
                            if (val==1)
                            {
                                abc = abc + "96";
                            }
                            else if (val == 2)
                            {
                                abc = abc + "100";
                            }
                        }
                        ImageProvider.Instance.SetRemoteImage(textureObj, abc,false);
                    }
               
                    string playerName = LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].name;
                   
                    if (val == 3)//游客
                    {
                        ImageProvider.Instance.SetLocalImage(textureObj, "guest_avatar.png");
                        playerName = "V" + LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].uin;
                    }
              

                    var labNickName = item.transform.Find("Lab_NickName").GetComponent<UILabel>();
                    labNickName.text = playerName;

                    // processedText is the text NGUI actually fits in the label. When it is
                    // shorter than the full name, the dots marker is shown.
                    item.transform.Find("Lab_NickName/Dots").gameObject.SetActive(labNickName.processedText.Length < playerName.Length);
                    

                    item.transform.Find("PKLabel/num").GetComponent<UILabel>().text=LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].round.ToString();

                    var labAllScoreLabNum = item.transform.Find("AllLabel/num").GetComponent<UILabel>();
                    labAllScoreLabNum.text = LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].allScore.ToString();
              
                    item.transform.Find("Householder").gameObject.SetActive(LocalStorage.FriendRecordRankInfo.allScoreRankItemInfo[i].isOwner); // 房主标识

                    
               

                    GameObject rankIcon = item.transform.Find("rankIcon").gameObject;
                    GameObject rankNum = item.transform.Find("rankNum").gameObject;

                    
                    // Ranks 1 to 3 use the sprites iconlobby1 to iconlobby3. From rank 4 on, i + 1
                    // is shown as a number; for example, i = 4 shows 5.
                    if (i < 3) //艺术字体
                    {
                        rankIcon.transform.GetComponent<UISprite>().spriteName = "iconlobby" + (i + 1);

                        rankIcon.SetActive(true);
                        rankNum.SetActive(false);
                    }
                    else // 阿拉伯数字
                    {
                        rankIcon.SetActive(false);
                        rankNum.transform.GetComponent<UILabel>().text = (i + 1).ToString();
                        rankNum.SetActive(true);
                    }
                }
                // Tells UIGrid to lay out the new children on its next update.
                itemGrid.GetComponent<UIGrid>().repositionNow = true;
            }

            // The mode text is written to both the record background and the visible background,
            // because SetButtonEnabled shows only one of them at a time.
            shareBG.transform.Find("PlayMethod").GetComponent<UILabel>().text = LocalStorage.FriendRecordRankInfo.playMethod.modle;
            shareBGSp.transform.Find("PlayMethod").GetComponent<UILabel>().text = LocalStorage.FriendRecordRankInfo.playMethod.modle;
            // Timestamp from the first record entry, formatted as year/month/day hour:minute.
            shareBG.transform.Find("ShareTimeBgSp/ShareTimeLb").GetComponent<UILabel>().text = LocalStorage.FriendRecordRankInfo.recordItemInfo[0].endTime.ToString("yyyy/MM/dd HH:mm");
        }
    }

    /// <summary>
    /// Resets the background to its awake-time size and position. For more than four players it
    /// then grows by (int)cellHeight per extra player and moves down by half that amount, so the
    /// collider's top edge stays put. Example: 6 players with cellHeight 80 add 160 to the height
    /// and collider and lower the position by 80.
    /// </summary>
    public void SetUIByItemNum()
    {
        shareBG.GetComponent<UITexture>().height = shareBGBaseHeight;
        shareBG.transform.parent.GetComponent<BoxCollider>().size = shareBGBaseColliderSize;
        shareBG.transform.parent.localPosition = shareBGBasePos;

        if (itemNum > NORMAL_SHOW_PLAYER_NUM)
        {
            int addHeight = (int)itemGrid.transform.GetComponent<UIGrid>().cellHeight * (itemNum - NORMAL_SHOW_PLAYER_NUM);

            shareBG.GetComponent<UITexture>().height += addHeight;
            shareBG.transform.parent.GetComponent<BoxCollider>().size += new Vector3(0, addHeight, 0);
            shareBG.transform.parent.localPosition -= new Vector3(0, addHeight / 2f, 0);
        }

        // The positions recorded here are the normal layout that SetButtonEnabled(true) restores.
        shareBGStartPos = shareBG.transform.parent.localPosition;

        shareScrViewStartPos = shareScrollView.transform.localPosition;
        shareScrViewRegion = shareScrollView.baseClipRegion;

        itemGridStartPos = itemGrid.transform.localPosition;
    }


    /// <summary>
    /// false switches to the capture layout. It hides the visible background, shows the record
    /// background, widens the clip region by the collider height so every row is drawn, and moves
    /// the scroll view, background and grid. true restores the SetUIByItemNum snapshots and the
    /// camera size.
    /// </summary>
    public void SetButtonEnabled(bool enabled)
    {
        shareBGSp.gameObject.SetActive(enabled);
        shareBG.transform.parent.gameObject.SetActive(!enabled);

        if (!enabled)
        {
            shareScrollView.clipOffset = new Vector2(0, 0);
            shareScrollView.baseClipRegion = shareScrViewRegion + new Vector4(0, 0, 0, shareBG.transform.parent.GetComponent<BoxCollider>().size.y);
            shareScrollView.transform.localPosition = new Vector3(0, 0, 0);
            shareBG.transform.parent.localPosition = new Vector3(shareBG.transform.localPosition.x, 0);

            // Lifts the grid by 30 plus half the extra rows' height. For example, 6 players with
            // cellHeight 80 give start y + 30 + 80.
            itemGrid.transform.localPosition = new Vector3(0, itemGridStartPos.y + 30 + (itemNum - NORMAL_SHOW_PLAYER_NUM) * itemGrid.transform.GetComponent<UIGrid>().cellHeight / 2, 0);

            // For 6 players, diffShowNum is 0.5 and the height term is 0.17, so 0.25 + 0.085 =
            // 0.335 is added; 4 players add 0.05, and fewer than 4 add a negative amount. This
            // branch adds to the current size, while the true branch sets it back to exactly
            // NORMAL_CAMERA_SIZE.
            float diffShowNum = (float)(itemNum - NORMAL_SHOW_PLAYER_NUM) / NORMAL_SHOW_PLAYER_NUM;
            float cameraGameObjectHeightDiff = 0.035f * (itemNum - NORMAL_SHOW_PLAYER_NUM) + 0.1f;
            mainCamera.orthographicSize += (diffShowNum) * NORMAL_CAMERA_SIZE / 2 + cameraGameObjectHeightDiff / 2;
        }
        else
        {
            shareScrollView.clipOffset = new Vector2(0, 0);
            shareScrollView.baseClipRegion = shareScrViewRegion;
            shareScrollView.transform.localPosition = shareScrViewStartPos;
            shareBG.transform.parent.localPosition = shareBGStartPos;
            itemGrid.transform.localPosition = itemGridStartPos;

            mainCamera.orthographicSize = NORMAL_CAMERA_SIZE;
        }
    }

}
