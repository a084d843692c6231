/*
 * Parameterless delegate that starts the free spins background music.
 */
namespace Raltero.Slots.Transitions {
    public delegate void PlayFreespinsBackgroundMusic();
}
