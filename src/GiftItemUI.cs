/*
 * Fills one gift row from a gift config entry. It picks the price level that matches itemLevel,
 * falling back to the first level, then sets the icon, charm and price labels. It shows a discount
 * badge only when the price differs from the original price.
 */
using UnityEngine;

public class GiftItemUI : MonoBehaviour
{
    /**
     *配置文件对应的信息引用
     */
    public GiftItem info;
    public UISprite icon;
    public UILabel beanCost;
    public UILabel chamCount;
    public GameObject pop;
    public UILabel popText;

    public void SetInfo(GiftItem iteminfo, int itemLevel)
    {
        info = iteminfo;

        int realLevel = 0;

        bool foundLevelInConfig = false;
        int index;
        // Searches for the entry whose levelid equals itemLevel. A defaultlevel of -1 stops the
        // search at once, so index 0 is used.
        for (index = 0; index < iteminfo.giftLevelList.Length; index++)
        {
            if (iteminfo.defaultlevel == -1)
            {
                break;
            }
            if (iteminfo.giftLevelList[index].levelid == itemLevel)
            {
                foundLevelInConfig = true;
                realLevel = index;
                break;
            }
        }

        if (foundLevelInConfig == false)
        {
            //没有匹配的等级或者是配置文件中defaultlvl = -1， 默认用配置文件中的第一个
            realLevel = 0;
        }
        
        icon.spriteName = iteminfo.animation;
        icon.MakePixelPerfect();

        // giftLevelList must hold at least one entry, since index 0 is the fallback level.
        chamCount.text = Helper.GetDeltaString(iteminfo.giftLevelList[realLevel].charm);
        beanCost.text = iteminfo.giftLevelList[realLevel].price.ToString();

        // The discount pop is hidden when the price is full and shown otherwise, so a reused row
        // always matches its current gift.
        if (iteminfo.giftLevelList[realLevel].price == iteminfo.giftLevelList[realLevel].originalprice)
        {
            pop.SetActive(false);
        }
        else
        {
            pop.SetActive(true);
            // Uses a ten-based discount scale: a price of 80 against 100 gives 8, shown as 8折, and
            // 75 against 100 gives 7.5.
            float discount = iteminfo.giftLevelList[realLevel].price / (float)iteminfo.giftLevelList[realLevel].originalprice * 10;
            // Long results are rounded to one decimal: 20 against 30 gives about 6.666667, which
            // is shown as 6.7折.
            if (discount.ToString().Length > 3)
            {
                pop.GetComponentInChildren<UILabel>().text = discount.ToString("f1") + "折";
            }
            else
            {
                pop.GetComponentInChildren<UILabel>().text = discount + "折";
            }
        }
    }
}
