// Stand-in for UnityEngine (Unity engine): Coroutine and yield instructions (WaitForSeconds, WaitUntil ...)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>An IEnumerator that keeps a coroutine waiting while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_WaitUntil = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0) m_WaitUntil = Time.realtimeSinceStartupAsDouble + waitTime;
                bool wait = Time.realtimeSinceStartupAsDouble < m_WaitUntil;
                if (!wait) m_WaitUntil = -1;
                return wait;
            }
        }
        public override void Reset() => m_WaitUntil = -1;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>
    /// A running coroutine: a stack of enumerators (nested IEnumerators run inside their parent)
    /// and what the top one waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_Wait;
        int m_ReadyFrame;
        double m_ResumeTime;
        internal bool m_WaitsForEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner; m_Root = routine; m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop() { m_Done = true; m_Stack.Clear(); m_Wait = null; }

        /// <summary>Whether what the coroutine waits for has happened (coroutine phase of a frame).</summary>
        internal bool IsReady
        {
            get
            {
                if (m_Done || m_WaitsForEndOfFrame || Time.frameCount < m_ReadyFrame) return false;
                switch (m_Wait)
                {
                    case WaitForSeconds _: return Time.timeAsDouble >= m_ResumeTime;
                    case Coroutine c: return c.m_Done;
                    case AsyncOperation op: return op.isDone;
                    // Every other yield value ends up here, including null, a custom object and
                    // WaitForFixedUpdate, so all of them resume in the next frame's coroutine
                    // phase; Unity instead resumes WaitForFixedUpdate after the physics step.
                    default: return true;
                }
            }
        }
        internal bool IsReadyAtEndOfFrame => !m_Done && m_WaitsForEndOfFrame && Time.frameCount >= m_ReadyFrame;

        /// <summary>Runs the coroutine until its next yield.</summary>
        internal void Step()
        {
            m_WaitsForEndOfFrame = false;
            while (!m_Done && m_Stack.Count > 0)
            {
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, m_Owner); Stop(); return; }
                if (m_Done) return;
                if (!moved) { m_Stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = y;
                bool inFrame = EngineLoop.InFrame;
                if (y is WaitForEndOfFrame)
                {
                    m_WaitsForEndOfFrame = true;
                    m_ReadyFrame = EngineLoop.InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else
                {
                    m_ReadyFrame = inFrame ? Time.frameCount + 1 : Time.frameCount;
                    if (y is WaitForSeconds w) m_ResumeTime = Time.timeAsDouble + w.m_Seconds;
                }
                return;
            }
            m_Done = true;
        }
    }
}
