/*
 * Plays the stored video name through the referenced VideoPlayer, then clears it, so a repeat call
 * passes an empty name.
 */
using UnityEngine;

namespace Raltero.Slots.Video
{
	public class VideoPlayerAnimationHook : MonoBehaviour 
	{
		public VideoPlayer videoPlayer;
        public string videoToPlayName="";

        public void PlayVideo()
        {
            videoPlayer.PlayVideo(videoToPlayName);
            videoToPlayName = "";
        }
    }
}
