// Stand-in for UnityEngine.Playables (Unity engine): PlayableDirector, PlayableAsset, DirectorWrapMode, PlayState.
// No timeline is evaluated: Play starts, Stop stops and raises stopped.
using System;

namespace UnityEngine.Playables
{
    /// <summary>
    /// Play, Pause and Stop only set state and raise events; time never advances, and duration is
    /// zero unless the asset overrides it.
    /// </summary>
    public enum PlayState { Paused = 0, Playing = 1 }

    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }

    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual double duration => 0;
    }

    public class PlayableDirector : Behaviour
    {
        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public PlayableAsset playableAsset { get; set; }
        public DirectorWrapMode extrapolationMode { get; set; }
        public bool playOnAwake { get; set; } = true;
        public PlayState state { get; private set; }
        public double time { get; set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0;

        public void Play()
        {
            state = PlayState.Playing;
            played?.Invoke(this);
        }

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            Play();
        }

        public void Pause()
        {
            state = PlayState.Paused;
            paused?.Invoke(this);
        }

        public void Resume() => Play();

        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
            stopped?.Invoke(this);
        }
    }
}
