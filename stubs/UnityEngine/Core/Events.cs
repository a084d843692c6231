// Stand-in for UnityEngine.Events (Unity engine): UnityAction, UnityEvent and UnityEvent<T...> (persistent calls set in a prefab, runtime listeners)
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }
    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    /// <summary>
    /// The persistent calls (set in the inspector: a target object and a method it has without arguments) run first,
    /// then the listeners added at run time, in the order added; a listener added or removed during Invoke takes effect
    /// on the next Invoke.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        internal sealed class PersistentCall
        {
            public Object target;
            public string methodName;
            public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;
            public PersistentListenerMode mode = PersistentListenerMode.Void; // Int: the method takes intArgument (as set in the inspector)
            public int intArgument;
        }

        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void AddDelegate(Delegate d) { if (d != null) m_Listeners.Add(d); }
        protected void RemoveDelegate(Delegate d) { int i = m_Listeners.LastIndexOf(d); if (i >= 0) m_Listeners.RemoveAt(i); }
        protected void InvokeAll(Action<Delegate> call)
        {
            foreach (var p in m_PersistentCalls.ToArray())
            {
                if (p.callState == UnityEventCallState.Off || p.target == null) continue;
                // Only Void and Int persistent calls are handled here. A call in EventDefined,
                // Object, Float, String or Bool mode is looked up as a method with no parameters.
                // Unity instead passes the event's arguments or the Object, float, string or bool
                // value set in the inspector.
                var method = p.target.GetType().GetMethod(p.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, p.mode == PersistentListenerMode.Int ? new[] { typeof(int) } : Type.EmptyTypes, null);
                if (method == null) { Debug.LogError($"Invalid method {p.methodName} on {p.target.GetType().Name} for a persistent call"); continue; }
                if (p.mode == PersistentListenerMode.Int) { method.Invoke(p.target, new object[] { p.intArgument }); continue; }
                ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), p.target, method))();
            }
            foreach (var d in m_Listeners.ToArray()) call(d);
        }

        /// <summary>Adds a persistent call, as the inspector does.</summary>
        internal void AddPersistentCall(Object target, string methodName, int? intArgument = null) => m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, mode = intArgument == null ? PersistentListenerMode.Void : PersistentListenerMode.Int, intArgument = intArgument ?? 0 });

        public void RemoveAllListeners() => m_Listeners.Clear();
        public int GetPersistentEventCount() => m_PersistentCalls.Count;
        public string GetPersistentMethodName(int index) => m_PersistentCalls[index].methodName;
        public Object GetPersistentTarget(int index) => m_PersistentCalls[index].target;
        public void SetPersistentListenerState(int index, UnityEventCallState state) => m_PersistentCalls[index].callState = state;
        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);
        public void RemoveListener(UnityAction call) => RemoveDelegate(call);
        public void Invoke() => InvokeAll(d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0) => InvokeAll(d => ((UnityAction<T0>)d)(arg0));
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0, T1 arg1) => InvokeAll(d => ((UnityAction<T0, T1>)d)(arg0, arg1));
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) => InvokeAll(d => ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2));
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => RemoveDelegate(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) => InvokeAll(d => ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3));
    }
}
