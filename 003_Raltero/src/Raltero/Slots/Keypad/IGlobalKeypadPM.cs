/*
 * Raises KeypadModeUpdated with a list of KeypadElementStateVO.
 */
namespace Raltero.Slots.Keypad {
    using System;
    using System.Collections.Generic;

    public interface IGlobalKeypadPM
    {
        event Action<List<KeypadElementStateVO>> KeypadModeUpdated;
    }
}
