/*
 * Shows a shop button whose label carries the marquee text from the local shop config, and opens
 * the shop window when it is clicked. The button is hidden by setting the alpha of its default
 * color to 0, not by deactivating it. Config changes arrive through a static LocalStorage event
 * that is subscribed only while the component is enabled. Opening the shop records the current
 * text as seen, so the change handler does not show that same text again.
 */
using ValviDor;
using UnityEngine;

public class BrokeShopAccess: MonoBehaviour
{
    UIButton us;
    UILabel ul;

    void Start()
    {
        us = GetComponent<UIButton>();
        ul = transform.FindChild("Label").GetComponent<UILabel>();

        // 点击按钮打开商城
        EventDelegate.Set(us.onClick, () =>
            {
                OpengShop();
            });

        // 点击气泡也可打开商城
        EventDelegate.Set(this.transform.parent.GetComponent<UIButton>().onClick, () =>
            {
                OpengShop();
            });
    }

    void OpengShop()
    {
        // 打开商城并隐藏按钮
        Color temp = us.defaultColor;
        temp.a = 0;
        us.defaultColor = temp;

        UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop, 0);

        // 记录已看过的跑马灯文本
        if (LocalStorage.LocalBrokeShopConfig != null && LocalStorage.LocalBrokeShopConfig.marqueeText != null)
        {
            // Storing the text marks it as seen; LocalBrokeShopConfigChanged compares against this
            // value before showing the button again.
            LocalStorage.brokeShopMarqueeText = LocalStorage.LocalBrokeShopConfig.marqueeText;
        }
    }

    void OnEnable()
    {
        LocalStorage.LocalBrokeShopConfigChanged += LocalBrokeShopConfigChanged;
    }

    void OnDisable()
    {
        LocalStorage.LocalBrokeShopConfigChanged -= LocalBrokeShopConfigChanged;
    }

    void LocalBrokeShopConfigChanged()
    {
        if (LocalStorage.LocalBrokeShopConfig == null)
        {
            Color temp = us.defaultColor;
            temp.a = 0;
            us.defaultColor = temp;
        }
        else
        {
            // Example: if the stored text is "A", a config with "A" leaves the button as it is,
            // while "B" makes it visible and puts "B" in the label.
            if (LocalStorage.brokeShopMarqueeText == null || LocalStorage.brokeShopMarqueeText != LocalStorage.LocalBrokeShopConfig.marqueeText)
            {
                Color temp = us.defaultColor;
                temp.a = 1;
                us.defaultColor = temp;

                string tempText = LocalStorage.LocalBrokeShopConfig.marqueeText;

                ul.text = tempText;
            }
        }
    }
}
