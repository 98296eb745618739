/*
 * Holds the scene-selection window. It keeps a pool of RoomItem cards, preloaded with five and
 * grown on demand, and refills them from the IOSPrivateConfig scene list for the chosen tab. It
 * also picks the best-fitting scene for the player's beans to highlight a card or quick-enter.
 * Online-count updates are fanned out to the cards. A diamond purchase started from a card resumes
 * here: the card stores a WaitEnterScene, the buy-success event triggers a diamond refresh, and
 * the refresh then runs the exchange and scene entry. ExchangeItemAndEnterScene is shared by that
 * path and by the card's direct exchange path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Lobby.Match;

public class SelectScenePanel : UIBaseWindow
{
    /// <summary>
    /// The number of cards created up front. It is also the threshold for the wider grid offset in
    /// InitItems.
    /// </summary>
    private const int ItemCount = 5;
    
    GameObject _xuanchangObj;
    GameObject _xuanchangTabObj;
    GameObject _roomItemPrefab;

    UIToggle _chaoDiTab;
    UIToggle _lianDaTab;
    UIToggle _510KTab;
    GameObject _xuanWanFaToMatchBtn;

    GameObject _quickGameButton;

    /// <summary>
    /// Cards are reused across tabs and never removed. Surplus cards are only deactivated.
    /// </summary>
    List<RoomItem> _roomItems = new List<RoomItem>(ItemCount);

    Vector3 _scrollViewPosStart;
    UIGrid _itemGrid;
    UIScrollView _roomScrollView;

    /// <summary>
    /// Pending purchase-then-enter request, set by a RoomItem before buying diamonds.
    /// OnDiamondChanged and OnDestroy clear it, and a card click resets it.
    /// </summary>
    public WaitEnterScene WEnterScene;

    /// <summary>
    /// Finds the widgets, loads the Room prefab and creates the initial cards. It wires the tab,
    /// match and quick-game buttons and subscribes to online-count and diamond-purchase events,
    /// which OnDestroy removes. The scroll view's starting position is recorded so ShowWindow can
    /// restore it.
    /// </summary>
    public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		windowID = WindowID.WindowID_SelectScene;

        _xuanchangObj = transform.Find("XuanChang").gameObject;
        _xuanchangTabObj = transform.Find("XuanChangTab").gameObject;
        _itemGrid = transform.Find("RoomScrollView/Grid").GetComponent<UIGrid>();
        _roomScrollView = transform.Find("RoomScrollView").GetComponent<UIScrollView>();
        _roomItemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Room") as GameObject;
        // Cards are created before tabs are wired, so _itemGrid and _roomItemPrefab must be
        // assigned first.
        for (int i = 0; i < ItemCount; ++i)
        {
            AddItem();
        }

        _chaoDiTab = transform.Find("XuanChangTab/ChaoDiTab").GetComponent<UIToggle>();
        _lianDaTab = transform.Find("XuanChangTab/LianDaTab").GetComponent<UIToggle>();
        _510KTab = transform.Find("XuanChangTab/510KTab").GetComponent<UIToggle>();
        UIBtnListener.Get(_chaoDiTab.gameObject).SetClickListener(OnTabClick, XuanchangTabType.XTT_Chaodi);
        UIBtnListener.Get(_lianDaTab.gameObject).SetClickListener(OnTabClick, XuanchangTabType.XTT_Lianda);
        UIBtnListener.Get(_510KTab.gameObject).SetClickListener(OnTabClick, XuanchangTabType.XTT_510K);

        SceneOnlineNum.OnOnlineNumberUpdate += OnOnlineNumRefreshed;
        EventCenter.AddEventHandler(EventID.Event_BuyDiamondSucceed, OnBuyDiamondSucceed);

        _xuanWanFaToMatchBtn = transform.Find("ToMatchBtn").gameObject;
        UIEventListener.Get(_xuanWanFaToMatchBtn).onClick = EnterXuanWanFaToMatch;

		_quickGameButton = transform.Find("QuickGamePanel/QuickGameButton").gameObject;
		UIEventListener.Get(_quickGameButton).onClick = OnQuickGameButtonClicked;

        _scrollViewPosStart = _roomScrollView.transform.localPosition;
	}

	public override void InitWindowData()
	{
		windowData.AniType = UIWindowAnimationType.None;
        windowData.ColliderMode = UIWindowColliderMode.None;
	}

    /// <summary>
    /// The tab type travels as the first extra parameter registered with SetClickListener.
    /// </summary>
    void OnTabClick(GameObject go, params object[] param)
    {
        XuanchangTabType tabType = (XuanchangTabType)param[0];
        InitItems(tabType);
    }

	/// <summary>
	/// Expects data[0] to be a boxed uint tab type. Unboxing another numeric type such as int
	/// throws InvalidCastException. With no data the window opens without refreshing its cards.
	/// </summary>
	public override void ShowWindow(params object[] data)
	{
		base.ShowWindow(data);
		if (data.Length == 0 ){
			return ;
		}

        var config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        // A config value of "0" hides the match button. Nothing here shows it again.
        if (config.XuanWanFaToMatch == "0")
        {
            _xuanWanFaToMatchBtn.SetActive(false);
        }

        // Resets both the panel position and its clip offset, so the list opens scrolled to the
        // start; resetting only one would leave the content shifted.
        _roomScrollView.transform.localPosition = _scrollViewPosStart;
        _roomScrollView.transform.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        
        uint tabType = (uint)data[0];

        // Tab type 0 shows the single-field layout, and any other value shows the tab strip.
        _xuanchangObj.SetActive(tabType == 0);
        _xuanchangTabObj.SetActive(tabType != 0);

        InitItems((XuanchangTabType)tabType);
    }

    /// <summary>
    /// Refreshes online counts, records the tab as the current scene type for quick match, and
    /// syncs the three toggles. It then collects the config entries for this tab and places each in
    /// the card slot matching its Index.
    /// </summary>
    private void InitItems(XuanchangTabType tabType)
    {
        GameManager.GetTsdkManager().UpdateOnlineNumber();
        Singleton<UIEventManager>.Instance.currentDisplayingSceneType = (uint)tabType;
        _chaoDiTab.Set(tabType == XuanchangTabType.XTT_Chaodi);
        _lianDaTab.Set(tabType == XuanchangTabType.XTT_Lianda);
        _510KTab.Set(tabType == XuanchangTabType.XTT_510K);

        var config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        IEnumerator it = null;
        //下发配置
        var lvlList = new List<NewSceneDetailItem>();
        if (config.NewSceneDetailList != null)
        {
            it = config.NewSceneDetailList.GetEnumerator();
            while (it.MoveNext())
            {
                NewSceneDetailItem nsdItem = it.Current as NewSceneDetailItem;
                if (nsdItem == null)
                {
                    continue;
                }

                // FieldType must equal the numeric tab type for the entry to appear.
                if (nsdItem.FieldType != (uint)tabType)
                {
                    continue;
                }

                // The version window applies only when both bounds are set: the current version
                // must be at least MinVersion and below MaxVersion.
                if (!string.IsNullOrEmpty(nsdItem.MinVersion) && !string.IsNullOrEmpty(nsdItem.MaxVersion)
                    && (Ver0.Current < new Ver0(nsdItem.MinVersion) || Ver0.Current >= new Ver0(nsdItem.MaxVersion)))
                {
                    continue;
                }

                lvlList.Add(nsdItem);
            }
        }
        // Works out the highlighted scene before the cards are filled, so each card knows whether
        // it is the best one.
        uint bestId = GetBestSceneID(lvlList);

        int i = 0;
        // Slot i shows the entry whose Index equals i, and the list is searched again for each
        // slot. Indexes must therefore run from 0 to count-1: an entry with a larger Index is
        // never shown, and a slot with no match is hidden.
        for (; i < lvlList.Count; ++i)
        {
            if (i >= _roomItems.Count)
            {
                AddItem();
            }
            NewSceneDetailItem nsdItem = null;
            it = lvlList.GetEnumerator();
            while (it.MoveNext())
            {
                var nsdTemp = it.Current as NewSceneDetailItem;
                if (nsdTemp.Index == i)
                {
                    nsdItem = nsdTemp;
                    break;
                }
            }
            if (nsdItem == null)
            {
                _roomItems[i].gameObject.SetActive(false);
            }
            else
            {
                _roomItems[i].gameObject.SetActive(true);
                _roomItems[i].InitTerminalItem(this, i, nsdItem, tabType, bestId == nsdItem.SceneID);
            }
        }
        // Hides pooled cards beyond the current list, such as those left from a longer tab.
        for (int j = i; j < _roomItems.Count; ++j)
        {
            _roomItems[j].gameObject.SetActive(false);
        }

        // With five or more entries the grid starts further left; fewer entries use a smaller
        // offset.
        if (lvlList.Count >= ItemCount)
        {
            _itemGrid.transform.localPosition = new Vector3(-444, -22, 0);
        }
        else
        {
            _itemGrid.transform.localPosition = new Vector3(-396, -22, 0);
        }
        _itemGrid.Reposition();
    }

    /// <summary>
    /// Quick-enters the best scene for the tab last shown by InitItems. It does nothing when the
    /// SDK manager is missing, the tab has no entries, or no scene fits. On the 510K tab, or when
    /// Coin is unknown, no scene is chosen and only a failure is logged.
    /// </summary>
    public void OnQuickGameButtonClicked(GameObject btnGo)
    {
        Logger.Log("OnQuickGameButtonClicked");
        if (GameManager.GetTsdkManager() == null)
        {
            return;
        }
        Logger.Log("Marlow field = "+ Singleton<UIEventManager>.Instance.currentDisplayingSceneType);
        var config = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        IEnumerator it = null;
        //下发配置
        var lvlList = new List<NewSceneDetailItem>();
        if (config.NewSceneDetailList != null)
        {
            it = config.NewSceneDetailList.GetEnumerator();
            while (it.MoveNext())
            {
                NewSceneDetailItem nsdItem = it.Current as NewSceneDetailItem;
                // Unlike InitItems, this filter checks only the field type, not the version window
                // or null entries.
                if (nsdItem.FieldType != Singleton<UIEventManager>.Instance.currentDisplayingSceneType)
                {
                    continue;
                }
                lvlList.Add(nsdItem);
            }
        }
        if (lvlList.Count <= 0)
        {
            Logger.Log("Bad Configuration!!!!!!!Quick enter FAILED");
            return;
        }

        // 65535 is the "no scene" value that GetBestSceneID also returns.
        uint bestSceneid = 65535;
        if (LocalStorage.Coin != null && Singleton<UIEventManager>.Instance.currentDisplayingSceneType != (uint)XuanchangTabType.XTT_510K)
        {
            bestSceneid = GetBestSceneID(lvlList);
            if (bestSceneid == 65535)
            {
                return;
            }
        }

        if (bestSceneid != 65535)
        {
            // Marks the entry as a quick game before entering.
            LocalStorage.IsQuickGame = true;
            QuickEnterGame.Enter(bestSceneid);
        }
        else
        {
            Logger.Log("Bad Configuration!!!!!!!Quick enter FAILED by Invalid SceneID");
        }
    }
    /// <summary>
    /// Scans in list order and returns the first scene where RecommendMinBean &lt; Coin &lt;=
    /// RecommendMaxBean, with -1 as no upper limit. Failing that, it returns the scene with the
    /// lowest minimum when 0 &lt;= Coin &lt;= that minimum, and otherwise 65535. Example: A (0 to
    /// 5000) and B (3000 to unbounded): Coin 4000 picks A, since the first match wins over a better
    /// fit, and Coin 0 matches neither but falls back to A.
    /// </summary>
    public uint GetBestSceneID(List<NewSceneDetailItem> lvlList)
    {
        uint sceneId = 65535;
        int CurrBestMin = int.MaxValue;
        uint MinBeanId = sceneId;

        IEnumerator it = lvlList.GetEnumerator();
        while (it.MoveNext())
        {
            NewSceneDetailItem nsdItem = (NewSceneDetailItem)it.Current;
            int min = nsdItem.RecommendMinBean;
            int max = nsdItem.RecommendMaxBean;

            // The lowest minimum is tracked only up to the point of an early break. After a match
            // it is not needed.
            if (min < CurrBestMin)
            {
                CurrBestMin = min;
                MinBeanId = nsdItem.SceneID;
            }

            // A -1 maximum becomes long.MaxValue, so any coin count passes the upper check.
            long _ciel = max != -1 ? max : long.MaxValue;
            Logger.Log("Marlow _ciel = " + _ciel.ToString());
            if (LocalStorage.Coin != null && LocalStorage.Coin <= _ciel)
            {
                if (LocalStorage.Coin != null && LocalStorage.Coin > min)
                {
                    sceneId = nsdItem.SceneID;
                    break;
                }
            }
        }

        // The fallback covers players at or below the cheapest scene's recommended minimum,
        // including exactly 0 beans.
        if (sceneId == 65535)
        {
            if (LocalStorage.Coin != null && LocalStorage.Coin <= CurrBestMin)
            {
                if (LocalStorage.Coin != null && LocalStorage.Coin >= 0)
                {
                    sceneId = MinBeanId;
                }
            }
        }
        return sceneId;
    }

    /// <summary>
    /// Sets the match lobby to challenge mode before switching there.
    /// </summary>
    public void EnterXuanWanFaToMatch(GameObject btnGo)
    {
        MatchLobbyPanel.Type = MatchType.Challenge;

        Singleton<UIEventManager>.Instance.XuanWanFa_ToMatch();
    }

    /// <summary>
    /// Creates a card under the grid and attaches a new RoomItem. Awake resolves its child widgets,
    /// so the prefab must contain the paths RoomItem expects.
    /// </summary>
    void AddItem()
    {
        GameObject obj = NGUITools.AddChild(_itemGrid.gameObject, _roomItemPrefab);
        _roomItems.Add(obj.AddComponent<RoomItem>());
    }

    /// <summary>
    /// Every card receives every update, and each card filters by its own scene ID.
    /// </summary>
    void OnOnlineNumRefreshed(uint sceneId, int onlineNum)
    {
        for (int i = 0; i < _roomItems.Count; ++i)
        {
            _roomItems[i].SetOnline(sceneId, onlineNum);
        }
    }

    /// <summary>
    /// Ignores purchases that no room card started. Otherwise it waits for a fresh diamond count
    /// before exchanging, so the exchange sees the new balance.
    /// </summary>
    void OnBuyDiamondSucceed(params object[] e)
    {
        if (WEnterScene == null)
            return;

        LocalStorage.DiamondChanged += OnDiamondChanged;
        CGIManager.GetDiamondNumber();
    }

    /// <summary>
    /// One-shot handler: it unsubscribes first, so later diamond changes do not repeat the
    /// exchange. It then clears the pending request after using it.
    /// </summary>
    void OnDiamondChanged()
    {
        LocalStorage.DiamondChanged -= OnDiamondChanged;
        ExchangeItemAndEnterScene(WEnterScene.SceneId, WEnterScene.ProductID, WEnterScene.Price);
        WEnterScene = null;
    }

    /// <summary>
    /// Removes the event handlers added in InitWindowOnAwake and drops any pending request.
    /// </summary>
    void OnDestroy()
    {
        SceneOnlineNum.OnOnlineNumberUpdate -= OnOnlineNumRefreshed;
        EventCenter.RemoveEventHandler(EventID.Event_BuyDiamondSucceed, OnBuyDiamondSucceed);
        WEnterScene = null;
    }

    /// <summary>
    /// Returns the item at the zero-based position shopItemIndex among the active "coin" goods, or
    /// null when the set is shorter.
    /// </summary>
    public static GoodsItem GetGoodsItemByIndex(uint shopItemIndex)
    {
        var config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
        var rechargeables = config.GetActiveItemSet("coin");
        int i = 0;
        foreach (var item in rechargeables)
        {
            if (shopItemIndex == i)
            {
                return item;
            }
            ++i;
        }
        return null;
    }

    /// <summary>
    /// Returns the first active coin goods whose Number is at least minbean, or null. Each Number
    /// is parsed as a long, so a non-numeric value throws.
    /// </summary>
    public static GoodsItem GetGoodsItemBySceneMinbean(int minbean)
    {
        var config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
        var rechargeables = config.GetActiveItemSet("coin");
        return rechargeables.FirstOrDefault(val => long.Parse(val.Number) >= minbean);
    }

    /// <summary>
    /// Requires a logged-in account; without one it shows the token-expired alert and stops. Both
    /// branches enter the scene only from the exchange success callback.
    /// </summary>
    public void ExchangeItemAndEnterScene(uint sceneId, string productID, string price)
    {
		var account = LoginManager.GetAccountInfo();
		if (account == null)
		{
			Alert.ShowLoginTokenExpiredAlert();
			return;
		}
        Logger.Log("ExchangeItemAndEnterScene  sceneId = {0} productID = {1} price = {2}", sceneId, productID,price);

        var brokeShop = (BrokeShop)UIManager.GetInstance().GetGameWindow(WindowID.WindiwID_BrokeShop);
        // The broke shop window's current store type decides the route. The window is fetched and
        // cast without a null check, so it must already exist.
        if (brokeShop.SType == StoreNew.StoreType.BROKE_SHOP)
        {
            brokeShop.CheckExchangeItem(() =>
            {
                QuickEnterGame.Enter(sceneId);
            });
        }
        else
        {
            // The normal-shop route sends a query string with the access token, pf key, pf, pay
            // token and goods index. The buy count is fixed at 1.
            string param = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}",
                                                    account.GetToken(Apollo.ApolloTokenType.Access).Value, account.PfKey, account.Pf, Helper.GetPayToken(account), productID, 1);
            StoreNew.CheckExchangeItem(StoreNew.StoreType.NORMAL_SHOP, param, price, () =>
            {
                QuickEnterGame.Enter(sceneId);
            });
        }
    }
}
