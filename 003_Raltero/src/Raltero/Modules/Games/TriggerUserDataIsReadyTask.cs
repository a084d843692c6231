/*
 * Announces on the inherited bus that user data is ready, then finishes within the same Execute
 * call.
 */
using Frame.Orchestration;

namespace Raltero.Modules.Games
{
    /// <summary>
    /// Fires UserDataReadySignal and completes at once.
    /// </summary>
    public class TriggerUserDataIsReadyTask : TimedAbstractTask, IAbortable
    {
        public override void Execute()
        {
            base.Execute();
            _bus.Fire(new UserDataReadySignal());
            Complete();
        }

        public void Abort()
        {
            // Aborting only completes the task, so an abort before Execute never fires the signal.
            Complete();
        }
    }
}
