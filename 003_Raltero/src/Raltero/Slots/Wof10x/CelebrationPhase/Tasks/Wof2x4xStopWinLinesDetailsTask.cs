/*
 * Stops any win-line cycling on the shared looper and completes at once; this can end a cycle
 * started with Loop set, which the show task has already completed.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Wof10x.CelebrationPhase.Tasks
{
    [SPKTask("Wof10xStopWinLinesDetails")]
    public class Wof2x4xStopWinLinesDetailsTask : AbstractTask
    {
        private Wof2x4xIWinLineDetailsLooper _winLineDetailsLooper;
        
        public Wof2x4xStopWinLinesDetailsTask(Wof2x4xIWinLineDetailsLooper winLineDetailsLooper)
        {
            _winLineDetailsLooper = winLineDetailsLooper;
        }
        
        public override void Execute()
        {
            // StopLooping returns early when no run is active, so this task is harmless without a
            // prior show task.
            _winLineDetailsLooper.StopLooping();
            Complete();
        }
    }
}
