/*
 * Async delegate task for delegates known only as Delegate, which also implements IAbortable. The
 * constructor binds abortMethod to AbortMethod, throwing if the signatures differ, and Abort
 * simply calls it.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateAsyncTaskWithTypeAndAbortInstances : ExecuteDelegateAsyncTaskWithTypeInstance, IAbortable
    {
        private AbortMethod abort;

        public ExecuteDelegateAsyncTaskWithTypeAndAbortInstances(Delegate executeMethod, Delegate abortMethod) : base(executeMethod)
        {
            MethodInfo abortMethodInfo = DelegateUtils.GetDelegateInvoke(abortMethod.GetType());
            // A mismatch yields null rather than an exception, because throwOnBindFailure is
            // false.
            abort = (AbortMethod)Delegate.CreateDelegate(typeof(AbortMethod), abortMethod, abortMethodInfo, false);

            if (abort == null)
                throw new Exception("The delegate " + abortMethod + " does not match signature : void AbortMethod()");
        }

        public void Abort()
        {
            abort();
        }
    }
}
