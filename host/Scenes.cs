using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Internal;

namespace Host
{
    // The scenes of the build, in build order (SceneNames gives the indices), with the scripts at
    // their roots in the order their Awake runs. Scripts are named, not referenced: one that is not
    // in the build yet is skipped with a note.
    public static class Scenes
    {
        static readonly string[][] Login = { new[] { "LoginManager", "LoginManager" }, new[] { "Login", "Login" }, new[] { "UI Root", "UIRoot", "UIManager" }, new[] { "Update", "Update.PopupController" } };
        static readonly string[][] XuanChang = { new[] { "UI Root", "UIRoot", "UIManager", "UIEventManager", "UIBackButton", "Lobby.PopupsController", "Lobby.BottomNavigationBar" } };
        static readonly string[][] NewMainGame = { new[] { "UI Root", "UIRoot", "UIManager", "MainGameViewController", "ValviDor.Model.PlaySceneData", "ValviDor.Model.CounterTimer", "CompetitionGameUI", "FriendGameUI", "Chat", "GameRecord" } };
        static readonly string[][] Loading = { new[] { "UI Root", "UIRoot", "UIManager" } };
        static readonly string[][] Tutorial = { new[] { "UI Root", "UIRoot", "UIManager", "TutorialViewController", "ValviDor.Model.TutorialPlaySceneData", "ValviDor.Model.TutorialCounterTimer" } };
        static readonly string[][] PC = { new[] { "PC_ResManager", "PC_ResManager" }, new[] { "GHMouseCursor", "GHMouseCursor" } };
        static readonly string[][] SingleGame = { new[] { "UI Root", "UIRoot", "SingleGame.SingleGameManager", "SingleGame.GamePanel", "SingleGame.PlayerPanel", "SingleGame.CardPanel" } };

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

        static void Add(string scene, string[][] roots, List<string> notes)
        {
            List<SceneRoot> list = new List<SceneRoot>();
            List<string> missing = new List<string>();
            foreach (string[] r in roots)
            {
                List<Type> types = new List<Type>();
                for (int i = 1; i < r.Length; i++)
                {
                    Type t = Script(r[i]);
                    if (t == null) missing.Add(r[i]); else types.Add(t);
                }
                list.Add(new SceneRoot(r[0], types.ToArray()));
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
