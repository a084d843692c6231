/*
 * Run-time-typed sync delegate task with abort support. The base constructor wraps and names the
 * execute delegate, and this constructor binds abortMethod to AbortMethod for Abort to call.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateSyncTaskWithTypeAndAbortInstances : ExecuteDelegateSyncTaskWithTypeInstance, IAbortable
    {
        private AbortMethod abort;

        public ExecuteDelegateSyncTaskWithTypeAndAbortInstances(Delegate executeMethod, Delegate abortMethod) : base(executeMethod)
        {
            MethodInfo abortMethodInfo = DelegateUtils.GetDelegateInvoke(abortMethod.GetType());
            // Because throwOnBindFailure is false, a mismatching signature produces null, which
            // the check below catches.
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
