/*
 * Lists every cumulative invite reward tier as RewardInfoItem rows and marks the ones already
 * reached. The rows are built once in InitWindowOnAwake from the tier config present at that time.
 * ShowWindow updates each row's received mark from the current invite count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 召回信息面板
/// </summary>
public class RewardInfoPanel : UIBaseWindow
{
    public GameObject ItemPrefab;

    //列表
    private GameObject _itemGrid;

    private readonly List<RewardInfoItem> _itemList = new List<RewardInfoItem>();

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();

        windowID = WindowID.WindowID_RewardInfo;

        _btnClose = transform.Find("Background/Top/Btn_Close").gameObject;

        _itemGrid = transform.Find("Scroll View/Grid").gameObject;

        //可以获得的奖励
        var rewardItemsLen = LocalStorage.RecallDate.StCallRewardConfig.iCallRewardNum;
        // Rows are created only here, so tiers added to the config after awake never appear.
        for (var i = 0; i < rewardItemsLen; i++)
        {
            var item = LocalStorage.RecallDate.StCallRewardConfig.astCallReward[i];

            var obj = NGUITools.AddChild(_itemGrid, ItemPrefab);
            var infoItem = obj.GetComponent<RewardInfoItem>();
            infoItem.Init(item);
            _itemList.Add(infoItem);
        }
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);

        foreach (var item in _itemList)
        {
            // Each row compares the current invite count against its own tier.
            item.UpdateReceivedState(LocalStorage.RecallDate.InviteCount);
        }
    }
}
