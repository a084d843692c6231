/*
 * Orchestrated task that fetches machine configs with a forced refetch and completes on success.
 * With no network reachability it reports failure through OnTaskFail without starting base timing;
 * a failed fetch reports the same way. Neither failure path calls Complete, while Abort simply
 * completes.
 */
using System;
using Frame.Orchestration;
using UnityEngine;

namespace Raltero.Modules.Games
{
    public class FetchGameConfigsTask : TimedAbstractTask, IAbortable
    {

        private readonly GameConfigurationHelper _gameConfigHelper;

        /// <summary>
        /// Receives this task on failure. If it is unset, failures go unreported.
        /// </summary>
        public Action<ITask> OnTaskFail;

        public FetchGameConfigsTask(GameConfigurationHelper gameConfigHelper)
        {
            _gameConfigHelper = gameConfigHelper;
        }

        public override void Execute()
        {
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                FetchGameConfigFail();
                return;
            }
            
            base.Execute();
            _gameConfigHelper.GetMachineConfigs(_ =>
            {
                Complete();
            }, () =>
            {
                FetchGameConfigFail();
            },true);
        }

        public void Abort()
        {
            Complete();
        }

        private void FetchGameConfigFail()
        {
            OnTaskFail?.Invoke(this);
        }
    }
}
