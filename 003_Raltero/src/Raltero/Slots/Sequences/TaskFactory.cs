/*
 * Creates ITask wrappers around delegates through Zenject. The generic methods let IInstantiator
 * construct a task class parameterised by the delegate type, so the container injects its
 * dependencies. The Type overloads resolve the delegate instance from DiContainer and pass it to a
 * task constructor directly. Variants cover sync and async execution, each with or without an
 * abort delegate.
 */
using Zenject;
using System;

namespace Raltero.Slots.Sequences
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
			// Resolve fails if the type is not bound, and the cast throws InvalidCastException if
			// the bound object is not a Delegate.
			var delegateObj = (Delegate)resolver.Resolve(type);
			return new ExecuteDelegateSyncTaskWithTypeInstance(delegateObj);
		}


		public ITask CreateExecuteAsyncTask<EXECUTE>() where EXECUTE : class
		{
			return instantiator.Instantiate<ExecuteDelegateAsyncTask<EXECUTE>>();
		}
		public ITask CreateExecuteAsyncTask(Type type)
		{
			var delegateObj = (Delegate)resolver.Resolve(type);
			return new ExecuteDelegateAsyncTaskWithTypeInstance(delegateObj);
		}


		public ITask CreateExecuteAsyncTask<EXECUTE, ABORT>()
			where EXECUTE : class
			where ABORT : class
		{
			return instantiator.Instantiate<ExecuteDelegateTask<EXECUTE, ABORT>>();
		}

		public ITask CreateExecuteAsyncTask(Type execute, Type abort)
		{
			var delegateExecute = (Delegate)resolver.Resolve(execute);
			// Both delegates are resolved up front, before the task exists.
			var delegateAbort = (Delegate)resolver.Resolve(abort);
			return new ExecuteDelegateAsyncTaskWithTypeAndAbortInstances(delegateExecute, delegateAbort);
		}

		public ITask CreateExecuteSyncTask<EXECUTE, ABORT>()
			where EXECUTE : class
			where ABORT : class
		{
			return instantiator.Instantiate<ExecuteDelegateSyncAbortableTask<EXECUTE, ABORT>>();
		}

		public ITask CreateExecuteSyncTask(Type execute, Type abort)
		{
			var delegateExecute = (Delegate)resolver.Resolve(execute);
			var delegateAbort = (Delegate)resolver.Resolve(abort);
			return new ExecuteDelegateSyncTaskWithTypeAndAbortInstances(delegateExecute, delegateAbort);
		}

	}
}
