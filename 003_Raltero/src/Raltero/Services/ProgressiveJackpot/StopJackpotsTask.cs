/*
 * Orchestration step that calls the service's ReleaseAllJackpots and then marks itself complete at
 * once.
 */
using Frame.Orchestration;
using Frame.Utils;
using Raltero.Utils.Navigation;
using UnityEngine;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot
{
    public class StopJackpotsTask : TimedAbstractTask
    {
        [Inject] private IProgressiveJackpotService _jackpotService;

        public override void Execute()
        {
            base.Execute();

            _jackpotService.ReleaseAllJackpots();
            
            Complete();
        }
    }
}
