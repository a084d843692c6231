/*
 * Orchestration task that loads every progression map through the progressions service. It checks
 * network reachability first; when offline it reports failure through OnTaskFail without starting
 * the load. A failed load also goes to OnTaskFail instead of Completed, so callers learn of
 * failures only by subscribing to it. Abort completes the task at once.
 */
using Frame.Orchestration;
using System;
using UnityEngine;
using Zenject;

namespace Frame.Progressions
{
    [Orchestration.Serializable.Task("FetchProgressionMaps", "Frame.Progressions")]
    public class FetchProgressionMapsTask : TimedAbstractTask, IAbortable
    {
        public Action<ITask> OnTaskFail;
        
        private IProgressionsService _progressionsService;

        FetchProgressionMapsTask(IProgressionsService progressionsService)
        {
            _progressionsService = progressionsService;
        }

        public override void Execute()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                FetchProgressionFail();
                return;
            }

            base.Execute();

            _progressionsService.LoadProgressionMaps(Complete, () =>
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
