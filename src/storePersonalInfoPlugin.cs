/*
 * Shows how many one-time remember cards the player holds, or how long a timed one has left.
 * Initialize shows the lower panel and registers a time-limited handler for the item-info
 * response, with a network-failure alert as its fallback. It then sends the request carrying the
 * player's uin. OnGetItemInfoSuccess keeps only items in the remember-card config and writes the
 * labels, using GetRememberTime for timed cards.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class StorePersonalInfoPlugin : MonoBehaviour
{
    public Transform selfBelow;
    public UILabel propName;
    public UILabel haveOrLast;
    public UILabel timeOrCount;

    public Transform UpperPanel;
    public Transform TimeLabel;

    public List<RenviNor.T2UMsgResponseItemInfo> Items = new List<RenviNor.T2UMsgResponseItemInfo>();

	//初始化
	public void Initialize()
	{
        selfBelow.gameObject.SetActive(true);
        UpperPanel.gameObject.SetActive(false);
        TimeLabel.gameObject.SetActive(false);

        GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgResponseItemInfos>(RenviNor.TSDKToUnity.RspGetItemInfo, OnGetItemInfoSuccess, () =>
        {
            Alert.ShowNetworkFailedAlert(() => {

            });
        },8);

        RenviNor.U2TMsgRequestItemInfo item = new RenviNor.U2TMsgRequestItemInfo();
		item.cmdId = (int)RenviNor.UnityToTSDK.ReqGetItemInfo;

        item.uin = LocalStorage.Uin;

        GameManager.GetTsdkManager().OnRenviNor(item);
	
	}
    /// <summary>
    /// Returns the ID of the first config item whose UseType is "num", in dictionary enumeration
    /// order, or 0 when none matches.
    /// </summary>
    public int GetOneTimeId(Dictionary<int, CfgAvailableItem> dic)
    {
        int i = 0;
        foreach (CfgAvailableItem Item in dic.Values)
        {
            if (Item.UseType == "num")
            {
                i = Item.ID;
                break;
            }
        }
        return i;
    }
    public void OnGetItemInfoSuccess(int iLen, RenviNor.T2UMsgResponseItemInfos itemInfos)
    {
        if (itemInfos.result == 0)
        {
            Dictionary<int, CfgAvailableItem> Allitem = MyBag.Data.AllAvailableItems(Item.Type.RemanberCard);
            Items.Clear();
            // Keeps only those of the first itemInfos.count entries whose ID is in the
            // remember-card config.
            for (int i = 0; i < itemInfos.count; i++)
            {
                if (Allitem.ContainsKey(itemInfos.infos[i].iD))
                {
                    Items.Add(itemInfos.infos[i]);
                }
            }

            int id = GetOneTimeId(Allitem);
            if (Items.Count == 0)
            {
                haveOrLast.text = "持有";
                timeOrCount.text = "×0";
                propName.text = "一次性记牌器";

            }

            else if (Items.Count == 1)
            {
                if (Items[0].iD == id)
                {
                    propName.text = "一次性记牌器";
                    haveOrLast.text = "持有";
                    timeOrCount.text = "×" + Items[0].count;
                }
                else
                {
                    GetRememberTime(Items[0]);
                }
            }
            else
            {
                // With several cards, each timed one is written in turn, so the labels end up
                // showing the last one and the one-time count is not shown.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].iD != id)
                    {
                        GetRememberTime(Items[i]);
                    }
                }

            }

        }

        else
        {
            haveOrLast.text = "持有";
            timeOrCount.text = "×0";
            propName.text = "一次性记牌器";
        }
    }
    private void GetRememberTime(RenviNor.T2UMsgResponseItemInfo itemInfo)
    {
        // Seconds from 1970-01-01 08:00 local time to the current server time: ticks are 100 ns,
        // so dividing by 10,000,000 gives seconds, and validTime minus that is the time left.
        DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Local);
        long dt1 = dt.Ticks;

        long dt2 = LocalStorage.ToServerTime(System.DateTime.Now).Ticks;
        long time = (dt2 - dt1) / 10000000;

        long timeLast = itemInfo.validTime - time;

        long inMin = timeLast / 60;
        long inHour = timeLast / 3600;

        long show = 0;
        string unit = string.Empty;
        // Up to 60 minutes shows minutes, otherwise whole hours. For example, 3000 s left gives
        // 50分钟, while 5400 s gives inMin 90, so inHour 1 and 1小时. An expired card is clamped to 0.
        if (inMin <= 60)
        {
            show = inMin;
            unit = "分钟";

            if (show < 0)
            {
                show = 0;
            }
        }
        else
        {
            show = inHour;
            unit = "小时";
        }


        propName.text = "记牌器";
        haveOrLast.text = "剩余";
        // Zero, from under a minute left or an expired card, shows <1分钟.
        if (show == 0)
        {
            timeOrCount.text = "<1分钟";
        }
        else
        {
            timeOrCount.text = show + unit;
        }
    }
}
