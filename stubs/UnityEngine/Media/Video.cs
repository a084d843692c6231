// Stand-in for UnityEngine.Video (Unity engine): VideoPlayer, VideoClip, VideoSource. No video is decoded:
// Prepare completes at once, Play raises started, and a test ends playback with a Stop or by raising the end.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }

    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }

    public class VideoClip : Object
    {
        public double length { get; set; }
        public string originalPath { get; set; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event ErrorEventHandler errorReceived;

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;

        public VideoSource source { get; set; }
        public string url { get; set; }
        public VideoClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.MaterialOverride;
        public RenderTexture targetTexture { get; set; }
        /// <summary>The frame texture: the target texture, as nothing else is decoded.</summary>
        public Texture texture => isPrepared ? targetTexture : null;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public double time { get; set; }

        public void Prepare()
        {
            if (isPrepared)
                return;
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            Prepare();
            if (isPlaying)
                return;
            isPlaying = true;
            isPaused = false;
            started?.Invoke(this);
        }

        public void Pause()
        {
            if (!isPlaying)
                return;
            isPlaying = false;
            isPaused = true;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            isPrepared = false;
            time = 0;
        }

        /// <summary>Stand-in: the video reaches its end (or loop point), as playback would.</summary>
        public void ReachLoopPoint()
        {
            if (!isLooping)
                isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}
