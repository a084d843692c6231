using UnityEngine;
using UnityEngine.Video;

namespace Raltero.Slots.Video
{
    // When enabled prepares the attached [VideoPlayer] component.
    // Make sure to set VideoPlayer.playOnAwake = false, so that the video is started only once it is prepared.
    [RequireComponent(typeof(UnityEngine.Video.VideoPlayer))]
    public class VideoPlayerAutoPrepare : MonoBehaviour
    {
        /// <summary>
        /// Prepare runs on every enable, so disabling and re-enabling the object prepares the video
        /// again.
        /// </summary>
        void OnEnable()
        {
            GetComponent<UnityEngine.Video.VideoPlayer>().Prepare();
        }
    }
}
