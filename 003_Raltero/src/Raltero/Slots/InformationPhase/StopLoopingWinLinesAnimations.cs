/*
 * Asks the win-line looper to stop and passes Complete as its callback, so the task finishes when
 * the looper invokes it, not when Execute returns.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.InformationPhase
{
    [SPKTask("StopLoopingWinLinesAnimations")]
    public class StopLoopingWinLinesAnimations : AbstractTask
    {
        private IWinLinesAnimationLooper _winLinesAnimationLooper;

        public StopLoopingWinLinesAnimations(IWinLinesAnimationLooper winLinesAnimationLooper)
        {
            _winLinesAnimationLooper = winLinesAnimationLooper;
        }

        public override void Execute()
        {
            _winLinesAnimationLooper.StopLooping(Complete);
        }
    }
}
