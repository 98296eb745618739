/*
 * Builds and drives one room card in the scene-selection list. SelectScenePanel reuses each card
 * and calls InitTerminalItem with a config entry. That call fills the bean-range text, the online
 * count, the corner tags and the per-level sprites and colours. SetOnline later updates the online
 * count. A click on the card checks the player's beans against the scene's range before entering:
 * too few opens the broke shop, with a diamond top-up when needed, and too many suggests the
 * quick-match scene instead. GetInfoString turns a bean range into short text with Chinese numeral
 * units.
 */
using UnityEngine;
using Lobby.Match;

public class RoomItem : UnityEngine.MonoBehaviour
{
    UISprite _roomBack;
    UIButton _backButton;

    UILabel _douziLabel;
    UILabel _onlineCountLabel;
    UISprite _changIcon;
    UILabel _labDifenLabel;
    GameObject _cornerTag;
    GameObject _cornerFive;
    UILabel _cornerLabel;
    UISprite _roomType;
    GameObject _selFlag;
    UILabel _ctagLabel;

    /// <summary>
    /// Both are set by InitTerminal: SetOnline matches against _sceneId, and OnClickedRoom reads
    /// the bean limits from _sceneData.
    /// </summary>
    uint _sceneId = 0;
    NewSceneDetailItem _sceneData;

    /// <summary>
    /// Caches child widgets by their paths in the Room prefab. If a child is renamed, Find returns
    /// null and the GetComponent or gameObject call on it throws. The click listener covers the
    /// whole card, and the highlight starts hidden until InitTerminal decides.
    /// </summary>
    void Awake()
    {
        _roomBack = transform.GetComponent<UISprite>();
        _backButton = transform.GetComponent<UIButton>();

        _douziLabel = transform.Find("douzi/Info").GetComponent<UILabel>();
        _onlineCountLabel = transform.Find("OnlineCount").GetComponent<UILabel>();
        _changIcon = transform.Find("LevelIconPanel/ChangIcon").GetComponent<UISprite>();
        _labDifenLabel = transform.Find("LevelIconPanel/difen").GetComponent<UILabel>();
        _cornerTag = transform.Find("CornerTag").gameObject;
        _cornerFive = transform.Find("CornerFive").gameObject;
        _cornerLabel = transform.Find("CornerFiveLabel").GetComponent<UILabel>();
        UIEventListener.Get(gameObject).onClick = OnClickedRoom;
        _roomType = transform.Find("roomType").GetComponent<UISprite>();
        _selFlag = transform.Find("breathingLight").gameObject;
        _selFlag.SetActive(false);
        _ctagLabel = transform.Find("CornerTag/Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// OnClickedRoom dereferences this, so a card must go through InitTerminalItem before it can be
    /// clicked.
    /// </summary>
    protected SelectScenePanel _selectScenePanel;

    /// <summary>
    /// Public entry point: stores the owning panel, then fills every widget from sceneData.
    /// </summary>
    public void InitTerminalItem(SelectScenePanel parent, int index, NewSceneDetailItem sceneData, XuanchangTabType tabType, bool isBestScene)
    {
        _selectScenePanel = parent;
        InitTerminal(index, sceneData, tabType, isBestScene);
    }

    private void InitTerminal(int index, NewSceneDetailItem sceneData, XuanchangTabType tabType, bool isBestScene)
    {
        _sceneId = sceneData.SceneID;
        _sceneData = sceneData;
        // Only the scene that GetBestSceneID picked for the current list shows the breathing-light
        // highlight.
        _selFlag.SetActive(isBestScene);

        // Cards are named by their slot position rather than by scene, so a reused card is renamed
        // each time it is filled.
        gameObject.name = string.Format("Room{0}", index);

        // For example, MinBean 3000 and MaxBean 20000 give "3千-2万" followed by the bean character.
        _douziLabel.text = GetInfoString(sceneData.MaxBean, sceneData.MinBean) + "豆";//豆豆
        _onlineCountLabel.text = sceneData.OnlineNum.ToString();//在线

        // Only one top-corner tag is shown, in this priority order: random trump, then chaodi,
        // then no-shuffle; otherwise the tag sprite is disabled and its text cleared.
        if (sceneData.IsRandomTrumpEnabled)
        {
            _cornerTag.GetComponent<UISprite>().enabled = true;
            _ctagLabel.text = "随机主";
        }
        else if (sceneData.IsChaodiEnabled)
        {
            _cornerTag.GetComponent<UISprite>().enabled = true;
            _ctagLabel.text = "炒底";
        }
        else if (sceneData.IsNoShuffle)
        {
            _cornerTag.GetComponent<UISprite>().enabled = true;
            _ctagLabel.text = "不洗牌";
        }
        else
        {
            _cornerTag.GetComponent<UISprite>().enabled = false;
            _ctagLabel.text = string.Empty;
        }

        // The lower corner label prefers the configured IsLeftLable text and falls back to the
        // no-shuffle text. A scene with no-shuffle and no IsLeftLable can therefore show that text
        // in both corners.
        if (!string.IsNullOrEmpty(sceneData.IsLeftLable))
        {
            _cornerLabel.gameObject.SetActive(true);
            _cornerFive.SetActive(true);
            _cornerLabel.text = sceneData.IsLeftLable;
        }
        else if (sceneData.IsNoShuffle)
        {
            _cornerLabel.gameObject.SetActive(true);
            _cornerFive.SetActive(true);
            _cornerLabel.text = "不洗牌";
        }
        else
        {
            _cornerLabel.gameObject.SetActive(false);
            _cornerFive.SetActive(false);
        }

        // LevelType is compared with XuanchangLevelType values cast to uint. Each known level sets
        // the background sprite, the button's normal sprite, the level icon, the room-type sprite
        // and three label colours.
        switch (sceneData.LevelType)
        {
            case (uint)XuanchangLevelType.XLT_XinShou:
                {
                    var label = "2起 至少打过5";
                    _backButton.normalSprite = _roomBack.spriteName = "xinshou";
                    _changIcon.spriteName = "Btn_xinshou";
                  
                    // On the Lianda tab the label shows this fixed requirement text. On other tabs
                    // it shows DiFen when it is positive, and the unlimited text for zero.
                    _labDifenLabel.text = tabType == XuanchangTabType.XTT_Lianda ? label : sceneData.DiFen > 0 ? sceneData.DiFen.ToString() : "无限制";
                    // Colours are written as byte values from 0 to 255 divided by 255.0f, which
                    // gives the 0 to 1 range UnityEngine.Color expects.
                    _labDifenLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x13/255.0f, 0x5c/255.0f, 0x69/255.0f);
                    _douziLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x89/255.0f, 0xef/255.0f, 0xf3/255.0f);

                    _onlineCountLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x89/255.0f, 0xef/255.0f, 0xf3/255.0f);
                    _roomType.spriteName = "roomType_xinshou";
                    break;
                }
            case (uint)XuanchangLevelType.XLT_ChuJi:
                {
                    var label = "5起 至少打过8";
                    _backButton.normalSprite = _roomBack.spriteName = "chuji";
                    _changIcon.spriteName = "Btn_chuji";
                    _labDifenLabel.text = tabType == XuanchangTabType.XTT_Lianda ? label : sceneData.DiFen > 0 ? sceneData.DiFen.ToString() : "无限制";
                    _labDifenLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x23/255.0f, 0x5b/255.0f, 0x7e/255.0f);
                    _douziLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x9b/255.0f, 0xe5/255.0f, 0xfb/255.0f);

                    _onlineCountLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x9b/255.0f, 0xe5/255.0f, 0xfb/255.0f);
                    _roomType.spriteName = "roomType_chuji";
                    break;
                }
            case (uint)XuanchangLevelType.XLT_ZhongJi:
                {
                    var label = "8起 至少打过J";
                    _backButton.normalSprite = _roomBack.spriteName = "zhongji";
                    _changIcon.spriteName = "Btn_zhongji";
                    
                    _labDifenLabel.text = tabType == XuanchangTabType.XTT_Lianda ? label : sceneData.DiFen > 0 ? sceneData.DiFen.ToString() : "无限制";
                    _labDifenLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x6e/255.0f, 0x35/255.0f, 0x8f/255.0f);
                    _douziLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0xe4/255.0f, 0xb1/255.0f, 0xfe/255.0f);

                    _onlineCountLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0xe4/255.0f, 0xb1/255.0f, 0xfe/255.0f);
                    _roomType.spriteName = "roomType_zhongji";
                    break;
                }
            case (uint)XuanchangLevelType.XLT_GaoShou:
                {
                    var label = "J起 至少打过A";
                    _backButton.normalSprite = _roomBack.spriteName = "gaoshou";
                    _changIcon.spriteName = "Btn_gaoshou";
                    
                    _labDifenLabel.text = tabType == XuanchangTabType.XTT_Lianda ? label : sceneData.DiFen > 0 ? sceneData.DiFen.ToString() : "无限制";
                    _labDifenLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x86/255.0f, 0x3f/255.0f, 0x18/255.0f);
                    _douziLabel.GetComponent<UILabel>().color = new UnityEngine.Color(1f, 0xd5/255.0f, 0x92/255.0f);

                    _onlineCountLabel.GetComponent<UILabel>().color = new UnityEngine.Color(1f, 0xd5/255.0f, 0x92/255.0f);
                    _roomType.spriteName = "roomType_gaoshou";
                    break;
                }
            case (uint)XuanchangLevelType.XLT_NoShuffle:
                {
                    _backButton.normalSprite = _roomBack.spriteName = "buxipai";
                    _changIcon.spriteName = "Btn_buxipai";
                    // The no-shuffle level has no Lianda requirement text, so the label is left
                    // blank on that tab.
                    _labDifenLabel.text = tabType == XuanchangTabType.XTT_Lianda ? "" : sceneData.DiFen > 0 ? sceneData.DiFen.ToString() : "无限制";
                    _labDifenLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0x0e/255.0f, 0x6a/255.0f, 0x58/255.0f);
                    _douziLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0xa1/255.0f, 0xe8/255.0f, 0xd0/255.0f);


                    _onlineCountLabel.GetComponent<UILabel>().color = new UnityEngine.Color(0xa1/255.0f, 0xe8/255.0f, 0xd0/255.0f);
                    _roomType.spriteName = "roomType_buxipai";
                    break;
                }
            // An unknown level clears the sprites but does not touch the three label colours. A
            // reused card keeps whatever colours an earlier fill gave it.
            default:
                {
                    _backButton.normalSprite = _roomBack.spriteName = null;
                    _changIcon.spriteName = null;
                    _labDifenLabel.text = tabType == XuanchangTabType.XTT_Lianda ? null : sceneData.DiFen > 0 ? sceneData.DiFen.ToString() : "无限制";
                    _roomType.spriteName = null;
                    break;
                }
        }
        // The level icon is hidden on the Lianda tab, whatever the level.
        _changIcon.gameObject.SetActive(tabType != XuanchangTabType.XTT_Lianda);
        // Resizes the background to the native size of the sprite just assigned, because levels
        // use different background sprites.
        _roomBack.MakePixelPerfect();
    }

    /// <summary>
    /// The panel broadcasts every online-count update to all cards. Only an active card showing the
    /// same scene ID changes its label, so hidden pooled cards ignore updates.
    /// </summary>
    public void SetOnline(uint sceneid, int online)
    {
        if (_sceneId == sceneid && gameObject.activeSelf)
        {
            _onlineCountLabel.text = online.ToString();
        }
    }

    /// <summary>
    /// Entry flow: if Coin is unknown the player enters at once. Otherwise, below MinBean (except
    /// for four listed scene IDs) the shop path runs, and above a bounded MaxBean the quick-match
    /// prompt appears. Only a player within the range reaches QuickEnterGame.Enter.
    /// </summary>
    public void OnClickedRoom(GameObject btnGo)
    {
        // Any purchase-then-enter request left from an earlier card is dropped first, so a diamond
        // purchase started here cannot resume a previous scene.
        _selectScenePanel.WEnterScene = null;
        uint SceneID = _sceneData.SceneID;
        int minBean = _sceneData.MinBean;
        int maxbean = _sceneData.MaxBean;
        Logger.Log("sceneID = " + SceneID.ToString() + " minbean = " + minBean.ToString() + " maxbean = " + maxbean.ToString());

        if (LocalStorage.Coin != null)
        {
            // These four scene IDs skip the minimum-bean check but still go through the maximum
            // check below.
            if (SceneID != 1243 && SceneID != 5243 && SceneID != 10243 && SceneID != 14243)
            {
                if (LocalStorage.Coin != null && LocalStorage.Coin < minBean)
                {
                    // When Diamond is unknown no shop is shown, but the method still returns
                    // below, so the player does not enter.
                    if (LocalStorage.Diamond != null)
                    {
                        var config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
                        // Picks a coin goods item by its position in the active "coin" set.
                        // LevelType 5 maps to position 1, and any other LevelType is used as the
                        // position directly.
                        uint shopItemIndex = _sceneData.LevelType == 5 ? 1 : _sceneData.LevelType;
                        var item = SelectScenePanel.GetGoodsItemByIndex(shopItemIndex);
                        var shopItem = new BrokeShopItem()
                        {
                            productID = item.GoodIndex,
                            price = item.Price,
                            originalPrice = item.Price,
                            productNum = item.Number
                        };
                        Logger.Log("OnClickedRoom  Discount = " + item.Discount);
                        // A non-empty Discount replaces the displayed price, and originalPrice
                        // keeps the list price. The later diamond comparison uses the discounted
                        // value.
                        if (!string.IsNullOrEmpty(item.Discount))
                        {
                            shopItem.price = item.Discount;
                            shopItem.originalPrice = item.Price;
                        }
                        // The callback runs when the player confirms the exchange in the broke
                        // shop.
                        UIManager.GetInstance().ShowBrokeShop(shopItem,
                            () =>
                            {
                                // Price strings are parsed as numbers here and below, so a
                                // non-numeric price throws. Diamond.Value is read directly, since
                                // the outer check saw Diamond as non-null.
                                if (long.Parse(shopItem.price) > LocalStorage.Diamond.Value)
                                {
                                    var rechargeables = config.GetActiveItemSet("diamond");
                                    // Offers the first active diamond package whose Number exceeds
                                    // the price, in set order. If none exceeds it, nothing further
                                    // is shown.
                                    foreach (var rechargeable in rechargeables)
                                    {
                                        if (int.Parse(rechargeable.Number) > int.Parse(shopItem.price))
                                        {
                                            var content = string.Format("[834509]钻石不足，是否用[-][E0731B]{0}元[-][834509]充值[-][E0731B]{1}[-][834509]钻石？\n充值成功后将为您自动购买[-][E0731B]{2}[-][834509]豆", rechargeable.Price, rechargeable.Number, shopItem.productNum);
                                            // Copies the current package into a local, so the
                                            // confirm closure keeps this package.
                                            var itemTemp = rechargeable;
                                            UIManager.GetInstance().ShowMessageBox(content, () => { }, () =>
                                            {
                                                // Stores the pending scene and product on the panel
                                                // before buying diamonds. The panel's
                                                // Event_BuyDiamondSucceed handler uses it to finish
                                                // the exchange and enter the scene.
                                                _selectScenePanel.WEnterScene = new WaitEnterScene { SceneId = SceneID, ProductID = shopItem.productID, Price = shopItem.price};
                                                StoreNew.GetDiamond(itemTemp);
                                            }, true, "quedingbutton", true);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // The player already has enough diamonds, so the item is
                                    // exchanged and the scene entered straight away.
                                    _selectScenePanel.ExchangeItemAndEnterScene(SceneID, shopItem.productID, shopItem.price);
                                }
                            }, "兑换");
                    }
                    // Every below-minimum case stops here, whether or not a shop was shown.
                    return;
                }
            }
            // A MaxBean of -1 means no upper limit. Otherwise, more beans than the limit offers
            // the panel's quick-match choice instead of entering.
            if (maxbean != -1 && LocalStorage.Coin != null && LocalStorage.Coin > maxbean)
            {
                UIManager.GetInstance().ShowMessageBox(new []{"您的豆豆太多，超过了本场次上限！重新选个能匹配您水平的场次吧！","取消","推荐场次"}, () => { }, () => { _selectScenePanel.OnQuickGameButtonClicked(null); }, false, "quedingbutton", false);
                return;
            } 
        }
        Logger.Log("Quill Click Button sceneID!!!!"+SceneID);
        // Reached when Coin is unknown, or when the bean checks above pass.
        QuickEnterGame.Enter(SceneID);
    }

    /// <summary>
    /// Builds range text by counting decimal digits with repeated division by 10. Two divisions
    /// print the remaining digit followed by "00", three print it with 千, and four or more stop and
    /// print the quotient with 万. Lower digits are truncated, so 2500 becomes "2千" and 150000
    /// becomes "15万". A max of -1 appends 以上 instead of an upper bound, and the upper bound is
    /// prefixed with "-".
    /// </summary>
    public string GetInfoString(int max, int min)
    {
        int minFlag = 0;
        int maxFlag = 0;
        int maxValueTemp = max;
        int minValueTemp = min;

        string minInfoString = string.Empty;
        string maxInfoString = string.Empty;
        // Example: min 20000 divides to 2000, 200, 20 and 2. The fourth division reaches minFlag
        // 4, which writes "2万" and breaks.
        while (minValueTemp / 10 != 0)
        {
            ++minFlag;
            minValueTemp = minValueTemp / 10;
            if (minFlag >= 4)
            {
                minInfoString = string.Format("{0}万", minValueTemp);
                break;
            }
        }

        // minFlag can only be 3 or 2 here when the loop ended without the 万 branch. Values below
        // 100 add no text.
        if (minFlag == 3)
        {
            minInfoString = string.Format("{0}千", minValueTemp);
        }
        else if (minFlag == 2)
        {
            minInfoString = string.Format("{0}00", minValueTemp);
        }

        // An unbounded range skips the max formatting entirely.
        if (maxValueTemp == -1)
        {
            maxInfoString = "以上";
            return minInfoString + maxInfoString;
        }
        // Same digit count as for min, with the results prefixed by "-" to join the two bounds.
        while (maxValueTemp / 10 != 0)
        {
            ++maxFlag;
            maxValueTemp = maxValueTemp / 10;
            if (maxFlag >= 4)
            {
                maxInfoString = string.Format("-{0}万", maxValueTemp);
                break;
            }
        }

        if (maxFlag == 3)
        {
            maxInfoString = string.Format("-{0}千", maxValueTemp);
        }
        else if (maxFlag == 2)
        {
            maxInfoString = string.Format("-{0}00", maxValueTemp);
        }

        return minInfoString + maxInfoString;
    }
}
