/*
 * Delegate for a parameterless factory returning an IAudioSource.
 */
namespace Raltero.Slots.Audio {
   public delegate IAudioSource AudioSourceCreationMethod();
}
