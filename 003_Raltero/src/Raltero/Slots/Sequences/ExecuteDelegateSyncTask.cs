/*
 * Wraps a parameterless delegate of type EXECUTE as a task that completes right after the delegate
 * returns.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateSyncTask<EXECUTE> : AbstractTask
        where EXECUTE : class
    {
        private ExecuteSyncMethod execute;

        public ExecuteDelegateSyncTask(EXECUTE executeMethod)
        {
            MethodInfo executeMethodInfo = DelegateUtils.GetDelegateInvoke<EXECUTE>();
            execute = (ExecuteSyncMethod)Delegate.CreateDelegate(typeof(ExecuteSyncMethod), executeMethod, executeMethodInfo, false);

            if (execute == null)
                throw new Exception("The delegate " + typeof(EXECUTE) + " does not match signature : void ExecuteSyncMethod()");
        }

        public override void Execute()
        {
            execute();
            // Completed is raised within the same Execute call. If the delegate throws, Complete
            // is not reached and Completed never fires.
            Complete();
        }
    }
}
