/*
 * Drives the first-charge popup. SetInfo fills in the subtitle, the button and the reward slots
 * from a FirstChargeInfo. When Status is 1 the button starts a diamond purchase; for any other
 * status it claims the reward through ActivitiesUI. The purchase callback refreshes the diamond
 * count, the payment info and the activity icons. Each action closes the popup by destroying its
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using ValviDor;
using System;

public class FirstCharge : MonoBehaviour
{
    FirstChargeInfo m_firstInfo;
    public UILabel SubTitle;
    public UIButton ClickButton;
    public List<GameObject> GoodsList = new List<GameObject>();
    GoodsItem m_chargeType;
    public UIGrid GoodsParent;

    public void SetInfo(FirstChargeInfo info)
    {
        m_firstInfo = info;
        SubTitle.text = info.ThemeSubTitle;

        if (info.Status == 1)
        {
            ClickButton.normalSprite = "Charge";
            ClickButton.onClick.Add(new EventDelegate(() => 
            { 
                ToCharge(); 
            }));
        }
        else
        {
            ClickButton.normalSprite = "Get";
            ClickButton.onClick.Add(new EventDelegate(() =>
            {
                ToGet();
            }));
        }

		// Assumes GoodsList has at least as many slots as there are rewards; slots beyond the
		// reward count are hidden.
		for (int i = info.Rewards.Count; i < GoodsList.Count; i++)
        {
			GoodsList[i].SetActive(false);
        }
        // Centres the grid on the shown slots: 3 rewards give an x of -85 * 2 = -170.
        GoodsParent.transform.localPosition = new Vector3(-85 * (info.Rewards.Count - 1), -5, 0);

        var itemInfo = MyBag.Data.AllAvailableItems();
		for (var i = 0; i < info.Rewards.Count; i++)
        {
			// A reward whose ID is not among the bag's available items gets an empty type and is
			// hidden below.
			var type = itemInfo.ContainsKey(info.Rewards[i].ID) ? itemInfo[info.Rewards[i].ID].Type.ToString() : string.Empty;
            if (type != string.Empty)
            {
                GoodsList[i].GetComponent<UISprite>().spriteName = type;
                
                GoodsList[i].GetComponentInChildren<UILabel>().text = info.Rewards[i].Num.ToString();
            }
            else
            {
                Logger.Log("First Goods ID Wrong");
                GoodsList[i].SetActive(false);
            }
        }
    }

    public void GetPayType(int payNum)
    {
        StorePlatformConfig config = GameManager.GetConfigManager().GetConfig<StoreConfig>().Config;
        IEnumerable<GoodsItem> itemSet = config.GetActiveItemSet("diamond");

        foreach (GoodsItem item in itemSet)
        {
            // int.Parse throws on a price that is not numeric; when several items match, the last
            // one wins.
            if (int.Parse(item.Price) == payNum)
            {
                m_chargeType = item;
            }
        }
    }

    public void ToCharge()
    {
        Destroy(gameObject);
        // The price sent is MoneyNum multiplied by LocalStorage.ShopRate and passed as a string.
        PayWrapper.Instance.GetDiamond((m_firstInfo.MoneyNum * LocalStorage.ShopRate).ToString(), () => 
            {
                CGIManager.GetDiamondNumber();
                GameManager.GetTsdkManager().RefreshMidasInfo();

                ActivitiesUI activitiesUI = GameObject.FindObjectOfType<ActivitiesUI>();
                if (activitiesUI != null)
                {
                    activitiesUI.ShowFirstChargeIcon();
					activitiesUI.ShowWealthManagementCardIcon();
                }
            });
    }

    public void ToGet()
    {
        ActivitiesUI activitiesUI = GameObject.FindObjectOfType<ActivitiesUI>();
        if (activitiesUI != null)
        {
            activitiesUI.GetFirstChargeReward();
            // The popup stays open when no ActivitiesUI exists.
            Destroy(gameObject);
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
