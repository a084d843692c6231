/*
 * IVFX is one playable effect; it reports its start, its first loop and its completion through
 * events that carry the effect itself, so one handler can track many effects. IVFXService pairs
 * each request method with an event of the same parameter list: RequestVFX with VFXRequested,
 * RequestViewportRelativeVFX with ViewportRelativeVFXRequested, and the particle overload with
 * ParticleVFXRequested. NotifyFxEnded and StopAllVFXS mirror OnVFXEndEvent and OnAllVFXStopEvent.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.FX
{
    public interface IVFX
    {
        void Play(Vector3 origin, Vector3 destination, float duration);
        void OverrideParticle(int particleIndex, Transform t, bool disableOnReplace);
        float ParticleLife { get; }
        bool IsPlaying { get; }
        void SetDuration(float duration);
        event Action<IVFX> OnFXCompleted;
        event Action<IVFX> OnFXStarted;
        event Action<IVFX> OnFxFirstLoopCompleted;
        GameObject GameObject { get; }
    }

    public enum VFXType
    {
        XP,
        Tokens,
        Medallions
    }

    public interface IVFXService
    {
        event Action<Vector3, VFXType> VFXRequested;
        event Action<Vector2, VFXType> ViewportRelativeVFXRequested;
        event Action<Vector3, Transform[], bool, VFXType> ParticleVFXRequested;
        event Action<VFXType> OnVFXEndEvent;
        event Action OnAllVFXStopEvent;

        void RequestVFX(Vector3 origin, VFXType type);
        void RequestViewportRelativeVFX(Vector2 viewportRelativePosition, VFXType type);
        void RequestVFX(Vector3 origin, Transform[] particles, bool disableOnReplace, VFXType type);
        void NotifyFxEnded(VFXType type);
        void StopAllVFXS();
    }

    public interface IVFXServiceListener
    {
        bool WillPlay { get; }
        float ParticleLife { get; }
        bool IsPlaying { get; }
        void SetFXDuration(float newDuration);
        void Play(float duration);
    }
}
