/*
 * Obsolete task delegate for the free spins intro animation, taking a completed callback;
 * superseded by SetMainAnimatorTrigger.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions {
    [Obsolete("Use SetMainAnimatorTrigger instead")]
    [SPKTask("TriggerFreeSpinsIntroAnim")]
    public delegate void TriggerFreeSpinsIntroAnim(Action completed);
}
