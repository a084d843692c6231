/*
 * Wraps an injected IExecutor as a task that completes when the executor raises Completed.
 */
using Zenject;

namespace Frame.Orchestration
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
