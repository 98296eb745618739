/*
 * Shows the in-match ranking popup. ShowWindow sends a new rank request and then at once draws
 * whatever LocalStorage.MatchRankData already holds, or a placeholder when it holds nothing. Rows
 * come from a pool in _playerItemList: they are created only as needed, and all of them are hidden
 * before the visible ones are filled again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InMatchGameRankPanel : UIBaseWindow
{
    public GameObject InGameRankItem;
    private  UIGrid _playerRankGrid;
    private UILabel _emptyLabel;
    private UIButton _mask;
    private UIScrollView _scrollView;
    private readonly List<InMatchGameRankItem> _playerItemList = new List<InMatchGameRankItem>();

    public override void InitWindowOnAwake()
    {
        if (InGameRankItem == null)
        {
            // The row prefab is loaded from resources only when none was assigned in the
            // Inspector.
            InGameRankItem = GameManager.GetResManager().LoadResource("Prefabs/Match/MatchInGameRankItem") as GameObject;
        }

        base.InitWindowOnAwake();
        windowID = WindowID.WIndowID_InMatchGameRankPanel;
        _btnClose = transform.Find("CloseSprite").gameObject;
        _emptyLabel = transform.Find("MatchDetailsSprite/Empty/Label").GetComponent<UILabel>();
        _scrollView = transform.Find("MatchDetailsSprite/Tab1Details/ScrollView").GetComponent<UIScrollView>();
        _playerRankGrid = transform.Find("MatchDetailsSprite/Tab1Details/ScrollView/Grid").GetComponent<UIGrid>();
        _mask = transform.Find("Mask").GetComponent<UIButton>();
        // Clicking the mask closes the popup.
        _mask.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            HideWindow();
        }));
    }

    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.TwScale;
    }

    public override void ShowWindow(params object[] data)
    {
        // The request is sent before the cached data is drawn, so this call does not wait for its
        // reply.
        ChallengeMatchRequest.ReqMatchRank();

        base.ShowWindow(data);
        // The value is nullable; null means nothing is stored yet and shows the empty placeholder.
        RenviNor.RspMatchRankData? eliRankInfo = LocalStorage.MatchRankData;
        if (eliRankInfo == null)
        {
            ShowEmpty(true);
        }
        else
        {
            RenviNor.RspMatchRankData infoRank = eliRankInfo.Value;
            InitRank(infoRank);
            ShowEmpty(false);
        }
    }

    public override void HideWindow(System.Action action = null)
    {
        base.HideWindow(action);
    }

    private void InitRank(RenviNor.RspMatchRankData infoRank)
    {
        Logger.Log("[InitRank] InGame, infoRank.nResultID = {0}, iPlayerNum = {1}", infoRank.nResultID, infoRank.iPlayerNum);

        ResetItems();
        // The row count is limited both by iPlayerNum and by CompetitionGameUI.totalPeople: with
        // 30 players and a limit of 20, only 20 rows are shown.
        for (int i = 0; i < infoRank.iPlayerNum && i < CompetitionGameUI.totalPeople; i++)
        {
            RenviNor.RspMatchPlayerRankInfo info = infoRank.playerData[i];
            // Since i grows by one and the pool grows by at most one per pass, index i is always
            // valid after this check.
            if (i >= _playerItemList.Count)
            {
                AddRankItem();
            }

            _playerItemList[i].Init(info);
            _playerItemList[i].gameObject.SetActive(true);
        }
        _playerRankGrid.Reposition();
        _scrollView.ResetPosition();
    }

    private void AddRankItem()
    {
        GameObject subItem = NGUITools.AddChild(_playerRankGrid.gameObject, InGameRankItem);
        // The row component is added at runtime rather than taken from the prefab.
        _playerItemList.Add(subItem.AddComponent<InMatchGameRankItem>());
    }

    // 处理列表为空的情况
    private void ShowEmpty(bool isEmpty)
    {
        // This switches the label's parent container on or off, not just the label.
        _emptyLabel.transform.parent.gameObject.SetActive(isEmpty);
        _emptyLabel.text = "暂无排行榜数据";
    }

    private void ResetItems()
    {
        for (int i = 0; i < _playerItemList.Count; i++)
        {
            _playerItemList[i].gameObject.SetActive(false);
        }
    }

    private void OnDestory()
    {
        _playerItemList.Clear();
    }
}
