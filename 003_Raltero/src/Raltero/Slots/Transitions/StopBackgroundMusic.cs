/*
 * Parameterless delegate that stops the background music.
 */
namespace Raltero.Slots.Transitions {
    public delegate void StopBackgroundMusic();
}
