using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
    // The scenes of the build, in build order (SceneNames gives the indices), with the scripts at
    // their roots in the order their Awake runs (a root named by a path is an object under a root).
    // Scripts are named, not referenced.
    public static partial class Scenes
    {
        static readonly string[][] Login = { new[] { "LoginManager", "LoginManager" }, new[] { "Login", "Login" }, new[] { "UI Root", "UIRoot", "UIManager" } };
        static readonly string[][] XuanChang = { new[] { "UI Root", "UIRoot", "UIManager", "UIEventManager", "UIBackButton" }, new[] { "UI Root/bottomBar", "Lobby.BottomNavigationBar" }, new[] { "UI Root/Partitions/RankingPanel/RankingBase/Ranking", "Ranking" },
            // the popup chain sits on its own object: it destroys that object when the chain ends
            new[] { "PopupsController", "Lobby.PopupsController" },
            // the return bonus event, which the chain's panel finds
            new[] { "ReturnBonus", "ReturnBonus.Lifetime" } };
        static readonly string[][] NewMainGame = { new[] { "UI Root", "UIRoot", "UIManager", "MainGameViewController", "ValviDor.Model.PlaySceneData", "ValviDor.Model.CounterTimer", "-CompetitionGameUI", "-FriendGameUI", "Chat", "GameRecord", "GiftSystem", "QGInviteFriends" }, new[] { "LibertyMultiple" },
            // the table's controls that its scripts gather by their children: the bid bars, the menu
            new[] { "UI Root/QiangZhuGroup/btn0", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn1", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn2", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn3", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn4", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn0", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn1", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn2", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn3", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn4", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/exitBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/settingBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/changTableBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/DismissObject/DismissBtn", "UIButton" },
            new[] { "UI Root/QiangZhuGroup/shapeNum/n0", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n1", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n2", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n3", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n0", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n1", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n2", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n3", "UILabel" },
            new[] { "UI Root/FindFriendDuiJuBox/S_Card_Sf", "ValviDor.MainGame.SFSmallCard" }, new[] { "UI Root/FindFriendDuiJuBox/Sprite_mainCard", "ValviDor.MainGame.SFSmallCard" } };
        static readonly string[][] Loading = { new[] { "UI Root", "UIRoot", "UIManager" } };
        static readonly string[][] Tutorial = { new[] { "UI Root", "UIRoot", "UIManager", "TutorialViewController", "ValviDor.Model.TutorialPlaySceneData", "ValviDor.Model.TutorialCounterTimer" },
            // the call bar's five buttons and four counters, gathered by their children
            new[] { "UI Root/QiangZhuGroup/btn0", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn1", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn2", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn3", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn4", "UIButton" },
            new[] { "UI Root/QiangZhuGroup/shapeNum/n0", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n1", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n2", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n3", "UILabel" } };
        static readonly string[][] PC = { new[] { "PC_ResManager", "PC_ResManager" }, new[] { "GHMouseCursor", "GHMouseCursor" } };
        // The single game is started on its own (no Login before it), so its scene holds the game's
        // manager object that Login would have left alive.
        static readonly string[][] SingleGame = { new[] { "GameManagerInstance", "GameManager" }, new[] { "UI Root", "UIRoot", "UIManager", "SingleGame.SingleGameManager", "SingleGame.GamePanel", "SingleGame.PlayerPanel", "SingleGame.CardPanel" } };
        // The scenes' Inspector wiring that the scripts' jobs need, set once the roots are made
        // (before Start): script, array field, its elements (child names); and the children that
        // the scene starts hidden.
        static readonly string[][] SingleGameArrays = { new[] { "SingleGame.PlayerPanel", "player", "player0", "player1", "player2", "player3" } };
        static readonly string[] SingleGameHidden = { "btn_KouDi", "btn_PlayCard", "btn_KanDiPai", "btn_ShangLun", "btn_ChongXinFaPai", "lab_LouDiPaiExt", "lab_FindInTip", "tip_Scene", "tip_OneChoice", "chaodi/beishu/DetailTip", "btns_QiangZhuGroup" };

        // The popup chain's controller sits on its own object under UI Root: it destroys its object
        // when the chain ends.
        // The lobby's Inspector wiring: the mode buttons under "Partitions/EntriesGameObject/Entries"
        // (child, the ModeSelectButtons method its click runs), the tip and the online counters on
        // them, the start reminders, the popup chain's prefabs, the PC banner.
        static readonly string[][] LobbyModes = { new[] { "Classic", "EnterClassic" }, new[] { "Match", "EnterMatch" }, new[] { "Chaodi", "EnterChaodi" }, new[] { "510K", "Enter510K" }, new[] { "Lianda", "EnterLianda" }, new[] { "FindFriend", "EnterFindFriend" }, new[] { "Xiuxian", "EnterXiuxian" } };
        // The social entries: the friends-play lobby and the mailbox; the bottom bar's missions and
        // more buttons (child, UIEventManager method).
        static readonly string[][] LobbySocial = { new[] { "Partitions/RankingPanel/RankingBase/Ranking/FriendToPlay", "ShowHaoYouTongWan" }, new[] { "moreOption/Mail", "ShowMail" },
            new[] { "bottomBar/Mission", "ShowMissionSystemGUI" }, new[] { "bottomBar/More", "ShowMoreOption" } };
        static readonly string[][] LobbyPrefabs = { new[] { "Prefabs/Lobby/Match/MatchLobbyPanel", "Lobby.Match.MatchLobbyPanel" }, new[] { "Prefabs/Lobby/Match/TSTMatchPanel", "Lobby.Match.TstMatchPanel" }, new[] { "Prefabs/DownloadProgress", "UpdateApp" } };
        static readonly string[] LobbyPopups = { "Update.PopupController", "Lobby.DailyBonus.PopupController", "Lobby.GuestNotice.PopupController", "Lobby.NoticeBoard.PopupController", "ActivityPopupController", "ReturnBonus.Panel", "MammonPop", "Lobby.Tutorial.EntryPopupController", "Lobby.Tutorial.CompletePopupController" };

        static string[][] Join(string[][] a, string[][] b) { List<string[]> l = new List<string[]>(a); l.AddRange(b); return l.ToArray(); }

        // Registers every scene.
        public static void Register()
        {
            Add("Login", Login);
            Add("XuanChang", XuanChang);
            Add("Loading", Loading);
            Add("NewMainGame", NewMainGame);
            Add("Tutorial", Tutorial);
            Add("PCNewMainGame", Join(NewMainGame, PC));
            Add("PCXuanChang", Join(XuanChang, PC));
            Add("SingleGame", SingleGame);
        }

        // The references the scene file holds that the scripts read in their Awake (set before it):
        // the lobby's content is its Partitions, its activity icons (hidden with it) its Activity, the
        // missions' red dot the Mission button's Dot; the more options start closed; the bottom
        // bar's navigation (hidden in the match lobby) is the one the lobby names, its bubble and
        // entries in the more options (the entries in its grid).
        public static void Preset(string scene)
        {
            Type manager = Script("UIEventManager");
            GameObject root = Player.FindPath("UI Root");
            if ((scene != "XuanChang" && scene != "PCXuanChang") || manager == null || root == null) return;
            Component m = root.GetComponent(manager);
            foreach (string[] f in new[] { new[] { "partitionContent", "Partitions" }, new[] { "activities", "Activity" }, new[] { "MissionNotifyRedDot", "bottomBar/Mission/Dot" } })
            {
                FieldInfo content = manager.GetField(f[0]);
                UnityEngine.Object.DestroyImmediate((GameObject)content.GetValue(m));
                content.SetValue(m, root.transform.Find(f[1]).gameObject);
            }
            Component nav = root.transform.Find("bottomBar").GetComponent(Script("Lobby.BottomNavigationBar"));
            FieldInfo bar = manager.GetField("btnNavigationbar");
            UnityEngine.Object.DestroyImmediate(((Component)bar.GetValue(m)).gameObject);
            bar.SetValue(m, nav);
            GameObject more = (GameObject)manager.GetField("moreOption").GetValue(m);
            Func<string, Transform> part = name => { object o = nav.GetType().GetField(name).GetValue(nav); return o is GameObject ? ((GameObject)o).transform : ((Component)o).transform; };
            part("Background").parent = part("BtnGrid").parent = more.transform;
            foreach (string entry in new[] { "BuluoContainer", "GameCircleContainer", "ExchangeContainer", "ServiceContainer" }) part(entry).parent = part("BtnGrid");
            part("ExchangeRedPoint").parent = part("ExchangeContainer");
            more.SetActive(false);
        }

        public static void Wire(string scene)
        {
            WireWindows();
            WireBeans();
            if (scene == "Login") WireLogin();
            if (scene == "XuanChang" || scene == "PCXuanChang") WireLobby(scene == "PCXuanChang");
            if (scene == "NewMainGame" || scene == "PCNewMainGame") { WireTable(); WireGifts(); PointFields(Player.FindPath("UI Root")); }
            if (scene == "NewMainGame" || scene == "PCNewMainGame") WireMatchRoom();
            if (scene == "NewMainGame" || scene == "PCNewMainGame") WireFriendRoom();
            if (scene == "NewMainGame" || scene == "PCNewMainGame") WireRecordAndReport();
            if (scene == "Tutorial") WireTutorial();
            if (scene != "SingleGame") return;
            GameObject root = Player.FindPath("UI Root");
            if (root == null) return;
            foreach (string[] a in SingleGameArrays)
            {
                Type t = Script(a[0]);
                Component c = t == null ? null : root.GetComponent(t);
                if (c == null) continue;
                Transform[] items = new Transform[a.Length - 2];
                for (int i = 0; i < items.Length; i++) items[i] = root.transform.Find(a[i + 2]);
                t.GetField(a[1]).SetValue(c, items);
            }
            foreach (string h in SingleGameHidden) { Transform child = root.transform.Find(h); if (child != null) child.gameObject.SetActive(false); }
        }

        // The login buttons (LoginManager's Inspector handlers) under LoginBariAndroid, and the links
        // to the agreement's two pages beside the agreement toggle.
        static readonly string[][] LoginButtons = { new[] { "LoginBariAndroid/GuestButton", "onGuestButtonClick" }, new[] { "LoginBariAndroid/QQButton", "onQQButtonClick" }, new[] { "LoginBariAndroid/WeChatButton", "onWeChatButtonClick" },
            new[] { "Agreement1Button", "ShowAgreement1" }, new[] { "Agreement2Button", "ShowAgreement2" } };

        static void WireLogin()
        {
            GameObject root = Player.FindPath("LoginManager");
            Type manager = Script("LoginManager"), listener = Script("UIEventListener");
            if (root == null || manager == null || listener == null) return;
            Component login = root.GetComponent(manager);
            FieldInfo onClick = listener.GetField("onClick");
            foreach (string[] b in LoginButtons)
            {
                GameObject button = root.transform.Find(b[0]).gameObject;
                object l = listener.GetMethod("Get", new[] { typeof(GameObject) }).Invoke(null, new object[] { button });
                onClick.SetValue(l, Delegate.CreateDelegate(onClick.FieldType, login, b[1]));
            }
        }

        // The friend room's and the match's parts of the table, which the scene holds hidden until
        // their scripts show them in such a room (in a match, the challenge's ticket tip and the
        // breakthrough's life stars only in theirs), the multiple's details, until asked for, the
        // seats' banker, friend and bid marks, the pairs' label and the result's multiple, until
        // the hand shows them.
        static readonly string[] TableHidden = { "Friend Function", "competition", "competition/bottomTips", "competition/hearts", "bottomRight/beishu/DetailTip", "DuiziLabel", "BeishuSprite",
            "Zhuang0/zhuangjia", "Zhuang0/pengjia", "Zhuang0/zhuangjiajiaofen", "Zhuang1/zhuangjia", "Zhuang1/pengjia", "Zhuang1/zhuangjiajiaofen",
            "Zhuang2/zhuangjia", "Zhuang2/pengjia", "Zhuang2/zhuangjiajiaofen", "Zhuang3/zhuangjia", "Zhuang3/pengjia", "Zhuang3/zhuangjiajiaofen" };

        // The table's Inspector wiring: the chat button (the one the table enables by the game's
        // phase) opens the chat section, whose tabs (the phrases' first, the faces') show their
        // contents.
        static void WireTable()
        {
            GameObject root = Player.FindPath("UI Root");
            Type chat = Script("Chat"), button = Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            if (root == null || chat == null) return;
            foreach (string h in TableHidden) root.transform.Find(h).gameObject.SetActive(false);
            object onClick = button.GetField("onClick").GetValue(root.transform.Find("bottomRight/Chat Button").GetComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, root.GetComponent(chat), "SwitchChatSection") });
            foreach (string section in new[] { "chatPrefab", "chatFriendPrefab" })
            {
                Transform panel = ((GameObject)chat.GetField(section).GetValue(root.GetComponent(chat))).transform.Find("Background");
                foreach (string[] tab in new[] { new[] { "Word Tab", "Word Content" }, new[] { "Expression Tab", "Expression Content" } })
                {
                    Component toggle = Put(panel.Find(tab[0]).gameObject, Script("UIToggle"));
                    Script("UIToggle").GetField("group").SetValue(toggle, 7);
                    Script("UIToggle").GetField("startsActive").SetValue(toggle, tab[0] == "Word Tab");
                    Script("UIToggledObjects").GetField("activate").SetValue(Put(panel.Find(tab[0]).gameObject, Script("UIToggledObjects")), new List<GameObject> { panel.Find(tab[1]).gameObject });
                }
            }
        }

        // The tutorial's Inspector wiring: the tip boxes that end a round hand their click to the
        // controller, the tips, guides and boxes start hidden, and the screen's mask, which the
        // bury shows; the reward popup's script.
        static readonly string[] TutorialHidden = { "FullScreenMasker", "zany/mask", "zany/tipBox0", "zany/tipBox20", "zany/tipBox50", "zany/tipBox60", "zany/click5", "zany/click30", "zany/click90", "zany/guideSprite70", "zany/tipWireframe40", "handGuide/guideSprite", "PlayCardBtn/Finger", "Tip Box 01", "Tip Box 11", "Tip Box 31", "Tip Box 61", "Tip Label 11", "Tip Label 21", "Tip Label 31", "Tip Label 41", "Tip Label 51", "Tip Label 61" };

        static void WireTutorial()
        {
            GameObject root = Player.FindPath("UI Root");
            Type controller = Script("TutorialViewController");
            if (root == null || controller == null) return;
            Component c = root.GetComponent(controller);
            Type button = Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate"), events = Script("UIEventListener");
            foreach (string h in TutorialHidden) root.transform.Find(h).gameObject.SetActive(false);
            object onClick = button.GetField("onClick").GetValue(root.transform.Find("Tip Box 01").gameObject.AddComponent(button));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, c, "OnTutorialTipBoxClicked0") });
            foreach (string box in new[] { "Tip Box 11", "Tip Box 31", "Tip Box 61" })
            {
                object l = events.GetMethod("Get", new[] { typeof(GameObject) }).Invoke(null, new object[] { root.transform.Find(box).gameObject });
                FieldInfo f = events.GetField("onClick");
                f.SetValue(l, Delegate.CreateDelegate(f.FieldType, c, "OnTutorialTipBoxClicked"));
            }
        }

        static void WireLobby(bool pc)
        {
            GameObject root = Player.FindPath("UI Root");
            Type modeType = Script("ModeSelectButtons");
            if (root == null || modeType == null) return;
            Transform entries = root.transform.Find("Partitions/EntriesGameObject/Entries");
            // LobbyManager is a reference to the root's manager: a plain child of that name keeps the
            // placeholder from making a second lobby manager for the field
            new GameObject("LobbyManager").transform.SetParent(entries, false);
            Component modes = entries.gameObject.AddComponent(modeType);
            Type manager = Script("UIEventManager");
            if (manager != null) modeType.GetField("LobbyManager").SetValue(modes, root.GetComponent(manager));
            Type sprite = Script("UISprite"), button = Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            Array buttons = Array.CreateInstance(sprite, 5);
            for (int i = 0; i < LobbyModes.Length; i++)
            {
                Transform b = entries.Find(LobbyModes[i][0]);
                if (i < buttons.Length) buttons.SetValue(b.GetComponent(sprite), i);
                object onClick = button.GetField("onClick").GetValue(b.GetComponent(button));
                onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, modes, LobbyModes[i][1]) });
            }
            modeType.GetField("Buttons").SetValue(modes, buttons);
            // the casual mode's button is the one the lobby shows or hides by its config
            FieldInfo casual = manager.GetField("XiuxianButton");
            UnityEngine.Object.DestroyImmediate((GameObject)casual.GetValue(root.GetComponent(manager)));
            casual.SetValue(root.GetComponent(manager), entries.Find("Xiuxian").gameObject);
            foreach (string[] e in LobbySocial)
            {
                object onClick = button.GetField("onClick").GetValue(root.transform.Find(e[0]).gameObject.GetComponent(button));
                onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, root.GetComponent(manager), e[1]) });
            }
            Type label = Script("UILabel");
            Transform match = entries.Find("Match"), classic = entries.Find("Classic");
            Add(match, "TipOfMatchModeButton", "BtnType", 0, "TipElement", match.Find("Tip").gameObject, "Label", match.Find("Tip/Label").GetComponent(label));
            Add(classic, "GetScencePlayerCount", "ScenceType", 0, "PlayCountlabel", classic.Find("Count").GetComponent(label));
            Add(match, "GetScencePlayerCount", "Match", true, "OlympicMatch", true, "PlayCountlabel", match.Find("Count").GetComponent(label));
            Add(root.transform.Find("OlympicReminder"), "Lobby.Match.OlympicReminder");
            // the activity icons, the activity centre and its controller, found under the root
            // (the grid holds only the icons made in it: an ordinary object, whose Find makes none)
            Transform activities = new GameObject("ActivitiesGrid", Script("UIGrid")).transform;
            activities.SetParent(root.transform.Find("Activity/Activities"), false);
            Add(activities, "ActivitiesUI", "Grid", activities.GetComponent(Script("UIGrid")));
            Add(root.transform.Find("ActivityCenter"), "ActivityCenter");
            // its popup (PopControl) is the popup chain's, which sets it as it shows
            Add(root.transform.Find("ActivityController"), "ActivityController", "PopControl", null);
            UnityEngine.Object.DestroyImmediate(root.transform.Find("ActivityController/PopControl").gameObject);
            Type popups = Script("Lobby.PopupsController"), destroy = Script("WithEvents.Destroy");
            if (popups != null && destroy != null)
            {
                GameObject holder = new GameObject("PopupPrefabs");
                holder.SetActive(false);
                List<GameObject> prefabs = new List<GameObject>();
                foreach (string name in LobbyPopups)
                {
                    Type t = Script(name);
                    if (t == null) continue;
                    GameObject prefab = new GameObject(name);
                    prefab.transform.SetParent(holder.transform);
                    prefab.AddComponent(t);
                    prefab.AddComponent(destroy);
                    if (name == "ReturnBonus.Panel") StoreScenes.ReturnBonus(prefab);
                    prefabs.Add(prefab);
                }
                popups.GetField("PopupPrefabs").SetValue(Player.FindPath("PopupsController").GetComponent(popups), prefabs.ToArray());
                // the version-update notice's close and download buttons
                GameObject notice = (GameObject)Resources.Load("Prefabs/Update_Alternative");
                if (Clicks(notice.transform.Find("CancelButton").gameObject) == 0)
                {
                    OnClick(notice.transform.Find("CancelButton").gameObject, notice.GetComponent(Script("UpdateAlternative")), "CloseBoard");
                    OnClick(notice.transform.Find("ConfirmButton").gameObject, notice.GetComponent(Script("UpdateAlternative")), "UpdateGameAssets");
                }
            }
            // Prefabs that carry their script: the match lobby, the Tst panel, the update's download.
            foreach (string[] p in LobbyPrefabs)
            {
                GameObject prefab = (GameObject)Resources.Load(p[0]);
                Type t = Script(p[1]);
                if (t != null && prefab.GetComponent(t) == null) prefab.AddComponent(t);
            }
            if (pc)
            {
                // the page dots' prefab: one toggle group (2), so one dot is on
                Component dot = root.transform.Find("Banner/DotPrefab").gameObject.AddComponent(Script("UIToggle"));
                Script("UIToggle").GetField("group").SetValue(dot, 2);
                Add(root.transform.Find("Banner"), "Bannermanager");
                dot.gameObject.AddComponent<BannerDot>();
                // the templates of banner and dot stay hidden; the script shows its copies
                dot.gameObject.SetActive(false);
                root.transform.Find("Banner/BannerPrefab").gameObject.SetActive(false);
                // the PC lobby's QQ-group link opens the group's page through the banner's script
                OnClick(root.transform.Find("Banner/QQGroupButton").gameObject, root.transform.Find("Banner").GetComponent(Script("Bannermanager")), "OnClickQQqun");
            }
            WireShop();
            WireFriendRequests();
            StoreScenes.WireLobby(root);
            WireMatchDetails();
            WireFriendRecords();
            WireSettings();
            WireSocial();
            WireRanking(root);
        }

        // The settings window and the windows it opens (prefab, script, then child and method
        // pairs): a button's click calls its window's method, as its Inspector entry would; the
        // help window holds the official group's number (FeedbackQQqun).
        static readonly string[][] SettingsButtons =
        {
            new[] { "Prefabs/SetingPanel", "SettingPanel", "Bg/tanchuang2/zhanghao", "Logout", "Bg/tanchuang2/zhanghaoyouke", "Logout", "Bg/tanchuang2/bangzhu", "ShowHelp", "Bg/tanchuang2/guanyu", "ShowAbout", "Bg/tanchuang2/fankui", "ShowFankui", "Bg/CloseButton", "OnClose",
                "Bg/tanchuang2/yinsizhengce", "ShowYinSiZhengCe", "Bg/tanchuang2/fuwutiaokuan", "ShowFuWuTiaoKuan", "Bg/tanchuang2/fuwuxieyi", "ShowFuWuXieYi" },
            new[] { "Prefabs/bangzhuPanel", "HelpPanel", "CloseButton", "OnClose" },
            new[] { "Prefabs/guanyuPanel", "About", "CloseButton", "Close" },
            new[] { "Prefabs/fankuiPanel", "Feedback", "submitbutton", "Send_Click", "CloseButton", "Close_Click" },
        };

        static void WireSettings()
        {
            foreach (string[] b in SettingsButtons)
            {
                GameObject prefab = (GameObject)Resources.Load(b[0]);
                if (Array.Exists(prefab.GetComponents<Component>(), c => c is WindowButtons) || Script(b[1]) == null) continue;
                prefab.AddComponent<WindowButtons>().Calls = b;
            }
            // the guest's logout button starts hidden: the window shows it, in place of zhanghao, to a guest
            ((GameObject)Resources.Load("Prefabs/SetingPanel")).transform.Find("Bg/tanchuang2/zhanghaoyouke").gameObject.SetActive(false);
            GameObject group = ((GameObject)Resources.Load("Prefabs/bangzhuPanel")).transform.Find("QQqun").gameObject;
            Type qq = Script("FeedbackQQqun");
            if (qq != null && !Array.Exists(group.GetComponents<Component>(), c => qq.IsInstanceOfType(c))) group.AddComponent(qq);
        }

        // The friends-play lobby's room history: its tab (a toggle whose change calls FriendRankTap
        // with itself) and the history's prefab carrying its script; a row's click (wired by the
        // script) opens the room's record window.
        static void WireFriendRecords()
        {
            Type ranking = Script("FriednScoreRanking");
            if (ranking == null || Script("ValviDor.FriendsToPlay.OnlineFriendUI") == null) return;
            GameObject history = (GameObject)Resources.Load("Prefabs/FriendToPlayScoreRank");
            if (Array.Find(history.GetComponents<Component>(), c => ranking.IsInstanceOfType(c)) != null) return;
            history.AddComponent(ranking);
            GameObject tab = ((GameObject)Resources.Load("Prefabs/FriendToPlayRoot")).transform.Find("left/FriendToPlay/FriendRankTab").gameObject;
            Put(tab, Script("UIToggle"));
            tab.AddComponent<FriendRankTab>();
        }

        // The match rows' and the details window's Inspector wiring: a row's click opens its
        // details, its main button (a child carrying MatchItemMajorButton) signs up or enters; the
        // details window's prefab carries its script, whose sign-up button hands its click to
        // SignUpMatch. The scripts' element groups are blank children named after their fields.
        static readonly string[][] LobbyPanelButtons = { new[] { "TstRankButton", "ShowTstMatchRank" }, new[] { "NoticeButton", "createNoticeBoard" }, new[] { "MyBagButton", "ShowMyBag" } };

        static void WireMatchDetails()
        {
            Type row = Script("Lobby.Match.MatchItemObject"), major = Script("Lobby.Match.MatchItemMajorButton"), details = Script("MatchDetailsPanel");
            if (row == null || major == null || details == null) return;
            Type button = Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            // The list zone points at its panel (a field the Inspector hides) and holds its grid.
            Type lobby = Script("Lobby.Match.MatchLobbyPanel"), zone = Script("Lobby.Match.MatchListZone");
            Component lp = ((GameObject)Resources.Load("Prefabs/Lobby/Match/MatchLobbyPanel")).GetComponent(lobby);
            GameObject scroll = (GameObject)lobby.GetField("MatchLobbyListScrollObj").GetValue(lp);
            if (Array.Find(scroll.GetComponents<Component>(), c => zone.IsInstanceOfType(c)) == null)
            {
                scroll.transform.Find("Grid").gameObject.AddComponent(Script("UIGrid"));
                Component z = scroll.AddComponent(zone);
                UnityEngine.Object.DestroyImmediate(((Component)zone.GetField("Panel").GetValue(z)).gameObject);
                zone.GetField("Panel").SetValue(z, lp);
            }
            // The tab strip (a child of the panel), the Tst ranking, rule notices and bag buttons.
            Type tabs = Script("Lobby.Match.MatchTypeTab");
            if (tabs != null && Array.Find(lp.GetComponentsInChildren<Component>(true), c => tabs.IsInstanceOfType(c)) == null)
            {
                Component tab = lp.transform.Find("MatchTypeTab").gameObject.AddComponent(tabs);
                // its panel is the one it sits in; its roll (unused but for the look-up it saves) stays idle
                Component made = (Component)tabs.GetField("Panel").GetValue(tab);
                if (made != null && made.transform.parent == tab.transform) UnityEngine.Object.DestroyImmediate(made.gameObject);
                tabs.GetField("Panel").SetValue(tab, lp);
                ((Component)tabs.GetField("RollCon").GetValue(tab)).gameObject.SetActive(false);
            }
            foreach (string[] b in LobbyPanelButtons)
            {
                object click = button.GetField("onClick").GetValue(lp.transform.Find(b[0]).GetComponent(button));
                if (((IList)click).Count == 0) click.GetType().GetMethod("Add").Invoke(click, new[] { Activator.CreateInstance(listener, lp, b[1]) });
            }
            GameObject item = (GameObject)Resources.Load("Prefabs/Lobby/Match/MatchListItem");
            object onClick = button.GetField("onClick").GetValue(item.GetComponent(button));
            if (((IList)onClick).Count > 0) return;
            Component r = Put(item, row);
            Elements(r, item.transform);
            // the life stars sit in their group, hidden until a breakthrough row's level shows it
            Transform lifes = item.transform.Find("Elements/ChallengeStyle/Lifes");
            for (int i = 0; i < 3; i++) lifes.parent.Find("HeartNumber" + i).parent = lifes;
            lifes.gameObject.SetActive(false);
            Elements(Put(item.transform.Find("MajorButton").gameObject, major), item.transform.Find("MajorButton"));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, r, "ShowDetails") });
            GameObject prefab = (GameObject)Resources.Load("Prefabs/MatchDetails");
            Component panel = prefab.GetComponent(details) ?? prefab.AddComponent(details);
            // its tabs (their toggled contents in ToggledContents), the first shown; a change tells it
            Array toggles = Array.CreateInstance(Script("UIToggle"), 4);
            for (int i = 0; i < toggles.Length; i++)
            {
                Component t = prefab.transform.Find("MatchDetailsSprite/Tab" + (i + 1)).GetComponent(Script("UIToggle"));
                ((IList)Script("UIToggle").GetField("onChange").GetValue(t)).Add(Activator.CreateInstance(listener, panel, "Tab_OnValueChange"));
                toggles.SetValue(t, i);
            }
            Script("UIToggle").GetField("startsActive").SetValue(toggles.GetValue(0), true);
            details.GetField("TabButtons").SetValue(panel, toggles);
            // the best record's reward slots, cup, title and time, in its tab
            GameObject[] slots = (GameObject[])details.GetField("recordRewardItem").GetValue(panel);
            for (int i = 0; i < slots.Length; i++) slots[i] = prefab.transform.Find("MatchDetailsSprite/Tab4Details/Content/recordRewardItem" + i).gameObject;
            foreach (string n in new[] { "recordCup", "recordTitle", "recordTime" })
            {
                UnityEngine.Object.DestroyImmediate((GameObject)details.GetField(n).GetValue(panel));
                details.GetField(n).SetValue(panel, prefab.transform.Find("MatchDetailsSprite/Tab4Details/Content/" + n).gameObject);
            }
            Component signup = (Component)details.GetField("DetailsPanelSignupButton").GetValue(panel);
            Elements(signup, signup.transform);
            onClick = button.GetField("onClick").GetValue(signup.GetType().GetField("ButtonAction").GetValue(signup));
            onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, panel, "SignUpMatch") });
        }

        // The match room's UI camera, which the result screens' blurred background captures, and
        // its rank banner, whose click opens the players' ranking.
        static void WireMatchRoom()
        {
            GameObject root = Player.FindPath("UI Root");
            if (root == null) return;
            root.transform.Find("Camera").gameObject.AddComponent<Camera>();
            OnClick(root.transform.Find("competition/banner").gameObject, root.GetComponent(Script("CompetitionGameUI")), "ShowInMatchGameRank");
        }

        // Fills a script's groups of elements (plain classes of the game holding objects, labels,
        // sprites) with blank children named after their fields, below the child of the group's name,
        // which is the group's Container (or Whole).
        static void Elements(object o, Transform at)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                if (!t.IsClass || t == typeof(string) || t.IsArray || typeof(UnityEngine.Object).IsAssignableFrom(t) || t.Assembly != o.GetType().Assembly) continue;
                object group = f.GetValue(o) ?? Activator.CreateInstance(t);
                Transform child = at.Find(f.Name);
                foreach (FieldInfo e in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (e.GetValue(group) != null && !e.FieldType.IsArray) continue;
                    if (e.FieldType == typeof(GameObject)) e.SetValue(group, e.Name == "Container" || e.Name == "Whole" ? child.gameObject : child.Find(e.Name).gameObject);
                    else if (typeof(Component).IsAssignableFrom(e.FieldType)) e.SetValue(group, child.Find(e.Name).GetComponent(e.FieldType));
                    else if (e.FieldType.IsArray && e.GetValue(group) != null && typeof(Component).IsAssignableFrom(e.FieldType.GetElementType()))
                        for (int i = 0; i < ((Array)e.GetValue(group)).Length; i++) ((Array)e.GetValue(group)).SetValue(child.Find(e.Name + i).GetComponent(e.FieldType.GetElementType()), i);
                }
                Elements(group, child);
                f.SetValue(o, group);
            }
        }

        // The friend requests window's Inspector wiring: its prefab carries the window's script
        // with its elements; the row prefab carries the row's script, its accept and decline
        // buttons hand their click to it.
        static void WireFriendRequests()
        {
            Type window = Script("FriendRequestsUI"), row = Script("FriendRequestItemUI");
            if (window == null || row == null) return;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/FriendRequests");
            // their elements are blank objects
            object e = window.GetField("Elements").GetValue(prefab.GetComponent(window));
            if (e.GetType().GetField("RequestGrid").GetValue(e) == null)
            {
                Set(e, "RequestGrid", prefab.transform.Find("RequestGrid").GetComponent(Script("UIGrid")), "NoItemTip", prefab.transform.Find("NoItemTip").gameObject, "NoItemPromptText", prefab.transform.Find("NoItemTip/PromptText").GetComponent(Script("UILabel")), "HasItemTip", prefab.transform.Find("HasItemTip").gameObject, "Mask", prefab.transform.Find("Mask").GetComponent(Script("UISprite")));
                // the mask around the list closes the window
                OnClick(prefab.transform.Find("Mask").gameObject, prefab.GetComponent(window), "Close");
            }
            GameObject item = (GameObject)Resources.Load("Prefabs/FriendRequestItem");
            Component r = item.GetComponent(row);
            object elements = row.GetField("Elements").GetValue(r);
            if (elements.GetType().GetField("Container").GetValue(elements) != null) return;
            Transform box = item.transform.Find("Container");
            Set(elements, "Container", box.gameObject, "Avatar", box.Find("Avatar").GetComponent(Script("UITexture")), "Nickname", box.Find("Nickname").GetComponent(Script("UILabel")), "Separator", item.transform.Find("Separator").gameObject);
            Type button = Script("UIButton"), listener = Assembly.Load("Game").GetType("EventDelegate");
            foreach (string[] b in new[] { new[] { "AcceptButton", "AcceptAction" }, new[] { "DeclineButton", "DeclineAction" } })
            {
                object onClick = button.GetField("onClick").GetValue(box.Find(b[0]).gameObject.AddComponent(button));
                onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(listener, r, b[1]) });
            }
        }

        static void Set(object o, params object[] fields)
        {
            for (int i = 0; i + 1 < fields.Length; i += 2) o.GetType().GetField((string)fields[i]).SetValue(o, fields[i + 1]);
        }

        // The shop's Inspector wiring: its prefab carries the window's script with its tabs in
        // GoodsType order, one radio group; each copy hands a tab's change to UISelectTab.
        static readonly string[] ShopTabs = { "coinTab", "diamondTab", "toolsTab", "exchangeTab", "sceneSkinTab" };

        static void WireShop()
        {
            Type store = Script("StoreNew"), toggle = Script("UIToggle");
            if (store == null) return;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/StoreNew");
            Component s = prefab.GetComponent(store) ?? prefab.AddComponent(store);
            IList list = (IList)store.GetField("toggleList").GetValue(s);
            if (list.Count > 0) return;
            foreach (string tab in ShopTabs)
            {
                Component t = (Component)store.GetField(tab).GetValue(s);
                toggle.GetField("group").SetValue(t, 1);
                list.Add(t);
            }
            prefab.AddComponent<ShopTabs>();
        }

        // Adds a script to a child the scene holds, with the given field values, before it is
        // enabled.
        static void Add(Transform child, string script, params object[] fields)
        {
            Type t = Script(script);
            if (t == null) return;
            bool active = child.gameObject.activeSelf;
            child.gameObject.SetActive(false);
            Component c = child.gameObject.AddComponent(t);
            for (int i = 0; i + 1 < fields.Length; i += 2) t.GetField((string)fields[i]).SetValue(c, fields[i + 1]);
            child.gameObject.SetActive(active);
        }

        static void Add(string scene, string[][] roots)
        {
            List<SceneRoot> list = new List<SceneRoot>();
            foreach (string[] r in roots)
            {
                List<Type> types = new List<Type>();
                List<Type> disabled = new List<Type>();
                for (int i = 1; i < r.Length; i++)
                {
                    // "-Name": a script the scene holds disabled.
                    Type t = Script(r[i].TrimStart('-'));
                    types.Add(t);
                    if (r[i][0] == '-') disabled.Add(t);
                }
                SceneRoot root = new SceneRoot(r[0], types.ToArray());
                root.Disabled = disabled.ToArray();
                list.Add(root);
            }
            Player.RegisterScene(scene, list.ToArray());
        }

        // The windows' prefabs carry their scripts, as in the game's assets (prefab, scripts); the
        // window manager adds one only to a prefab without it, from its own table.
        static readonly string[][] WindowScripts = { new[] { "Prefabs/StoreNew", "StoreNew" }, new[] { "Prefabs/SetingPanel", "SettingPanel" }, new[] { "Prefabs/Game/InGameSettingPanel", "InGameSetting" }, new[] { "Prefabs/guanyuPanel", "About" }, new[] { "Prefabs/bangzhuPanel", "HelpPanel" }, new[] { "Prefabs/fankuiPanel", "Feedback" }, new[] { "Prefabs/Lobby/Mail/MailPanel", "Mail2.MailPanel" }, new[] { "Prefabs/Alert", "MessagePanel" }, new[] { "Prefabs/GiveBeanPrefab", "GiveBean" }, new[] { "Prefabs/MyBagPopup", "MyBag.MyBagPopup" }, new[] { "Prefabs/MissionSystemGUI", "MissionSystemGUI" }, new[] { "Prefabs/UserAgreement", "UserAgreement" }, new[] { "Prefabs/MammonPanle", "MammonScript" }, new[] { "Prefabs/FriendRoom/FriendRoomRulePanel", "FriendRoomRulePanel" }, new[] { "Prefabs/FriendRoom/JoinRoomPanel", "JoinRoomPanel" }, new[] { "Prefabs/FriendRoom/RecordRankPanel", "RecordRankPanel" }, new[] { "Prefabs/FriendRoom/FriendCreatRoomPanel", "FriendCreatRoomPanel" }, new[] { "Prefabs/FriendRoom/DismissPanel", "DismissPanel" }, new[] { "Prefabs/FriendRoom/FriendRankSharePanel", "FriendRankingShare", "ShareCommon" }, new[] { "Prefabs/FriendRoom/FriendRoomCardGiftPanel", "FriendRoomCardGiftPanel" }, new[] { "Prefabs/CallBack/InviteRewardPanel", "InviteRewardPanel" }, new[] { "Prefabs/CallBack/InviteRewardInfoPanel", "RewardInfoPanel" }, new[] { "Prefabs/Receive", "ValviDor.Effect.Receive" }, new[] { "Prefabs/Lobby/Mail/MailTextViewPanel", "Mail2.MailTextViewPanel" }, new[] { "Prefabs/Popup/RechargeActivity", "RechargeActivity" }, new[] { "Prefabs/ReportPanle", "ReportScript" }, new[] { "Prefabs/Prefabs_effects/GameWin", "BigBalancePanel" }, new[] { "Prefabs/Prefabs_effects/GameLose", "BigBalancePanel" }, new[] { "Prefabs/Prefabs_effects/MatchGameWin", "BigBalancePanel" }, new[] { "Prefabs/Prefabs_effects/MatchGameLose", "BigBalancePanel" }, new[] { "Prefabs/Prefabs_effects/SfGameWin", "FindFriendResultPanel" }, new[] { "Prefabs/Prefabs_effects/SfGameLose", "FindFriendResultPanel" }, new[] { "Prefabs/Match/vs", "ValviDor.Match.VSPanel" }, new[] { "Prefabs/Match/TSTRankPanel", "TstRankPanel" }, new[] { "Prefabs/Match/BreakthroughMatchShare", "BreakthroughMatchShare" }, new[] { "Prefabs/Match/LevelCardPanel", "ValviDor.Match.LevelPanel" }, new[] { "Prefabs/MatchDetails", "MatchDetailsPanel" }, new[] { "Prefabs/CountDown", "CountDown" }, new[] { "Prefabs/PersonalInfoPanel", "PersonalInfo", "GSPersonalInfoPanelPlugin", "StorePersonalInfoPlugin" }, new[] { "Prefabs/Game/brokeShop", "BrokeShop" }, new[] { "Prefabs/SelectScenePanel", "SelectScenePanel" }, new[] { "Prefabs/Game/Activity", "ActivityHandler" }, new[] { "Prefabs/Popup/LuckyWheelNew", "LuckyWheel" } };

        // The other prefabs the code makes its objects from carry their scripts too (prefab, scripts).
        static readonly string[][] PrefabScripts = { new[] { "Prefabs/TutorialAcceptAward", "TutorialAcceptAward" }, new[] { "Prefabs/Match/PromotionAni", "PromotionAni" }, new[] { "Prefabs/Update_Alternative", "UpdateAlternative", "WithEvents.Destroy" }, new[] { "Prefabs/Tutorial_Entrance", "LeadingTutorial", "WithEvents.Destroy" },
            new[] { "Prefabs/Ranking Normal Face", "RankingFace" }, new[] { "Prefabs/Ranking Row Face", "RankingRowFace" }, new[] { "Prefabs/FriendToPlayRoom", "FriendPrivateRoom" }, new[] { "Prefabs/FriendToPlayRoot", "ValviDor.FriendsToPlay.OnlineFriendUI" }, new[] { "Prefabs/FriendRequests", "FriendRequestsUI" }, new[] { "Prefabs/FriendRequestItem", "FriendRequestItemUI" },
            new[] { "Prefabs/Lobby/Match/OlympicSignupSuccessAlert", "Lobby.Match.OlympicSignupSuccessAlert" }, new[] { "Prefabs/Lobby/Match/MatchListItem", "Lobby.Match.MatchItemObject" },
            new[] { "Prefabs/Popup/FullScreenLoading", "EnterRoomLoading" }, new[] { "Prefabs/Prefabs_effects/EnterRoomLoading", "EnterRoomLoading" }, new[] { "Prefabs/PromptBox", "Prompt" },
            new[] { "Prefabs/Game/L_Card", "ValviDor.MainGame.UpCardGameObject" }, new[] { "Prefabs/Game/B_Card", "ValviDor.MainGame.OutCardGameObject" }, new[] { "Prefabs/Game/S_Card", "ValviDor.MainGame.SmallCardGameObject" },
            new[] { "Prefabs/Game/Bubble Left", "ChatBubble" }, new[] { "Prefabs/Game/Bubble Right", "ChatBubble" }, new[] { "Prefabs/Game/Text_TrumpTip", "RookieGuide" }, new[] { "Prefabs/Game/Bubble_GuideLine", "RookieGuide" }, new[] { "Prefabs/Game/SetFriendPanel", "SetFriendPanel" },
            new[] { "Prefabs/Game/ActivityTitle", "ActivityTitleHandler" }, new[] { "Prefabs/Goods SceneSkin Item", "StoreSceneSkinItem" }, new[] { "Prefabs/Lobby/Exchange/ExchangeRecordPopupEntry", "ValviDor.Exchange.ExchangeRecordPopupEntry" },
            new[] { "Prefabs/Match/RiseInRank", "ValviDor.Promotion.PromotionUI" }, new[] { "Prefabs/Match/SpeedRiseInRank", "PromotionSpeed" }, new[] { "Prefabs/Match/EliminateUI", "ValviDor.Eliminate.EliminateUI" }, new[] { "Prefabs/Match/VictoryUI", "ValviDor.Victory.VictoryUI" }, new[] { "Prefabs/Match/MakeAmatchUI", "ValviDor.MakeAmatch.MakeAmatchUI" }, new[] { "Prefabs/Match/BlurBack", "BlurBackground" }, new[] { "Prefabs/MatchNoticeBoardText", "MatchNotice" } };
        // Children of prefabs that carry a script (prefab, script, children).
        static readonly string[][] ChildScripts = { new[] { "Prefabs/Game/Activity", "ActivityPageHandler", "GamePanel/Web_Content" }, new[] { "Prefabs/Match/TSTRankPanel", "TstRankItem", "MatchDetailsSprite/MySelf/TstRankItem" },
            new[] { "Prefabs/Prefabs_effects/GameWin", "TweenNumber", "wenzi1_3/Level", "wenzi0_2/Level" }, new[] { "Prefabs/Prefabs_effects/GameLose", "TweenNumber", "wenzi1_3/Level", "wenzi0_2/Level" },
            new[] { "Prefabs/Prefabs_effects/MatchGameWin", "TweenNumber", "wenzi1_3/Level", "wenzi0_2/Level" }, new[] { "Prefabs/Prefabs_effects/MatchGameLose", "TweenNumber", "wenzi1_3/Level", "wenzi0_2/Level" },
            new[] { "Prefabs/Prefabs_effects/TutorialGameWin", "TweenNumber", "wenzi1_3/Level", "wenzi0_2/Level" },
            new[] { "Prefabs/Update_Alternative", "UpdateNotice.LabelAutoSpacing", "ContentLabel" }, new[] { "Prefabs/missionItemPrefab", "MissionCommonButton", "MissionCommonButtonGo" }, new[] { "Prefabs/MatchNoticeBoardText", "MatchNoticeItem", "NoticeGO" },
            new[] { "Prefabs/Popup/LuckyWheelNew", "LuckyWheelLed", "Content/LuckyWheel/bg/LedPanel/Item" } };
        // The prefabs that scripts hold in their fields, in place of the blank children made for
        // them, and the scripts they carry (script, field, prefab, scripts).
        static readonly string[][] FieldPrefabs = { new[] { "GiftSystem", "giftAnimationPrefab", "Prefabs/Game/giftAnimationPrefab", "GiftAnimation" }, new[] { "GiftSystem", "charmAnimationPrefab", "Prefabs/Game/charmAnimationPrefab", "CharmChangeAnimation" },
            new[] { "GSPersonalInfoPanelPlugin", "giftItemPrefab", "Prefabs/giftItemPrefab", "GiftItemUI" }, new[] { "FriendCreatRoomPanel", "RoomObj", "Prefabs/FriendRoom/RoomObj", "FriendCreatRoomItem" }, new[] { "GiveBean", "FriendPrefab", "Prefabs/FriendPrefab", "GiveBeanItem" },
            new[] { "InviteRewardPanel", "ItemPrefab", "Prefabs/CallBack/ItemPrefab", "InviteRewardItem" }, new[] { "MissionSystemGUI", "missionItemPrefab", "Prefabs/missionItemPrefab", "MissionItem" }, new[] { "ValviDor.Effect.Receive", "receiveItems", "Prefabs/receiveItems", "ReceiveItem" },
            new[] { "ValviDor.Effect.Receive", "receiveItems2", "Prefabs/receiveItems2", "ReceiveItem" }, new[] { "StoreNew", "goodItemPrefeb", "Prefabs/goodItemPrefeb", "ShopsItem" }, new[] { "TstRankPanel", "RankItem", "Prefabs/Match/RankItem", "TstRankItem" },
            new[] { "SetFriendPanel", "cardPrefab", "Prefabs/Game/cardPrefab", "ValviDor.MainGame.OutCardGameObject" }, new[] { "Mail2.MailPanel", "MailItemPrefab", "Prefabs/Lobby/Mail/MailItemPrefab", "Mail2.MailItemObject" } };

        // Tabs that show their content through NGUI's toggled objects, one radio group a prefab
        // (prefab, group, then tab and content pairs).
        static readonly string[][] ToggledContents = { new[] { "Prefabs/FriendRoom/RecordRankPanel", "4", "Content/Tags/Tag_RecentRecord", "Content/Item/Item1", "Content/Tags/Tag_TotalScore", "Content/Item/Item2", "Content/Tags/Tag_PlayMod", "Content/Item/Item3" },
            new[] { "Prefabs/FriendToPlayRoot", "3", "left/FriendToPlay/FriendPrivateTab", "left/FriendToPlay/FriendPrivateContent", "left/FriendToPlay/FriendRankTab", "left/FriendToPlay/FriendRankContent" },
            new[] { "Prefabs/MatchDetails", "5", "MatchDetailsSprite/Tab1", "MatchDetailsSprite/Tab1Details", "MatchDetailsSprite/Tab2", "MatchDetailsSprite/Tab2Details", "MatchDetailsSprite/Tab3", "MatchDetailsSprite/Tab3Details", "MatchDetailsSprite/Tab4", "MatchDetailsSprite/Tab4Details" },
            new[] { "Prefabs/PersonalInfoPanel", "6", "Box/propBg/OtherContent/Interaction", "Box/propBg/OtherContent/OtherInteraction", "Box/propBg/OtherContent/Honor", "Box/propBg/OtherContent/OtherHonor" } };

        static void WireWindows()
        {
            foreach (string[] w in Join(WindowScripts, PrefabScripts))
            {
                GameObject prefab = (GameObject)Resources.Load(w[0]);
                for (int i = 1; i < w.Length; i++) Put(prefab, Script(w[i]));
                PointFields(prefab);
            }
            foreach (string[] c in ChildScripts)
                for (int i = 2; i < c.Length; i++) Put(((GameObject)Resources.Load(c[0])).transform.Find(c[i]).gameObject, Script(c[1]));
            foreach (string[] t in ToggledContents)
            {
                Transform prefab = ((GameObject)Resources.Load(t[0])).transform;
                for (int i = 2; i + 1 < t.Length; i += 2)
                {
                    Script("UIToggle").GetField("group").SetValue(Put(prefab.Find(t[i]).gameObject, Script("UIToggle")), int.Parse(t[1]));
                    Script("UIToggledObjects").GetField("activate").SetValue(Put(prefab.Find(t[i]).gameObject, Script("UIToggledObjects")), new List<GameObject> { prefab.Find(t[i + 1]).gameObject });
                }
            }
            // the find-friend result's detail tips, which their buttons show
            foreach (string w in new[] { "Prefabs/Prefabs_effects/SfGameWin", "Prefabs/Prefabs_effects/SfGameLose" })
                foreach (string detail in new[] { "MultipleNum/DetailTip0", "PointLevel/DetailTip1", "PointLevel/DetailTip2" })
                    ((GameObject)Resources.Load(w)).transform.Find("SfResultItem/PlayerResultItem1/" + detail).gameObject.SetActive(false);
            // the tractor's animation, which the code loads as a GameObject (a load of its own)
            Put((GameObject)Resources.Load("Prefabs/Game/tuolaji", typeof(GameObject)), Script("AnimationDestory"));
            // the top tip (ValviDor.Prompt.Top) holds UTips, and its fade's end calls DestroyMyself
            GameObject tip = (GameObject)Resources.Load("Prefabs/Game/UTips");
            Component tips = Put(tip, Script("UTips")), fade = Put(tip.transform.Find("Parent/Transparent_BG").gameObject, Script("TweenAlpha"));
            System.Collections.IList onFinished = (System.Collections.IList)Script("UITweener").GetField("onFinished").GetValue(fade);
            if (onFinished.Count == 0) onFinished.Add(Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), tips, "DestroyMyself"));
        }

        // Points the fields of an object's scripts at their prefabs (FieldPrefabs).
        static void PointFields(GameObject g)
        {
            foreach (string[] f in FieldPrefabs)
            {
                Component c = g.GetComponent(Script(f[0]));
                if (c == null) continue;
                FieldInfo field = c.GetType().GetField(f[1]);
                GameObject prefab = (GameObject)Resources.Load(f[2]);
                if ((GameObject)field.GetValue(c) == prefab) continue;
                UnityEngine.Object.DestroyImmediate((GameObject)field.GetValue(c));
                field.SetValue(c, prefab);
                for (int i = 3; i < f.Length; i++) Put(prefab, Script(f[i]));
            }
        }

        // The script an object holds, put on it once.
        internal static Component Put(GameObject g, Type t)
        {
            return g.GetComponent(t) ?? g.AddComponent(t);
        }

        static Assembly game;
        internal static Type Script(string name)
        {
            if (game == null) game = Assembly.Load("Game");
            Type t = game.GetType(name, false);
            return t != null && typeof(UnityEngine.Component).IsAssignableFrom(t) ? t : null;
        }
    }

    // On each copy of the shop, once its window has woken: a tab's onChange calls UISelectTab
    // with that tab (an Inspector call with an argument, which EventDelegate cannot name).
    public class ShopTabs : MonoBehaviour
    {
        void Awake()
        {
            Type store = Scenes.Script("StoreNew"), toggle = Scenes.Script("UIToggle"), callback = Assembly.Load("Game").GetType("EventDelegate+Callback");
            Component s = GetComponent(store);
            foreach (Component t in (IList)store.GetField("toggleList").GetValue(s))
            {
                Component tab = t;
                Action select = () => store.GetMethod("UISelectTab").Invoke(s, new object[] { tab });
                object onChange = toggle.GetField("onChange").GetValue(tab);
                onChange.GetType().GetMethod("Add").Invoke(onChange, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), Delegate.CreateDelegate(callback, select.Target, select.Method)) });
            }
        }
    }

    // On each copy of a window's prefab: its buttons' clicks call the window's methods (Calls: prefab,
    // script, then child and method pairs), a GameObject argument given the button, another left at
    // its default. The window's script is the one its prefab carries.
    public class WindowButtons : MonoBehaviour
    {
        public string[] Calls;

        void Awake()
        {
            Type button = Scenes.Script("UIButton"), callback = Assembly.Load("Game").GetType("EventDelegate+Callback");
            for (int i = 2; i + 1 < Calls.Length; i += 2)
            {
                string method = Calls[i + 1];
                GameObject child = transform.Find(Calls[i]).gameObject;
                Action call = () =>
                {
                    Component window = GetComponent(Scenes.Script(Calls[1]));
                    MethodInfo m = window.GetType().GetMethod(method);
                    // a plain call goes through a delegate, as the engine's: no reflection frame is
                    // left for a script's stack walk (the message box's caller trace) to meet
                    if (m.GetParameters().Length == 0) ((Action)Delegate.CreateDelegate(typeof(Action), window, m))();
                    else m.Invoke(window, Array.ConvertAll(m.GetParameters(), p => p.ParameterType == typeof(GameObject) ? child : p.DefaultValue));
                };
                object onClick = button.GetField("onClick").GetValue(child.GetComponent(button) ?? child.AddComponent(button));
                onClick.GetType().GetMethod("Add").Invoke(onClick, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), Delegate.CreateDelegate(callback, call.Target, call.Method)) });
            }
        }
    }

    // On each copy of the friends-play lobby: its room history tab's onChange calls the lobby's
    // FriendRankTap with the tab (an Inspector call with an argument, which EventDelegate cannot name).
    public class FriendRankTab : MonoBehaviour
    {
        void Awake()
        {
            Type toggle = Scenes.Script("UIToggle"), ui = Scenes.Script("ValviDor.FriendsToPlay.OnlineFriendUI"), callback = Assembly.Load("Game").GetType("EventDelegate+Callback");
            Component tab = GetComponent(toggle);
            Action change = () => ui.GetMethod("FriendRankTap").Invoke(GetComponentInParent(ui), new object[] { tab });
            object onChange = toggle.GetField("onChange").GetValue(tab);
            onChange.GetType().GetMethod("Add").Invoke(onChange, new[] { Activator.CreateInstance(Assembly.Load("Game").GetType("EventDelegate"), Delegate.CreateDelegate(callback, change.Target, change.Method)) });
        }
    }

    // On each page dot of the PC lobby's banner: its click calls the banner's OnClickBannerIndex
    // with the dot (an Inspector call with an argument, which EventDelegate cannot name).
    public class BannerDot : MonoBehaviour
    {
        void OnClick() { GetComponentInParent(Scenes.Script("Bannermanager")).gameObject.SendMessage("OnClickBannerIndex", gameObject); }
    }
}
