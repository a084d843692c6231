/*
 * Orchestration task that fetches event results. It reports failure through OnTaskFail at once
 * when the device has no network and does not complete in that case. Otherwise it completes in the
 * service's success callback and fails in its error callback. Abort completes the task rather than
 * failing it.
 */
using System;

using Frame.Orchestration;

using UnityEngine;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushGetResultsTask : TimedAbstractTask, IAbortable
    {
        private IWinnersRushService _winnersRushService;

        public Action<ITask> OnTaskFail;

        public WinnersRushGetResultsTask(IWinnersRushService winnersRushService)
        {
            _winnersRushService = winnersRushService;
        }

        public override void Execute()
        {
            base.Execute();

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                OnTaskFail?.Invoke(this);
                return;
            }

            _winnersRushService.GetResults((results) =>
                {
                    Complete();
                },
                () =>
                {
                    OnTaskFail?.Invoke(this);
                });
        }

        public void Abort()
        {
            Complete();
        }
    }
}
