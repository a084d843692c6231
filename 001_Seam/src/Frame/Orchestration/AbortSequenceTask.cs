/*
 * Task that aborts the TaskSequence given to its constructor when it runs, then reports its own
 * completion at once.
 */
namespace Frame.Orchestration
{
    public class AbortSequenceTask : TimedAbstractTask
    {
        TaskSequence _targetSequence;

        public AbortSequenceTask(TaskSequence targetTaskSequence)
        {
            _targetSequence = targetTaskSequence;
        }

        public override void Execute()
        {
            base.Execute();
            
            _targetSequence.Abort();
            Complete();
        }
    }
}
