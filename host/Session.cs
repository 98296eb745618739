using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
    // One run of the program: loads a scene (Login, index 0, by default), runs frames, and takes the
    // commands of the console (tree, click, type, key, network, wait, quit). Tests drive it in-process.
    public sealed class Session
    {
        readonly StringBuilder buf = new StringBuilder();
        readonly TextWriter echo;
        public bool Done { get; private set; }

        public Session(string scene = null, TextWriter echo = null, string wakeup = null)
        {
            this.echo = echo;
            Player.Reset();
            // the link the platform starts the program with, for the sign-in SDK's quick-login notify
            Apollo.ApolloQuickLoginService.Wakeup(wakeup);
            Player.Output = Write;
            Scenes.Register();
            string name = string.IsNullOrEmpty(scene) ? Player.SceneNames[0] : scene;
            if (!Player.SceneNames.Contains(name)) { Write("no scene " + name + "; scenes: " + string.Join(", ", Player.SceneNames)); Done = true; return; }
            Player.SceneLoaded = Scenes.Wire;
            Player.SceneBuilt = Scenes.Preset;
            // The table or the PC lobby started on its own gets what Login leaves: the game's manager
            // object, the configs and the message centre that a signed-in player has, and the session
            // state that sign-in resets (the lobby reads it, also after leaving the table).
            if (name == "NewMainGame" || name == "PCNewMainGame" || name == "PCXuanChang")
            {
                MonoBehaviour tsdk = (MonoBehaviour)new GameObject("GameManager").AddComponent(Scenes.Script("GameManager")).GetComponent(Scenes.Script("TSDKWrapper"));
                tsdk.GetType().Assembly.GetType("LocalStorage").GetMethod("Reset").Invoke(null, null);
                tsdk.StartCoroutine((System.Collections.IEnumerator)tsdk.GetType().GetMethod("PrepareConfigAndEnter").Invoke(tsdk, null));
                // the card-margin setting, as sign-in reads it
                tsdk.GetType().Assembly.GetType("SettingPanel").GetMethod("SyncCardMarginSetting").Invoke(null, null);
                Player.Run(1f);
            }
            Player.LoadScene(name);
            Player.Run(1f);
        }

        void Write(string s) { buf.AppendLine(s); if (echo != null) echo.WriteLine(s); }

        public string Output { get { return buf.ToString(); } }

        // Runs one command line and returns what it and the game printed meanwhile.
        public string Run(string line)
        {
            int start = buf.Length;
            Execute((line ?? "").Trim());
            if (Player.QuitRequested) Done = true;
            return buf.ToString(start, buf.Length - start);
        }

        void Execute(string line)
        {
            if (line.Length == 0) return;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "tree": Tree(rest); break;
                case "click": Click(Unquote(rest)); break;
                case "type":
                    {
                        string path, text;
                        if (rest.StartsWith("\"")) { int e = rest.IndexOf('"', 1); path = e < 0 ? rest.Substring(1) : rest.Substring(1, e - 1); text = e < 0 ? "" : rest.Substring(e + 1).Trim(); }
                        else { int e = rest.IndexOf(' '); path = e < 0 ? rest : rest.Substring(0, e); text = e < 0 ? "" : rest.Substring(e + 1); }
                        Type(path, Unquote(text));
                        break;
                    }
                case "wait":
                    {
                        float s;
                        if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) s = 1f;
                        Player.Run(s);
                        break;
                    }
                case "key":
                    {
                        KeyCode key;
                        if (Enum.TryParse(rest, true, out key)) { Player.PressKey(key); Player.Frame(); } else Write("no key " + rest);
                        break;
                    }
                case "network":
                    Player.NetworkReachable = rest != "off";
                    UnityAdapterShared.Server.Network(rest != "off");
                    Player.Frame();
                    break;
                case "quit": Done = true; break;
                default: Write("commands: tree [path] | click PATH | type PATH TEXT | key KEY | network off|on | wait SECONDS | quit"); break;
            }
        }

        static string Unquote(string s) { s = s.Trim(); return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

        // A step "Name#N" takes the Nth active object of that name among its siblings, as tree shows it.
        public GameObject Find(string path)
        {
            if (path.IndexOf('#') < 0) return Player.FindPath(path);
            GameObject g = null;
            foreach (string step in path.Trim('/').Split('/'))
                if ((g = Named(g == null ? Player.Roots() : Children(g)).Find(n => n.Key == step).Value) == null) break;
            return g;
        }

        // The active objects of a list under the names tree shows: a name that repeats among its
        // siblings is numbered from its second on (Name#2, Name#3...).
        static List<KeyValuePair<string, GameObject>> Named(List<GameObject> items)
        {
            List<KeyValuePair<string, GameObject>> named = new List<KeyValuePair<string, GameObject>>();
            foreach (GameObject g in items)
            {
                if (!g.activeSelf) continue;
                int n = named.FindAll(k => k.Value.name == g.name).Count + 1;
                named.Add(new KeyValuePair<string, GameObject>(n > 1 ? g.name + "#" + n : g.name, g));
            }
            return named;
        }

        static List<GameObject> Children(GameObject g)
        {
            List<GameObject> children = new List<GameObject>();
            for (int i = 0; i < g.transform.childCount; i++) children.Add(g.transform.GetChild(i).gameObject);
            return children;
        }

        // ---- tree ----
        public void Tree(string path)
        {
            path = Unquote(path ?? "");
            if (path.Length == 0) { foreach (KeyValuePair<string, GameObject> r in Named(Player.Roots())) Print(r.Value, 0, r.Key); return; }
            GameObject g = Find(path);
            if (g == null) Write("no active object at " + path); else Print(g, 0, g.name);
        }

        void Print(GameObject g, int depth, string name)
        {
            StringBuilder b = new StringBuilder();
            b.Append(' ', depth * 2).Append(name);
            string comps = "";
            foreach (Component c in g.GetComponents<Component>())
            {
                if (c is Transform) continue;
                string d = c.GetType().Name + Shows(c);
                Behaviour bh = c as Behaviour;
                if (bh != null && !bh.enabled) d += " (off)";
                comps += (comps.Length > 0 ? ", " : "") + d;
            }
            if (comps.Length > 0) b.Append("  [").Append(comps).Append(']');
            Write(b.ToString());
            foreach (KeyValuePair<string, GameObject> c in Named(Children(g))) Print(c.Value, depth + 1, c.Key);
        }

        // What a widget shows, read by the usual member names (label text, sprite, toggle, input) on
        // the UI classes only, so no script's getter runs.
        static string Shows(Component c)
        {
            object v;
            if (!c.GetType().Name.StartsWith("UI")) return "";
            if (Get(c, "spriteName", out v) && v is string) return " sprite=" + v;
            if (Get(c, "value", out v) && v is bool) return (bool)v ? " =on" : " =off";
            if (Get(c, "value", out v) && v is string) return " \"" + v + "\"";
            if (Get(c, "text", out v) && v is string) return " \"" + ((string)v).Replace("\n", "\\n") + "\"";
            return "";
        }

        static bool Get(object o, string name, out object v)
        {
            v = null;
            Type t = o.GetType();
            if (t.Assembly == typeof(Component).Assembly) return false;
            try
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) { v = p.GetValue(o); return true; }
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (f != null) { v = f.GetValue(o); return true; }
            }
            catch (Exception) { }
            return false;
        }

        // ---- input ----
        // A click as NGUI's UICamera delivers it: OnPress(true), OnPress(false), OnClick to the object;
        // none to a disabled button: isEnabled false on an enabled button is its collider off, which
        // the camera's ray does not hit.
        public void Click(string path)
        {
            GameObject g = Find(path);
            if (g == null) { Write("no active object at " + path); return; }
            if (Array.Exists(g.GetComponents<UIButton>(), b => b.enabled && !b.isEnabled)) { Write("disabled button at " + path); return; }
            Notify(g, "OnPress", true);
            Notify(g, "OnPress", false);
            Notify(g, "OnClick", null);
            Player.Frame();
        }

        static void Notify(GameObject g, string message, object arg)
        {
            if (g == null || !g.activeInHierarchy) return;
            MethodInfo m = NguiNotify();
            if (m != null) m.Invoke(null, new object[] { g, message, arg });
            else if (arg == null) g.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            else g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static MethodInfo nguiNotify; static bool looked;
        static MethodInfo NguiNotify()
        {
            if (!looked)
            {
                looked = true;
                Type cam = Assembly.Load("Game").GetType("UICamera", false);
                if (cam != null) nguiNotify = cam.GetMethod("Notify", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(GameObject), typeof(string), typeof(object) }, null);
            }
            return nguiNotify;
        }

        // Sets an input's text and submits it.
        public void Type(string path, string text)
        {
            GameObject g = Find(path);
            if (g == null) { Write("no active object at " + path); return; }
            Component input = null;
            foreach (Component c in g.GetComponents<Component>())
                if (c.GetType().GetProperty("value") != null && c.GetType().GetProperty("value").PropertyType == typeof(string)) { input = c; break; }
            if (input == null) { Write("no input at " + path); return; }
            input.GetType().GetProperty("value").SetValue(input, text);
            MethodInfo submit = input.GetType().GetMethod("Submit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
            if (submit != null) submit.Invoke(input, null); else g.SendMessage("OnSubmit", SendMessageOptions.DontRequireReceiver);
            Player.Frame();
        }

        public void Wait(float seconds) { Player.Run(seconds); }
    }
}
