using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    // The lobby's Inspector wiring for the popup chain's windows and the offers: each prefab
    // carries its script (and the chain's destroy hook), and its buttons hand their click to it
    // (prefab, script, then child and method pairs).
    public static class StoreScenes
    {
        static readonly string[][] Prefabs =
        {
            new[] { "Prefabs/GuestGuideInGame", "Lobby.GuestNotice.PopupEvents", "CloseButton", "CloseButton_AnimationFinished", "QQButton", "QQButton_Click", "WXButton", "WXButton_Click" },
            new[] { "Prefabs/Notice_Board", "NoticeBoard", "_confirmButton", "CloseNotice", "_cancelButton", "CloseNotice", "_skipButton", "GotoCertainUrl" },
            new[] { "Prefabs/NoticePicBoard", "NoticePicBoard", "_confirmButton", "CloseNotice", "_gotoButton", "GotoCertainUrl" },
        };

        // The shop's exchange tab: its panel, rows and popups; the bag's row; the QQ and WeChat
        // member perks' windows.
        static readonly string[][] ExchangePrefabs =
        {
            new[] { "Prefabs/Lobby/Exchange/ExchangeInterfaceInStore", "ValviDor.Exchange.ExchangeInterfaceInStore", "PersonalInfoButton", "PersonalInfo_OnClick", "RecordButton", "ExchangeRecord_OnClick", "NoticeButton", "Notice_OnClick" },
            new[] { "Prefabs/Lobby/Exchange/ExchangeItemInStore", "ValviDor.Exchange.ExchangeItemInStore", "Btn_Exchange", "ExchangeButton_OnClick" },
            new[] { "Prefabs/Lobby/Exchange/ExchangeNoticePopup", "ValviDor.Exchange.ExchangeNoticePopup", "CloseButton", "Close" },
            new[] { "Prefabs/Lobby/Exchange/ExchangePersonalInfoPopup", "ValviDor.Exchange.PersonalInfoPopup", "SaveButton", "Save_OnClick", "CloseButton", "Close" },
            new[] { "Prefabs/Lobby/Exchange/ExchangeConfirmPhoneQQPopup", "ValviDor.Exchange.ConfirmPhoneQQPopup", "ExchangeButton", "DoExchange_OnClick", "CloseButton", "Close" },
            new[] { "Prefabs/Lobby/Exchange/ExchangeRecordPopup", "ValviDor.Exchange.ExchangeRecordPopup", "CloseButton", "Close" },
            // the bag's row: a scene skin's use button
            new[] { "Prefabs/MyBagItem", "MyBag.MyBagItemObject2", "btn_SkinState", "OnClick_SkinUsed" },
            new[] { "Prefabs/WXMembersPrivillage", "WeChatMemberPrivillage", "CloseButton", "Dismiss" },
            new[] { "Prefabs/SQMembersPrivillage", "SQMemberPrivillage", "CloseButton", "Dismiss" },
        };

        // The return bonus popup: its panel, whose labels hold the format text (label, text) that the
        // panel fills with its values.
        static readonly string[][] ReturnBonusLabels = { new[] { "TopPrompt", "{0}，欢迎回来！你已离开{1}天" }, new[] { "LoginBonus", "{0}欢乐豆" }, new[] { "RequiredGamesPerDay", "每天完成{0}局对局" },
            new[] { "FirstDayBonus", "{0}欢乐豆" }, new[] { "SecondDayBonus", "{0}欢乐豆" }, new[] { "ThirdDayBonus", "{0}欢乐豆" } };

        // The match sign-up success popup's labels and the format text its script fills.
        static readonly string[] SignupLabels = { "LabelName", "比赛：{0}", "LabelStartTime", "开赛时间：{0}", "LabelFee", "报名费：{0}" };

        public static void WireLobby(GameObject root)
        {
            Type destroy = Scenes.Script("WithEvents.Destroy");
            // the lobby's activity entry opens the activity centre (TryShowAnnouncement, not as a popup)
            Type controller = Scenes.Script("ActivityController");
            Component activities = root.transform.Find("ActivityController").GetComponent(controller);
            Click(root.transform.Find("EntriesBase/Entries/Activity").gameObject, () => controller.GetMethod("TryShowAnnouncement").Invoke(activities, new object[] { false }));
            // the shop's balances sit in their own boxes, which the exchange tab hides
            Type store = Scenes.Script("StoreNew");
            GameObject shop = (GameObject)Resources.Load("Prefabs/StoreNew");
            foreach (string label in new[] { "coinLabel", "diamondLabel" })
            {
                Transform l = ((Component)store.GetField(label).GetValue(shop.GetComponent(store))).transform;
                if (l.parent != shop.transform) continue;
                GameObject box = new GameObject(label + "Box");
                box.transform.SetParent(shop.transform, false);
                l.SetParent(box.transform, false);
            }
            // the skin tab's parts sit in its panel, which the other tabs hide
            foreach (string part in new[] { "sceneSkinScrollView", "sceneSkinTexure", "btn_skinPay", "btn_skinState", "tip_skinUsing", "sceneSkinPrice" })
            {
                Transform t = ((GameObject)store.GetField(part).GetValue(shop.GetComponent(store))).transform;
                if (t.parent == shop.transform) t.SetParent(((GameObject)store.GetField("sceneSkinPanel").GetValue(shop.GetComponent(store))).transform, false);
            }
            // the shop's bubbles show only in their config's period; the wheel's result and the
            // login days' received marks only as the window sets them
            foreach (string bubble in new[] { "ShopQipao", "BuyDiamondQipao" }) root.transform.Find(bubble).gameObject.SetActive(false);
            Transform wheel = ((GameObject)Resources.Load("Prefabs/Popup/LuckyWheelNew")).transform;
            wheel.Find("Content/Receive").gameObject.SetActive(false);
            for (int i = 0; i < 5; i++) wheel.Find("Content/LuckyWheel/bg/daily/" + i + "/getted").gameObject.SetActive(false);
            // the shop's bag button opens the bag
            Component s = shop.GetComponent(store);
            Type button = Scenes.Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            object bag = button.GetField("onClick").GetValue(store.GetField("myBagButton").GetValue(s));
            if (((System.Collections.IList)bag).Count == 0) bag.GetType().GetMethod("Add").Invoke(bag, new[] { Activator.CreateInstance(listener, s, "ShowMyBag") });
            // a skin's tile is a toggle of one group (its currentState), whose change selects it
            Type tileType = Scenes.Script("StoreSceneSkinItem"), toggle = Scenes.Script("UIToggle");
            GameObject tile = (GameObject)Resources.Load("Prefabs/Goods SceneSkin Item");
            Component tileScript = tile.GetComponent(tileType), own = tile.GetComponent(toggle);
            if (((Component)tileType.GetField("currentState").GetValue(tileScript)).gameObject != tile)
            {
                UnityEngine.Object.DestroyImmediate(((Component)tileType.GetField("currentState").GetValue(tileScript)).gameObject);
                tileType.GetField("currentState").SetValue(tileScript, own);
                toggle.GetField("group").SetValue(own, 3);
                object onChange = toggle.GetField("onChange").GetValue(own);
                onChange.GetType().GetMethod("Add").Invoke(onChange, new[] { Activator.CreateInstance(listener, tileScript, "skinSelect") });
                // the selected tile's sign and the skin tab's selected sprite show as their toggle is on
                ActiveSprite(own, ((GameObject)tileType.GetField("selectSign").GetValue(tileScript)).GetComponent(Scenes.Script("UISprite")));
                ActiveSprite((Component)store.GetField("sceneSkinTab").GetValue(s), (Component)store.GetField("sceneSkinTabSelected").GetValue(s));
            }
            foreach (string[] p in Prefabs) Wire(p, destroy);
            foreach (string[] p in ExchangePrefabs) Wire(p, null);
            // customer service: the shop's button, the feedback window's and the more options' entries
            object onService = button.GetField("onClick").GetValue(shop.transform.Find("Service").GetComponent(button));
            if (((System.Collections.IList)onService).Count == 0) onService.GetType().GetMethod("Add").Invoke(onService, new[] { Activator.CreateInstance(listener, s, "ShowService") });
            // the offers' window (first charge, savings card) closes from its close button
            GameObject offer = (GameObject)Resources.Load("Prefabs/Popup/RechargeActivity");
            object onClose = button.GetField("onClick").GetValue(offer.transform.Find("CloseButton").GetComponent(button));
            if (((System.Collections.IList)onClose).Count == 0) onClose.GetType().GetMethod("Add").Invoke(onClose, new[] { Activator.CreateInstance(listener, offer.GetComponent(Scenes.Script("RechargeActivity")), "Close") });
            Service(((GameObject)Resources.Load("Prefabs/fankuiPanel")).transform.Find("ServiceContainer").gameObject, "feedback");
            Service(root.transform.Find("moreOption/BtnGrid/ServiceContainer").gameObject, "xuanchang");
            // the sign-up success popup's format text
            Component alert = ((GameObject)Resources.Load("Prefabs/Lobby/Match/OlympicSignupSuccessAlert")).GetComponent(Scenes.Script("Lobby.Match.OlympicSignupSuccessAlert"));
            for (int i = 0; i + 1 < SignupLabels.Length; i += 2)
            {
                Component label = (Component)alert.GetType().GetField(SignupLabels[i]).GetValue(alert);
                label.GetType().GetProperty("text").SetValue(label, SignupLabels[i + 1]);
            }
        }

        // A customer-service entry: the Service script of its place on the object, whose click opens
        // the place's page.
        static void Service(GameObject g, string place)
        {
            Type service = Scenes.Script("Service"), button = Scenes.Script("UIButton");
            if (Array.Exists(g.GetComponents<Component>(), c => service.IsInstanceOfType(c))) return;
            Component s = g.AddComponent(service);
            service.GetField("Place").SetValue(s, Enum.Parse(service.GetField("Place").FieldType, place));
            object onClick = button.GetField("onClick").GetValue(g.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), s, "ShowService") });
        }

        // A prefab's script and its buttons' clicks; a popup of the chain also carries the destroy hook.
        static void Wire(string[] p, Type destroy)
        {
            Type button = Scenes.Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            GameObject prefab = (GameObject)Resources.Load(p[0]);
            Type t = Scenes.Script(p[1]);
            if (t == null || Array.Exists(prefab.GetComponents<Component>(), x => t.IsInstanceOfType(x))) return;
            // a row's parent is the panel that makes it, not a child of its own
            if (p[1] == "ValviDor.Exchange.ExchangeItemInStore") new GameObject("parent").transform.SetParent(prefab.transform, false);
            if (destroy != null) prefab.AddComponent(destroy);
            Component c = prefab.AddComponent(t);
            for (int i = 2; i + 1 < p.Length; i += 2)
            {
                object onClick = button.GetField("onClick").GetValue(prefab.transform.Find(p[i]).gameObject.AddComponent(button));
                onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, c, p[i + 1]) });
            }
        }

        // A toggle's active sprite (its Inspector field), in place of the placeholder the field had.
        static void ActiveSprite(Component toggle, Component sprite)
        {
            FieldInfo field = toggle.GetType().GetField("activeSprite");
            UnityEngine.Object.DestroyImmediate(((Component)field.GetValue(toggle)).gameObject);
            field.SetValue(toggle, sprite);
        }

        // A button's click that runs an action (an Inspector call with arguments).
        static void Click(GameObject g, Action action)
        {
            Type button = Scenes.Script("UIButton"), callback = Assembly.Load("Game").GetType("EventDelegate+Callback");
            object onClick = button.GetField("onClick").GetValue(g.GetComponent(button) ?? g.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), Delegate.CreateDelegate(callback, action.Target, action.Method)) });
        }

        // The popup for the return bonus in the chain: its panel, the labels of its elements, and
        // its close button.
        public static void ReturnBonus(GameObject prefab)
        {
            Type panel = Scenes.Script("ReturnBonus.Panel"), button = Scenes.Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            Component p = prefab.GetComponent(panel);
            object elements = Activator.CreateInstance(panel.GetField("Elements").FieldType);
            panel.GetField("Elements").SetValue(p, elements);
            foreach (string[] label in ReturnBonusLabels)
            {
                GameObject g = new GameObject(label[0]);
                g.transform.SetParent(prefab.transform, false);
                Component l = g.AddComponent(Scenes.Script("UILabel"));
                l.GetType().GetProperty("text").SetValue(l, label[1]);
                elements.GetType().GetField(label[0]).SetValue(elements, l);
            }
            // its appearing tween, at whose end the panel reads the tasks' status
            object shown = Scenes.Script("TweenScale").GetField("onFinished").GetValue(prefab.AddComponent(Scenes.Script("TweenScale")));
            shown.GetType().GetMethod("Add").Invoke(shown, new[] { Activator.CreateInstance(listener, p, "RefreshStatus") });
            GameObject close = new GameObject("CloseButton");
            close.transform.SetParent(prefab.transform, false);
            object onClick = button.GetField("onClick").GetValue(close.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, p, "Close") });
        }
    }
}
