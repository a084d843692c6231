using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    /// <summary>
    /// None is 0, so a default ErrorCode reads as no error.
    /// </summary>
    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100,
        DecodeFailed = 200,
    }

    /// <summary>
    /// Public interface methods and properties for media players
    /// </summary>
    public interface IMediaPlayer
    {
        void OnEnable();
        void Update();
        void Render();
    }
}
