/*
 * Wraps a Delegate whose type is known only at run time as a synchronous task that calls the
 * delegate and then completes at once.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateSyncTaskWithTypeInstance : AbstractTask
    {
        private ExecuteSyncMethod execute;

        public ExecuteDelegateSyncTaskWithTypeInstance(Delegate executeMethod)
        {
            // The delegate's type name becomes the task Name, which is the key
            // SequenceGraphGenerator uses to find this task among running and executed ones.
            Name = executeMethod.GetType().Name;

            MethodInfo executeMethodInfo = DelegateUtils.GetDelegateInvoke(executeMethod.GetType());
            execute = (ExecuteSyncMethod)Delegate.CreateDelegate(typeof(ExecuteSyncMethod), executeMethod, executeMethodInfo, false);

            if (execute == null)
                throw new Exception("The delegate " + executeMethod + " does not match signature : void ExecuteAsyncMethod(Action Completed)");
        }

        public override void Execute()
        {
            execute();
            Complete();
        }
    }
}
