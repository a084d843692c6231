/*
 * Adds Abort to both delegate task wrappers: one generic over EXECUTE and ABORT types, one taking
 * delegate instances at runtime. Each binds the abort delegate to AbortMethod the same way the
 * execute delegate is bound, and throws from the constructor on a mismatch. Abort just invokes the
 * bound delegate.
 */
using System;
using System.Reflection;

namespace Frame.Orchestration {

    public class ExecuteDelegateTask<EXECUTE, ABORT> : ExecuteDelegateAsyncTask<EXECUTE>, IAbortable 
        where EXECUTE : class
        where ABORT : class
    {
        AbortMethod abort;

        public ExecuteDelegateTask(EXECUTE executeMethod, ABORT abortMethod) : base(executeMethod)
        {
            MethodInfo pattern = Utils.DelegateUtils.GetDelegateInvoke<ABORT>();
            // This runs after the base constructor has bound the execute delegate, so a bad
            // execute signature is reported before a bad abort signature.
            abort = (AbortMethod) Delegate.CreateDelegate(typeof(AbortMethod), abortMethod, pattern, throwOnBindFailure: false);
            if (abort == null)
            {
                throw new Exception("The delegate " + typeof(ABORT) + " does not match signature : void AbortMethod()");
            }
        }

        /// <summary>
        /// Only forwards to the abort delegate. It does not call Complete itself.
        /// </summary>
        public void Abort()
        {
            abort();
        }
    }


    public class ExecuteDelegateAsyncTaskWithTypeAndAbortInstances : ExecuteDelegateAsyncTaskWithTypeInstance, IAbortable
    {
        AbortMethod abort;

        public ExecuteDelegateAsyncTaskWithTypeAndAbortInstances(System.Delegate executeMethod, System.Delegate abortMethod) : base(executeMethod)
        {
            // Invoke comes from the runtime type of abortMethod, so any delegate type matching
            // void AbortMethod() binds.
            MethodInfo pattern = Utils.DelegateUtils.GetDelegateInvoke(abortMethod.GetType());
            abort = (AbortMethod) Delegate.CreateDelegate(typeof(AbortMethod), abortMethod, pattern, throwOnBindFailure: false);
            if (abort == null)
            {
                throw new Exception("The delegate " + abortMethod + " does not match signature : void AbortMethod()");
            }
        }

        public void Abort()
        {
            abort();
        }
    }
}
