/*
 * Raises OnVideoEnd when the target VideoPlayer reaches its loop point or reports an error. Start
 * subscribes both handlers, and whichever runs first removes both subscriptions, so OnVideoEnd is
 * raised once for the player. The error path also logs a handled exception that wraps the error
 * text.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

namespace Raltero.Modules.UI
{
    public class VideoPlayerEvents : MonoBehaviour
    {
        [SerializeField] private VideoPlayer target;
        [SerializeField] private UnityEvent OnVideoEnd;

        void Start()
        {
            target.errorReceived += EndVideoWithError;
            target.loopPointReached += EndVideo;
        }

        private void EndVideo(VideoPlayer source)
        {
            // Both handlers are removed, so a looping video or a later error does not raise
            // OnVideoEnd again.
            target.errorReceived -= EndVideoWithError;
            target.loopPointReached -= EndVideo;
            OnVideoEnd?.Invoke();
        }

        private void EndVideoWithError(VideoPlayer source, string error)
        {
            target.errorReceived -= EndVideoWithError;
            target.loopPointReached -= EndVideo;
            Frame.Logger.RalteroLog.LogHandledException(new LogoVideoException(error));
            OnVideoEnd?.Invoke();
        }
        
        /// <summary>
        /// Used only for logging; its message puts a fixed prefix before the player's error string.
        /// </summary>
        private class LogoVideoException : System.Exception
        {
            public LogoVideoException(string message) : base($"Logo video failed. Check error - {message}")
            { }     
        }
    }
}
