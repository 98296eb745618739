using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
    // The scenes of the build, in build order (SceneNames gives the indices), with the scripts at
    // their roots in the order their Awake runs (a root named by a path is an object under a root).
    // Scripts are named, not referenced: one that is not in the build yet is skipped with a note.
    public static class Scenes
    {
        static readonly string[][] Login = { new[] { "LoginManager", "LoginManager" }, new[] { "Login", "Login" }, new[] { "UI Root", "UIRoot", "UIManager" }, new[] { "Update", "Update.PopupController" } };
        static readonly string[][] XuanChang = { new[] { "UI Root", "UIRoot", "UIManager", "UIEventManager", "UIBackButton", "Lobby.PopupsController", "Lobby.BottomNavigationBar" } };
        static readonly string[][] NewMainGame = { new[] { "UI Root", "UIRoot", "UIManager", "MainGameViewController", "ValviDor.Model.PlaySceneData", "ValviDor.Model.CounterTimer", "-CompetitionGameUI", "-FriendGameUI", "Chat", "GameRecord" }, new[] { "LibertyMultiple" },
            // the table's controls that its scripts gather by their children: the bid bars, the menu
            new[] { "UI Root/QiangZhuGroup/btn0", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn1", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn2", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn3", "UIButton" }, new[] { "UI Root/QiangZhuGroup/btn4", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn0", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn1", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn2", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn3", "UIButton" }, new[] { "UI Root/FindFriendDingZhuGroup/btn4", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/exitBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/settingBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/tuoguanBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/changTableBtn", "UIButton" }, new[] { "UI Root/topleft/XiaLaButton/Panel/background1/DismissObject/DismissBtn", "UIButton" },
            new[] { "UI Root/QiangZhuGroup/shapeNum/n0", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n1", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n2", "UILabel" }, new[] { "UI Root/QiangZhuGroup/shapeNum/n3", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n0", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n1", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n2", "UILabel" }, new[] { "UI Root/FindFriendDingZhuGroup/shapeNum/n3", "UILabel" } };
        static readonly string[][] Loading = { new[] { "UI Root", "UIRoot", "UIManager" } };
        static readonly string[][] Tutorial = { new[] { "UI Root", "UIRoot", "UIManager", "TutorialViewController", "ValviDor.Model.TutorialPlaySceneData", "ValviDor.Model.TutorialCounterTimer" } };
        static readonly string[][] PC = { new[] { "PC_ResManager", "PC_ResManager" }, new[] { "GHMouseCursor", "GHMouseCursor" } };
        static readonly string[][] SingleGame = { new[] { "UI Root", "UIRoot", "UIManager", "SingleGame.SingleGameManager", "SingleGame.GamePanel", "SingleGame.PlayerPanel", "SingleGame.CardPanel" } };
        // The scenes' Inspector wiring that the scripts' jobs need, set once the roots are made
        // (before Start): script, array field, its elements (child names); and the children that
        // the scene starts hidden.
        static readonly string[][] SingleGameArrays = { new[] { "SingleGame.PlayerPanel", "player", "player0", "player1", "player2", "player3" } };
        static readonly string[] SingleGameHidden = { "btn_KouDi", "btn_PlayCard", "btn_KanDiPai", "btn_ShangLun", "btn_ChongXinFaPai", "lab_LouDiPaiExt", "lab_FindInTip", "tip_Scene", "tip_OneChoice" };

        static string[][] Join(string[][] a, string[][] b) { List<string[]> l = new List<string[]>(a); l.AddRange(b); return l.ToArray(); }

        // Registers every scene; returns a note per scene on the scripts not in the build.
        public static List<string> Register()
        {
            List<string> notes = new List<string>();
            Add("Login", Login, notes);
            Add("XuanChang", XuanChang, notes);
            Add("Loading", Loading, notes);
            Add("NewMainGame", NewMainGame, notes);
            Add("Tutorial", Tutorial, notes);
            Add("PCNewMainGame", Join(NewMainGame, PC), notes);
            Add("PCXuanChang", Join(XuanChang, PC), notes);
            Add("SingleGame", SingleGame, notes);
            return notes;
        }

        public static void Wire(string scene)
        {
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

        static void Add(string scene, string[][] roots, List<string> notes)
        {
            List<SceneRoot> list = new List<SceneRoot>();
            List<string> missing = new List<string>();
            foreach (string[] r in roots)
            {
                List<Type> types = new List<Type>();
                List<Type> disabled = new List<Type>();
                for (int i = 1; i < r.Length; i++)
                {
                    // "-Name": a script the scene holds disabled.
                    string name = r[i].TrimStart('-');
                    Type t = Script(name);
                    if (t == null) missing.Add(name); else types.Add(t);
                    if (t != null && r[i][0] == '-') disabled.Add(t);
                }
                SceneRoot root = new SceneRoot(r[0], types.ToArray());
                root.Disabled = disabled.ToArray();
                list.Add(root);
            }
            if (missing.Count > 0) notes.Add("note: scene " + scene + ": not in the build yet, skipped: " + string.Join(", ", missing));
            Player.RegisterScene(scene, list.ToArray());
        }

        static Assembly game;
        internal static Type Script(string name)
        {
            if (game == null) game = Assembly.Load("Game");
            Type t = game.GetType(name, false);
            return t != null && typeof(UnityEngine.Component).IsAssignableFrom(t) ? t : null;
        }
    }
}
