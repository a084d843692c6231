/*
 * Turns a Delegate whose type is known only at run time into an async task that finishes when the
 * delegate calls the Complete callback it is given.
 */
using System;
using System.Reflection;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Sequences
{
    public class ExecuteDelegateAsyncTaskWithTypeInstance : AbstractTask
    {
        private ExecuteAsyncMethod execute;

        public ExecuteDelegateAsyncTaskWithTypeInstance(Delegate executeMethod)
        {
            // Name holds the delegate's type name, and SequenceGraphGenerator matches running and
            // executed delegate tasks to graph nodes by this name.
            Name = executeMethod.GetType().Name;
            MethodInfo executeMethodInfo = DelegateUtils.GetDelegateInvoke(executeMethod.GetType());
            execute = (ExecuteAsyncMethod)Delegate.CreateDelegate(typeof(ExecuteAsyncMethod), executeMethod, executeMethodInfo, false);

            if (execute == null)
                throw new Exception("The delegate " + executeMethod + " does not match signature : void ExecuteAsyncMethod(Action Completed)");
        }

        public override void Execute()
        {
            execute(Complete);
        }
    }
}
