/*
 * Wraps a delegate of type EXECUTE as a task. The constructor rebinds the delegate to
 * ExecuteAsyncMethod. Execute passes Complete as the callback, so the task finishes when the
 * delegate calls it.
 */
using System;
using System.Reflection;

namespace Frame.Orchestration
{
    public class ExecuteDelegateAsyncTask<EXECUTE> : AbstractTask 
        where EXECUTE : class
    {
        ExecuteAsyncMethod execute;

        public ExecuteDelegateAsyncTask(EXECUTE executeMethod) : base()
        {
            MethodInfo pattern = Utils.DelegateUtils.GetDelegateInvoke<EXECUTE>();
            // Because throwOnBindFailure is false, a signature mismatch returns null. The check
            // below turns that null into an exception.
            execute = (ExecuteAsyncMethod) Delegate.CreateDelegate(typeof(ExecuteAsyncMethod), executeMethod, pattern, throwOnBindFailure: false);
            if (execute == null)
            {
                throw new Exception("The delegate " + typeof(EXECUTE) + " does not match signature : void ExecuteAsyncMethod(Action Completed)");
            }
        }

        public override void Execute()
        {
            execute(Complete);
        }
    }
}
