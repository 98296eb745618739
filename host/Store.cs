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
        };

        // The return bonus popup: the event's lifetime and its panel, whose labels show its values.
        static readonly string[] ReturnBonusLabels = { "TopPrompt", "LoginBonus", "RequiredGamesPerDay", "FirstDayBonus", "SecondDayBonus", "ThirdDayBonus" };

        public static void WireLobby(GameObject root)
        {
            Type destroy = Scenes.Script("WithEvents.Destroy"), button = Scenes.Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            // the lobby's activity entry opens the activity centre (TryShowAnnouncement, not as a popup)
            Type controller = Scenes.Script("ActivityController");
            Component activities = root.transform.Find("ActivityController").GetComponent(controller);
            Click(root.transform.Find("EntriesBase/Entries/Activity").gameObject, () => controller.GetMethod("TryShowAnnouncement").Invoke(activities, new object[] { false }));
            foreach (string[] p in Prefabs)
            {
                GameObject prefab = (GameObject)Resources.Load(p[0]);
                Type t = Scenes.Script(p[1]);
                if (t == null || Array.Exists(prefab.GetComponents<Component>(), x => t.IsInstanceOfType(x))) continue;
                prefab.AddComponent(destroy);
                Component c = prefab.AddComponent(t);
                for (int i = 2; i + 1 < p.Length; i += 2)
                {
                    object onClick = button.GetField("onClick").GetValue(prefab.transform.Find(p[i]).gameObject.AddComponent(button));
                    onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, c, p[i + 1]) });
                }
            }
        }

        // A button's click that runs an action (an Inspector call with arguments).
        static void Click(GameObject g, Action action)
        {
            Type button = Scenes.Script("UIButton"), callback = Assembly.Load("Game").GetType("EventDelegate+Callback");
            object onClick = button.GetField("onClick").GetValue(g.GetComponent(button) ?? g.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), Delegate.CreateDelegate(callback, action.Target, action.Method)) });
        }

        // The popup for the return bonus in the chain: its panel on the event's lifetime, the labels
        // of its elements, and its close button.
        public static void ReturnBonus(GameObject prefab)
        {
            Type panel = Scenes.Script("ReturnBonus.Panel"), button = Scenes.Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            prefab.AddComponent(Scenes.Script("ReturnBonus.Lifetime"));
            Component p = prefab.GetComponent(panel);
            object elements = Activator.CreateInstance(panel.GetField("Elements").FieldType);
            panel.GetField("Elements").SetValue(p, elements);
            foreach (string label in ReturnBonusLabels)
            {
                GameObject g = new GameObject(label);
                g.transform.SetParent(prefab.transform, false);
                elements.GetType().GetField(label).SetValue(elements, g.AddComponent(Scenes.Script("UILabel")));
            }
            GameObject close = new GameObject("CloseButton");
            close.transform.SetParent(prefab.transform, false);
            object onClick = button.GetField("onClick").GetValue(close.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, p, "Close") });
        }
    }
}
