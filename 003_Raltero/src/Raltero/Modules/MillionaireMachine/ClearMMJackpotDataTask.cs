/*
 * Orchestration task that, when executed, asks the progressive jackpot service to release the
 * jackpot data stored under the name the millionaire machine service reports, and completes
 * synchronously in the same call without waiting on any callback.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using Raltero.Services.ProgressiveJackpot;

namespace Raltero.Modules.MillionaireMachine
{
    public class ClearMMJackpotDataTask : TimedAbstractTask
    {
        private IProgressiveJackpotService _jackpotService;
        private IMillionaireMachineService _mmService;

        public ClearMMJackpotDataTask(IProgressiveJackpotService jackpotService, IMillionaireMachineService mmService)
        {
            _jackpotService = jackpotService;
            _mmService = mmService;
        }

        public override void Execute()
        {
            base.Execute();
            _jackpotService.ReleaseJackpotData(_mmService.JackpotName);
            Complete();
        }
    }
}
