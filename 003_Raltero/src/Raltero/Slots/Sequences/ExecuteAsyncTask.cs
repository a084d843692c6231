/*
 * Wraps a Zenject-injected IExecutor as a task and relays the executor's Completed event to the
 * task's own.
 */
using Zenject;

namespace Raltero.Slots.Sequences
{
    public class ExecuteAsyncTask<T> : AbstractTask where T : IExecutor
    {
        public T executor;

        [Inject]
        public void Init(T executor)
        {
            this.executor = executor;
        }

        public override void Execute()
        {
            // Subscribing before Execute catches an executor that completes synchronously.
            // OnCompleted unsubscribes, so later runs do not fire twice.
            executor.Completed += OnCompleted;
            executor.Execute();
        }

        public void OnCompleted()
        {
            executor.Completed -= OnCompleted;
            Complete();
        }
    }
}
