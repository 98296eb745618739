// Stand-in for the engine: part of Player.Reset for in-process tests. A new run of the program
// starts with no objects; the scripts' static fields that still point at destroyed objects (a
// singleton's instance, a registry of managers, an event's handlers) let go of them, as a fresh
// process would hold none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Internal
{
    static class Statics
    {
        static bool Dead(object o)
        {
            Object u = o as Object;
            if (!ReferenceEquals(u, null)) return u.mDestroyed;
            Delegate d = o as Delegate;
            return d != null && Clean(d) == null;
        }

        static Delegate Clean(Delegate d)
        {
            Delegate kept = null;
            foreach (Delegate one in d.GetInvocationList())
            {
                Object target = one.Target as Object;
                if (ReferenceEquals(target, null) || !target.mDestroyed) kept = Delegate.Combine(kept, one);
            }
            return kept;
        }

        internal static void Release()
        {
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                bool game = false;
                foreach (AssemblyName r in a.GetReferencedAssemblies()) if (r.Name == engine.GetName().Name) game = true;
                if (!game) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || t.ContainsGenericParameters) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral) continue;
                        object v;
                        try { v = f.GetValue(null); } catch { continue; }
                        if (v == null) continue;
                        if (v is Delegate && !f.IsInitOnly) f.SetValue(null, Clean((Delegate)v));
                        else if (v is Object && !f.IsInitOnly) { if (Dead(v)) f.SetValue(null, null); }
                        else if (v is IDictionary)
                        {
                            IDictionary map = (IDictionary)v;
                            List<object> gone = new List<object>();
                            foreach (DictionaryEntry e in map) if (Dead(e.Key) || Dead(e.Value)) gone.Add(e.Key);
                            foreach (object k in gone) map.Remove(k);
                        }
                        else if (v is IList && !(v is Array))
                        {
                            IList list = (IList)v;
                            for (int i = list.Count - 1; i >= 0; i--) if (Dead(list[i])) list.RemoveAt(i);
                        }
                    }
                }
            }
        }
    }
}
