/*
 * Shows the Tst leaderboard window using the rank data held in LocalStorage.TstRankInfo. Awake
 * finds the grid, the player's own row and the empty notice by child path. Each ShowWindow fills
 * the global rank rows, the player's own row and the empty notice. Row objects are created from
 * the RankItem prefab on demand and kept in the server list for later openings.
 */
using Apollo;
using Config;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Olympic;
using System.Collections;
using System;
using Lobby.Match;
using Tst;

public class TstRankPanel : UIBaseWindow
{
    public GameObject RankItem;

    private readonly List<TstRankItem> _cityItemList = new List<TstRankItem>();
    private readonly List<TstRankItem> _serverItemList = new List<TstRankItem>();

    private UIGrid _serverRankGrid;
    private UIToggle _tgCity;
    private UIToggle _tgServer;

    private TstRankItem _selfData;
    private UILabel _emptyLabel;

    public override void InitWindowOnAwake()
    {
        // Assigns the window id and the close button object.
        base.InitWindowOnAwake(); windowID = WindowID.WindowID_TstRankPanel;
        _btnClose = transform.Find("CloseSprite").gameObject;

        transform.Find("MatchDetailsSprite/ChallengeTab_PC").gameObject.SetActive(true);
        _serverRankGrid = transform.Find("MatchDetailsSprite/Tab2Details_PC/ScrollView/Grid").GetComponent<UIGrid>();
        _selfData = transform.Find("MatchDetailsSprite/MySelf/TstRankItem").GetComponent<TstRankItem>();
        _emptyLabel = transform.Find("MatchDetailsSprite/Empty/Label").GetComponent<UILabel>();
    }
    public override void InitWindowData()
    {
        this.windowData.AniType = UIWindowAnimationType.TwScale;
    }

    /// <summary>
    /// Each new row is parented to the server grid and appended to _serverItemList, so its list
    /// index matches the order in which it was added.
    /// </summary>
    private void AddItem(bool bCity)
    {
        GameObject itemGo = NGUITools.AddChild(_serverRankGrid.gameObject, RankItem);
        _serverItemList.Add(itemGo.GetComponent<TstRankItem>());
    }

    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);

        // Rows are filled before the empty notice is set, and both read the same rank count.
        CoroutineManager.StartCoroutine(InitRankData());
        UpdateSelfData();
        ShowEmpty();
    }

    private IEnumerator InitRankData()
    {
        // Rows are reused across openings and only added when needed; surplus rows from a longer
        // earlier list are hidden.
        for (int i = 0; i < LocalStorage.TstRankInfo.nGlobalRankNum; i++)
        {
            var rankInfo = LocalStorage.TstRankInfo.astGlobalRank[i];
            if (i >= _serverItemList.Count)
            {
                AddItem(false);
            }
            _serverItemList[i].Init(rankInfo);
            _serverItemList[i].gameObject.SetActive(true);
        }
        // Example: 10 rows from an earlier opening and 6 entries now leave rows 6 to 9 hidden.
        for (int i = LocalStorage.TstRankInfo.nGlobalRankNum; i < _serverItemList.Count; i++)
        {
            _serverItemList[i].gameObject.SetActive(false);
        }

        // Lays the grid out immediately after all rows are set.
        _serverRankGrid.Reposition();

        yield break;
    }

    private void UpdateSelfData()
    {
        _selfData.InitSelf();
    }

    private void ShowEmpty()
    {
        // Checks the current rank count, so the empty notice shows whenever there are no entries.
        _emptyLabel.transform.parent.gameObject.SetActive(LocalStorage.TstRankInfo.nGlobalRankNum <= 0);
        _emptyLabel.text = @"暂无排行榜数据";
    }

    private void OnDestroy()
    {
        // Drops only the row references held by the panel.
        _cityItemList.Clear();
        _serverItemList.Clear();
    }
}
