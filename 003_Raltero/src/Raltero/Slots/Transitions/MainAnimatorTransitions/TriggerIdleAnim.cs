/*
 * Obsolete task delegate for the idle trigger, without a callback; superseded by
 * SetMainAnimatorTrigger.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions {
    [Obsolete("Use SetMainAnimatorTrigger instead")]
    [SPKTask("TriggerIdleAnim")]
    public delegate void TriggerIdleAnim();
}
