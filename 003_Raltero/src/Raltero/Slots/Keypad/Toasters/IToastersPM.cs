/*
 * Raises parameterless events to show the free spins toasters or the normal toasters, and to hide
 * or show the toasters.
 */
namespace Raltero.Slots.Keypad.Toasters {
    using System;

    public interface IToastersPM {
        event Action OnShowFreeSpinsToasters;
        event Action OnShowNormalToasters;
        event Action OnHideToasters;
        event Action OnShowToasters;
    }
}
