/*
 * A sequence task that stops the win-line looper and completes in the same call. It is the
 * counterpart of the start task and ends a run that was started with Loop set.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Wof3d.InformationPhase.Looper.Tasks
{
    [SPKTask("Wof3dStopLoopingWinLinesAnimations")]
    public class Wof3dStopLoopingWinLinesAnimationsTask : AbstractTask
    {
        private readonly IWof3dWinLinesAnimationLooper _wof3DWinLinesAnimationLooper;

        public Wof3dStopLoopingWinLinesAnimationsTask(
            IWof3dWinLinesAnimationLooper wof3DWinLinesAnimationLooper)
        {
            _wof3DWinLinesAnimationLooper = wof3DWinLinesAnimationLooper;
        }

        /// <summary>
        /// When no lines are active, StopLooping only clears the list again, so this task can run
        /// without a preceding start.
        /// </summary>
        public override void Execute()
        {
            _wof3DWinLinesAnimationLooper.StopLooping();
            Complete();
        }
    }
}
