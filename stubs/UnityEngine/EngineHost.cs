// Part of the engine stand-in: the world of GameObjects and the frame loop that plays the
// Unity player's part (Awake/OnEnable/Start/Update/OnDisable/OnDestroy, coroutines, Invoke,
// deferred Destroy). The host program (stubs/Player) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly HashSet<GameObject> rootSet = new HashSet<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static int loading;
        static bool resumePending;

        /// <summary>Receives every Debug line; the player prints them.</summary>
        public static Action<string> LogSink = Console.WriteLine;
        /// <summary>Exceptions thrown by scripts, logged as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Seconds of game time each frame lasts.</summary>
        public static float FrameTime = 0.05f;
        public static int FrameCount { get; private set; }
        internal static bool mouseDown, backKeyDown, mouseDownThisFrame, backKeyThisFrame;

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public readonly Coroutine handle = new Coroutine();
            public object wait;
            public float resumeAt;
            public int waitFrame;
            public bool yieldedAtEnd;
        }

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public float at;
            public float repeat;
        }

        // ---------- world membership ----------

        internal static void AddRoot(GameObject go)
        {
            if (rootSet.Add(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            if (rootSet.Remove(go)) roots.Remove(go);
        }

        internal static bool IsWorldRoot(GameObject go)
        {
            return rootSet.Contains(go) && !go.isPrefabRoot;
        }

        /// <summary>Takes a root object out of the world: it becomes a prefab that only Instantiate copies.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.isPrefabRoot = true;
        }

        /// <summary>Objects made while loading get no lifecycle calls until Awaken, as in a scene load.</summary>
        public static IDisposable Loading()
        {
            loading++;
            return new LoadingScope();
        }

        sealed class LoadingScope : IDisposable
        {
            bool done;
            public void Dispose()
            {
                if (!done) { done = true; loading--; }
            }
        }

        public static void Awaken(GameObject root)
        {
            Refresh(root);
        }

        internal static IEnumerable<GameObject> WorldObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (root.isPrefabRoot || root.isDestroyed) continue;
                foreach (GameObject go in Descendants(root)) yield return go;
            }
        }

        static IEnumerable<GameObject> Descendants(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject d in Descendants(child.gameObject)) yield return d;
        }

        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.isPrefabRoot && !root.isDestroyed) yield return root;
        }

        // ---------- lifecycle ----------

        internal static void Refresh(GameObject go)
        {
            if (loading > 0) return;
            foreach (GameObject d in Descendants(go))
                foreach (Component c in d.components.ToArray())
                    RefreshComponent(c);
        }

        internal static void RefreshComponent(Component c)
        {
            if (loading > 0 || !(c is Behaviour b) || b.isDestroyed) return;
            GameObject go = b.gameObject;
            bool active = go.inWorld && go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                active = go.inWorld && go.activeInHierarchy && !b.isDestroyed;
            }
            bool shouldLive = active && b.enabled;
            if (shouldLive && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
            else if (!shouldLive && b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            if (!active && b is MonoBehaviour mb) StopCoroutines(mb, null);
        }

        public static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        if (found == null || m.GetParameters().Length == 0) found = m;
                    }
                }
            }
            methodCache[(type, name)] = found;
            return found;
        }

        static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return null;
            return Run(c, m, args);
        }

        /// <summary>Runs a script method; an exception is logged and the frame goes on, as in Unity.</summary>
        public static object Run(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exceptions.Add(e.InnerException);
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        static List<Behaviour> LiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in WorldObjects())
                foreach (Component c in go.components)
                    if (c is Behaviour b && b.live) list.Add(b);
            return list;
        }

        // ---------- the frame ----------

        public static void Step()
        {
            mouseDownThisFrame = mouseDown;
            backKeyThisFrame = backKeyDown;
            mouseDown = backKeyDown = false;
            FrameCount++;
            // Game time moves by the fixed FrameTime each step, not by the real time elapsed as in
            // Unity's player.
            Time.Advance(FrameTime);

            if (resumePending)
            {
                resumePending = false;
                SendApplicationPause(false);
            }
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.live || b.started) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator e) StartCoroutine((MonoBehaviour)b, e, null);
            }
            // FixedUpdate runs exactly once per step; Unity runs it on its fixed timestep, zero or
            // more times per frame.
            foreach (Behaviour b in LiveBehaviours()) if (b.live && b.started) Call(b, "FixedUpdate");
            foreach (Behaviour b in LiveBehaviours()) if (b.live && b.started) Call(b, "Update");
            RunInvokes();
            RunRoutines(false);
            foreach (Behaviour b in LiveBehaviours()) if (b.live && b.started) Call(b, "LateUpdate");
            RunRoutines(true);
            ProcessDestroyQueue();
            mouseDownThisFrame = backKeyThisFrame = false;
        }

        public static void PressMouse()
        {
            mouseDown = true;
        }

        public static void PressBackKey()
        {
            backKeyDown = true;
        }

        /// <summary>The app goes to the background now and comes back at the next frame (a browser was opened).</summary>
        internal static void LeaveAndReturn()
        {
            SendApplicationPause(true);
            resumePending = true;
        }

        static void SendApplicationPause(bool paused)
        {
            foreach (Behaviour b in LiveBehaviours()) Call(b, "OnApplicationPause", paused);
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy || !owner.gameObject.inWorld)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", owner.name));
                return null;
            }
            var r = new Routine { owner = owner, name = name };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r, false);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == owner && (name == null || r.name == name))
                {
                    routines.Remove(r);
                    r.handle.done = true;
                }
            }
        }

        static void Advance(Routine r, bool atEnd)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Exceptions.Add(e);
                    Debug.LogError(e.ToString());
                    moved = false;
                    r.stack.Clear();
                }
                if (!routines.Contains(r)) return;
                if (!moved)
                {
                    if (r.stack.Count > 0) r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        routines.Remove(r);
                        r.handle.done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = y;
                r.waitFrame = FrameCount;
                r.yieldedAtEnd = atEnd;
                if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.isDestroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                    r.handle.done = true;
                    continue;
                }
                bool ready;
                if (r.wait is WaitForEndOfFrame)
                    ready = endOfFrame && (r.waitFrame < FrameCount || !r.yieldedAtEnd);
                else if (endOfFrame)
                    ready = false;
                else if (r.wait is WaitForSeconds)
                    ready = r.waitFrame < FrameCount && Time.time >= r.resumeAt - 1e-5f;
                else if (r.wait is Coroutine c)
                    ready = c.done;
                else
                    ready = r.waitFrame < FrameCount;
                if (ready) Advance(r, endOfFrame);
            }
        }

        // ---------- Invoke ----------

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Exists(i => i.owner == owner && i.name == name);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.time < entry.at - 1e-5f) continue;
                if (entry.owner.isDestroyed)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (entry.repeat > 0) entry.at += entry.repeat;
                else invokes.Remove(entry);
                MethodInfo m = FindMethod(entry.owner.GetType(), entry.name);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", entry.owner.GetType().Name, entry.name));
                    continue;
                }
                Run(entry.owner, m, null);
            }
        }

        // ---------- Destroy ----------

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>(Descendants(go));
                foreach (GameObject d in all)
                    foreach (Component c in d.components.ToArray()) EndComponent(c);
                foreach (GameObject d in all)
                {
                    d.isDestroyed = true;
                    foreach (Component c in d.components) c.isDestroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                RemoveRoot(go);
            }
            else if (obj is Component c)
            {
                EndComponent(c);
                c.isDestroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        static void EndComponent(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            if (b.awoken) Call(b, "OnDestroy");
            if (b is MonoBehaviour mb)
            {
                StopCoroutines(mb, null);
                CancelInvokes(mb, null);
            }
        }

        /// <summary>
        /// Ends the world as a closed app ends: every object is gone, with no script called, and
        /// all pending work is forgotten. The next start builds a fresh one.
        /// </summary>
        public static void Reset()
        {
            destroyQueue.Clear();
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Descendants(root))
                {
                    go.isDestroyed = true;
                    foreach (Component c in go.components) c.isDestroyed = true;
                }
            roots.Clear();
            rootSet.Clear();
            routines.Clear();
            invokes.Clear();
            Exceptions.Clear();
            resumePending = mouseDown = backKeyDown = false;
            FrameCount = 0;
            loading = 0;
            Time.ResetClock();
        }
    }
}
