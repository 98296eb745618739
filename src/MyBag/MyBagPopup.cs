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

        private UIGrid _itemGrid;
        private GameObject _itemPrefab;
        private UIToggle _gameToolTab;
        private UIToggle _ticketTab;

        private TabType _currentTab = TabType.GameTool;

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            windowID = WindowID.WindowID_MyBag;
            _btnClose = transform.Find("Close").gameObject;
            _itemGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
            _itemPrefab = GameManager.GetResManager().LoadResource("Prefabs/MyBagItem") as GameObject;
            _gameToolTab = transform.Find("Tabs/GameTool").GetComponent<UIToggle>();
            _ticketTab = transform.Find("Tabs/Ticket").GetComponent<UIToggle>();
            UIEventListener.Get(_gameToolTab.gameObject).onClick = b => ShowTab(TabType.GameTool);
            UIEventListener.Get(_ticketTab.gameObject).onClick = b => ShowTab(TabType.Ticket);
        }

        public override void InitWindowData()
        {
            windowData.AniType = UIWindowAnimationType.TwScale;
        }

        public override void ShowWindow(object[] data)
        {
            base.ShowWindow(data);
            // data[0] must be a boxed TabType or int; anything else makes the cast throw. No data
            // opens the game tools.
            _currentTab = data.Length > 0 ? (TabType)data[0] : TabType.GameTool;
            // The tab is drawn on success and failure alike, from whatever the bag holds. It reads
            // _currentTab when the reply comes, so a tab clicked meanwhile is kept.
            Data.Refresh(() => ShowTab(_currentTab), () => ShowTab(_currentTab));
        }

        private void ShowTab(TabType tab)
        {
            _currentTab = tab;
            _gameToolTab.value = tab == TabType.GameTool;
            _ticketTab.value = tab == TabType.Ticket;

            foreach (Transform row in _itemGrid.GetChildList())
            {
                NGUITools.Destroy(row.gameObject);
            }
            foreach (Item item in Data.GetArray())
            {
                // Ticket and ExchangeTicket rows go to the Ticket tab, every other type to game
                // tools; items with no count show nowhere.
                bool isTicket = item.Type == global::Item.Type.Ticket || item.Type == global::Item.Type.ExchangeTicket;
                if (item.Count <= 0 || isTicket != (tab == TabType.Ticket))
                {
                    continue;
                }
                GameObject row = NGUITools.AddChild(_itemGrid.gameObject, _itemPrefab);
                row.GetComponent<MyBagItemObject2>().Set(item);
            }
            _itemGrid.Reposition();
        }
    }
}
