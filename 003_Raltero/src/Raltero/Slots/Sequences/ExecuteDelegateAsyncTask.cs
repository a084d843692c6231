/*
 * Adapts a delegate of type EXECUTE into a task. Execute passes Complete to the delegate as its
 * callback, so the task finishes only when the delegate invokes that callback.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateAsyncTask<EXECUTE> : AbstractTask
        where EXECUTE : class
    {
        private ExecuteAsyncMethod execute;

        public ExecuteDelegateAsyncTask(EXECUTE executeMethod)
        {
            MethodInfo executeMethodInfo = DelegateUtils.GetDelegateInvoke<EXECUTE>();
            // With throwOnBindFailure false, CreateDelegate returns null on a signature mismatch
            // instead of throwing, and the check below turns that null into an exception.
            execute = (ExecuteAsyncMethod)Delegate.CreateDelegate(typeof(ExecuteAsyncMethod), executeMethod, executeMethodInfo, false);

            if (execute == null)
                throw new Exception("The delegate " + typeof(EXECUTE) + " does not match signature : void ExecuteAsyncMethod(Action Completed)");
        }

        public override void Execute()
        {
            execute(Complete);
        }
    }
}
