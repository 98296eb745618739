using System;
using System.Collections.Generic;

namespace MyBag
{
    /// <summary>
    /// The player's bag, as the server last reported it (SDK request 199). Refresh asks again;
    /// onRefresh is raised after every successful refresh.
    /// </summary>
    public static class Data
    {
        private static Dictionary<int, Item> items = new Dictionary<int, Item>();

        public static event Action onRefresh = () => { };

        public static void Refresh(Action onSuccess = null, Action onFailure = null)
        {
            // The handler is registered before the request. On a failed result or timeout only
            // onFailure runs; the last bag stays and onRefresh is not raised.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgResponseItemInfos>(RenviNor.TSDKToUnity.RspGetItemInfo, (len, message) =>
            {
                if (message.result != 0)
                {
                    if (onFailure != null)
                    {
                        onFailure();
                    }
                    return;
                }

                Dictionary<int, CfgAvailableItem> config = AllAvailableItems();
                // Cleared only after a successful reply; a later duplicate ID overwrites the
                // earlier entry.
                items.Clear();
                DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                for (int i = 0; i < message.count; i++)
                {
                    RenviNor.T2UMsgResponseItemInfo info = message.infos[i];
                    Item item = new Item();
                    item.ID = info.iD;
                    item.Count = info.count;
                    // A valid time of 0 means the item does not expire.
                    item.ValidUntil = info.validTime == 0 ? DateTime.MaxValue : epoch.AddSeconds((long)info.startTime + info.validTime).ToLocalTime();
                    // An ID missing from the store config becomes Other, while Get marks an unheld
                    // ID NotSpecified.
                    item.Type = config.ContainsKey(info.iD) ? config[info.iD].Type : global::Item.Type.Other;
                    items[item.ID] = item;
                }

                onRefresh();
                if (onSuccess != null)
                {
                    onSuccess();
                }
            }, () =>
            {
                if (onFailure != null)
                {
                    onFailure();
                }
            });

            RenviNor.U2TMsgRequestItemInfo request = new RenviNor.U2TMsgRequestItemInfo();
            request.cmdId = (int)RenviNor.UnityToTSDK.ReqGetItemInfo;
            request.uin = LocalStorage.Uin;
            GameManager.GetTsdkManager().OnRenviNor(request);
        }

        public static void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// The held item, or one with Count 0 when the player has none.
        /// </summary>
        public static Item Get(int id)
        {
            Item item;
            if (items.TryGetValue(id, out item))
            {
                return item;
            }
            item = new Item();
            item.ID = id;
            item.Type = global::Item.Type.NotSpecified;
            return item;
        }

        public static Item[] GetArray()
        {
            // A new array each call; a later refresh does not change it. Order is the
            // dictionary's.
            Item[] array = new Item[items.Count];
            items.Values.CopyTo(array, 0);
            return array;
        }

        public static Dictionary<int, Item> GetTypeItem(global::Item.Type type)
        {
            Dictionary<int, Item> result = new Dictionary<int, Item>();
            foreach (Item item in items.Values)
            {
                if (item.Type == type)
                {
                    result[item.ID] = item;
                }
            }
            return result;
        }

        /// <summary>
        /// The store config's items of the given kinds, or all of them, by ID.
        /// </summary>
        public static Dictionary<int, CfgAvailableItem> AllAvailableItems(params global::Item.Type[] types)
        {
            Dictionary<int, CfgAvailableItem> result = new Dictionary<int, CfgAvailableItem>();
            StoreConfig config = GameManager.GetConfigManager().GetConfig<StoreConfig>();
            // Without a store config the result is empty, so Refresh types every item Other.
            if (config == null || config.AvailableItems == null)
            {
                return result;
            }
            foreach (CfgAvailableItem item in config.AvailableItems)
            {
                // No kinds given means every kind; a repeated config ID keeps the last entry.
                if (types.Length == 0 || Array.IndexOf(types, item.Type) >= 0)
                {
                    result[item.ID] = item;
                }
            }
            return result;
        }
    }
}
