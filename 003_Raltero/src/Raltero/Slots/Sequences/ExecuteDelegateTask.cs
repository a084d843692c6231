/*
 * Async delegate task with abort support, taking both delegates as generic types. The base wraps
 * EXECUTE, whose callback finishes the task, and ABORT is bound here so Abort can call it.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateTask<EXECUTE, ABORT> : ExecuteDelegateAsyncTask<EXECUTE>, IAbortable
        where EXECUTE : class
        where ABORT : class
    {
        private AbortMethod abort;

        public ExecuteDelegateTask(EXECUTE executeMethod, ABORT abortMethod) : base(executeMethod)
        {
            MethodInfo abortMethodInfo = DelegateUtils.GetDelegateInvoke<ABORT>();
            // A signature mismatch returns null because throwOnBindFailure is false.
            abort = (AbortMethod)Delegate.CreateDelegate(typeof(AbortMethod), abortMethod, abortMethodInfo, false);

            if (abort == null)
                throw new Exception("The delegate " + typeof(ABORT) + " does not match signature : void AbortMethod()");
        }

        public void Abort()
        {
            abort();
        }
    }
}
