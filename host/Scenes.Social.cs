using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
    // The social windows' Inspector wiring (the social part's own block).
    public static partial class Scenes
    {
        // The profile window's prefab carries its script; its friend buttons hand their click to it.
        static readonly string[][] ProfileButtons = { new[] { "SendRequestButton", "SendFriendRequest" }, new[] { "MyRequestsButton", "OpenFriendRequestsPopup" }, new[] { "RemoveFriendButton", "RemoveFriend" } };

        // The friends-play lobby's buttons (child, OnlineFriendUI method).
        static readonly string[][] FriendsPlayButtons = { new[] { "PlayWay/Entries/CreateRoom", "CreatePrivateRoomButton" }, new[] { "PlayWay/Entries/JoinRoom", "JoinPrivateRoomButton" }, new[] { "PlayWay/Entries/QuickJoin", "QuickJoinRoom" } };

        // The create-room window's children that its script finds by GameObject.Find (which makes
        // none on a placeholder).
        static readonly string[] CreateRoomChildren = { "GamePanel/Btn_Close", "GamePanel/PlayModes/scrollview", "GamePanel/PlayModeOptions/Btn_Creat", "GamePanel/PlayModeOptions/Lab_TicketNum", "GamePanel/PlayModeOptions/scrollview", "GamePanel/PlayModeOptions/Option_OneKey/CheckBox1" };
        // The same for the day's room-card gift window: its tip, card count and close button.
        static readonly string[] RoomCardGiftChildren = { "GamePanel/Lab_tip", "GamePanel/Spr_RoomCard/Lab_CardNum", "GamePanel/Btn_queding" };

        // The friends-play lobby's rooms tab (child, OnlineFriendUI method taking the tab; the
        // history tab is WireFriendRecords').
        internal static readonly string[][] FriendsPlayTabs = { new[] { "left/FriendToPlay/FriendPrivateTab", "FriendPrivateTap" } };

        // The mailbox's tabs and close button (child, MailPanel method).
        static readonly string[][] MailButtons = { new[] { "Panel/TopBar/FriendMailTab", "OnClick_FriendMailTab" }, new[] { "Panel/TopBar/SystemMailTab", "OnClick_SystemMailTab" }, new[] { "Panel/TopBar/CloseButton", "OnClick_CloseButton" } };
        // A mail row's button (the label its kind shows: read or claim), which its script handles.
        const string MailRowButton = "BtnType";
        // The mailbox's tab tips (MailPanel field, the tab's controls).
        static readonly string[][] MailTips = { new[] { "FriendMailChancesLeftLabel", "Panel/FriendMailControls" }, new[] { "SystemMailTips", "Panel/SystemMailControls" } };

        static void WireSocial()
        {
            // the lobby's UI camera, which the share windows capture and zoom
            GameObject camera = Player.FindPath("UI Root").transform.Find("Camera").gameObject;
            if (camera.GetComponent<Camera>() == null) camera.AddComponent<Camera>();
            // the more options' game circle entry carries its script, whose click opens the circle
            GameObject circle = Player.FindPath("UI Root").transform.Find("moreOption/BtnGrid/GameCircleContainer").gameObject;
            if (circle.GetComponent(Script("GameCircle")) == null) OnClick(circle, circle.AddComponent(Script("GameCircle")), "GameCircleShow");
            GameObject mail = (GameObject)Resources.Load("Prefabs/Lobby/Mail/MailPanel");
            Component mailPanel = mail.GetComponent(Script("Mail2.MailPanel"));
            if (Clicks(mail.transform.Find(MailButtons[0][0]).gameObject) == 0)
            {
                foreach (string[] b in MailButtons) OnClick(mail.transform.Find(b[0]).gameObject, mailPanel, b[1]);
                GameObject row = (GameObject)mailPanel.GetType().GetField("MailItemPrefab").GetValue(mailPanel);
                OnClick(row.transform.Find(MailRowButton).gameObject, Put(row, Script("Mail2.MailItemObject")), "OnClick_ReceiveButton");
                // each tab's tip sits in its tab's controls, which the other tab hides
                foreach (string[] tip in MailTips) ((Component)mailPanel.GetType().GetField(tip[0]).GetValue(mailPanel)).transform.SetParent(mail.transform.Find(tip[1]), false);
            }
            // the join window's keys show their digits, which a key's click adds to the number
            GameObject join = (GameObject)Resources.Load("Prefabs/FriendRoom/JoinRoomPanel");
            for (int i = 0; i < 10; i++)
            {
                Component label = join.transform.Find("Content/InputObject/Keyboard/" + i + "/Label").GetComponent(Script("UILabel"));
                label.GetType().GetProperty("text").SetValue(label, i.ToString());
            }
            GameObject create = (GameObject)Resources.Load("Prefabs/FriendRoom/FriendCreatRoomPanel");
            foreach (string c in CreateRoomChildren) create.transform.Find(c);
            GameObject gift = (GameObject)Resources.Load("Prefabs/FriendRoom/FriendRoomCardGiftPanel");
            foreach (string c in RoomCardGiftChildren) gift.transform.Find(c);

            Type friendsPlay = Script("ValviDor.FriendsToPlay.OnlineFriendUI");
            GameObject root = (GameObject)Resources.Load("Prefabs/FriendToPlayRoot");
            Component ui = root.GetComponent(friendsPlay);
            if (Clicks(root.transform.Find(FriendsPlayButtons[0][0]).gameObject) == 0)
            {
                foreach (string[] b in FriendsPlayButtons) OnClick(root.transform.Find(b[0]).gameObject, ui, b[1]);
                foreach (string[] t in FriendsPlayTabs) root.transform.Find(t[0]).GetComponent(Script("UIToggle"));
                root.AddComponent<FriendsPlayTabs>();
                // the rooms tab on first (the tabs' group: ToggledContents)
                Script("UIToggle").GetField("startsActive").SetValue(root.transform.Find(FriendsPlayTabs[0][0]).GetComponent(Script("UIToggle")), true);
            }

            Type profile = Script("PersonalInfo");
            if (profile == null) return;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/PersonalInfoPanel");
            Component p = prefab.GetComponent(profile);
            if (Clicks(prefab.transform.Find("Box/ContentBackground/Friend/MyRequestsButton").gameObject) > 0) return;
            foreach (string[] b in ProfileButtons) OnClick(prefab.transform.Find("Box/ContentBackground/Friend/" + b[0]).gameObject, p, b[1]);
            OnClick(prefab.transform.Find("Box/CloseButton").gameObject, p, "Close");
            // the own profile's part below (its honours, its card tracker's labels) is its Self
            Component own = prefab.GetComponent(Script("StorePersonalInfoPlugin"));
            Transform self = prefab.transform.Find("Box/propBg/Self");
            UnityEngine.Object.DestroyImmediate(((Component)own.GetType().GetField("selfBelow").GetValue(own)).gameObject);
            own.GetType().GetField("selfBelow").SetValue(own, self);
            foreach (string label in new[] { "propName", "haveOrLast", "timeOrCount" }) ((Component)own.GetType().GetField(label).GetValue(own)).transform.parent = self;
        }

        static int Clicks(GameObject target)
        {
            Component b = target.GetComponent(Script("UIButton"));
            return b == null ? 0 : ((System.Collections.IList)b.GetType().GetField("onClick").GetValue(b)).Count;
        }

        // The table's gift system: the players' faces by local seat (right, bottom, left, top).
        static void WireGifts()
        {
            GameObject root = Player.FindPath("UI Root");
            Type gifts = Script("GiftSystem");
            if (root == null || gifts == null || root.GetComponent(gifts) == null) return;
            Transform[] faces = new Transform[4];
            string[] seats = { "youbian", "xiabian", "zuobian", "shangbian" };
            for (int i = 0; i < 4; i++) faces[i] = root.transform.Find(seats[i] + "/Sprite");
            gifts.GetField("playerFaces").SetValue(root.GetComponent(gifts), faces);
        }

        // Adds to a button's onClick the call of a script's method, as an Inspector entry would.
        static void OnClick(GameObject target, Component script, string method)
        {
            Type button = Script("UIButton");
            object onClick = button.GetField("onClick").GetValue(target.GetComponent(button) ?? target.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), script, method) });
        }
    }

    // On each copy of the friends-play lobby: the rooms tab's change calls its method with the tab
    // (an Inspector call with an argument, which EventDelegate cannot name).
    public class FriendsPlayTabs : MonoBehaviour
    {
        void Awake()
        {
            Type toggle = Scenes.Script("UIToggle"), callback = Assembly.Load("Game").GetType("EventDelegate+Callback");
            Component ui = GetComponent(Scenes.Script("ValviDor.FriendsToPlay.OnlineFriendUI"));
            foreach (string[] t in Scenes.FriendsPlayTabs)
            {
                Component tab = transform.Find(t[0]).GetComponent(toggle);
                MethodInfo method = ui.GetType().GetMethod(t[1]);
                Action call = () => method.Invoke(ui, new object[] { tab });
                object onChange = toggle.GetField("onChange").GetValue(tab);
                onChange.GetType().GetMethod("Add").Invoke(onChange, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), Delegate.CreateDelegate(callback, call.Target, call.Method)) });
            }
        }
    }
}
