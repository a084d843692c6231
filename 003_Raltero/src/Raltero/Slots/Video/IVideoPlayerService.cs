/*
 * Plays videos by name, reporting readiness and completion either through the passed callbacks or
 * through the VideoFirstFrameReady and VideoCompleted events; IsPlaying exposes the current state.
 */
using System;

namespace Raltero.Slots.Video {
    public interface IVideoPlayerService {
        event Action VideoFirstFrameReady;
        event Action VideoCompleted;

        bool IsPlaying { get; }

        void PlayVideo(string videoName, Action OnVideoReadyToPlay, Action OnVideoCompleted);
        void PlayVideo(string videoName);
    }
}
