/*
 * Shows a video on a RawImage. While enabled, it listens to the VideoPlayerEvents on the same
 * object; when a video starts playing, it puts the player's texture on the image and turns the
 * image on.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Raltero.Slots.Video
{
    [RequireComponent(typeof(VideoPlayerEvents))]
    public class PlayVideoOnImage : MonoBehaviour
    {
        [SerializeField]
        private RawImage imageToPlayVideoOn;

        public void OnEnable()
        {
            var videoPlayerEvents = GetComponent<VideoPlayerEvents>();

            // RequireComponent normally provides this component; one is added here if none is
            // found.
            if (videoPlayerEvents == null)
            {
                videoPlayerEvents = gameObject.AddComponent<VideoPlayerEvents>();
            }

            videoPlayerEvents.OnVideoStartedPlaying.AddListener(ApplyTexture);
        }

        public void OnDisable()
        {
            GetComponent<VideoPlayerEvents>().OnVideoStartedPlaying.RemoveListener(ApplyTexture);
        }

        private void ApplyTexture(UnityEngine.Video.VideoPlayer videoPlayer)
        {
            imageToPlayVideoOn.texture = videoPlayer.texture;
            imageToPlayVideoOn.enabled = true;
        }
    }
}
