// Stand-in for UnityEngine (Unity engine): MonoBehaviour (lifecycle state, coroutines, Invoke), ScriptableObject
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_EnableCalled;

        public bool useGUILayout { get; set; } = true;
        public bool runInEditMode { get; set; }

        public static void print(object message) => Debug.Log(message);

        // --- coroutines -------------------------------------------------------------------
        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (IsNull(this) || IsNull(m_GameObject) || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{(IsNull(m_GameObject) ? "" : name)}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            EngineLoop.AddCoroutine(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = FindMethod(methodName, value != null ? 1 : 0) ?? FindMethod(methodName, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return StartCoroutine(routine, methodName);
        }
        [Obsolete("Use StartCoroutine")] public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

        public void StopCoroutine(IEnumerator routine) { if (routine != null) EngineLoop.StopCoroutines(c => c.m_Owner == this && c.m_Root == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.Stop(); }
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(c => c.m_Owner == this && c.m_MethodName == methodName);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(c => c.m_Owner == this);

        // --- Invoke -----------------------------------------------------------------------
        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvokes(this, methodName);
        public bool IsInvoking() => EngineLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);

        internal MethodInfo FindMethod(string methodName, int parameterCount)
        {
            for (var t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == parameterCount);
                if (m != null) return m;
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject() { }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(string className)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(t => (t.Name == className || t.FullName == className) && typeof(ScriptableObject).IsAssignableFrom(t));
            // A class name that matches no ScriptableObject type gives null here without any
            // message; Unity also returns null, but it logs a warning first.
            return type == null ? null : CreateInstance(type);
        }
        public static ScriptableObject CreateInstance(Type type)
        {
            // Unity builds the asset without running a constructor that takes arguments.
            var so = (ScriptableObject)(type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            EngineLoop.RegisterScriptableObject(so);
            return so;
        }
        /// <summary>
        /// This stub's SetDirty does nothing, whereas Unity's marks the object as changed so that
        /// the editor saves it.
        /// </summary>
        public void SetDirty() { }
    }
}
