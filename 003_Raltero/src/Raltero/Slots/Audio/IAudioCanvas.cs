/*
 * Exposes two IAudioSource properties, one for sound effects and one for music.
 */
namespace Raltero.Slots.Audio {
  public interface IAudioCanvas {
    IAudioSource SoundEffects { get; }
    IAudioSource Music { get; }
  }
}
