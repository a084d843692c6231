/*
 * Obsolete task delegate for the game intro animation, taking a completed callback; superseded by
 * SetMainAnimatorTrigger.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions {
    [Obsolete("Use SetMainAnimatorTrigger instead")]
    [SPKTask("TriggerGameIntroAnim")]
    public delegate void TriggerGameIntroAnim(Action completed);
}
