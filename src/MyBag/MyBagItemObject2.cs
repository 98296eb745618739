/*
 * Fills one bag slot from the catalogue returned by Data.AllAvailableItems(): it loads the item's
 * icon and, for scene skins, shows the name, the remaining count or time, and a use button styled
 * by whether LocalStorage.currentUsingSceneSkin matches the item. Set must run before
 * OnClick_SkinUsed, because the click reads the nItemInfo that SetItemIcon stores. A click sends
 * the skin id, records it as the current skin, notifies the UI event manager, shows a prompt and
 * refreshes data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MyBag
{
    public class MyBagItemObject2 : MonoBehaviour
    {
        public UITexture IconBuiltin;
        public GameObject Separator;
        public CfgAvailableItem nItemInfo = new CfgAvailableItem();
        public GameObject lab_skinName;
        public GameObject lab_time;
        public GameObject btn_SkinState;
        public UILabel btn_SkinStateLabel;
        private Item item;
        /// <summary>
        /// Cleared by each accepted click and set back to true only when SetItemIcon renders a
        /// scene skin, so a slot accepts one click per setup.
        /// </summary>
        private bool allowClick = true;
        public void Set(Item item)
        {
            Dictionary<int, CfgAvailableItem> allItem = Data.AllAvailableItems();


            this.item = item;
            HideAllStyles();
            SetItemIcon(item, allItem);
        }

        public void SetItemIcon(Item item, Dictionary<int, CfgAvailableItem> allItem)
        {
            // An ID missing from the catalogue returns early, so nItemInfo and the icon keep
            // whatever an earlier call left.
            if (!allItem.ContainsKey(item.ID)) return;

            CfgAvailableItem info = allItem[item.ID];
            nItemInfo = info;
            // An empty _url means the icon is read from StreamingAssets under "ItemIcon/" plus
            // FileName; any other value loads it using FileName and that url.
            if (info._url.Equals(string.Empty))
            {
                ImageProvider.Instance.SetLocalImage(IconBuiltin, DirectoryTool.LocalPathToStreamingAssetsPath("ItemIcon/" + info.FileName));
            }
            else
            {
                ImageProvider.Instance.SetLoadItemImage(IconBuiltin, info.FileName, info._url);
            }


            if (item.Type == global::Item.Type.SceneSkin)//场景皮肤
            {
                lab_skinName.GetComponent<UILabel>().text = info.Name;
                UILabel timeLabel = lab_time.GetComponent<UILabel>();

                String s = string.Empty;
                // "num" and any unrecognised UseType both show Count followed by Unit, e.g. Count
                // 3 gives "3" plus the unit text.
                if (info.UseType.Equals("num"))
                {
                    s = item.Count + info.Unit;
                }
                else if (info.UseType.Equals("time"))
                {
                    TimeSpan ts = item.ValidUntil - DateTime.Now;
                    if (ts.TotalMilliseconds > 0)
                    {
                        s = "剩" + TimeSpanToText(ts);
                    }
                    else
                    {
                        s = "已过期";
                    }
                }
                else
                {
                    s = item.Count + info.Unit;
                }

                // This ID overrides whatever text was built above, and OnClick_SkinUsed gives the
                // same ID the "&0" suffix.
                if (item.ID == 243040002)  //永久
                {
                    s = "永久";
                }

                timeLabel.text = s;
                // The skin already in use gets the "none" sprite and a disabled button (see
                // below), so it cannot be chosen again.
                btn_SkinState.GetComponent<UIButton>().normalSprite = (LocalStorage.currentUsingSceneSkin != item.ID ? "mini_Btn_popup_yellow" : "mini_Btn_popup_none");
                if (LocalStorage.currentUsingSceneSkin == item.ID)
                {
                    btn_SkinStateLabel.GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                    btn_SkinStateLabel.GetComponent<UILabel>().effectColor = new Color(0.654902f, 0.4431373f, 0.2627451f, 1);
                    btn_SkinStateLabel.GetComponent<UILabel>().text = "使用中";
                }
                else
                {
                    btn_SkinStateLabel.GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
                    btn_SkinStateLabel.GetComponent<UILabel>().effectColor = new Color(0.8f, 0.3215686f, 0, 1);
                    btn_SkinStateLabel.GetComponent<UILabel>().text = "使用";
                }
                btn_SkinState.GetComponent<UIButton>().enabled = (LocalStorage.currentUsingSceneSkin != item.ID);
                allowClick = true;
            }
        }

        public void OnClick_SkinUsed()
        {
            if (!allowClick) return;
            allowClick = false;
            //更新使用状态

            string skinId = nItemInfo.ID.ToString();
            if (nItemInfo.ID == 243040002)
            {
                skinId = skinId + "&0";
            }
            else {
                skinId = skinId + "&1";
            }

            GameManager.GetTsdkManager().SendUserSkinInfo(skinId);

            // Local state is updated right after sending, without waiting for any result of the
            // send.
            LocalStorage.currentUsingSceneSkin = (uint)nItemInfo.ID;
            if (Singleton<UIEventManager>.Instance != null) Singleton<UIEventManager>.Instance.ChangeSceneSkin((uint)nItemInfo.ID);
            Prompt.Show("场景已设置生效，赶紧去看看吧！", Prompt.PromptPosition.CENTER, false, 2f);
            Data.Refresh(null, null);//更新数据
        }

        void OnDestroy()
        {
        }

        private void HideAllStyles()
        {
        }
        /// <summary>
        /// Shows only whole days and hours and drops minutes. Negative spans and spans under one
        /// hour each return fixed text; e.g. 1 day 5 hours 30 minutes gives "1天5小时".
        /// </summary>
        private static string TimeSpanToText(TimeSpan ts)
        {
            if (ts.TotalMilliseconds < 0)
            {
                return "时间已到";
            }
            else if (ts.TotalDays >= 1)
            {
                string res = string.Format("{0}天", ts.Days);
                // Zero hours are left out, so exactly 2 days gives "2天".
                if (ts.Hours >= 1)
                    res += string.Format("{0}小时", ts.Hours);

                return res;
            }
            else if (ts.TotalHours >= 1)
            {
                return string.Format("{0}小时", ts.Hours);
            }
            else
            {
                return "少于一小时";
            }
        }
    }
}
