/*
 * Timed orchestration task that asks the hourly bonus service for the bonus status. It finishes
 * through Complete on success and reports failure through OnTaskFail; aborting simply completes
 * it.
 */
using Frame.Logger;
using Frame.Orchestration;
using System;
using Zenject;

namespace Raltero.Modules.HourlyBonus
{
    public class FetchHourlyTask : TimedAbstractTask, IAbortable
    {
        private IHourlyBonusService _hourlyBonusService;
        private bool _forceFetch;

        public Action<ITask> OnTaskFail;

        public FetchHourlyTask(string forceFetch)
        {
            // TryParse leaves _forceFetch false for null or any text other than true/false in any
            // letter case; e.g. "TRUE" gives true, "yes" gives false.
            bool.TryParse(forceFetch, out _forceFetch);
        }

        [Inject]
        private void Init(IHourlyBonusService hourlyBonusService)
        {
            _hourlyBonusService = hourlyBonusService;
        }

        public override void Execute()
        {
            base.Execute();
            _hourlyBonusService.GetBonusStatus(_forceFetch, Complete, FetchHourlyFail);
        }

        public void Abort()
        {
            Complete();
        }

        private void FetchHourlyFail()
        {
            OnTaskFail?.Invoke(this);
        }
    }
}
