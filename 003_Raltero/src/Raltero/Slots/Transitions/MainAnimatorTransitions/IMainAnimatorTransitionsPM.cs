/*
 * Pairs animator trigger events with completion notifications: game intro, bonus, free spins intro
 * and free spins outro each have a Notify method, while anticipation and idle have just an event.
 */
using System;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions {
    public interface IMainAnimatorTransitionsPM {
        event Action GameIntroRequested;
        void NotifyGameIntroCompleted();
        event Action AnticipationRequested;
        event Action IdleTriggered;
        event Action BonusTriggered;
        void NotifyBonusCompleted();
        event Action FreeSpinsOutroTriggered;
        void NotifyFreeSpinsOutroCompleted();
        event Action FreeSpinsIntroTriggered;
        void NotifyFreeSpinsIntroCompleted();
    }
}
