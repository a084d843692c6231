using UnityEngine;

namespace Raltero.Modules.FX
{
    /// <summary>
    /// Base class for your VFX service listener component. It is expected
    /// to implement an abstract Play() method that takes a single duration parameter
    /// </summary>
    public abstract class AbstractVFXServiceListener : MonoBehaviour, IVFXServiceListener
    {
        /// <summary>
        /// Called when VFX service requests your FX to play.
        /// </summary>
        /// <param name="duration">How long the FX should play</param>
        public abstract void Play(float duration);

        /// <summary>
        /// Returns true if the VFX you are about to play will play at all before calling Play().
        /// Some FX might decide at Play() time not to play, for example, when no path is available.
        /// </summary>
        public abstract bool WillPlay { get; }

        /// <summary>
        /// Returns a float representing how long a FX particle is alive
        /// </summary>
        public abstract float ParticleLife { get; }
        
        /// <summary>
        /// Returns true if the component is currently playing the FX.
        /// </summary>
        public abstract bool IsPlaying { get; }
        
        /// <summary>
        /// Changes the length of an effect after it has started.
        /// </summary>
        public abstract void SetFXDuration(float newDuration);
    }
}
