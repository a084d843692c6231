/*
 * Orchestration task that loads the user's progressions through the service. It completes on
 * success and reports failure through OnTaskFail instead of Completed. It does not check
 * reachability first. Abort completes the task immediately and does not cancel the request.
 */
using Frame.Orchestration;
using Zenject;
using System;
using UnityEngine;

namespace Frame.Progressions
{
    [Orchestration.Serializable.Task("FetchProgression", "Frame.Progressions")]
    public class FetchProgressionsTask : TimedAbstractTask, IAbortable
    {
        public Action<ITask> OnTaskFail;

        private IProgressionsService _progressionsService;
        private IAbortable _abortOnFailure;

        FetchProgressionsTask(IProgressionsService progressionsService)
        {
            _progressionsService = progressionsService;
        }

        public override void Execute()
        {
            base.Execute();

            _progressionsService.LoadProgressions(Complete, () =>
            {
                FetchProgressionFail();
            });
        }

        public void Abort()
        {
            Complete();
        }

        private void FetchProgressionFail()
        {
            OnTaskFail?.Invoke(this);
        }
    }
}
