/*
 * Startup task that loads the free-medallion configuration synchronously and then completes. With
 * no internet reachability it raises OnTaskFail and returns before base.Execute, leaving the task
 * uncompleted for the caller to handle; Abort simply completes it.
 */
using Frame.Orchestration;
using System;
using UnityEngine;

namespace Raltero.Modules.FreeMedallions
{
    public class LoadFreeMedallionConfigTask : TimedAbstractTask, IAbortable
    {
        public Action<ITask> OnTaskFail;

        private readonly IFreeMedallionsService _freeMedallionsService;

        public LoadFreeMedallionConfigTask(IFreeMedallionsService freeMedallionsService)
        {
            _freeMedallionsService = freeMedallionsService;
        }

        public override void Execute()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                OnTaskFail?.Invoke(this);
                return;
            }            

            base.Execute();

            _freeMedallionsService.LoadConfiguration();
            Complete();
        }

        public void Abort()
        {
            Complete();
        }
    }
}
