// Stand-in for the Unity engine (the engine's object registry, message dispatch and frame loop): not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (s_cache.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_cache[(type, name, parameters)] = found;
            return found;
        }

        internal static bool Send(object target, string name, object value, bool hasValue)
        {
            MethodInfo m = hasValue ? Find(target.GetType(), name, 1) ?? Find(target.GetType(), name, 0) : Find(target.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (Exception e)
            {
                Debug.Exception(e);
            }
            return true;
        }
    }

    internal static class World
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour target;
            internal string name;
            internal double due;
        }

        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<string> LoadedScenes = new List<string>();
        internal static string ActiveScene;
        internal static string LoadingScene;
        internal static bool Building;

        internal static string SceneForNewObject => LoadingScene ?? ActiveScene;

        internal static void Sync(GameObject go)
        {
            if (Building || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    SyncBehaviour(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Sync(child.go);
            }
        }

        internal static void SyncBehaviour(MonoBehaviour b)
        {
            if (Building || b.destroyed)
            {
                return;
            }
            if (!b.awoken && b.go.activeInHierarchy)
            {
                b.awoken = true;
                Messages.Send(b, "Awake", null, false);
            }
            bool want = b.enabledFlag && !b.destroyed && b.go.activeInHierarchy;
            if (want && !b.live)
            {
                b.live = true;
                if (!b.started && !b.startQueued)
                {
                    b.startQueued = true;
                    PendingStart.Add(b);
                }
                Messages.Send(b, "OnEnable", null, false);
            }
            else if (!want && b.live)
            {
                b.live = false;
                Messages.Send(b, "OnDisable", null, false);
            }
            if (!b.go.activeInHierarchy)
            {
                StopCoroutines(b);
            }
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (co.owner == b)
                {
                    co.Stop();
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                ForEachBehaviour(all, b =>
                {
                    if (b.live)
                    {
                        b.live = false;
                        Messages.Send(b, "OnDisable", null, false);
                    }
                });
                ForEachBehaviour(all, b =>
                {
                    if (b.awoken)
                    {
                        Messages.Send(b, "OnDestroy", null, false);
                    }
                });
                go.transform.parentT?.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components)
                    {
                        Forget(c);
                    }
                    g.destroyed = true;
                    Objects.Remove(g);
                }
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed.");
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live)
                    {
                        b.live = false;
                        Messages.Send(b, "OnDisable", null, false);
                    }
                    if (b.awoken)
                    {
                        Messages.Send(b, "OnDestroy", null, false);
                    }
                }
                c.go.components.Remove(c);
                Forget(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.go, all);
            }
        }

        private static void ForEachBehaviour(List<GameObject> all, Action<MonoBehaviour> action)
        {
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.destroyed)
                    {
                        action(b);
                    }
                }
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                Behaviours.Remove(b);
                PendingStart.Remove(b);
                StopCoroutines(b);
                Invokes.RemoveAll(i => i.target == b);
            }
        }

        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.s_time += Time.deltaTime;
            Time.s_unscaledTime += dt;
            Input.BeginFrame();
            SceneManager.ProcessPending();
            RunStarts();
            // Unity calls FixedUpdate on a fixed timestep, zero or several times a frame. This
            // loop calls it once per frame whenever timeScale is above zero, with no separate
            // fixed step.
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (Invocation i in Invokes.ToArray())
            {
                if (i.due <= Time.s_time + 1e-6 && Invokes.Remove(i) && !i.target.destroyed && !Messages.Send(i.target, i.name, null, false))
                {
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.name + " couldn't be called.");
                }
            }
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (!co.done && co.Ready)
                {
                    co.Advance();
                }
            }
            Each("LateUpdate");
            for (int guard = 0; PendingDestroy.Count > 0 && guard < 10; guard++)
            {
                Object[] list = PendingDestroy.ToArray();
                PendingDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
        }

        private static void RunStarts()
        {
            while (PendingStart.Count > 0)
            {
                MonoBehaviour[] list = PendingStart.ToArray();
                PendingStart.Clear();
                foreach (MonoBehaviour b in list)
                {
                    b.startQueued = false;
                    if (b.live && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Messages.Send(b, "Start", null, false);
                    }
                }
            }
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (b.live && b.started && !b.destroyed)
                {
                    Messages.Send(b, message, null, false);
                }
            }
        }

        internal static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (!b.destroyed && b.go.activeInHierarchy)
                {
                    Messages.Send(b, message, value, true);
                }
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parentT == null)
                {
                    DestroyNow(go);
                }
            }
            Objects.Clear();
            Behaviours.Clear();
            PendingStart.Clear();
            PendingDestroy.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            LoadedScenes.Clear();
            ActiveScene = null;
            LoadingScene = null;
            Building = false;
        }
    }
}
