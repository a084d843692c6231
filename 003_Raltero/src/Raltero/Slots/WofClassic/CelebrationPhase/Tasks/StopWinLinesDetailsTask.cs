/*
 * Sequence task that halts the shared win-line looper, which keeps cycling after its show task has
 * finished when looping is on, then completes at once. Stopping a looper that is already stopped
 * does nothing.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;


namespace Raltero.Slots.WofClassic.CelebrationPhase.Tasks
{
    [SPKTask("StopWinLinesDetails")]
    public class StopWinLinesDetailsTask : AbstractTask
    {
        private IWinLineDetailsLooper _winLineDetailsLooper;

        public StopWinLinesDetailsTask(IWinLineDetailsLooper winLineDetailsLooper)
        {
            _winLineDetailsLooper = winLineDetailsLooper;
        }

        public override void Execute()
        {
            _winLineDetailsLooper.StopLooping();
            Complete();
        }
    }
}
