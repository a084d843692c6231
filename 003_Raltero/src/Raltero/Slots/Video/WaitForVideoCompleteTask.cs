/*
 * A task that completes on the next VideoCompleted event from the video service. It subscribes
 * when executed and unsubscribes before completing, so it completes only once.
 */
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Video
{
	public class WaitForVideoCompleteTask : AbstractTask 
	{
		IVideoPlayerService videoPlayer;

		public WaitForVideoCompleteTask(IVideoPlayerService videoPlayer)
		{
			this.videoPlayer = videoPlayer;
		}

		public override void Execute()
		{
			videoPlayer.VideoCompleted += OnComplete;
		}
		
		private void OnComplete()
		{
			videoPlayer.VideoCompleted -= OnComplete;
			Complete();
		}
	}
}
