/*
 * Exposes fixed IAudioSource channels for effects, music, secondary music, symbol effects and
 * animation-driven audio. Independent sources are obtained per optional mixer group and removed
 * again.
 */
using UnityEngine.Audio;

namespace Raltero.Slots.Audio {
  public interface IAudioSources {
    IAudioSource SoundEffects { get; }
    IAudioSource AnimationDrivenSoundEffects { get; }
    IAudioSource AnimationDrivenSoundMusic { get; }
    IAudioSource AnimationDrivenSoundSecondaryMusic { get; }
    IAudioSource Music { get; }
    IAudioSource SymbolsSFX { get; }

    IAudioSource GetIndependentAudioSource(AudioMixerGroup channel = null);
    
    void RemoveAudioSource(IAudioSource audioSource);
  }
}
