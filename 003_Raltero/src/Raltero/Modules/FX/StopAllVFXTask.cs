using Frame.Logger;
using Frame.Orchestration;

namespace Raltero.Modules.FX
{
    /// <summary>
    /// Orchestration task that stops all active VFX. Use in a Failure path to clean up if the 
    /// previous task in the sequence ever fails.
    /// You may want to insert this task before End and GotoHandler nodes in your flow.
    /// </summary>
    public class StopAllVFXTask : TimedAbstractTask
    {
        private IVFXService _vfxService;

        private StopAllVFXTask(IVFXService vfxService)
        {
            _vfxService = vfxService;
        }

        public override void Execute()
        {
            base.Execute();

            RalteroLog.LeaveBreadcrumbTrail();
            // Only effects currently running stop; effects requested afterwards play normally.
            _vfxService.StopAllVFXS();
            // Completes immediately, so the flow does not wait for effects to finish.
            Complete();
        }
    }
}
