/*
 * A task that completes on the next VideoFirstFrameReady event after Execute subscribes, and
 * unsubscribes first so it completes once. An event raised before Execute is missed.
 */
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Video
{
	public class WaitForVideoFirstFrameTask : AbstractTask 
	{
		IVideoPlayerService videoPlayer;

		public WaitForVideoFirstFrameTask(IVideoPlayerService videoPlayer)
		{
			this.videoPlayer = videoPlayer;
		}

		public override void Execute()
		{
			videoPlayer.VideoFirstFrameReady += OnVideoFirstFrameReady;
		}

		private void OnVideoFirstFrameReady()
		{
			videoPlayer.VideoFirstFrameReady -= OnVideoFirstFrameReady;
			Complete();
		}
	}
}
