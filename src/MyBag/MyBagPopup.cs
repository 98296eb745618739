using UnityEngine;

namespace MyBag
{
    /// <summary>
    /// The bag window: the held items of one tab, a row each, refreshed from the server on every
    /// opening. Opened with a TabType, or on the game tools.
    /// </summary>
    public class MyBagPopup : UIBaseWindow
    {
        public enum TabType
        {
            GameTool = 0,
            Ticket = 1,
        }

        public UIGrid ItemGrid;
        public GameObject ItemPrefab;
        public UIToggle GameToolTab;
        public UIToggle TicketTab;

        private TabType _currentTab = TabType.GameTool;

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            windowID = WindowID.WindowID_MyBag;
            _btnClose = transform.Find("Close").gameObject;
            UIEventListener.Get(GameToolTab.gameObject).onClick = b => ShowTab(TabType.GameTool);
            UIEventListener.Get(TicketTab.gameObject).onClick = b => ShowTab(TabType.Ticket);
        }

        public override void InitWindowData()
        {
            windowData.AniType = UIWindowAnimationType.TwScale;
        }

        public override void ShowWindow(object[] data)
        {
            base.ShowWindow(data);
            _currentTab = data.Length > 0 ? (TabType)data[0] : TabType.GameTool;
            Data.Refresh(() => ShowTab(_currentTab), () => ShowTab(_currentTab));
        }

        private void ShowTab(TabType tab)
        {
            _currentTab = tab;
            GameToolTab.value = tab == TabType.GameTool;
            TicketTab.value = tab == TabType.Ticket;

            foreach (Transform row in ItemGrid.GetChildList())
            {
                NGUITools.Destroy(row.gameObject);
            }
            foreach (Item item in Data.GetArray())
            {
                bool isTicket = item.Type == global::Item.Type.Ticket || item.Type == global::Item.Type.ExchangeTicket;
                if (item.Count <= 0 || isTicket != (tab == TabType.Ticket))
                {
                    continue;
                }
                GameObject row = NGUITools.AddChild(ItemGrid.gameObject, ItemPrefab);
                row.GetComponent<MyBagItemObject2>().Set(item);
            }
            ItemGrid.Reposition();
        }
    }
}
