/*
 * Shows a reward window that lists received items in a grid. ShowWindow picks a title variant from
 * its first argument and replays every scale and alpha tween under the window. Each SetIcon call
 * resolves an icon, URL and description, then takes the next row from GetItem, which reuses an
 * existing row or instantiates a prefab under grid, and repositions the grid. HideWindow rewinds
 * the row index and destroys all but the first row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ValviDor.Effect
{
    public class Receive : UIBaseWindow
    {
        /// <summary>
        /// 预制对象
        /// </summary>
        public GameObject receiveItems;
        public GameObject receiveItems2;

        /// <summary>
        /// 父类对象
        /// </summary>
        public GameObject grid;
        /// <summary>
        /// Rows created so far; _itemIndex is the row the next SetIcon fills, equal to the number
        /// filled since the last hide.
        /// </summary>
        private List<ReceiveItem> _items;
        private int _itemIndex;
        private GameObject _inviteReward;
        private GameObject _continueReward;
        private TweenScale[] _tws;
        private TweenAlpha[] _twa;

        /// <summary>
        /// Implicit values continue the count, so Charm is 4, Ticket_QBi 6 through Ticket_Zuanshi
        /// 9, and SceneSkin 10; the values 0 to 9 index friendMail_Icon and friendMail_Name.
        /// </summary>
        public enum IconType
        {
            /// <summary>
            /// 默认
            /// </summary>
            Default = 0,
            GiftPack = 1,
            Bean = 2,
            Diamond = 3,
            Charm,
            Tool_RememberCard = 5,       //道具：记牌器 
            Ticket_QBi,
            Ticket_Huafei,
            Ticket_Shiwu,
            Ticket_Zuanshi,
            SceneSkin
        }

        /// <summary>
        /// 奖状类型
        /// </summary>
        public enum ShowType
        {
            ShowTypeNormal,
            InviteReward,
            ContinueReward
        }


        private string[] friendMail_Icon = { "GiftPack.png", "GiftPack.png", "bean.png", "diamond.png", "other_meilizhi.png","tool_jipaiqi1.png","ticket_Qb.png",
            "ticket_huafei.png","ticket_obj.png","ticket_diamond.png"};

        private string[] friendMail_Name = { "Default", "礼物", "欢乐豆", "钻石", "魅力值", "记牌器", "Q币赛事门票","话费赛事门票","实物赛事门票","钻石赛事门票"};

        public override void InitWindowOnAwake()
        {
            windowID = WindowID.WindowID_Receive;

            _btnClose = transform.FindChild("Confirm").gameObject;

            _items = new List<ReceiveItem>();

            _inviteReward = transform.Find("Title/InviteReward").gameObject;

            _continueReward = transform.Find("Title/ContinueReward").gameObject;

            _tws = GetComponentsInChildren<TweenScale>();

            _twa = GetComponentsInChildren<TweenAlpha>();
        }

        public override void InitWindowData()
        {
            windowData.AniType = UIWindowAnimationType.TwScale;
            windowData.ColliderMode = UIWindowColliderMode.WithBg;
        }

        public override void ShowWindow(object[] data)
        {
            base.ShowWindow(data);

            // data[0] must be a boxed int. With no data the type is 0 and both titles are hidden,
            // 1 shows the invite title, 2 the continuous title, and any other value leaves them as
            // they were.
            int type = 0;

            if (data.Length > 0)
                type = (int)data[0];

            switch (type)
            {
                case 0:
                    _inviteReward.SetActive(false);
                    _continueReward.SetActive(false);
                    break;
                case 1:
                    _inviteReward.SetActive(true);
                    _continueReward.SetActive(false);
                    break;
                case 2:
                    _continueReward.SetActive(true);
                    _inviteReward.SetActive(false);
                    break;
            }


            foreach (var tw in _tws)
            {
                tw.ResetToBeginning();
                tw.PlayForward();
            }

            foreach (var tw in _twa)
            {
                tw.ResetToBeginning();
                tw.PlayForward();
            }

        }

        public override void HideWindow(Action action = null)
        {
            base.HideWindow(action);

            _itemIndex = 0;

            // Counts down only to index 1, so the first row survives and is reused by GetItem on
            // the next show; the others are destroyed at once and dropped from the list.
            for (int i = _items.Count - 1; i > 0; i--)
            {
                DestroyImmediate(_items[i].gameObject);
                _items.RemoveAt(i);
            }
        }

        /// <summary>
        /// 获取Item
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private ReceiveItem GetItem(IconType type)
        {
            // A row already in the list is returned whatever prefab it came from; otherwise
            // _itemIndex equals Count, so the row just added is the one returned.
            if (_itemIndex < _items.Count)
                return _items[_itemIndex];

            var item = NGUITools.AddChild(grid, type != IconType.SceneSkin ? receiveItems : receiveItems2);
            _items.Add(item.GetComponent<ReceiveItem>());

            return _items[_itemIndex];
        }

        public void SetIcon(int? id, IconType type, int num)
        {
            var allItemDic = MyBag.Data.AllAvailableItems();

            string pic = string.Empty;
            string url = string.Empty;
            string description = string.Empty;

            // With no id the icon and name come from the fixed arrays by type; with an id not
            // found in the bag all three strings stay empty.
            if (id == null)
            {
                pic = friendMail_Icon[(int)type];

                description = friendMail_Name[(int)type] + " X " + num;
            }
            else
            {
                var item = allItemDic.ContainsKey(id.Value) ? allItemDic[id.Value] : null;
                if (item != null)
                {
                    pic = item.FileName;

                    url = item._url;

                    description = (item.Name + " X " + num + item.Unit);
                }
            }

            ReceiveItem obj = GetItem(type);
            obj.gameObject.SetActive(true);
            _itemIndex++;

            // Splits on the capital X to separate name and amount, so "钻石 X 5" gives "钻石 " and "
            // 5"; fewer than two pieces, as for an empty description, pads the amount with an
            // empty string.
            var splitStr = description.Split('X');
            if (splitStr.Length < 2)
                splitStr = new[] { description, string.Empty };

            // Only bag items with both pieces non-empty go through the URL loader; fixed-array
            // rewards and the rest load a local image under ItemIcon/.
            if (id != null && !splitStr[0].Equals(string.Empty) && !splitStr[1].Equals(string.Empty))
            {
                obj.InitReceiveItem(pic, url, splitStr[0], splitStr[1]);
            }
            else
            {
                obj.SetOtherReceive("ItemIcon/" + pic, splitStr[0], splitStr[1]);
            }

            grid.GetComponent<UIGrid>().Reposition();
            grid.transform.localPosition = new Vector3(0, 50f, 0);
        }

        public void SetIcon(List<RewardInfo> infos)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                // Every reward is passed as Bean, so new rows use the standard prefab, and the
                // type only picks the fixed icon and name when ID is null.
                SetIcon(infos[i].ID, IconType.Bean, infos[i].Num);
            }
        }
    }
}
