using System;
using UnityEngine;

namespace Raltero.Modules.FX
{
    /// <summary>
    /// Service responsible for launching FX events. It exposes two main methods: RequestVFX() and RequestViewportRelativeVFX(). The first one
    /// launches the fx animation from a given world position. The second one ignores the position reference and instead uses a default
    /// position relative to the screen size. The default position is specified in the IVFXServiceListener component present in the 
    /// scene.
    /// </summary>
    public class VFXService : IVFXService
    {
        public event Action<Vector3, VFXType> VFXRequested;
        public event Action<Vector2, VFXType> ViewportRelativeVFXRequested;
        public event Action<Vector3, Transform[], bool, VFXType> ParticleVFXRequested;
        public event Action<VFXType> OnVFXEndEvent;
        /// <summary>
        /// Raised by StopAllVFXS; effects subscribe to force-stop themselves.
        /// </summary>
        public event Action OnAllVFXStopEvent;

        public void RequestVFX(Vector3 origin, VFXType type)
        {
            VFXRequested?.Invoke(origin, type);
        }

        public void RequestViewportRelativeVFX(Vector2 screenRelativePosition, VFXType type)
        {
            // The position is in viewport space, from 0 to 1 on each axis.
            ViewportRelativeVFXRequested?.Invoke(screenRelativePosition, type);
        }

        /// <summary>
        /// Override default particles to a specific list of animation objects. Can only be called from outside once VFX is being played.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="particles"></param>
        /// <param name="disableOnReplace">whether or not the particles that have been replaced should be disabled by the time of replacement</param>
        /// <param name="type">in case there's more than one *type* of VFX, login this property in the VFX class to get this param passed</param>
        public void RequestVFX(Vector3 origin, Transform[] particles, bool disableOnReplace, VFXType type)
        {
            ParticleVFXRequested?.Invoke(origin, particles, disableOnReplace, type);
        }

        public void NotifyFxEnded(VFXType type)
        {
            OnVFXEndEvent?.Invoke(type);
        }

        /// <summary>
        /// Stops all vfx immediately (won't be applyed on NEW vfx call)
        /// </summary>
        public void StopAllVFXS()
        {
            // Nothing happens when no effect is subscribed.
            OnAllVFXStopEvent?.Invoke();
        }
        
    }
}
