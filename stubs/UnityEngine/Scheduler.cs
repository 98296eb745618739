// Stand-in for the engine (UnityEngine 4.x API): coroutines and Invoke timers on the simulated
// clock, instantiation (deep copy) and the blank placeholders for missing scenes, prefabs and art.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Internal
{
    internal static class Scheduler
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        sealed class Timer { public MonoBehaviour owner; public string name; public float due, rate; public bool dead; }
        static readonly List<Timer> timers = new List<Timer>();

        internal static void Reset() { running.Clear(); timers.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner == null || owner.mGameObject == null || !owner.mGameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner; co.name = name; co.root = routine;
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.done) return false;
            if (endOfFrame) return co.endOfFrame;
            if (co.endOfFrame) return false;
            if (co.waitFrame >= Time.frameCount) return false;
            if (co.waitUntil > Time.time) return false;
            Coroutine c = co.waitFor as Coroutine;
            if (c != null) return c.done;
            AsyncOperation op = co.waitFor as AsyncOperation;
            if (op != null) return op.isDone;
            WWW w = co.waitFor as WWW;
            if (w != null) return w.isDone;
            return true;
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
                if (Ready(co, endOfFrame)) Step(co);
            running.RemoveAll(c => c.done);
        }

        static void Step(Coroutine co)
        {
            co.endOfFrame = false; co.waitFor = null; co.waitUntil = 0; co.waitFrame = -1;
            while (!co.done)
            {
                if (co.owner.mDestroyed) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; Resume(co); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                // Anything not matched below, WaitForFixedUpdate included, resumes on the next
                // frame; Unity resumes WaitForFixedUpdate after the next physics step instead.
                if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) co.endOfFrame = true;
                else if (y is Coroutine || y is AsyncOperation || y is WWW) co.waitFor = y;
                else co.waitFrame = Time.frameCount;
                return;
            }
        }

        // A coroutine that waits for one just finished goes on in the same frame.
        static void Resume(Coroutine finished)
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.waitFor == finished) Step(c);
        }

        internal static void Stop(MonoBehaviour owner, string name) { foreach (Coroutine c in running) if (c.owner == owner && c.name == name) c.done = true; }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine) { foreach (Coroutine c in running) if (c.owner == owner && c.root == routine) c.done = true; }
        internal static void Stop(MonoBehaviour owner, Coroutine co) { if (co != null) co.done = true; }
        internal static void StopAll(MonoBehaviour owner) { foreach (Coroutine c in running) if (c.owner == owner) c.done = true; }
        internal static void StopAllIn(GameObject g) { foreach (Coroutine c in running) if (c.owner.mGameObject == g) c.done = true; }

        internal static void Invoke(MonoBehaviour owner, string name, float time, float rate)
        {
            timers.Add(new Timer { owner = owner, name = name, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (Timer t in timers) if (t.owner == owner && (name == null || t.name == name)) t.dead = true;
            timers.RemoveAll(t => t.dead);
        }
        internal static bool IsInvoking(MonoBehaviour owner, string name) { return timers.Exists(t => !t.dead && t.owner == owner && (name == null || t.name == name)); }

        internal static void RunInvokes()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.dead || t.due > Time.time + 1e-5f) continue;
                if (t.owner.mDestroyed) { t.dead = true; continue; }
                if (!t.owner.mGameObject.IsLive) continue;
                if (t.rate > 0) t.due += t.rate; else t.dead = true;
                Messages.Call(t.owner, t.name, null, false);
            }
            timers.RemoveAll(t => t.dead);
        }
    }

    // Instantiate: a deep copy of the object tree, its components and their serialized fields, with
    // references inside the copied tree pointing at the copies.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null) return CloneAsset(original);
            GameObject src = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map, false);
            foreach (var p in map)
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map, 0);
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (place) { copy.transform.position = pos; copy.transform.rotation = rot; }
            Player.SetAsset(copy, parent != null && parent.gameObject.asset);
            Player.ActivationChanged(copy, false);
            return go != null ? copy : (Object)map[comp];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, bool asset)
        {
            GameObject g = new GameObject(src.name, true);
            g.mActiveSelf = src.mActiveSelf; g.layer = src.layer; g.tag = src.tag; g.isStatic = src.isStatic;
            g.placeholder = src.placeholder; g.fieldDepth = src.fieldDepth;
            map[src] = g; map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.mGameObject = g;
                g.components.Add(n);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)n).mEnabled = b.mEnabled;
                if (n is MonoBehaviour) Player.Track((MonoBehaviour)n);
                map[c] = n;
            }
            foreach (Transform t in src.transform.children)
            {
                if (t.mDestroyed) continue;
                GameObject child = CopyTree(t.gameObject, map, asset);
                child.transform.mParent = g.transform;
                g.transform.children.Add(child.transform);
            }
            return g;
        }

        static Object CloneAsset(Object original)
        {
            Object n = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, n, new Dictionary<Object, Object>(), 0);
            n.name = original.name + "(Clone)";
            return n;
        }

        static bool EngineBase(Type t) { return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object); }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && !EngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (!engine && (f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    yield return f;
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            // Arrays of arrays and lists of lists pass here and get copied; Unity serializes no
            // nested container, so it would leave such a field out of the copy.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            // Every struct passes here, whether it carries [Serializable] or not; Unity serializes
            // a custom struct only when it is marked [Serializable].
            if (t.IsValueType) return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0 || t == typeof(AnimationCurve);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy; Unity's serializer keeps no null for arrays,
            // lists or plain serializable classes, and gives the copy an empty or default one.
            if (v == null) return null;
            Type t = v.GetType();
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || depth > 7) return v;
            if (t.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
                foreach (object e in l) n.Add(CopyValue(e, map, depth + 1));
                return n;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            object c;
            try { c = Activator.CreateInstance(t, true); } catch { return v; }
            CopyFields(v, c, map, depth + 1);
            return c;
        }
    }

    // Blank placeholders: null serialized fields of components on placeholder objects are filled with
    // a placeholder child (holding the field's component) or blank asset named after the field; a
    // field of a component type that the object itself carries points at that one (as a scene's UI
    // Root scripts point at its UIRoot).
    internal static class Placeholders
    {
        internal static void Fill(Component c)
        {
            GameObject g = c.gameObject;
            if (!g.placeholder) return;
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    if (g.fieldDepth >= 3 || t.IsAbstract) continue;
                    Component own = typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) ? g.components.Find(x => !x.mDestroyed && t.IsInstanceOfType(x)) : null;
                    if (own != null) v = own;
                    else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                    {
                        GameObject child = Child(g, f.Name);
                        v = t == typeof(GameObject) ? (object)child : child.GetComponent(t) ?? (child.placeholder ? Player.AddComponent(child, t, true) : null);
                    }
                    else v = Blank(t, f.Name);
                }
                else if (t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    try { v = Activator.CreateInstance(t); } catch { }
                }
                if (v != null) f.SetValue(c, v);
            }
        }

        static GameObject Child(GameObject g, string name)
        {
            foreach (Transform t in g.transform.children) if (t.name == name && !t.mDestroyed) return t.gameObject;
            GameObject c = Player.MakeChild(g, name);
            c.fieldDepth = g.fieldDepth + 1;
            return c;
        }

        internal static Object Blank(Type t, string name)
        {
            if (t.IsAbstract) return null;
            Object o;
            try { o = (Object)Activator.CreateInstance(t, true); } catch { return null; }
            o.name = name;
            return o;
        }
    }
}
