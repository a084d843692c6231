/*
 * Takes a Unity Animator and registers MainAnimatorCustomMechanimEvent entries.
 */
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents
{
    public interface IMainAnimatorEventsPresenter
    {
        void RegisterEvent(MainAnimatorCustomMechanimEvent customEvent);

        void SetAnimator(Animator animator);
    }
}
