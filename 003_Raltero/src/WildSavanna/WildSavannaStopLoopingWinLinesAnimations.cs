/*
 * Asks the win-line looper to stop and hands it Complete, so the task finishes only when the
 * looper reports the stop done, which for a running loop comes after every line has shown once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Sequences;

namespace WildSavanna
{
    [SPKTask("WildSavannaStopLoopingWinLinesAnimations")]
    public class WildSavannaStopLoopingWinLinesAnimations : AbstractTask
    {
        private readonly IWinLinesAnimationLooper _winLinesAnimationLooper;

        public WildSavannaStopLoopingWinLinesAnimations(IWinLinesAnimationLooper winLinesAnimationLooper)
        {
            _winLinesAnimationLooper = winLinesAnimationLooper;
        }

        public override void Execute()
        {
            _winLinesAnimationLooper.StopLooping(Complete);
        }
    }
}
