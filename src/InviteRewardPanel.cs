/*
 * Shows the friends who can still be recalled and a progress bar toward the next cumulative invite
 * reward tier. InitWindowOnAwake binds the widgets and subscribes to the row refresh event. Each
 * ShowWindow resets the scroll position, rebuilds the friend list from LocalStorage.RankingList
 * filtered by the recall status, and recomputes the progress. Rows are pooled in _itemList: new
 * ones are created only when more are needed, and extra ones are hidden. OnDestroy removes the
 * event subscription and the server reply handler that the rows register.
 */
using System;
using System.Collections.Generic;
using ValviDor.Report;
using UnityEngine;

/// <summary>
/// 邀请奖励页面
/// </summary>
public class InviteRewardPanel : UIBaseWindow
{
    /// <summary>
    /// Must carry an InviteRewardItem component, which AddItem reads from each clone.
    /// </summary>
    public GameObject ItemPrefab;

    //点击显示召回说明面板
    private GameObject _btnRewardInfo;

    //列表
    private GameObject _itemGrid;

    //显示添加好友面板按钮
    private GameObject _btnAddFriend;

    //当前进度
    private UISlider _progressBar;
    private UILabel _probarText;

    //对象的Id
    private uint _targetUin;

    //列表
    private readonly List<InviteRewardItem> _itemList = new List<InviteRewardItem>();
    //获得时的货币奖励对象
    private UILabel _rewardCount;
    private UITexture _rewardIcon;

    private UIScrollView _scrollView;
    //描述标题
    private UISprite _desSprite;
    //没人的描述
    private GameObject _emptyDesc;

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();

        // Identifies this window to UIManager, matching the id InviteRewardItem windows and other
        // callers use to show it.
        windowID = WindowID.WindowID_InviteReward;

        _btnClose = transform.Find("Background/Top/Btn_Close").gameObject;

        _btnRewardInfo = transform.Find("Background/BG1").gameObject;
        UIEventListener.Get(_btnRewardInfo).onClick = a =>
        {
            UserBehavior.RecallReport(UserBehavior.RecallType.RT_ClickRewardInfo);
            UIManager.GetInstance().ShowWindow(WindowID.WindowID_RewardInfo);
        };

        _itemGrid = transform.Find("Scroll View/Grid").gameObject;
        _scrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();

        _btnAddFriend = transform.Find("AddFriendBtn").gameObject;
        UIEventListener.Get(_btnAddFriend).onClick = a => { AddQQorWXFriend.CheckInvite(); };
        // The add-friend button is shown only when the "invite" function config entry is enabled.
        _btnAddFriend.SetActive(IOSFunctionConfig.Enabled("invite"));

        _progressBar = transform.Find("Background/Top/Progress Bar").GetComponent<UISlider>();
        _probarText = transform.Find("Background/Top/Progress Bar/Label").GetComponent<UILabel>();

        _rewardCount = transform.Find("Background/Top/rewardItem/rewardCount").GetComponent<UILabel>();
        _rewardIcon = transform.Find("Background/Top/rewardItem/itemicon").GetComponent<UITexture>();

        _desSprite = transform.Find("Background/Top/Describe_Sprite").GetComponent<UISprite>();
        _emptyDesc = transform.Find("EmptyLabel").gameObject;

        // Subscribed once here and removed in OnDestroy, so the progress bar also updates while
        // rows report successful invites.
        EventCenter.AddEventHandler(EventID.Event_RefreshRankingRowRecallBtn, OnNotifyInviteTarget);
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }

    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);

        //处理滑动异常
        var offsetY = _scrollView.panel.clipOffset.y + _scrollView.transform.localPosition.y;

        _scrollView.panel.clipOffset = new Vector2(0f, 0f);
        _scrollView.transform.localPosition = new Vector3(0f, offsetY, 0f);

        InitItems();
        RefreshInviteCount();
    }

    private void InitItems()
    {
        //召回过的好友远远比可以召回的好友要多，
        //所以此时不用召回数据来排列，而且可召回的排列是不规律的
        //召回数据
        if (LocalStorage.RecallDate.FriendStatus == null)
            return;

        var allItems = MyBag.Data.AllAvailableItems();
        // A null config here makes every row keep its existing reward icon.
        var cfgItem = !allItems.ContainsKey((int)LocalStorage.RecallDate.RewardId) ? null : allItems[(int)LocalStorage.RecallDate.RewardId];

        var index = 0;
        // Rows follow the ranking list order; index counts the rows shown so far and doubles as
        // the pool slot.
        foreach (var item in LocalStorage.RankingList)
        {
            //没有这个玩家的召回数据 或 玩家已经召回
            if(!LocalStorage.RecallDate.FriendStatus.ContainsKey(item.Uin) || LocalStorage.RecallDate.FriendStatus[item.Uin] == 0)
                continue;

            // A new row is created only when every pooled row is already in use.
            if (index >= _itemList.Count)
            {
                AddItem();
            }
            _itemList[index].gameObject.SetActive(true);

            //显示界面
            _itemList[index].Init(item, cfgItem);

            index++;
        }
        //隐藏多余的
        for (var i = index; i < _itemList.Count; ++i)
        {
            _itemList[i].gameObject.SetActive(false);
        }

        // The empty-list label shows only when no friend qualified.
        _emptyDesc.SetActive(index == 0);

        // Repositions after rows are activated or hidden so the grid has no gaps.
        _itemGrid.GetComponent<UIGrid>().Reposition();
    }

    private void OnNotifyInviteTarget(object[] arg1)
    {
        RefreshInviteCount();
    }

    /// <summary>
    /// 刷新召回总次数的进度条
    /// </summary>
    private void RefreshInviteCount()
    {
        // Picks the first tier whose iCallNum exceeds InviteCount, assuming ascending tiers; e.g.
        // tiers 3, 5, 10 with InviteCount 4 give target 5, bar 0.8 and text 4/5.
        var rewardItemsLen = LocalStorage.RecallDate.StCallRewardConfig.iCallRewardNum;
        // With no tiers the bar and text keep their previous values.
        if (rewardItemsLen == 0)
            return;

        var targetValue = 0;
        for (var i = 0; i < rewardItemsLen; i++)
        {
            var item = LocalStorage.RecallDate.StCallRewardConfig.astCallReward[i];
            if (LocalStorage.RecallDate.InviteCount < item.iCallNum)
            {
                targetValue = item.iCallNum;
                //冲次数左边的图片是第一个
                InitRewardItem(item.astReward[0]);
                break;
            }
        }
        //当服务器的总次数大于配置的召回总次数
        if (targetValue == 0)
        {
            // Past every tier, e.g. InviteCount 12 with tiers up to 10, the last tier is used, the
            // bar reads 1.2 and the text shows completed.
            var item = LocalStorage.RecallDate.StCallRewardConfig.astCallReward[rewardItemsLen - 1];
            targetValue = item.iCallNum;
            //冲次数左边的图片是第一个
            InitRewardItem(item.astReward[0]);
        }

        if (targetValue == 0)
            targetValue = 999;

        // The float cast keeps the ratio from being truncated by integer division.
        _progressBar.value = (float)LocalStorage.RecallDate.InviteCount / targetValue;

        if (LocalStorage.RecallDate.InviteCount >= targetValue)
            _probarText.text = "已完成";
        else
            _probarText.text = string.Format("邀请（{0}/{1}）个好友", LocalStorage.RecallDate.InviteCount, targetValue);

        _desSprite.MakePixelPerfect();
    }
    //左图对应的（一般为第一个）
    private void InitRewardItem(RenviNor.TReward rewardItem)
    {
        // If the reward id has no config, the icon and count keep what they showed before.
        var allItems = MyBag.Data.AllAvailableItems();
        var cfgItem = !allItems.ContainsKey(rewardItem.iID) ? null : allItems[rewardItem.iID];

        if (cfgItem != null)
        {
            ImageProvider.Instance.SetLoadItemImage(_rewardIcon, cfgItem.FileName, cfgItem._url);
            _rewardCount.text = string.Format("{0}", rewardItem.iNumber);
        }
    }

    //新增加一个姐界面
    private void AddItem()
    {
        //生成Item
        var item = NGUITools.AddChild(_itemGrid, ItemPrefab);
        // AddChild parents the clone under the grid, so Reposition lays it out with the others.
        _itemList.Add(item.GetComponent<InviteRewardItem>());
    }

    void OnDestroy()
    {
        EventCenter.RemoveEventHandler(EventID.Event_RefreshRankingRowRecallBtn, OnNotifyInviteTarget);

        // Drops the reply handler that the rows register, so a late reply does not reach a
        // destroyed row.
        GameManager.GetTsdkManager().UnRegisterMessageHandler(RenviNor.TSDKToUnity.RspCallComeBack);
    }
}
