/*
 * Obsolete task delegate for the free spins bonus animation, taking a completed callback;
 * superseded by SetMainAnimatorTrigger.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    [Obsolete("Use SetMainAnimatorTrigger instead")]
    [SPKTask("TriggerFreeSpinsBonusAnim")]
    public delegate void TriggerFreeSpinsBonusAnim(Action completed);
}
