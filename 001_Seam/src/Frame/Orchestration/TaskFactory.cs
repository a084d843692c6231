/*
 * Creates tasks that run delegates, synchronous or asynchronous, with or without an abort
 * delegate. The generic methods let the instantiator build the task class, which receives its
 * delegates by constructor injection. The Type methods resolve delegate instances from the
 * container and wrap them directly.
 */
using System;
using Zenject;

namespace Frame.Orchestration
{
    public class TaskFactory
    {    
        private IInstantiator instantiator;
        private DiContainer resolver;

        public TaskFactory(IInstantiator instantiator, DiContainer resolver)
        {
            this.instantiator = instantiator;
            this.resolver = resolver;
        }

        public ITask CreateExecuteSyncTask<EXECUTE>() where EXECUTE : class
        {
            return instantiator.Instantiate<ExecuteDelegateSyncTask<EXECUTE>>();
        }
        
        public ITask CreateExecuteSyncTask(Type type)
        {
            // The resolved object is cast to Delegate, so a binding that is not a delegate throws
            // InvalidCastException here rather than inside the task.
            return new ExecuteDelegateSyncTaskWithTypeInstance((Delegate)resolver.Resolve(type));
        }

        public ITask CreateExecuteAsyncTask<EXECUTE>() where EXECUTE : class
        {
            return instantiator.Instantiate<ExecuteDelegateAsyncTask<EXECUTE>>();
        }
        
        public ITask CreateExecuteAsyncTask(Type type)
        {
            return new ExecuteDelegateAsyncTaskWithTypeInstance((Delegate)resolver.Resolve(type));
        }
        
        public ITask CreateExecuteAsyncTask<EXECUTE, ABORT>() where EXECUTE : class where ABORT : class
        {
            return instantiator.Instantiate<ExecuteDelegateTask<EXECUTE, ABORT>>();
        }
        
        public ITask CreateExecuteAsyncTask(Type execute, Type abort)
        {
            // The execute and abort delegates are resolved separately, each from its own bound
            // type.
            return new ExecuteDelegateAsyncTaskWithTypeAndAbortInstances((Delegate)resolver.Resolve(execute), (Delegate)resolver.Resolve(abort));
        }
        
        public ITask CreateExecuteSyncTask<EXECUTE, ABORT>() where EXECUTE : class where ABORT : class
        {
            return instantiator.Instantiate<ExecuteDelegateSyncAbortableTask<EXECUTE, ABORT>>();
        }
        
        public ITask CreateExecuteSyncTask(Type execute, Type abort)
        {
            return new ExecuteDelegateSyncTaskWithTypeAndAbortInstances((Delegate)resolver.Resolve(execute), (Delegate)resolver.Resolve(abort));
        }        
    }
}
