/*
 * Turns a Unity VideoPlayer's started and loopPointReached callbacks into serialized UnityEvents,
 * with handlers attached in Awake and removed in OnDestroy. A started notification does not fire
 * the event directly. Instead, a coroutine waits each frame until the player is prepared, has a
 * texture and reports playing. It then waits firePlayingStartedDelay seconds before invoking
 * onVideoStartedPlaying. loopPointReached fires onVideoFinishedPlaying at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

namespace Raltero.Slots.Video
{
    [RequireComponent(typeof(UnityEngine.Video.VideoPlayer))]
    public class VideoPlayerEvents : MonoBehaviour
    {
        [Serializable]
        public class UnityVideoPlayerEvent : UnityEvent<UnityEngine.Video.VideoPlayer>
        {
        }

        [SerializeField]
        private UnityVideoPlayerEvent onVideoStartedPlaying;

        [SerializeField]
        private UnityVideoPlayerEvent onVideoFinishedPlaying;

        [SerializeField]
        [Tooltip(
            "How much time to wait after VideoPlayer has become ready and before firing 'onVideoStartedPlaying' event. For some reason video player doesn't start playing immediately after signaling 'isPreapred'")]
        float firePlayingStartedDelay;

        UnityEngine.Video.VideoPlayer videoPlayer;

        public UnityVideoPlayerEvent OnVideoStartedPlaying
        {
            get
            {
                // Creating the event on first access means code subscribers never receive null
                // when nothing was serialized.
                return onVideoStartedPlaying ??(onVideoStartedPlaying= new UnityVideoPlayerEvent());
            }
        }

        public UnityVideoPlayerEvent OnVideoFinishedPlaying
        {
            get
            {
                return onVideoFinishedPlaying ?? (onVideoFinishedPlaying= new UnityVideoPlayerEvent());
            }
        }

        public void Awake()
        {
            videoPlayer = GetComponent<UnityEngine.Video.VideoPlayer>();

            videoPlayer.started += OnVideoPlayerNotifiedStarted;
            // For a looping video, Unity raises loopPointReached at the end of each loop, so the
            // finished event repeats.
            videoPlayer.loopPointReached += OnVideoPlayerNotifiedFinished;
        }

        public void OnDestroy()
        {
            videoPlayer.started -= OnVideoPlayerNotifiedStarted;
            videoPlayer.loopPointReached -= OnVideoPlayerNotifiedFinished;
        }

        void OnVideoPlayerNotifiedStarted(UnityEngine.Video.VideoPlayer videoPlayer)
        {
            // Each started notification runs its own coroutine, and Unity stops that coroutine if
            // this GameObject is deactivated before it finishes.
            StartCoroutine(InvokeVideoStartedEventWhenTextureIsReady(videoPlayer));
        }

        void OnVideoPlayerNotifiedFinished(UnityEngine.Video.VideoPlayer videoPlayer)
        {
            OnVideoFinishedPlaying.Invoke(videoPlayer);
        }

        IEnumerator InvokeVideoStartedEventWhenTextureIsReady(UnityEngine.Video.VideoPlayer videoPlayer)
        {
            while (!videoPlayer.isPrepared || videoPlayer.texture == null || !videoPlayer.isPlaying)
            {
                yield return null;
            }

            yield return new WaitForSeconds(firePlayingStartedDelay);
            OnVideoStartedPlaying.Invoke(videoPlayer);
        }
    }
}
