/*
 * Obsolete task delegate for the background anticipation trigger; its Obsolete attribute points to
 * SetMainAnimatorTrigger.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions {
    [Obsolete("Use SetMainAnimatorTrigger instead")]
    [SPKTask("TriggerBackgroundAnticipationAnim")]
    public delegate void TriggerBackgroundAnticipationAnim();
}
