/*
 * Turns delegates of any compatible type into tasks that run synchronously: each constructor
 * rebinds the given delegate to the fixed ExecuteSyncMethod or AbortMethod signature through
 * Delegate.CreateDelegate, and Execute invokes it and completes at once. The generic variants take
 * the delegate type as a type parameter, while the WithTypeInstance variants read it from the
 * instance at runtime. The abortable subclasses add a second delegate that Abort invokes.
 */
using System;
using System.Reflection;
using Frame.Utils;

namespace Frame.Orchestration
{
    public class ExecuteDelegateSyncTask<EXECUTE> : AbstractTask where EXECUTE : class
    {
        private ExecuteSyncMethod execute;
        
        public ExecuteDelegateSyncTask(EXECUTE executeMethod)          
        {            
            MethodInfo executeInfo = DelegateUtils.GetDelegateInvoke<EXECUTE>();            
            // The method from DelegateUtils.GetDelegateInvoke is bound with the passed delegate as
            // its target; with throwOnBindFailure false, a signature mismatch yields null instead
            // of an exception, and the check below turns that null into a message naming the type.
            execute = (ExecuteSyncMethod) Delegate.CreateDelegate(typeof(ExecuteSyncMethod), executeMethod, executeInfo, false);            
            
            if (execute == null)                
            {                    
                throw new Exception("The delegate " + typeof(EXECUTE) + " does not match signature : void ExecuteSyncMethod()");                
            }
        }

        public override void Execute()
        {
            // Complete follows the call directly, so any sequence waiting on this task continues
            // within the same call stack.
            execute.Invoke();
            Complete();
        }
    }
    
    public class ExecuteDelegateSyncTaskWithTypeInstance : AbstractTask
    {
        private ExecuteSyncMethod execute;
        
        public ExecuteDelegateSyncTaskWithTypeInstance(Delegate executeMethod)          
        {
            // Name takes the runtime delegate type name, since there is no type parameter to
            // describe the task.
            Name = executeMethod.GetType().Name;
            
            MethodInfo executeInfo = DelegateUtils.GetDelegateInvoke(executeMethod.GetType());            
            execute = (ExecuteSyncMethod) Delegate.CreateDelegate(typeof(ExecuteSyncMethod), executeMethod, executeInfo, false);            
            
            if (execute == null)                
            {                    
                throw new Exception("The delegate " + executeMethod + " does not match signature : void ExecuteAsyncMethod(Action Completed)");                
            }
        }

        public override void Execute()
        {
            execute.Invoke();
            Complete();
        }
    }
    
    public class ExecuteDelegateSyncAbortableTask<EXECUTE, ABORT> : ExecuteDelegateSyncTask<EXECUTE>, IAbortable where EXECUTE : class where ABORT : class
    {
        private AbortMethod abort;
        
        public ExecuteDelegateSyncAbortableTask(EXECUTE executeMethod, ABORT abortMethod) : base(executeMethod)
        {
            MethodInfo abortInfo = DelegateUtils.GetDelegateInvoke<ABORT>();
            abort = (AbortMethod) Delegate.CreateDelegate(typeof(AbortMethod), abortMethod, abortInfo, false);

            if (abort == null)
            {
                throw new Exception("The delegate " + typeof(ABORT) + " does not match signature : void AbortMethod()");
            }
        }

        public void Abort()
        {
            // Only runs the abort delegate and does not call Complete.
            abort.Invoke();
        }
    }
    
    public class ExecuteDelegateSyncTaskWithTypeAndAbortInstances : ExecuteDelegateSyncTaskWithTypeInstance, IAbortable
    {
        private AbortMethod abort;
        
        public ExecuteDelegateSyncTaskWithTypeAndAbortInstances(Delegate executeMethod, Delegate abortMethod) : base(executeMethod)
        {
            MethodInfo abortInfo = DelegateUtils.GetDelegateInvoke(abortMethod.GetType());
            abort = (AbortMethod) Delegate.CreateDelegate(typeof(AbortMethod), abortMethod, abortInfo, false);

            if (abort == null)
            {
                throw new Exception("The delegate " + abortMethod + " does not match signature : void AbortMethod()");
            }
        }

        public void Abort()
        {
            abort.Invoke();
        }
    }
}
