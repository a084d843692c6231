// Stand-in for UnityEngine (Unity engine): AsyncOperation (completed by the frame loop), Resources, ResourceRequest
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Finishes on a later frame: EngineLoop.RunFrame polls it and raises <see cref="completed"/> on the frame-loop thread.</summary>
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        internal bool m_Done;
        internal float m_Progress;

        public AsyncOperation() { }
        internal AsyncOperation(bool done) { if (done) { m_Done = true; m_Progress = 1f; } else EngineLoop.AddOperation(this); }

        public bool isDone => m_Done || PollsWhenQueried && Poll();
        public float progress => m_Done ? 1f : m_Progress;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (m_Done) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        /// <summary>True for work done off the frame loop (HTTP): asking isDone looks at it at once, so a busy-wait ends.</summary>
        internal virtual bool PollsWhenQueried => false;

        /// <summary>Whether the work is finished; runs once per frame until it says so. By default work finishes on the first poll.</summary>
        internal virtual bool TryFinish() => true;

        internal bool Poll()
        {
            if (m_Done) return true;
            if (!TryFinish()) return false;
            m_Done = true;
            m_Progress = 1f;
            var handlers = m_Completed;
            m_Completed = null;
            try { handlers?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) : base(false) { this.asset = asset; }
        public Object asset { get; }
    }

    /// <summary>There is no Resources folder here: loads find nothing (null), as the engine answers for a missing path.</summary>
    public static class Resources
    {
        public static Object Load(string path) => null;
        public static Object Load(string path, Type systemTypeInstance) => null;
        public static T Load<T>(string path) where T : Object => null;
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(null);
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(null);
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(null);
        public static Object[] LoadAll(string path) => new Object[0];
        public static Object[] LoadAll(string path, Type systemTypeInstance) => new Object[0];
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static T GetBuiltinResource<T>(string path) where T : Object => null;
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (var g in EngineLoop.AllGameObjects())
            {
                if (type.IsInstanceOfType(g)) found.Add(g);
                found.AddRange(g.GetComponents(type));
            }
            found.AddRange(EngineLoop.AllScriptableObjects().Where(type.IsInstanceOfType));
            return found.ToArray();
        }
    }
}
