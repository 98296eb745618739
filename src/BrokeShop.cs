/*
 * Runs a pop-up that sells a product pack for diamonds. ShowWindow takes the offered item, and
 * EnterGameToUI fills the labels from it. When the locally stored config has an entry with the
 * same product count, that entry's ID, price and discount are used instead. The buy button closes
 * the window and runs OnBuyDefault, which asks for confirmation before CheckExchangeItem checks
 * the balance and sends the exchange request. The reply either replaces the stored bean and
 * diamond balances or shows a message chosen from its result code.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrokeShop : UIBaseWindow
{
    /// <summary>
    /// Reset to NORMAL_SHOP on each ShowWindow with data, and switched to BROKE_SHOP only when
    /// EnterGameToUI finds a matching config entry.
    /// </summary>
    public StoreNew.StoreType SType
    {
        get;
        set;
    }

    private UILabel _productNum;
    private UILabel _price;
    private UILabel _originalPrice;
    private GameObject _discountPriceObj;
    private UILabel _discountPrice;
    private GameObject _btnBuy;
    private GameObject _btnCancel;
    private BrokeShopItem _brokeShopItem;

    /// <summary>
    /// Text placed after the price on the buy label. SetBuyBtnCallBack overwrites it, but the label
    /// only changes the next time EnterGameToUI formats it.
    /// </summary>
    private string _priceName = "兑换";

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();

        windowID = WindowID.WindiwID_BrokeShop;

        this._productNum = this.transform.Find("douzi0/Label").GetComponent<UILabel>();
        this._price = this.transform.Find("douzi0/btnBuy/Price").GetComponent<UILabel>();
        this._originalPrice = this.transform.Find("douzi0/yuanJia").GetComponent<UILabel>();
        this._discountPriceObj = this.transform.Find("douzi0/btnBuy/discountPrice").gameObject;
        this._discountPrice = this.transform.Find("douzi0/btnBuy/discountPrice/Label").GetComponent<UILabel>();
        this._btnBuy = this.transform.Find("douzi0/btnBuy").gameObject;
        this._btnCancel = this.transform.Find("btnClose").gameObject;

        UIEventListener.Get(this._btnCancel).onClick = delegate(GameObject a)
        {
            this.DestroyBrokeShop();
        };
    }

    public override void InitWindowData()
    {
        this.windowData.AniType = UIWindowAnimationType.TwScale;
    }

    public override void ShowWindow(params object[] data)
    {
        base.ShowWindow(data);
        // Empty data leaves the previous item and labels in place. data[0] must be a non-null
        // BrokeShopItem, because EnterGameToUI reads its fields at once.
        if (data.Length > 0)
        {
            this.SType = StoreNew.StoreType.NORMAL_SHOP;
            this._brokeShopItem = (data[0] as BrokeShopItem);
            this.EnterGameToUI();
            // The buy button is wired here only when a second argument is passed, and that
            // argument's value is never read. With a single argument the button keeps its earlier
            // handler.
            if (data.Length > 1)
            {
                this.SetBuyBtnCallBack(new System.Action(this.OnBuyDefault), "兑换");
            }
        }
    }

    private void BrokeShopDataToUI()
    {
        this._discountPriceObj.SetActive(true);
        BrokeShopItem[] brokeShopSet = LocalStorage.LocalBrokeShopConfig.BrokeShopSet;
        // The i < 1 bound limits this to the first config entry. A null or empty set leaves the
        // labels as they were, but the buy button is still wired.
        for (int i = 0; brokeShopSet != null && i < brokeShopSet.Length && i < 1; i++)
        {
            int index = i;
            this._productNum.text = StoreNew.NumberToString(brokeShopSet[index].productNum) + "豆子";
            this._originalPrice.text = string.Format("[s]原价：{0}[/s]", brokeShopSet[index].originalPrice);
            this._price.text = string.Format("{0} 兑换", brokeShopSet[index].price);
            // The discount is price divided by original price, truncated by the int cast. Price
            // "6" and original "10" give 0.6, then 60, shown as 60 with the 折 suffix.
            float num = float.Parse(brokeShopSet[index].price) / float.Parse(brokeShopSet[index].originalPrice);
            this._discountPrice.text = string.Format("{0}折", (int)(num * 100f));
            this._brokeShopItem = brokeShopSet[index];
        }
        this.SetBuyBtnCallBack(new System.Action(this.OnBuyDefault), "兑换");
        this._originalPrice.gameObject.SetActive(true);
    }

    private void EnterGameToUI()
    {
        // Discount and original price start hidden and appear only on a config match, so an
        // unmatched item shows just its own count and price.
        this._discountPriceObj.SetActive(false);
        this._originalPrice.gameObject.SetActive(false);
        this._productNum.text = StoreNew.NumberToString(this._brokeShopItem.productNum) + "豆子";
        this._originalPrice.text = string.Format("[s]原价：{0}[/s]", this._brokeShopItem.originalPrice);
        this._price.text = string.Format("{0} {1}", this._brokeShopItem.price, this._priceName);
        if (LocalStorage.LocalBrokeShopConfig == null)
        {
            return;
        }
        BrokeShopItem[] brokeShopSet = LocalStorage.LocalBrokeShopConfig.BrokeShopSet;
        // Entries are matched by product count, not by ID, and the first match wins. The match
        // writes the config's ID and price into _brokeShopItem, which is the same object passed to
        // ShowWindow. The discount text is shown as stored, not computed.
        for (int i = 0; i < brokeShopSet.Length; i++)
        {
            if (brokeShopSet[i].productNum == this._brokeShopItem.productNum)
            {
                this.SType = StoreNew.StoreType.BROKE_SHOP;
                this._brokeShopItem.productID = brokeShopSet[i].productID;
                this._discountPriceObj.SetActive(true);
                this._originalPrice.gameObject.SetActive(true);
                this._discountPrice.text = brokeShopSet[i].discount;
                this._brokeShopItem.price = brokeShopSet[i].price;
                this._price.text = string.Format("{0} {1}", brokeShopSet[i].price, this._priceName);
                return;
            }
        }
    }

    public void OnBuyDefault()
    {
        this.ExchangeItem(this._brokeShopItem);
    }

    /// <summary>
    /// The first callback does nothing. The second starts CheckExchangeItem with no follow-up
    /// callback.
    /// </summary>
    private void ExchangeItem(BrokeShopItem itemData)
    {
        string text = string.Concat(new string[]
        {
            "[834509]你想以[-][E0731B]",
            itemData.price,
            "[-][834509]钻石兑换",
            StoreNew.NumberToString(itemData.productNum),
            "欢乐豆？[-]"
        });
        UIManager.GetInstance().ShowMessageBox(text, delegate
        {
        }, delegate
        {
            this.CheckExchangeItem(null);
        }, false, "quedingbutton", true);
    }

    public void CheckExchangeItem(System.Action callback)
    {
        // The local check runs only when a balance is stored, so with no stored value the request
        // is sent anyway. Example: a balance of 50 against price "60" opens the top-up prompt. The
        // price must parse as a long.
        if (LocalStorage.Diamond.HasValue && LocalStorage.Diamond.Value < long.Parse(this._brokeShopItem.price))
        {
            UIManager.GetInstance().ShowMessageBox("钻石不足了，立即去补充一些？", delegate
            {
            }, delegate
            {
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[]
                {
                    1
                });
                this.DestroyBrokeShop();
            }, false, "quedingbutton", false);
            return;
        }
        Apollo.ApolloAccountInfo accountInfo = LoginManager.GetAccountInfo(false);
        if (accountInfo == null)
        {
            Logger.Log("CheckExchangeItem Error: loginfo is null!");
            Alert.ShowLoginTokenExpiredAlert();
            return;
        }
        // buycount is fixed at 1. The item's ID, price and count fill goodsindex, diamondnum and
        // goodsnum.
        string paras = string.Format("openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}&precisemarketing=1&customizeconfigid=2&diamondnum={6}&goodsnum={7}", new object[]
        {
            accountInfo.GetToken(Apollo.ApolloTokenType.Access).Value,
            accountInfo.PfKey,
            accountInfo.Pf,
            Helper.GetPayToken(accountInfo),
            this._brokeShopItem.productID,
            1,
            this._brokeShopItem.price,
            this._brokeShopItem.productNum
        });
        Logger.Log("CheckExchangeItem   goodsindex = {0}, diamondnum = {1}, goodsnum = {2}", new object[]
        {
            this._brokeShopItem.productID,
            this._brokeShopItem.price,
            this._brokeShopItem.productNum
        });
        CGIManager.RequestCgi(CGIType.Exchange, "/cgi-bin/CommonMobileCGI/MobilePay_BuyItemByDiamond", paras, RenviNor.UnityToTSDK.ExchangeItem, RenviNor.TSDKToUnity.RspExchangeItem, delegate (string x)
        {
            // MiniJSON returns integers as long, which is why ret, leftbean and leftdiamond are
            // cast to long.
            Dictionary<string, object> dictionary = (Dictionary<string, object>)MiniJSON.Json.Deserialize(x);
            long num = (long)dictionary["ret"];
            Logger.Log("CheckExchangeItem   ret = {0}", new object[]
            {
                num
            });
            if (num == 0L)
            {
                UIManager.GetInstance().ShowMessageBox("购买成功", delegate
                {
                }, false, false);
                // The server's remaining balances replace the stored ones, so no local arithmetic
                // is needed.
                LocalStorage.Coin = new long?((long)dictionary["leftbean"]);
                LocalStorage.Diamond = new long?((long)dictionary["leftdiamond"]);
                this.DestroyBrokeShop();
                // ExchangeItem passes null here, so after a confirmed purchase nothing further
                // runs.
                if (callback != null)
                {
                    callback();
                }
            }
            else if (num == 501018L || num == 1018L)
            {
                Alert.ShowLoginTokenExpiredAlert();
            }
            else if (num == 501004L || num == 1004L)
            {
                UIManager.GetInstance().ShowMessageBox("余额不足，快去充值吧", delegate
                {
                }, delegate
                {
                    UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, new object[]
                    {
                        1
                    });
                    this.DestroyBrokeShop();
                }, false, "quedingbutton", false);
            }
            else
            {
                UIManager.GetInstance().ShowMessageBox(this.GetExchangeItemErrorString(num), delegate
                {
                }, false, false);
            }
        }, delegate
        {
            UIManager.GetInstance().ShowMessageBox("连接超时，请检查您的网络。", delegate
            {
            }, false, false);
        });
    }

    /// <summary>
    /// Only the complete absence of a network is checked before the amount is handed to PayWrapper.
    /// </summary>
    public void GetDiamond(GoodsItem itemData)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.GetInstance().ShowMessageBox("连接失败，请检查您的网络", delegate
            {
            }, false, false);
            return;
        }
        PayWrapper.Instance.GetDiamond(itemData.Number, new System.Action(CGIManager.GetDiamondNumber));
    }

    public void DestroyBrokeShop()
    {
        UIManager.GetInstance().HideWindow(this.windowID, null);
    }

    /// <summary>
    /// Codes 0, 200, 204, 205 and 301 have their own texts, and 1018 and 501018 share one. Codes
    /// 1004 and 501004 skip both inner returns and reach the final return. Any other code gets the
    /// generic busy text.
    /// </summary>
    public string GetExchangeItemErrorString(long code)
    {
        Logger.Log("GetExchangeItemErrorString  code = {0}", new object[]
        {
            code
        });
        long num = code;
        if (num != 0L)
        {
            if (num == 200L)
            {
                return "该商品不存在";
            }
            if (num == 204L)
            {
                return "已经够多啦，口袋撑满啦";
            }
            if (num == 205L)
            {
                return "无法获取VIP等级";
            }
            if (num == 301L)
            {
                return "您还不能够买它哦";
            }
            if (num != 1004L && num != 501004L)
            {
                if (num != 1018L && num != 501018L)
                {
                    return "系统有些忙，请稍后再试";
                }
                return "网络出了点小问题，请重新登录一下试试看";
            }
        }
        else
        {
            return "购买成功";
        }
        return "余额不足，快去充值吧";
    }

    public void SetBuyBtnCallBack(System.Action callBack, string btnName)
    {
        this._priceName = btnName;
        // Assigning onClick replaces any earlier handler rather than adding one. The window is
        // hidden before callBack runs.
        UIEventListener.Get(this._btnBuy).onClick = delegate(GameObject a)
        {
            this.DestroyBrokeShop();
            callBack();
        };
    }
}
