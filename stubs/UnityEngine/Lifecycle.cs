// Stand-in for Unity's object lifecycle: Awake/OnEnable/Start/OnDisable/OnDestroy, the destroy queue, Invoke, coroutines, message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static void Register(GameObject go)
        {
            if (assetDepth > 0)
            {
                go.isAsset = true;
            }
            else
            {
                objects.Add(go);
            }
        }

        internal static void Added(Behaviour b, bool refresh)
        {
            if (b.gameObject.isAsset)
            {
                return;
            }
            behaviours.Add(b);
            if (refresh)
            {
                Refresh(b);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (deferDepth > 0 || go.isAsset)
            {
                return;
            }
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b)
                {
                    Refresh(b);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                RefreshTree(child.gameObject);
            }
        }

        internal static void Refresh(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (deferDepth > 0 || go.isAsset || !b.Alive)
            {
                return;
            }
            if (!go.activeInHierarchy)
            {
                if (b.live)
                {
                    Disable(b);
                }
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour)
                {
                    Call(b, "Awake", null, false);
                }
            }
            bool want = b.enabled && go.activeInHierarchy && b.Alive;
            if (want && !b.live)
            {
                b.live = true;
                if (b is MonoBehaviour mb && !b.started)
                {
                    pendingStart.Add(mb);
                }
                b.EngineEnable();
                if (b is MonoBehaviour)
                {
                    Call(b, "OnEnable", null, false);
                }
            }
            else if (!want && b.live)
            {
                Disable(b);
            }
        }

        static void Disable(Behaviour b)
        {
            b.live = false;
            b.EngineDisable();
            if (b is MonoBehaviour)
            {
                Call(b, "OnDisable", null, false);
            }
        }

        static void RunStarts()
        {
            for (int i = 0; i < pendingStart.Count; i++)
            {
                MonoBehaviour b = pendingStart[i];
                if (b.live && !b.started && b.Alive)
                {
                    b.started = true;
                    Call(b, "Start", null, false);
                }
            }
            pendingStart.Clear();
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is null || obj.destroyed || destroyQueue.Contains(obj))
            {
                return;
            }
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            // Destroying an asset is silently ignored here. Unity refuses with an error about data
            // loss.
            if (go != null && !go.isAsset)
            {
                destroyQueue.Add(obj);
            }
        }

        static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject go)
                    {
                        DestroyObject(go);
                    }
                    else if (obj is Component c && !(c is Transform))
                    {
                        DestroyComponent(c);
                    }
                }
            }
            Cleanup();
        }

        static void Cleanup()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => !b.Alive);
            destroyQueue.RemoveAll(o => !o.Alive);
        }

        static void DestroyComponent(Component c)
        {
            if (!c.Alive)
            {
                return;
            }
            if (c is Behaviour b)
            {
                if (b.live)
                {
                    Disable(b);
                }
                if (b is MonoBehaviour && b.awoken)
                {
                    Call(b, "OnDestroy", null, false);
                }
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static void DestroyObject(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            Collect(root, all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToList())
                {
                    if (c is Behaviour b && b.live)
                    {
                        Disable(b);
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToList())
                {
                    if (c is MonoBehaviour b && b.awoken)
                    {
                        Call(b, "OnDestroy", null, false);
                    }
                }
            }
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            root.transform.SetParentRaw(null);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new Invocation { target = target, method = method, due = time + delay });
        }

        static void RunInvokes()
        {
            List<Invocation> due = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList();
            foreach (Invocation inv in due)
            {
                invokes.Remove(inv);
                if (inv.target.Alive)
                {
                    if (!Call(inv.target, inv.method, null, false))
                    {
                        Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                    }
                }
            }
            invokes.RemoveAll(i => !i.target.Alive);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done)
            {
                coroutines.Add(co);
            }
            return co;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                else if (time >= co.waitUntil - 1e-6)
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator e = co.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                // Only nested IEnumerators and WaitForSeconds are understood here. Yielding a
                // Coroutine is treated like any other value and does not wait for that coroutine
                // to finish, as Unity would.
                if (e.Current is IEnumerator inner)
                {
                    co.stack.Push(inner);
                    continue;
                }
                if (e.Current is WaitForSeconds wait)
                {
                    co.waitUntil = time + wait.seconds;
                }
                return;
            }
            co.done = true;
        }

        internal static bool CallOnAll(GameObject go, string method, object value, bool hasValue)
        {
            bool found = false;
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b && b.Alive && Call(b, method, value, hasValue))
                {
                    found = true;
                }
            }
            return found;
        }

        internal static bool Call(Behaviour target, string method, object value, bool hasValue)
        {
            Receiver r = Methods(target.GetType(), method);
            MethodInfo chosen = null;
            object[] args = null;
            if (hasValue)
            {
                foreach (MethodInfo m in r.withValue)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    if (value == null ? !p.IsValueType : p.IsInstanceOfType(value))
                    {
                        chosen = m;
                        args = new[] { value };
                        break;
                    }
                }
            }
            chosen = chosen ?? r.noValue;
            if (chosen == null)
            {
                return false;
            }
            try
            {
                // A message method that returns an IEnumerator, such as an IEnumerator Start, is
                // only invoked, and the iterator it returns is dropped without running. Unity runs
                // an IEnumerator Start as a coroutine.
                chosen.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException);
            }
            return true;
        }

        class Receiver
        {
            public MethodInfo noValue;
            public List<MethodInfo> withValue = new List<MethodInfo>();
        }

        static Receiver Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out Receiver found))
            {
                found = new Receiver();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition)
                        {
                            continue;
                        }
                        int count = m.GetParameters().Length;
                        if (count == 0 && found.noValue == null)
                        {
                            found.noValue = m;
                        }
                        else if (count == 1)
                        {
                            found.withValue.Add(m);
                        }
                    }
                }
                methods[(type, name)] = found;
            }
            return found;
        }
    }
}
