using System;
using Frame.Orchestration;

namespace Frame.Progressions
{
    /// <summary>
    /// Loads the player's progressions during the dashboard load; a failure goes to OnTaskFail,
    /// not to Completed.
    /// </summary>
    public class LoadPlayerProgressionsTask : TimedAbstractTask, IAbortable
    {
        public Action<ITask> OnTaskFail;

        private readonly IProgressionsService _progressionsService;

        public LoadPlayerProgressionsTask(IProgressionsService progressionsService)
        {
            _progressionsService = progressionsService;
        }

        public override void Execute()
        {
            base.Execute();
            _progressionsService.LoadProgressions(Complete, () => OnTaskFail?.Invoke(this));
        }

        /// <summary>
        /// Aborting counts as completion so the sequence can move on.
        /// </summary>
        public void Abort()
        {
            Complete();
        }
    }
}
