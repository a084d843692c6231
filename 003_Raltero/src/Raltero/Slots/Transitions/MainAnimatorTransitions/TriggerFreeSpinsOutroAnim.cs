/*
 * Obsolete task delegate for the free spins outro animation, taking a completed callback;
 * superseded by SetMainAnimatorTrigger.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions {
    [Obsolete("Use SetMainAnimatorTrigger instead")]
    [SPKTask("TriggerFreeSpinsOutroAnim")]
    public delegate void TriggerFreeSpinsOutroAnim(Action completed);
}
