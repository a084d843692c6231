/*
 * Stops the win-line loop and passes Complete as the looper's stop callback. The task finishes
 * only when the looper reports the stop as done, which is immediate when nothing is looping.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.InformationPhase;

namespace Buffalo
{
	[SPKTask("ABSStopLoopingWinLinesAnimations")]
	public class ABSStopLoopingWinLinesAnimations : AbstractTask
	{
		private readonly IWinLinesAnimationLooper _winLinesAnimationLooper;

		public ABSStopLoopingWinLinesAnimations(IWinLinesAnimationLooper winLinesAnimationLooper)
		{
			_winLinesAnimationLooper = winLinesAnimationLooper;
		}

		public override void Execute()
		{
			_winLinesAnimationLooper.StopLooping(Complete);
		}
	}
}
