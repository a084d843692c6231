/*
 * Delegate for the free spins intro transition, given a complete callback.
 */
using System;

namespace Raltero.Slots.Transitions {
    public delegate void PlayFreespinsIntroTransition(Action complete);
}
