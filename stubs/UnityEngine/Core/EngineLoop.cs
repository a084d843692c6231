// Stand-in for UnityEngine (Unity engine): the player loop, driven by hand (EngineLoop.RunFrame) instead of by the engine
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames the engine would run: call <see cref="RunFrame"/> once per frame.
    /// Order within a frame: async operations are polled, pending Start calls, FixedUpdate, Update,
    /// LateUpdate, Invokes and coroutines, end-of-frame coroutines, due Destroy calls, then Time advances.
    /// </summary>
    public static class EngineLoop
    {
        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly List<(Object obj, double due)> s_PendingDestroy = new List<(Object, double)>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Repeat; }

        internal static bool InFrame { get; private set; }
        internal static bool InEndOfFrame { get; private set; }

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            InFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                PollOperations();
                RunPendingStarts();
                Time.inFixedTimeStep = true;
                while (Time.fixedTimeAsDouble + Time.fixedDeltaTime <= Time.timeAsDouble + Time.deltaTime + 1e-9)
                {
                    Time.StepFixed();
                    foreach (var mb in Running()) Send(mb, "FixedUpdate");
                }
                Time.inFixedTimeStep = false;
                foreach (var mb in Running()) if (mb.isActiveAndEnabled) Send(mb, "Update");
                Animator.UpdateAll(Time.deltaTime);
                Animation.UpdateAll(Time.deltaTime);
                foreach (var mb in Running()) if (mb.isActiveAndEnabled) Send(mb, "LateUpdate");
                RunInvokes();
                // Coroutines waiting on yield null resume here after LateUpdate and the Invokes.
                // In Unity they resume after Update and before LateUpdate.
                foreach (var co in s_Coroutines.ToList())
                {
                    if (!OwnerRunning(co)) { co.Stop(); continue; }
                    if (co.IsReady) co.Step();
                }
                InEndOfFrame = true;
                foreach (var co in s_Coroutines.ToList())
                    if (OwnerRunning(co) && co.IsReadyAtEndOfFrame) co.Step();
                InEndOfFrame = false;
                s_Coroutines.RemoveAll(c => c.m_Done);
                RunDueDestroys();
            }
            finally
            {
                InEndOfFrame = false;
                InFrame = false;
                Time.EndFrame();
            }
        }

        /// <summary>Destroys every object, drops coroutines, invokes and pending operations, and sets time back to 0. PlayerPrefs stay.</summary>
        public static void Reset()
        {
            foreach (var go in s_GameObjects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            foreach (var so in s_ScriptableObjects.ToList()) DestroyNow(so);
            s_GameObjects.Clear();
            s_ScriptableObjects.Clear();
            s_PendingStart.Clear();
            foreach (var co in s_Coroutines) co.Stop();
            s_Coroutines.Clear();
            s_Operations.Clear();
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            InFrame = InEndOfFrame = false;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            AssetBundle.ResetLoaded();
        }

        // --- registry ---------------------------------------------------------------------
        internal static void Register(GameObject go) => s_GameObjects.Add(go);
        internal static void RegisterScriptableObject(ScriptableObject so)
        {
            s_ScriptableObjects.Add(so);
            Send(so, "Awake");
            Send(so, "OnEnable");
        }
        internal static IEnumerable<GameObject> SceneGameObjects() => s_GameObjects.Where(g => !g.m_Destroyed && !g.transform.root.gameObject.m_IsAsset).ToList();
        internal static IEnumerable<GameObject> AllGameObjects() => s_GameObjects.Where(g => !g.m_Destroyed).ToList();
        internal static IEnumerable<ScriptableObject> AllScriptableObjects() => s_ScriptableObjects.ToList();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return SceneGameObjects().Where(g => includeInactive || g.activeInHierarchy);
            var found = new List<Object>();
            if (type.IsInterface || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
                foreach (var g in SceneGameObjects())
                    if (includeInactive || g.activeInHierarchy) found.AddRange(g.GetComponents(type));
            if (type.IsInterface || typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
                found.AddRange(s_ScriptableObjects.Where(type.IsInstanceOfType));
            return found;
        }

        /// <summary>Behaviours of active objects whose Start has run, in creation order.</summary>
        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in s_GameObjects.ToList())
                if (g.activeInHierarchy)
                    foreach (var c in g.m_Components)
                        if (c is MonoBehaviour mb && mb.m_Started && mb.m_Enabled && !mb.m_Destroyed) list.Add(mb);
            return list;
        }

        // --- lifecycle --------------------------------------------------------------------
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled) return;
            mb.m_EnableCalled = true;
            Send(mb, "OnEnable");
            if (!mb.m_Started && !s_PendingStart.Contains(mb)) s_PendingStart.Add(mb);
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnableCalled) return;
            mb.m_EnableCalled = false;
            Send(mb, "OnDisable");
        }

        /// <summary>The object's activeInHierarchy changed: wake/enable or disable its active subtree.</summary>
        internal static void OnActiveChanged(GameObject root, bool nowActive)
        {
            var list = new List<GameObject>();
            void Collect(GameObject g)
            {
                if (g != root && !g.m_ActiveSelf) return;
                list.Add(g);
                foreach (var c in g.transform.m_Children.ToList()) Collect(c.gameObject);
            }
            Collect(root);
            foreach (var g in list)
            {
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.m_Destroyed) continue;
                    if (nowActive) { if (g.activeInHierarchy) Activate(mb); }
                    else
                    {
                        Disable(mb);
                        StopCoroutines(c => c.m_Owner == mb);
                    }
                }
            }
        }

        static void RunPendingStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                var batch = s_PendingStart.ToList();
                s_PendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        // --- messages ---------------------------------------------------------------------
        internal static object Send(Object target, string message)
        {
            var type = target.GetType();
            if (!s_Messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Messages[(type, message)] = method;
            }
            return method == null ? null : InvokeMethod(target, method, null);
        }

        /// <summary>Calls a script method; an exception is logged (as the engine does) and does not stop the frame.</summary>
        internal static object InvokeMethod(object target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); return null; }
        }

        // --- coroutines and invokes -------------------------------------------------------
        static bool OwnerRunning(Coroutine co) => !co.m_Done && !Object.IsNull(co.m_Owner) && co.m_Owner.gameObject.activeInHierarchy;
        internal static void AddCoroutine(Coroutine co) => s_Coroutines.Add(co);
        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var co in s_Coroutines.ToList()) if (match(co)) co.Stop();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
            => s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.timeAsDouble + time, Repeat = repeat });
        internal static void CancelInvokes(MonoBehaviour owner, string method)
            => s_Invokes.RemoveAll(e => e.Owner == owner && (method == null || e.Method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => s_Invokes.Any(e => e.Owner == owner && (method == null || e.Method == method));

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToList())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (Object.IsNull(e.Owner)) { s_Invokes.Remove(e); continue; }
                if (Time.timeAsDouble < e.Due) continue;
                if (e.Repeat > 0f) e.Due += e.Repeat; else s_Invokes.Remove(e);
                var m = e.Owner.FindMethod(e.Method, 0);
                if (m == null) Debug.LogError($"Trying to Invoke method: {e.Owner.GetType().Name}.{e.Method} couldn't be called.");
                else InvokeMethod(e.Owner, m, null);
            }
        }

        // --- async operations -------------------------------------------------------------
        internal static void AddOperation(AsyncOperation op) { if (!s_Operations.Contains(op)) s_Operations.Add(op); }
        static void PollOperations()
        {
            foreach (var op in s_Operations.ToList())
                if (op.Poll()) s_Operations.Remove(op);
        }

        // --- destroy ----------------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj, float t) => s_PendingDestroy.Add((obj, Time.timeAsDouble + t));
        static void RunDueDestroys()
        {
            var due = s_PendingDestroy.Where(p => p.due <= Time.timeAsDouble + 1e-9).ToList();
            s_PendingDestroy.RemoveAll(p => p.due <= Time.timeAsDouble + 1e-9);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform _: Debug.LogError("Destroying the transform component is not allowed."); break;
                case Component c:
                    if (c is MonoBehaviour mb) RetireBehaviour(mb);
                    c.m_GameObject?.m_Components.Remove(c);
                    c.m_Destroyed = true;
                    break;
                case ScriptableObject so:
                    Send(so, "OnDisable");
                    Send(so, "OnDestroy");
                    s_ScriptableObjects.Remove(so);
                    so.m_Destroyed = true;
                    break;
                default: obj.m_Destroyed = true; break;
            }
        }

        static void RetireBehaviour(MonoBehaviour mb)
        {
            Disable(mb);
            StopCoroutines(c => c.m_Owner == mb);
            CancelInvokes(mb, null);
            s_PendingStart.Remove(mb);
            if (mb.m_Awoken) Send(mb, "OnDestroy");
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            void Collect(GameObject g) { all.Add(g); foreach (var c in g.transform.m_Children.ToList()) Collect(c.gameObject); }
            Collect(go);
            if (go.activeInHierarchy) OnActiveChanged(go, false);
            foreach (var g in all)
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                    if (!mb.m_Destroyed) RetireBehaviour(mb);
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            foreach (var g in all)
            {
                foreach (var c in g.m_Components) c.m_Destroyed = true;
                g.m_Destroyed = true;
                s_GameObjects.Remove(g);
            }
        }
    }
}
