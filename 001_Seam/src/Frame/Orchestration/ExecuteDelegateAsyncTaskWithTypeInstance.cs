/*
 * Like ExecuteDelegateAsyncTask, but it takes any Delegate instance at runtime instead of a
 * generic type. The task is named after the delegate's type, Invoke is looked up from that type,
 * and Execute hands Complete to the delegate as the completion callback.
 */
using System;
using System.Reflection;

namespace Frame.Orchestration
{
    public class ExecuteDelegateAsyncTaskWithTypeInstance : AbstractTask
    {
        ExecuteAsyncMethod execute;

        public ExecuteDelegateAsyncTaskWithTypeInstance(System.Delegate executeMethod) : base()
        {
            Name = executeMethod.GetType().Name;
            MethodInfo pattern = Utils.DelegateUtils.GetDelegateInvoke(executeMethod.GetType());
            // A mismatch yields null instead of throwing. The check below catches it.
            execute = (ExecuteAsyncMethod) Delegate.CreateDelegate(typeof(ExecuteAsyncMethod), executeMethod, pattern, throwOnBindFailure: false);
            if (execute == null)
            {
                throw new Exception("The delegate " + executeMethod + " does not match signature : void ExecuteAsyncMethod(Action Completed)");
            }
        }

        public override void Execute()
        {
            execute(Complete);
        }
    }
}
