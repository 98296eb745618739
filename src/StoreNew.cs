/*
 * Runs a tabbed store window. On show it refreshes the coin and diamond labels, shows or hides the
 * exchange tab, loads scene-skin goods, and selects a tab from the show data. Selecting a tab
 * casts the toggle's index to GoodsType and then does one of three things: it fills the pooled
 * item and row objects from store config in SetItems, it builds an exchange panel that reuses the
 * same grid and row list, or it shows the scene-skin panel once bag data has been refreshed. Buy
 * buttons build an account query string, ask for confirmation, check the local balance and send a
 * CGI request. The JSON "ret" in the reply selects success, login-expired, low-balance or generic
 * error handling. Listeners registered in OnEnable and removed in OnDisable re-run SetItems,
 * RefreshItems, the balance labels and the red dot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Store
/// </summary>
public class StoreNew : UIBaseWindow
{

    /// <summary>
    /// 商品类型
    /// </summary>
    public enum GoodsType
    {
        /// <summary>
        /// UISelectTab casts a toggle's position in toggleList to this enum, so the toggles must be
        /// listed in this order: coin 0, diamond 1, tools 2, exchange 3, sceneSkin 4. SelectTab(1)
        /// therefore opens diamonds and SelectTab(3, id) opens exchange. The member names are also
        /// used as text: SetItems asks config for the item set named by m_chooseType.ToString(),
        /// and SetItemMpType compares item types against "diamond".
        /// </summary>
        coin,
        diamond,
        tools,
        exchange,
        sceneSkin
    };

    /// <summary>
    /// 商城类型
    /// </summary>
    public enum StoreType
    {
        /// <summary>
        /// Passed through ExchangeItem to CheckExchangeItem. After a successful BROKE_SHOP purchase
        /// the broke-shop config is requested again; NORMAL_SHOP triggers no follow-up.
        /// </summary>
        NORMAL_SHOP = 1,
        BROKE_SHOP = 2,
    };

    /// <summary>
    /// 信息
    /// </summary>
    public enum StoreMessage
    {
        /// <summary>
        /// 购买了道具
        /// </summary>
        BuyTools,
        End
    };

    #region 组件成员

    /// <summary>
    /// 商品格子
    /// </summary>
    public GameObject goodsGrid;

    /// <summary>
    /// 商品每行的父格子
    /// </summary>
    public GameObject lineGrid;

    ///菜单按钮列表
    public List<UIToggle> toggleList = new List<UIToggle>();

    /// <summary>
    /// 商品预制体
    /// </summary>
    public GameObject goodItemPrefeb;

    /// <summary>
    /// 商品每行的父格子
    /// </summary>
    public GameObject goodLinePrefeb;

    /// <summary>
    /// 游戏内皮肤购买/使用提示框
    /// </summary>
    public GameObject SkinPrompt;

    /// <summary>
    /// 欢乐豆和钻石背景
    /// </summary>
    public GameObject word;

    /// <summary>
    /// 欢乐豆数
    /// </summary>
    public UILabel coinLabel;

    /// <summary>
    /// 钻石数
    /// </summary>
    public UILabel diamondLabel;

    /// <summary>
    /// 欢乐豆页
    /// </summary>
    public UIToggle coinTab;

    /// <summary>
    /// 钻石页
    /// </summary>
    public UIToggle diamondTab;

    /// <summary>
    /// 道具页
    /// </summary>
    public UIToggle toolsTab;

    /// <summary>
    /// 兑换页
    /// </summary>
    public UIToggle exchangeTab;

    /// <summary>
    /// 我的背包按钮
    /// </summary>
    public UIButton myBagButton;

    /// <summary>
    /// 场景皮肤页
    /// </summary>
    public UIToggle sceneSkinTab;

    /// <summary>
    /// 底部栏
    /// </summary>
    public GameObject storeBottomBar;

    /// <summary>
    /// 绳子
    /// </summary>
    public GameObject rope;

    /// <summary>
    /// 绳子(右对齐)
    /// </summary>
    public GameObject rope_Right;

    /// <summary>
    /// 场景皮肤Icon
    /// </summary>
    public UISprite sceneSkinTabSelected;

    #endregion

    /// <summary>
    /// Non-null only while the exchange panel exists. ExchangeTabCreateDelayed creates it only when
    /// it is null, and ExchangeTabDestroy destroys its GameObject and sets it back to null. This
    /// check is what stops a second panel from being created.
    /// </summary>
    private ValviDor.Exchange.ExchangeInterfaceInStore exchangePanel;//兑换
    /// <summary>
    /// The current tab, set from the toggle index in UISelectTab. SetItems uses it to choose goods,
    /// ShowService uses it to choose the help URL, and CheckExchangeItemTools reads it when the
    /// reply arrives to choose the success prompt.
    /// </summary>
    private GoodsType m_chooseType = GoodsType.coin;//类型(欢乐豆)
    /// <summary>
    /// Pool of item GameObjects under goodsGrid. InitWindowOnAwake prefills it with
    /// InitMaxItemCount inactive objects, and SetItems grows it when a type has more goods. Items
    /// are deactivated, never removed, so slot i is reused across tab switches.
    /// </summary>
    private List<GameObject> m_ItemsList = new List<GameObject>();//商品物件
    /// <summary>
    /// Pool of row background objects under lineGrid. The same list instance is handed to the
    /// exchange panel, so rows that either side creates or activates are visible to the other.
    /// </summary>
    private List<GameObject> _lineList = new List<GameObject>();//商品行物件
    private List<GameObject> m_SceneSkinItem = new List<GameObject>();
    /// <summary>
    /// Counts the items activated in the current SetItems pass. During the pass it is also the
    /// index of the next pool slot to fill, and afterwards it marks where the inactive tail of the
    /// pool begins.
    /// </summary>
    private int m_goodsCount = 0;//商品数量
    /// <summary>
    /// Starts with an empty delegate, so raising BuyTools with no subscriber does not throw a null
    /// reference.
    /// </summary>
    public event Action<StoreMessage> OnStoreMessage = delegate { };//商店消息
    
    /// <summary>
    /// Records whether the last network event reported being offline. The tab is rebuilt only on a
    /// change from offline to online, not on every online event.
    /// </summary>
    bool m_bConnect = true;

    //场景皮肤
    /// <summary>
    /// 客服
    /// </summary>
    private GameObject _service;

    /// <summary>
    /// 5个按钮容器
    /// </summary>
    private UIGrid _btnGrid;

    /// <summary>
    /// 底部tog 容器
    /// </summary>
    private UIGrid _storeBottomBarGrid;

    /// <summary>
    /// 游戏皮肤的ScrollView
    /// </summary>
    public GameObject normalScrollView;

    /// <summary>
    /// 皮肤的ScrollView
    /// </summary>
    public GameObject sceneSkinScrollView;

    /// <summary>
    /// 场景皮肤面板
    /// </summary>
    public GameObject sceneSkinPanel;
    /// <summary>
    /// 场景皮肤预览图片
    /// </summary>
    public GameObject sceneSkinTexure;
    /// <summary>
    /// 购买场景皮肤按钮
    /// </summary>
    public GameObject btn_skinPay;
    /// <summary>
    /// 使用皮肤的按钮
    /// </summary>
    public GameObject btn_skinState;
    /// <summary>
    /// 使用中的提示
    /// </summary>
    public GameObject tip_skinUsing;
    /// <summary>
    /// 场景皮肤价格
    /// </summary>
    public GameObject sceneSkinPrice;
    /// <summary>
    /// Shown or hidden by RedDotStateUpdate whenever bag data refreshes and when the window is
    /// shown.
    /// </summary>
    public GameObject exchangeRedDot;

    /// <summary>
    /// 当前选中的皮肤物品
    /// </summary>
    private GoodsItem currentSelectSkin;

    /// <summary>
    /// The toggle most recently turned on. OnNetworkChange rebuilds this tab after a reconnect, and
    /// StoreSceneSkinTab reads its index to decide whether the balance background is shown.
    /// </summary>
    private UIToggle currentTog;

    GameObject _skinItemPrefab;

    GameObject _skinGrid;

    /// <summary>
    /// An exchange item to scroll to once the exchange grid exists. SelectTab sets it when opening
    /// tab 3 with an id, and UpdateExchangeScrollView resets it to 0 after scrolling.
    /// </summary>
    private int _exchangeItemId = 0;

    /// <summary>
    /// Loaded from config only while it is empty, then pruned in onRefreshMyBagData to goods whose
    /// mapped item is in the bag's available items. Positions match sceneSkinItems.
    /// </summary>
    private List<GoodsItem> _sceneSkinGoods = new List<GoodsItem>();

    /// <summary>
    /// Pool of skin item components under _skinGrid. Entry i displays _sceneSkinGoods[i]; the pool
    /// grows as needed and is never shrunk.
    /// </summary>
    List<StoreSceneSkinItem> sceneSkinItems = new List<StoreSceneSkinItem>();
    

    #region 继承的方法

    /// <summary>
    /// Runs once when the window awakes. It looks up child objects by fixed names, so those names
    /// must match the prefab hierarchy: Transform.Find returns null for a missing child and the
    /// following .gameObject or GetComponent call then throws. It also applies config to the
    /// service button, loads the skin item prefab, wires the skin pay and use buttons, and prefills
    /// the item pool.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        windowID = WindowID.WindowID_Shop;

        _btnClose = transform.Find("Close Button").gameObject;
        _service = transform.Find("Service").gameObject;
        _btnGrid = transform.Find("btnGrid").GetComponent<UIGrid>();
        _storeBottomBarGrid = transform.Find("StoreBottomBar").GetComponent<UIGrid>();
        IOSPrivateConfig privateConfig = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        // With no StoreService section in config, the service button keeps whatever active state
        // the prefab gives it.
        if (privateConfig.StoreService != null)
            _service.SetActive(privateConfig.StoreService.Enabled);

        _skinItemPrefab = GameManager.GetResManager().LoadResource("Prefabs/Goods SceneSkin Item") as GameObject;
        _skinGrid = sceneSkinScrollView.transform.FindChild("Goods Grid").gameObject;

        //进行支付
        UIEventListener.Get(btn_skinPay).onClick = delegate (GameObject go)
        {
            // A pay type of "happydou" selects the bean endpoint; any other value selects the
            // diamond endpoint.
            string path = currentSelectSkin.PayType == "happydou" ? "MobilePay_BuyItemByBean" : "MobilePay_BuyItemByDiamond";
            string url = "/cgi-bin/CommonMobileCGI/" + path;
            Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo();
            // Without account info no request is built. The user sees the login-expired alert and
            // the click ends here.
            if (accountInfo == null)
            {
                Alert.ShowLoginTokenExpiredAlert();
                return;
            }

            // The token, platform key, platform and pay token come from the current account. The
            // goods index identifies the skin, and the buy count is always 1.
            string arguments = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}",
                accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value,
                accountInfo.PfKey,
                accountInfo.Pf,
                Helper.GetPayToken(accountInfo),
                currentSelectSkin.GoodIndex,
                1);

            // MapItemId must be numeric or int.Parse throws. A bag count of 0 means the skin is
            // not owned, so isFind is true and the success prompt says "bought". An owned skin
            // gives false, which leads to the "renewed" wording.
            int itemId = int.Parse(currentSelectSkin.MapItemId);
            MyBag.Item myitem = MyBag.Data.Get(itemId);
            bool isFind = myitem.Count == 0;

            // The skin name goes into the confirmation text; the tools buttons in SetItems pass an
            // empty name.
            ExchangeItemTools(url, arguments, currentSelectSkin.Price, currentSelectSkin.Name, currentSelectSkin.PayType, isFind);
        };

        //使用场景皮肤
        EventDelegate.Set(btn_skinState.GetComponent<UIButton>().onClick, delegate
        {
            // Passing true shows the timed "applied" prompt after the skin is switched.
            SceneSkinUsingClick(true);
        });


        // Prefills InitMaxItemCount (10) inactive items so that the first SetItems for a small
        // category reuses them instead of creating new ones.
        for (int i = 0; i < InitMaxItemCount; i++)
        {
            m_ItemsList.Add(CreateItem());
            m_ItemsList[i].SetActive(false);
        }
    }

    /// <summary>
    /// The window opens without a transition animation.
    /// </summary>
    public override void InitWindowData()
    {
        windowData.AniType = UIWindowAnimationType.None;
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    public override void ShowWindow(object[] data)
    {
        base.ShowWindow(data);
        // The red dot and balance labels are updated on every show, not only when their change
        // events fire.
        RedDotStateUpdate();

        FlushCoinAndDiamond();
        HideSkinPrompt();
        // Available.Is() decides whether the exchange tab is visible. When it is false,
        // HideExchangeTag also moves the tab bar and changes the skin tab's sprites.
        HideExchangeTag(ValviDor.Exchange.Available.Is());
        
        // Loads the skin goods and requests a bag refresh on each show, so the skin panel is ready
        // whichever tab opens.
        StoreSceneSkinTab();

        if (data != null && data.Length > 0)
        {
            // data[0] is the tab index and the optional data[1] is an exchange item id. Both are
            // unboxed with (int), so callers must pass boxed ints; another numeric type throws
            // InvalidCastException. For example, ShowWindow(WindowID_Shop, 1) in CheckExchangeItem
            // opens the diamond tab.
            SelectTab((int)data[0], data.Length <= 1 ? 0 : (int)data[1]);
        }
        else
        {
            // With no data the coin tab (index 0) is selected.
            SelectTab(0, 0);
        }
    }

    public override void ShowFinish()
    {
        // Calls StoreSceneSkinTab a second time after the show finishes, which sends another bag
        // refresh request and rebuilds the skin list again.
        StoreSceneSkinTab();
    }

    /// <summary>
    /// Handles network-change events. arg1[0] must be a boxed int, where 0 means offline and any
    /// other value means connected.
    /// </summary>
    void OnNetworkChange(params object[] arg1)
    {
        Logger.Log("StoreNew OnNetworkChange");
        if (null == arg1)
        {
            Logger.Log("arg1 = null");
            return;
        }

        int netState = (int)arg1[0];
        Logger.Log("OnNetworkChange =" + netState);
        if (0 == netState)
        {
            m_bConnect = false;
        }
        else //has net
        {
            // Acts only on a change from offline to online. The current tab is rebuilt from
            // scratch: the exchange panel is destroyed, the bottom bar and items are hidden, and
            // UISelectTab runs again. UISelectTab does nothing unless currentTog is still on.
            if (!m_bConnect)
            {
                m_bConnect = true;
                //第二次请求数据
                if (null != currentTog)
                {
                    Logger.Log("CurrentTog is not Null!!");
                    ExchangeTabDestroy();
                    StoreTabsDisable();
                    UISelectTab(currentTog);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// True shows the exchange tab and re-lays out the tab buttons. False hides the tab, switches
    /// to the other rope, changes the skin tab's sprite names and moves the bottom bar and button
    /// grid to a fixed position.
    /// </summary>
    private void HideExchangeTag(bool showExchange)
    {
        if (showExchange)
        {
            exchangeTab.gameObject.SetActive(showExchange);
            exchangeTab.activeSprite.gameObject.SetActive(showExchange);
            // Reposition makes the button grid lay out the tab buttons again now that the exchange
            // button is visible.
            _btnGrid.Reposition();
        }
        else
        {
            exchangeTab.gameObject.SetActive(false);
            exchangeTab.activeSprite.gameObject.SetActive(false);
            rope_Right.gameObject.SetActive(false);
            rope.gameObject.SetActive(true);

            sceneSkinTab.GetComponent<UISprite>().spriteName = "tab1";
            sceneSkinTabSelected.GetComponent<UISprite>().spriteName = "tab2dianji";

            // The bottom bar and the button grid are given the same fixed local position so they
            // stay aligned once the exchange tab is gone.
            storeBottomBar.transform.localPosition = new Vector3(-229, 160, 0);
            _btnGrid.transform.localPosition = new Vector3(-229, 160, 0);
            _btnGrid.Reposition();
            _storeBottomBarGrid.Reposition();
        }
    }
    #region 商品

    /// <summary>
    /// Re-applies diamond offers to the visible items when the offer info changes. Inactive pool
    /// slots are skipped because SetItems will set them up again when they are reused.
    /// </summary>
    public void RefreshItems()
    {
        for (int i = 0; i < m_ItemsList.Count; i++)
        {
            GameObject go = m_ItemsList[i];
            if (!go.activeSelf)
                continue;

            ShopsItem item = go.GetComponent<ShopsItem>();

            SetItemMpType(item);
        }
    }

    /// <summary>
    /// Only diamond goods can get an offer. An offer matches when its Num equals price × ShopRate;
    /// for a price of "6" and a rate of 10 the code looks for Num 60. If FirstMpInfo exists, the
    /// Utp list is not checked at all, even when the first offer does not match. In the list the
    /// last match wins. Type ends as 0 (none), 1 (first offer) or 2 (list offer). SetMpInfo is
    /// always called, so items that do not match are reset to type 0. A non-numeric price makes
    /// int.Parse throw.
    /// </summary>
    private void SetItemMpType(ShopsItem item)
    {
        StoreMPInfo mp = null;
        int type = 0;
        if (item.Info.Type == StoreNew.GoodsType.diamond.ToString())
        {
            if (LocalStorage.FirstMpInfo != null)
            {
                if (LocalStorage.FirstMpInfo.Num == (int.Parse(item.Info.Price) * LocalStorage.ShopRate))
                {
                    mp = LocalStorage.FirstMpInfo;
                    type = 1;
                }
            }
            else if (LocalStorage.UtpMpInfo != null && LocalStorage.UtpMpInfo.Count > 0)
            {
                for (int i = 0; i < LocalStorage.UtpMpInfo.Count; i++)
                {
                    if (LocalStorage.UtpMpInfo[i].Num == (int.Parse(item.Info.Price) * LocalStorage.ShopRate))
                    {
                        mp = LocalStorage.UtpMpInfo[i];
                        type = 2;
                    }
                }
            }
        }
        item.SetMpInfo(type, mp, LocalStorage.ShopRate);
    }

    private GameObject CreateItem()
    {
        GameObject go;
        // NGUITools.AddChild parents the new item under goodsGrid. Scale and position are then
        // reset so the grid controls the layout.
        go = NGUITools.AddChild(goodsGrid, goodItemPrefeb);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    //设置商品
    private void SetItems()
    {
        StorePlatformConfig config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
        IOSPrivateConfig silvers = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        word.SetActive(true);
        m_goodsCount = 0;

        // The row count from before this pass, kept so that rows no longer needed can be hidden
        // below.
        int oldLineCount = _lineList.Count;
        foreach (GoodsItem itemData in config.GetActiveItemSet(m_chooseType.ToString()))
        {
            GameObject go;
            // Reuses the pool slot at m_goodsCount, or creates a new item once the pool is used
            // up.
            go = (m_ItemsList.Count <= m_goodsCount) ? CreateItem() : m_ItemsList[m_goodsCount];
            if (go == null)
                continue;

            // A newly created item is appended, so its index in the pool equals m_goodsCount.
            if (m_goodsCount >= m_ItemsList.Count)
                m_ItemsList.Add(go);

            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            // The object is named after the goods index.
            go.name = itemData.GoodIndex;

            ShopsItem item = go.GetComponent<ShopsItem>();
            item.SetInfo(itemData);

            m_goodsCount++;

            // On the diamond tab a purchase is a real-money top-up through GetDiamond, with no
            // confirmation box in this class.
            if (m_chooseType == GoodsType.diamond)
            {
                EventDelegate.Set(item.BuyButton.onClick, delegate ()
                {
                    GetDiamond(itemData);
                });
            }
            else if (itemData.Type == "tools")
            {
                // Goods of type "tools" are bought with beans or diamonds depending on their pay
                // type. The handler goes through ExchangeItemTools and CheckExchangeItemTools.
                EventDelegate.Set(item.BuyButton.onClick, delegate ()
                {
                    string path = itemData.PayType == "happydou" ? "MobilePay_BuyItemByBean" : "MobilePay_BuyItemByDiamond";
                    string url = "/cgi-bin/CommonMobileCGI/" + path;
                    Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo();
                    if (accountInfo == null)
                    {
                        Alert.ShowLoginTokenExpiredAlert();
                        return;
                    }

                    string arguments = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}",
                        accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value,
                        accountInfo.PfKey,
                        accountInfo.Pf,
                        Helper.GetPayToken(accountInfo),
                        itemData.GoodIndex,
                        1);
                    ExchangeItemTools(url, arguments, item.BuyPrice, string.Empty, itemData.PayType);
                });
            }
            else
            {
                // All remaining goods use the diamond-for-beans exchange with NORMAL_SHOP. The
                // item's displayed buy price and its number appear in the confirmation text.
                EventDelegate.Set(item.BuyButton.onClick, delegate ()
                {
                    Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo();
                    if (accountInfo == null)
                    {
                        Alert.ShowLoginTokenExpiredAlert();
                        return;
                    }

                    string arguments = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}",
                        accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value,
                        accountInfo.PfKey,
                        accountInfo.Pf,
                        Helper.GetPayToken(accountInfo),
                        itemData.GoodIndex,
                        1);

                    ExchangeItem(StoreType.NORMAL_SHOP, arguments, item.BuyPrice, itemData.Number);
                });
            }

            // Broke-shop pricing applies when the config flag is "1", the goods are not diamonds
            // and a broke-shop config exists. A broke-shop entry whose productNum equals the goods
            // number marks the item as broken and replaces its click handler, because
            // EventDelegate.Set overwrites the handler set above. If several entries match, the
            // last one wins.
            if (silvers.NormalShopEnabled == "1" && itemData.Type != "diamond"
                && LocalStorage.LocalBrokeShopConfig != null)
            {
                BrokeShopItem[] brokeShopSet = LocalStorage.LocalBrokeShopConfig.BrokeShopSet;
                for (int j = 0; brokeShopSet != null && j < brokeShopSet.Length; j++)
                {
                    // In C#, a for-loop variable is shared by every closure created in the loop.
                    // Copying j into index makes each handler keep its own entry instead of
                    // reading j after the loop has finished.
                    int index = j;
                    if (brokeShopSet[index].productNum == itemData.Number)
                    {
                        item.SetBroken(brokeShopSet[index]);
                        EventDelegate.Set(item.BuyButton.onClick, delegate ()
                        {
                            Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo();
                            if (accountInfo == null)
                            {
                                Alert.ShowLoginTokenExpiredAlert();
                                return;
                            }

                            // Broke-shop requests send the entry's productID as the goods index,
                            // add fixed marketing flags, and send the entry's price and product
                            // number as the diamond and goods counts.
                            string arguments = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}&precisemarketing=1&customizeconfigid=2&diamondnum={6}&goodsnum={7}",
                                accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value,
                                accountInfo.PfKey,
                                accountInfo.Pf,
                                Helper.GetPayToken(accountInfo),
                                brokeShopSet[index].productID,
                                1,
                                brokeShopSet[index].price,
                                brokeShopSet[index].productNum);

                            ExchangeItem(StoreType.BROKE_SHOP, arguments, brokeShopSet[index].price,
                                brokeShopSet[index].productNum);
                        });
                    }
                }
            }
            // Runs after the handlers are set, so broke-shop items also get their diamond-offer
            // state refreshed.
            SetItemMpType(item);//设置钻石优惠
        }
        // Items left over from a larger category are deactivated but kept in the pool.
        if (m_ItemsList.Count > m_goodsCount)
        {
            for (int i = m_goodsCount; i < m_ItemsList.Count; i++)
            {
                m_ItemsList[i].SetActive(false);
            }
        }
        // Ceiling division with four items per row: 9 goods give 9/4 + 1 = 3 rows, and 8 goods
        // give 2.
        int lineCount = (m_goodsCount % 4 == 0) ? m_goodsCount / 4 : m_goodsCount / 4 + 1;
        for (int i = 0; i < lineCount; i++)
        {
            if (_lineList.Count <= i)
            {
                GameObject go;
                go = NGUITools.AddChild(lineGrid, goodLinePrefeb);
                _lineList.Add(go);
            }
            _lineList[i].SetActive(true);
        }
        // Hides the rows between the old and new counts, counting down. Going from 5 rows to 3
        // deactivates rows 4 and 3.
        for (int i = oldLineCount - 1; i >= lineCount; i--)
        {
            _lineList[i].SetActive(false);
        }
        // Both grids are repositioned on their next update and the scroll view is reset to the
        // top, so a short category does not stay scrolled down.
        lineGrid.GetComponent<UIGrid>().repositionNow = true;
        goodsGrid.GetComponent<UIGrid>().repositionNow = true;
        goodsGrid.GetComponentInParent<UIScrollView>().ResetPosition();
        Logger.Log("All good items ready");
    }

    public static void OpenDiamond(GoodsItem itemData)
    {
        return;
    }

    #endregion

    #region 成为监测器

    /// <summary>
    /// 取消监听
    /// </summary>
    private void OnDisable()
    {
        // Unsubscribes exactly what OnEnable subscribed. A delegate built from the same instance
        // method compares equal, so new Action(RedDotStateUpdate) removes the earlier
        // subscription.
        MyBag.Data.onRefresh -= new Action(RedDotStateUpdate);
        LocalStorage.DiamondChanged -= FlushCoinAndDiamond;
        LocalStorage.CoinChanged -= FlushCoinAndDiamond;
        LocalStorage.LocalBrokeShopConfigChanged -= SetItems;
        LocalStorage.MidasMpInfoChanged -= RefreshItems;
        EventCenter.RemoveEventHandler(EventID.Event_NetworkChange, OnNetworkChange);
    }

    /// <summary>
    /// 注册监听
    /// </summary>
    private void OnEnable()
    {
        // Subscribes while the window is enabled. Coin and diamond changes refresh the labels, a
        // broke-shop config change rebuilds the goods, offer changes refresh the items, bag
        // refreshes update the red dot, and network changes can rebuild the current tab.
        MyBag.Data.onRefresh += new Action(RedDotStateUpdate);
        LocalStorage.DiamondChanged += FlushCoinAndDiamond;
        LocalStorage.CoinChanged += FlushCoinAndDiamond;
        LocalStorage.LocalBrokeShopConfigChanged += SetItems;
        LocalStorage.MidasMpInfoChanged += RefreshItems;
        EventCenter.AddEventHandler(EventID.Event_NetworkChange, OnNetworkChange);
    }
    #endregion
    #region 按钮事件

    /// <summary>
    /// 显示我的背包
    /// </summary>
    public void ShowMyBag()
    {
        // Opens the bag window on its game-tool tab.
        UIManager.GetInstance().ShowWindow(WindowID.WindowID_MyBag, MyBag.MyBagPopup.TabType.GameTool);
    }

    /// <summary>
    /// 显示客服
    /// </summary>
    public void ShowService()
    {
        // Chooses the help URL by current tab. Coin and tools share the bean URL, and exchange and
        // scene skin share the exchange URL.
        IOSPrivateConfig silver = GameManager.GetConfigManager().GetConfig<IOSPrivateConfig>();
        string url = string.Empty;

        if (m_chooseType == GoodsType.diamond)
        {
            url = silver.StoreService.DiamondUrl;
        }
        else if (m_chooseType == GoodsType.coin || m_chooseType == GoodsType.tools)
        {
            url = silver.StoreService.BeanUrl;
        }
        else if (m_chooseType == GoodsType.exchange)
        {
            url = silver.StoreService.ExchangeUrl;
        }
        else if (m_chooseType == GoodsType.sceneSkin)
        {
            url = silver.StoreService.ExchangeUrl;
        }
        Logger.Log("ShowService  url = {0}", url);

        var servie = Apollo.IApollo.Instance.GetService(Apollo.EApolloService.COMMON) as Apollo.IApolloCommonService;
        // If the URL is empty, nothing is opened.
        if (url != string.Empty)
        {
            servie.OpenUrl(url);//打开帮助跳转页面
        }
    }

    public void RefreshBag()
    {
        MyBag.Data.onRefresh += () => { };
        MyBag.Data.Refresh();
    }

    /// <summary>
    /// 按钮点击 换类型
    /// </summary>
    /// <param name="toggle"></param>
    public void UISelectTab(UIToggle toggle)
    {
        if (toggle.value)
        {
            currentTog = toggle;

            // Removes the skin-tab refresh listener first and adds it back only in the sceneSkin
            // case. This keeps at most one subscription however often tabs are switched.
            MyBag.Data.onRefresh -= RefreshSkinTab;

            int index = toggleList.IndexOf(toggle);

            // A toggle not in toggleList gives index -1. That value, and any index of 5 or more,
            // reaches the default case and throws InvalidOperationException.
            m_chooseType = (GoodsType)index;

            sceneSkinPanel.SetActive(m_chooseType == GoodsType.sceneSkin);
            switch (m_chooseType)
            {
                case StoreNew.GoodsType.coin:
                case StoreNew.GoodsType.diamond:
                    {
                        ExchangeTabDestroy();
                        // SetItems runs one frame later through the coroutine, after the exchange
                        // panel destroyed here has gone.
                        StartCoroutine(StoreTabsEnableDelayed());
                        break;
                    }
                case StoreNew.GoodsType.tools:
                    {
                        ExchangeTabDestroy();
                        StartCoroutine(StoreTabsEnableDelayed());
                        break;
                    }
                case StoreNew.GoodsType.exchange:
                    {
                        // The shared pool items are hidden first; the exchange panel is created
                        // one frame later and fills the same grid.
                        ClearGrids();
                        StartCoroutine(ExchangeTabCreateDelayed());
                        break;
                    }
                case StoreNew.GoodsType.sceneSkin:
                    {
                        MyBag.Data.onRefresh += RefreshSkinTab;
                        ExchangeTabDestroy();
                        // The skin tab reloads the goods list and refreshes bag data before it is
                        // filled.
                        StoreSceneSkinTab();
                        break;
                    }
                default:
                    throw new InvalidOperationException();
            }
            // Only one of the two scroll views is active at a time: the normal goods view, or the
            // skin view on the sceneSkin tab.
            normalScrollView.SetActive(m_chooseType != GoodsType.sceneSkin);

            for (int i = 0; i < toggleList.Count; i++)
            {
                UISprite sp = toggleList[i].GetComponent<UISprite>();
                // The selected tab's own sprite is made fully transparent and every other tab's
                // sprite is shown.
                sp.alpha = (i == index) ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Waits until the end of the current frame, then shows the bottom bar and fills the goods.
    /// </summary>
    private IEnumerator StoreTabsEnableDelayed()
    {
        yield return new WaitForEndOfFrame();
        storeBottomBar.SetActive(true);
        SetItems();
    }

    /// <summary>
    /// Used by OnNetworkChange before the rebuild. The bottom bar comes back through
    /// StoreTabsEnableDelayed or StoreSceneSkinTab.
    /// </summary>
    private void StoreTabsDisable()
    {
        storeBottomBar.SetActive(false);
        ClearGrids();
    }

    //兑换页创建
    private IEnumerator ExchangeTabCreateDelayed()
    {
        word.SetActive(false);
        //防wings次 一帧 关闭销毁 又 创建 wings
        yield return new WaitForEndOfFrame();

        // Creates the panel only if none exists, so repeated selections within a frame do not
        // stack panels.
        if (exchangePanel == null)
        {
            ShouldShowCoinAndDiamond(false);

            GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/Lobby/Exchange/ExchangeInterfaceInStore") as GameObject;
            if (prefab)
            {
                // The panel is given this window's goods grid, row prefab, row grid and the same
                // _lineList instance, so it lays out exchange items in the rows the store already
                // uses.
                GameObject go = NGUITools.AddChild(this.gameObject, prefab);
                ValviDor.Exchange.ExchangeInterfaceInStore script = go.GetComponent<ValviDor.Exchange.ExchangeInterfaceInStore>();
                script.storeGoodsGrid = this.goodsGrid;
                script.storeLine = this.goodLinePrefeb;
                script.storeLineGrid = this.lineGrid;
                script.lineList = _lineList;   
                script.Initialize();

                // With a pending item id, the panel scrolls to that item once it finishes
                // initializing. Otherwise any earlier callback is cleared.
                if (_exchangeItemId > 0)
                {
                    script.OnInitializeFinish = UpdateExchangeScrollView;
                }
                else
                {
                    script.OnInitializeFinish = null;
                }

                exchangePanel = script;
            }
        }
    }

    //兑换页销毁
    private void ExchangeTabDestroy()
    {
        // Always hides the pooled items, even when no exchange panel exists. A panel, if present,
        // restores the balance display, clears its own grid entries and is destroyed.
        ClearGrids();
        if (exchangePanel != null)
        {
            ShouldShowCoinAndDiamond(true);
            exchangePanel.ClearGrids();
            Destroy(exchangePanel.gameObject);
            exchangePanel = null;
        }
    }

    /// <summary>
    /// 控制欢乐豆和钻石的显示
    /// </summary>
    /// <param name="isShow"></param>
    private void ShouldShowCoinAndDiamond(bool isShow)
    {
        // Hides or shows the balance background and the parents of the two labels, not just the
        // label text.
        word.SetActive(isShow);
        coinLabel.transform.parent.gameObject.SetActive(isShow);
        diamondLabel.transform.parent.gameObject.SetActive(isShow);
    }

    //通用商店页销毁
    private void ClearGrids()
    {
        if (m_ItemsList != null)
        {
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                if (m_ItemsList[i] != null)
                {
                    m_ItemsList[i].SetActive(false);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// 选择页
    /// </summary>
    /// <param name="index"></param>
    public void SelectTab(int index, int itemId = 0)
    {
        if (index == 3 && itemId > 0)//兑换页
        {
            _exchangeItemId = itemId;
            if (exchangePanel != null)
            {
                UpdateExchangeScrollView();
            }
        }

        if (index < toggleList.Count)
        {
            toggleList[index].value = true;
        }
    }

    /// <summary>
    /// Scrolls the exchange grid so that the child whose item ID equals _exchangeItemId is in view.
    /// The row is the child's index divided by 4 using integer division; if no child matches, the
    /// row stays 0 and the view does not move. Example: 20 items with the target at index 9 gives
    /// row 2, 5 total rows and half of showLines = 0.5. Row 2 is above 0.5 and 5 + 1 − 2 is also
    /// above 0.5, so the offset is (2 + 0.5 − 0.5) × cellHeight = 2 rows.
    /// </summary>
    private void UpdateExchangeScrollView()
    {
        ValviDor.Exchange.ExchangeItemInStore[] array = goodsGrid.GetComponentsInChildren<ValviDor.Exchange.ExchangeItemInStore>();
        float lineNum = 0;
        int i = 0;
        for (; i < array.Length; ++i)
        {
            if (array[i].myUseItem.ID == _exchangeItemId)
            {
                lineNum = i / 4;
                break;
            }
        }
        // The view is reset to the top before MoveRelative, so the offset is measured from the
        // first row.
        goodsGrid.GetComponentInParent<UIScrollView>().ResetPosition();

        //显示的总行数
        int totalLines = array.Length / 4;
        const float showLines = 1.0f;
        float cellHeight = goodsGrid.GetComponent<UIGrid>().cellHeight;
        float offsetY = 0;
        if (lineNum <= showLines / 2.0f)
        {
            //保持不动
        }
        else if (totalLines + 1 - lineNum <= showLines / 2.0f)
        {
            offsetY = (totalLines + 1 - showLines) * cellHeight;
        }
        else
        {
            offsetY = (lineNum + 0.5f - showLines / 2.0f) * cellHeight;
        }
        goodsGrid.GetComponentInParent<UIScrollView>().MoveRelative(new Vector3(0, offsetY));

        // The pending id is cleared so that a later tab switch does not scroll again.
        _exchangeItemId = 0;
    }

    /// <summary>
    /// 刷新金额
    /// </summary>
    public void FlushCoinAndDiamond()
    {
        // The labels take the preformatted balance strings from LocalStorage.
        coinLabel.text = LocalStorage.CoinString;
        diamondLabel.text = LocalStorage.DiamondString;
    }
    /// <summary>
    /// 转换金钱文本
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static string NumberToString(string val)
    {
        int num = 0;
        if (!int.TryParse(val, out num))
        {
            return val;
        }
        if (num < 10000)
        {
            return num.ToString();
        }

        double f = (double)num / 10000;
        return f.ToString("#.#") + "万";
    }
    /// <summary>
    /// 购买钻石
    /// </summary>
    /// <param name="itemData"></param>
    public static void GetDiamond(GoodsItem itemData)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络", () => { });
            return;
        }

        Logger.Log("StoreNew.GetDiamond  begin");
        PayWrapper.Instance.GetDiamond(itemData.Number, () =>
        {
            Logger.Log("PayWrapper.Instance.GetDiamond  success");
            CGIManager.GetDiamondNumber();
            GameManager.GetTsdkManager().QueryPlayerMoney(LocalStorage.Uin, 1);
            MyBag.Data.Refresh();
            GameManager.GetTsdkManager().RefreshMidasInfo();
            // Finds any ActivitiesUI in the scene and, if one exists, updates its first-charge and
            // card icons after the purchase.
            ActivitiesUI activity = GameObject.FindObjectOfType(typeof(ActivitiesUI)) as ActivitiesUI;

            if (activity != null)
            {
                activity.ShowFirstChargeIcon();
                activity.ShowWealthManagementCardIcon();
            }

            EventCenter.RaiseEvent(EventID.Event_BuyDiamondSucceed);
        });
    }

    /// <summary>
    /// 兑换物品
    /// </summary>
    /// <param name="arguments"></param>
    /// <param name="price"></param>
    /// <param name="number"></param>
    public static void ExchangeItem(StoreType storeType, string arguments, string price, string number)
    {
        // The price and the formatted bean count are inserted into a colored confirmation text;
        // NumberToString shortens the count.
        string content = "[834509]你想以[-][E0731B]" + price + "[-][834509]钻石兑换" + NumberToString(number) + "欢乐豆？[-]";
        // Only the box's second callback goes on to CheckExchangeItem; the first does nothing.
        UIManager.GetInstance().ShowMessageBox(content, () => { },
                () =>
                {
                    CheckExchangeItem(storeType, arguments, price);
                },
                false,
                "quedingbutton",
                true);
    }

    /// <summary>
    /// arguments1 is the CGI path and arguments2 the query string. The pay type chooses the
    /// currency word shown. payOrExtend only affects the wording of the skin success prompt.
    /// </summary>
    public void ExchangeItemTools(string arguments1, string arguments2, string price, string toolsName, string payType, bool payOrExtend = true)
    {
        string payTypeCN = payType == "happydou" ? "欢乐豆" : "钻石";
        string content = "[834509]你想以[-][E0731B]" + price + "[-][834509]" + payTypeCN + "购买" + toolsName + "?[-]";

        UIManager.GetInstance().ShowMessageBox(content, () => { },
                () =>
                {
                    CheckExchangeItemTools(arguments1, arguments2, price, payType, payOrExtend);
                }, false, "quedingbutton", true);
    }

    /// <summary>
    /// Checks the diamond balance locally and then sends the exchange request. The local check runs
    /// only when a diamond balance is known. A price that does not parse as a whole number makes
    /// Int64.Parse throw. Every call uses the diamond endpoint.
    /// </summary>
    public static void CheckExchangeItem(StoreType storeType, string arguments, string price)
    {
        if (LocalStorage.Diamond != null)
        {
            if (LocalStorage.Diamond.Value < System.Int64.Parse(price))
            {
                // When there are not enough diamonds, the box's second callback opens the diamond
                // tab: in the shown store window if there is one, otherwise by opening the shop
                // with tab 1.
                UIManager.GetInstance().ShowMessageBox("钻石不足了，立即去补充一些？", () => { }, () =>
                {
                    StoreNew store = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Shop) as StoreNew;
                    if (store)
                    {
                        store.SelectTab(1);
                    }
                    else
                    {
                        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 1);
                    }
                }, false, "quedingbutton");
                return;
            }
        }

        CGIManager.RequestCgi(CGIType.Exchange,
            "/cgi-bin/CommonMobileCGI/MobilePay_BuyItemByDiamond",
            arguments,
            RenviNor.UnityToTSDK.ExchangeItem,
            RenviNor.TSDKToUnity.RspExchangeItem,
            (string strParam) =>
            {
                // MiniJSON returns JSON integers as long, which is why "ret" and the balances are
                // cast to long.
                Dictionary<string, object> dict_result = (Dictionary<string, object>)MiniJSON.Json.Deserialize(strParam);
                long ret = (long)dict_result["ret"];
                if (ret == 0)
                {
                    UIManager.GetInstance().ShowMessageBox("购买成功", () =>
                    { });
                    EventCenter.RaiseEvent(EventID.Event_BuyCoinSucceed);
                    MyBag.Data.Refresh();
                    // On success both balances are overwritten with the values the server sends
                    // back, rather than being worked out from the price.
                    LocalStorage.Coin = (long)dict_result["leftbean"];
                    LocalStorage.Diamond = (long)dict_result["leftdiamond"];
                    if (storeType == StoreType.BROKE_SHOP)
                        GameManager.GetTsdkManager().RequestBrokeShopConfig(true);
                    return;
                }
                else if (ret == 501018 || ret == 1018)
                {
                    Alert.ShowLoginTokenExpiredAlert();
                    return;
                }
                else if (ret == 501004 || ret == 1004)
                {
                    UIManager.GetInstance().ShowMessageBox("余额不足，快去充值吧", () => { }, () =>
                    {
                        StoreNew store = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Shop) as StoreNew;
                        if (store)
                        {
                            store.SelectTab(1);
                        }
                        else
                        {
                            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 1);
                        }
                    }, false, "quedingbutton");
                }
                else
                {
                    // Any other code becomes a message taken from GetExchangeItemErrorString.
                    UIManager.GetInstance().ShowMessageBox(GetExchangeItemErrorString(ret), () =>
                    { });
                }
            },
            () =>
            {
                // The second callback handles a request that got no reply.
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () => { });
            }
        );
    }

    /// <summary>
    /// Works like the overload above but shows no success box. The caller's onsucc runs after the
    /// balances are updated and before any broke-shop refresh.
    /// </summary>
    public static void CheckExchangeItem(StoreType storeType, string arguments, string price, Action onsucc)
    {
        if (LocalStorage.Diamond != null)
        {
            if (LocalStorage.Diamond.Value < System.Int64.Parse(price))
            {
                UIManager.GetInstance().ShowMessageBox("钻石不足了，立即去补充一些？", () => { }, () =>
                {
                    StoreNew store = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Shop) as StoreNew;
                    if (store)
                    {
                        store.SelectTab(1);
                    }
                    else
                    {
                        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 1);
                    }
                }, false, "quedingbutton");
                return;
            }
        }

        CGIManager.RequestCgi(CGIType.Exchange,
            "/cgi-bin/CommonMobileCGI/MobilePay_BuyItemByDiamond",
            arguments,
            RenviNor.UnityToTSDK.ExchangeItem,
            RenviNor.TSDKToUnity.RspExchangeItem,
            (string strParam) =>
            {
                Dictionary<string, object> dict_result = (Dictionary<string, object>)MiniJSON.Json.Deserialize(strParam);
                long ret = (long)dict_result["ret"];
                if (ret == 0)
                {
                    EventCenter.RaiseEvent(EventID.Event_BuyCoinSucceed);
                    MyBag.Data.Refresh();
                    LocalStorage.Coin = (long)dict_result["leftbean"];
                    LocalStorage.Diamond = (long)dict_result["leftdiamond"];
                    onsucc();
                    if (storeType == StoreType.BROKE_SHOP)
                        GameManager.GetTsdkManager().RequestBrokeShopConfig(true);

                    return;
                }
                else if (ret == 501018 || ret == 1018)
                {
                    Alert.ShowLoginTokenExpiredAlert();
                    return;
                }
                else if (ret == 501004 || ret == 1004)
                {
                    UIManager.GetInstance().ShowMessageBox("余额不足，快去充值吧", () => { }, () =>
                    {
                        StoreNew store = UIManager.GetInstance().GetShowWindow(WindowID.WindowID_Shop) as StoreNew;
                        if (store)
                        {
                            store.SelectTab(1);
                        }
                        else
                        {
                            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 1);
                        }
                    }, false, "quedingbutton");
                }
                else
                {
                    UIManager.GetInstance().ShowMessageBox(GetExchangeItemErrorString(ret), () =>
                    { });
                }
            },
            () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () => { });
            }
        );
    }

    /// <summary>
    /// Buys tools or skins with beans or diamonds. The two branches differ only in which balance is
    /// checked, which dialog offers a top-up, which tab it leads to and which balance field is
    /// updated from the reply.
    /// </summary>
    private void CheckExchangeItemTools(string arguments1, string arguments2, string price, string payType, bool payOrExtend = true)
    {
        if (payType == "happydou")
        {
            if (LocalStorage.Coin != null)
            {
                if (LocalStorage.Coin.Value < long.Parse(price))
                {
                    // When there are not enough beans, the box's first callback is the
                    // bean-request action and the second returns to the coin tab.
                    UIManager.GetInstance().ShowMessageBox("欢乐豆不足了，立即去补充一些？", RequestBean.ShowRequestBeanTimeLimit, () =>
                    {
                        SelectTab(0, 0);
                    }, false, "quedingbutton");
                    return;
                }
            }
            Logger.Log("beyond RequestCgi happydou arguments1:" + arguments1);

            CGIManager.RequestCgi(CGIType.Exchange,
            arguments1,
            arguments2,
            RenviNor.UnityToTSDK.ExchangeItem,
            RenviNor.TSDKToUnity.RspExchangeItem,
            (string strParam) =>
            {
                Dictionary<string, object> dict_result = (Dictionary<string, object>)MiniJSON.Json.Deserialize(strParam);

                long ret = (long)dict_result["ret"];
                Logger.Log("beyond RspCgi ret:" + ret);


                if (ret == 0)
                {
                    string prompt = "购买道具成功，快去体验更清晰地升级吧";
                    // m_chooseType is read when the reply arrives, not when the button was
                    // clicked, so switching tabs during the request changes which prompt is used.
                    if (m_chooseType == GoodsType.sceneSkin)
                    {
                        if (payOrExtend)
                        {
                            prompt = currentSelectSkin.Name + "已购买成功，已为您自动使用";
                        }
                        else
                        {
                            prompt = currentSelectSkin.Name + "已续期成功，已为您自动使用";
                        }
                        // After a skin purchase the skin tab is rebuilt and the skin is applied
                        // without its own prompt. The purchase prompt is then shown for 2 seconds
                        // instead of a message box.
                        ExchangeTabDestroy();
                        StoreSceneSkinTab();
                        SceneSkinUsingClick(false);
                        StartCoroutine(ShowSkinPrompt(prompt, 2));
                    }
                    else
                    {
                        UIManager.GetInstance().ShowMessageBox(prompt, () => { });
                    }

                    // The bean branch updates only the bean balance; the diamond branch below
                    // updates only the diamond balance.
                    LocalStorage.Coin = (long)dict_result["leftbean"];
                    Logger.Log("beyond leftbean:" + (long)dict_result["leftbean"]);

                    // BuyTools is raised only while the "NewMainGame" scene is loaded; in other
                    // scenes the scene name is just logged.
                    if (Application.loadedLevelName == "NewMainGame")
                    {
                        OnStoreMessage(StoreMessage.BuyTools);
                    }
                    else
                    {
                        Logger.Log("Application.loadedLevelName = " + Application.loadedLevelName);
                    }
                    return;
                }
                else if (ret == 501018 || ret == 1018)
                {
                    Alert.ShowLoginTokenExpiredAlert();
                    return;
                }
                else if (ret == 501004 || ret == 1004)
                {
                    UIManager.GetInstance().ShowMessageBox("余额不足，快去充值吧", () => { }, () =>
                    {
                        // Switches to the diamond tab of this window.
                        SelectTab(1);
                    }, false, "quedingbutton");
                }
                else
                {
                    UIManager.GetInstance().ShowMessageBox(GetExchangeItemErrorString(ret), () => { });
                }
            },
            () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () => { });
            }
            );
        }
        else
        {
            // A price that does not parse as a whole number makes long.Parse throw here, as in the
            // bean branch.
            if (LocalStorage.Diamond != null)
            {
                if (LocalStorage.Diamond.Value < long.Parse(price))
                {
                    UIManager.GetInstance().ShowMessageBox("钻石不足了，立即去补充一些？", () => { }, () =>
                    {
                        SelectTab(1);
                    }, false, "quedingbutton");
                    return;
                }
            }
            Logger.Log("beyond RequestCgi diamond arguments1:" + arguments1);

            CGIManager.RequestCgi(CGIType.Exchange,
            arguments1,
            arguments2,
            RenviNor.UnityToTSDK.ExchangeItem,
            RenviNor.TSDKToUnity.RspExchangeItem,
            (string strParam) =>
            {
                Dictionary<string, object> dict_result = (Dictionary<string, object>)MiniJSON.Json.Deserialize(strParam);

                long ret = (long)dict_result["ret"];
                Logger.Log("beyond RspCgi ret:" + ret);
                if (ret == 0)
                {
                    string prompt = "购买道具成功，快去体验更清晰地升级吧";
                    if (m_chooseType == GoodsType.sceneSkin)
                    {
                        if (payOrExtend)
                        {
                            prompt = currentSelectSkin.Name + "已购买成功，已为您自动使用";
                        }
                        else
                        {
                            prompt = currentSelectSkin.Name + "已续费成功，已为您自动使用";
                        }
                        ExchangeTabDestroy();
                        StoreSceneSkinTab();
                        SceneSkinUsingClick(false);
                        StartCoroutine(ShowSkinPrompt(prompt, 2));
                    }
                    else
                    {
                        UIManager.GetInstance().ShowMessageBox(prompt, () => { });
                    }

                    LocalStorage.Diamond = (long)dict_result["leftdiamond"];
                    Logger.Log("leftdiamond :" + (long)dict_result["leftdiamond"]);

                    if (Application.loadedLevelName == "NewMainGame")
                    {
                        OnStoreMessage(StoreMessage.BuyTools);
                    }
                    else
                    {
                        Logger.Log("Application.loadedLevelName == " + Application.loadedLevelName);
                    }

                    return;
                }
                else if (ret == 501018 || ret == 1018)
                {
                    Alert.ShowLoginTokenExpiredAlert();
                    return;
                }
                else if (ret == 501004 || ret == 1004)
                {
                    UIManager.GetInstance().ShowMessageBox("余额不足，快去充值吧", () => { }, () =>
                    {
                        SelectTab(1);
                    }, false, "quedingbutton");
                }
                else
                {
                    UIManager.GetInstance().ShowMessageBox(GetExchangeItemErrorString(ret), () => { });
                }
            },
            () =>
            {
                UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", () => { });
            }
            );
        }
    }

    /// <summary>
    /// 配置场景皮肤
    /// </summary>
    public void StoreSceneSkinTab()
    {
        Logger.Log("StoreNew:StoreSceneSkinTab:  begin  Count = {0}", _sceneSkinGoods.Count);
        storeBottomBar.SetActive(true);
        word.SetActive(toggleList.IndexOf(currentTog) != 3);//非兑换页才显示
        // The goods are reloaded from config only when the list is empty. A list that pruning has
        // shortened keeps its pruned contents until every entry has been removed.
        if (_sceneSkinGoods.Count == 0)
        {
            StorePlatformConfig config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
            var set = config.GetActiveItemSet("sceneSkin");
            _sceneSkinGoods = set.ToList();
        }

        Logger.Log("StoreNew:StoreSceneSkinTab:  second  Count = {0}", _sceneSkinGoods.Count);

        // The bag refresh finishes asynchronously and calls onRefreshMyBagData on success or
        // onFailReqItemInfo on failure.
        MyBag.Data.Refresh(onRefreshMyBagData, onFailReqItemInfo);

    }

    /// <summary>
    /// Fills the skin grid after bag data arrives. It prunes the goods, reuses or creates skin
    /// items, reselects the previous or currently used skin, and scrolls the list so that the
    /// selection is in view.
    /// </summary>
    private void onRefreshMyBagData()
    {
        int goodIndex = 0;
        int currentSkinIndex = 0;
        

        Logger.Log("StoreNew:onRefreshMyBagData: %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%");
        if (currentSelectSkin != null)
        {
            // The selection is kept across refreshes through its goods index; 0 means nothing has
            // been selected yet.
            goodIndex = int.Parse(currentSelectSkin.GoodIndex);
        }
        Logger.Log("StoreNew:onRefreshMyBagData:  MyBag.Data.Refresh 3  GoodIndex = {0}", goodIndex);

        _skinGrid.gameObject.SetActive(true);

        Dictionary<int, CfgAvailableItem> avaliableItems = MyBag.Data.AllAvailableItems();
        // list and _sceneSkinGoods are the same instance. The loop runs backwards so that removing
        // an entry does not skip the one after it.
        List<GoodsItem> list = _sceneSkinGoods;
        for (int j = list.Count - 1; j >= 0; j--)
        {
            if (!avaliableItems.ContainsKey(int.Parse(list[j].MapItemId)))
            {
                _sceneSkinGoods.Remove(list[j]);
            }
        }

        Logger.Log("StoreNew:onRefreshMyBagData:  MyBag.Data.Refresh 4  Count = {0}", _sceneSkinGoods.Count);

        for (int i = 0; i < _sceneSkinGoods.Count; i++)
        {
            if (i >= sceneSkinItems.Count)
            {
                // Skin items are created only when there are more goods than pooled items.
                GameObject item = NGUITools.AddChild(_skinGrid, _skinItemPrefab);
                StoreSceneSkinItem skinItem = item.GetComponent<StoreSceneSkinItem>();
                sceneSkinItems.Add(skinItem);
            }
            StoreSceneSkinItem skinItem2 = sceneSkinItems[i];

            skinItem2.InitItem(_sceneSkinGoods[i], SceneSkinSelect);
            // A previous selection is matched by goods index. With no previous selection, the
            // goods whose index equals the skin currently in use is chosen. If neither matches,
            // the first skin (index 0) is selected.
            if (goodIndex == int.Parse(_sceneSkinGoods[i].GoodIndex))
            {
                currentSkinIndex = i;
            }
            else if (goodIndex == 0 && LocalStorage.currentUsingSceneSkin == int.Parse(_sceneSkinGoods[i].GoodIndex))
            {
                currentSkinIndex = i;
            }
        }
        _skinGrid.GetComponent<UIGrid>().repositionNow = true;

        // With an empty list, 0 < 0 is false, so nothing is selected.
        if (currentSkinIndex < _sceneSkinGoods.Count)
        {
            sceneSkinItems[currentSkinIndex].gameObject.GetComponent<UIToggle>().Set(true);
            SceneSkinSelect(_sceneSkinGoods[currentSkinIndex]);
        }
        // From the fourth skin onward the view is shifted 100 units per extra position. Index 5
        // gives y = 136 + 200 = 336 and a clip offset of −40 − 200 = −240. The panel moves one way
        // and its clip offset moves the other, so the visible content stays where it is drawn.
        if (currentSkinIndex >= 3)
        {
            sceneSkinScrollView.transform.localPosition = new Vector3(-371, 136 + ((currentSkinIndex - 3) * 100));
            sceneSkinScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -40 - ((currentSkinIndex - 3) * 100));
        }
    }

    public void onFailReqItemInfo()
    {
        Logger.Log("StoreNew:onFailReqItemInfo:Get The ItemInfo Fail!");
        // Shown when the bag refresh fails; the skin grid is left as it was.
        UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络。", () => { });
    }

    /// <summary>
    /// 刷新皮肤界面
    /// </summary>
    public void RefreshSkinItem()
    {
        // Asks each pooled skin item to refresh its own state; slots whose component has been
        // destroyed are skipped.
        Logger.Log("StoreNew:RefreshSkinItem: sceneSkinItems.Count =  {0}", sceneSkinItems.Count);
        for (int i = 0; i < sceneSkinItems.Count; i++)
        {
            if (sceneSkinItems[i] != null)
            {
                sceneSkinItems[i].RefrashSkinState();
            }
        }
    }

    /// <summary>
    /// 刷新当前选中的皮肤界面
    /// </summary>
    public void RefreshSkinTab()
    {
        RefreshSkinItem();

        if (currentSelectSkin != null && btn_skinState != null)
        {
            if (btn_skinState.activeSelf || tip_skinUsing.activeSelf)//若当前页面是购买，则不作任何处理
            {
                btn_skinState.SetActive(LocalStorage.currentUsingSceneSkin != int.Parse(currentSelectSkin.MapItemId));
                tip_skinUsing.SetActive(LocalStorage.currentUsingSceneSkin == int.Parse(currentSelectSkin.MapItemId));
            }
        }
    }

    /// <summary>
    /// The skin item's callback when a skin is picked; also called from onRefreshMyBagData. The
    /// preview image is reloaded only when the goods index changes; picking the same skin again
    /// just replaces the stored goods object.
    /// </summary>
    public void SceneSkinSelect(GoodsItem good)
    {
        if (currentSelectSkin == null || !currentSelectSkin.GoodIndex.Equals(good.GoodIndex))
        {
            currentSelectSkin = good;
            int currentSkinItemId = int.Parse(currentSelectSkin.MapItemId);


            UITexture texture = sceneSkinPanel.transform.Find("Texture_skinPreview").GetComponent<UITexture>();//场景预览

            SceneSkinItemInfo[] itemSet = GameManager.GetConfigManager().GetConfig<StoreConfig>().SceneSkinItems;
            string photoFirstName = string.Empty;
            string path = "Platform_Mobile/SceneSkin_Shop/";
            // Looks up the config entry for the selected item id and appends its file name to the
            // shop folder path. If no entry matches, the loader receives the bare folder path and
            // an empty name.
            for (int i = 0; i < itemSet.Length; i++)
            {
                if (currentSkinItemId == int.Parse(itemSet[i].ItemID))
                {
                    photoFirstName = itemSet[i].ItemMobileUrl_shop;
                    path += itemSet[i].ItemFileName;
                }
            }
            ImageProvider.Instance.SetLoadItemImage(texture, path, photoFirstName);
        }
        else
        {
            currentSelectSkin = good;
        }

        int itemId = int.Parse(currentSelectSkin.MapItemId);
        //默认的皮肤
        if (itemId == 243040002)
        {
            // For this item id the pay button is hidden, and the use button or in-use tip is
            // centered depending on whether the skin is in use. The early return leaves the price
            // label and icon unchanged. SceneSkinUsingClick also treats this id separately.
            btn_skinPay.SetActive(false);
            btn_skinState.transform.localPosition = new Vector3(0, -50, 0);
            tip_skinUsing.transform.localPosition = new Vector3(0, -50, 0);
            uint currentSkinItem = LocalStorage.currentUsingSceneSkin;

            btn_skinState.SetActive(LocalStorage.currentUsingSceneSkin != itemId);
            tip_skinUsing.SetActive(LocalStorage.currentUsingSceneSkin == itemId);

            return;
        }

        // For an owned skin the pay button becomes a renew button, shown only when ValidUntil is
        // before a fixed cutoff date. When it is shown, pay sits at −100 and use or in-use sits at
        // 128. Otherwise use or in-use is centered. The comparison with currentUsingSceneSkin (a
        // uint) and itemId (an int) is done after both are widened to long.
        if (MyBag.Data.Get(itemId).Count != 0)  // 若已经购买了，则可以续期
        {
            MyBag.Item i = MyBag.Data.Get(itemId);

            btn_skinState.transform.localPosition = i.ValidUntil < new DateTime(2035, 1, 1) ? new Vector3(128, -50, 0) : new Vector3(0, -50, 0);
            tip_skinUsing.transform.localPosition = i.ValidUntil < new DateTime(2035, 1, 1) ? new Vector3(128, -50, 0) : new Vector3(0, -50, 0);
            btn_skinPay.transform.Find("Label").GetComponent<UILabel>().text = "续  期";
            btn_skinPay.SetActive(i.ValidUntil < new DateTime(2035, 1, 1));
            btn_skinState.SetActive(LocalStorage.currentUsingSceneSkin != itemId);//不是当前选中的皮肤，则显示使用，若是则显示更换皮肤
            tip_skinUsing.SetActive(LocalStorage.currentUsingSceneSkin == itemId);//不是当前选中的皮肤，则显示使用，若是则显示更换皮肤

            btn_skinPay.transform.localPosition = new Vector3(-100, -50, 0);
        }
        else
        {
            // An unowned skin shows only the centered buy button.
            btn_skinPay.transform.localPosition = new Vector3(0, -50, 0);
            btn_skinPay.transform.Find("Label").GetComponent<UILabel>().text = "购  买";
            btn_skinPay.transform.localPosition = new Vector3(0, -50, 0);
            btn_skinPay.SetActive(true);
            btn_skinState.SetActive(false);
            tip_skinUsing.SetActive(false);
        }

        // The price shown is always that of the goods passed in.
        sceneSkinPrice.transform.Find("Lab_price").GetComponent<UILabel>().text = good.Price;

        //钻石的判断
        if (good.PayType == "diamond")
        {
            // The price icon is chosen by pay type; any other pay type leaves the previous icon in
            // place.
            sceneSkinPrice.transform.Find("icon").GetComponent<UISprite>().spriteName = "zuanshi3";
        }
        if (good.PayType == "happydou")
        {
            sceneSkinPrice.transform.Find("icon").GetComponent<UISprite>().spriteName = "douzi3";
        }
    }

    /// <summary>
    /// 场景皮肤按钮
    /// </summary>
    /// <param name="isShowPrompt"></param>
    public void SceneSkinUsingClick(bool isShowPrompt)
    {
        string content = currentSelectSkin.MapItemId;

        if (currentSelectSkin.MapItemId.Equals(243040002.ToString()))
        {
            content = currentSelectSkin.MapItemId + "&0";
        }
        else
        {
            content = currentSelectSkin.MapItemId + "&1";
        }
        GameManager.GetTsdkManager().SendUserSkinInfo(content);
        // MapItemId must parse as a uint or this line throws.
        LocalStorage.currentUsingSceneSkin = uint.Parse(currentSelectSkin.MapItemId);
        //加载皮肤

        if (UIEventManager.Instance != null)
        {
            UIEventManager.Instance.ChangeSceneSkin(uint.Parse(currentSelectSkin.MapItemId));
        }
        else
        {
            int itemId = int.Parse(currentSelectSkin.MapItemId);
            SceneSkinItemInfo[] itemSet = GameManager.GetConfigManager().GetConfig<StoreConfig>().SceneSkinItems;
            string firstPicName = string.Empty;
            string path = "Platform_Mobile/SceneSkin_SC/";
            for (int i = 0; i < itemSet.Length; i++)
            {
                if (itemId == int.Parse(itemSet[i].ItemID))
                {
                    firstPicName = itemSet[i].ItemMobileUrl_SC;

                    path += itemSet[i].ItemFileName;
                    break;
                }
            }
            ImageProvider.Instance.LoadSkinTexture(null, path, firstPicName);
        }
        // Updates the use button and in-use tip now that the skin in use has changed.
        RefreshSkinTab();

        if (isShowPrompt)
        {
            string prompt = "场景已设置生效，赶紧去看看吧！";
            StartCoroutine(ShowSkinPrompt(prompt, 2));
        }
    }

    private void RedDotStateUpdate()
    {
        // The exchange red dot follows IsCanExchange. It is called from ShowWindow and on every
        // bag refresh while the window is enabled.
        exchangeRedDot.SetActive(LocalStorage.IsCanExchange());
    }

    /// <summary>
    /// Shows the text for time seconds and then hides the prompt. If another prompt starts within
    /// that time, the earlier coroutine still hides the box when its own wait ends.
    /// </summary>
    private IEnumerator ShowSkinPrompt(string lab, int time)
    {
        SkinPrompt.transform.Find("lblPromptText").GetComponent<UILabel>().text = lab;
        SkinPrompt.SetActive(true);

        yield return new WaitForSeconds(time);
        SkinPrompt.SetActive(false);
    }

    /// <summary>
    /// 隐藏提示框
    /// </summary>
    public void HideSkinPrompt()
    {
        // Called on show so that a prompt left over from an earlier visit does not appear.
        SkinPrompt.SetActive(false);
    }

    /// <summary>
    /// The number of items created in advance in InitWindowOnAwake; SetItems can grow the pool past
    /// this.
    /// </summary>
    private const int InitMaxItemCount = 10;

    /// <summary>
    /// Maps a CGI ret code to the message shown to the user. Codes 1004 and 501004 share one text,
    /// as do 1018 and 501018. Any code not listed gets the generic "busy, try later" text.
    /// </summary>
    public static string GetExchangeItemErrorString(long code)
    {
        switch (code)
        {
            case 0:
                {
                    return "购买成功";
                }

            case 200:
                {
                    return "该商品不存在";
                }
            case 204:
                {
                    return "已经够多啦，口袋撑满啦";
                }
            case 205:
                {
                    return "无法获取VIP等级";
                }
            case 1004:
            case 501004:
                {
                    return "余额不足，快去充值吧";
                }
            case 1018:
            case 501018:
                {
                    return "网络出了点小问题，请重新登录一下试试看";
                }
            case 301:
                {
                    return "您还不能够买它哦";
                }
            case 208:
                {
                    return "本局需保留足够豆子用于结算，再买点豆子吧！";
                }
            default:
                {
                    return "系统有些忙，请稍后再试";
                }
        }
    }

    /// <summary>
    /// 窗体销毁时处理
    /// </summary>
    private void OnDestroy()
    {
        _sceneSkinGoods.Clear();
        sceneSkinItems.Clear();
    }
}
