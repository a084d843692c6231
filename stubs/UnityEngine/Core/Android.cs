// Stand-in for UnityEngine (Unity engine): AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy (no Java VM here: calls log and return default)
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; Trace("new", args); }
        internal AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

        protected void Trace(string member, object[] args)
            => Debug.Log($"[no Java VM] {m_ClassName}.{member}({(args == null ? "" : string.Join(", ", args))})");

        public void Call(string methodName, params object[] args) => Trace(methodName, args);
        public T Call<T>(string methodName, params object[] args) { Trace(methodName, args); return default; }
        public void CallStatic(string methodName, params object[] args) => Trace(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) { Trace(methodName, args); return default; }
        public T Get<T>(string fieldName) { Trace(fieldName, null); return default; }
        public void Set<T>(string fieldName, T val) => Trace(fieldName, new object[] { val });
        public T GetStatic<T>(string fieldName) { Trace(fieldName, null); return default; }
        public void SetStatic<T>(string fieldName, T val) => Trace(fieldName, new object[] { val });
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
    }
}
