/*
 * On enable, registers every MainAnimatorCustomMechanimEvent behaviour on this GameObject's
 * Animator with the injected events model. It then hands the model that Animator, so tasks can
 * wait on those events and set its parameters.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using UnityEngine;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.VideoSlots
{
    public class MainAnimatorCustomEventsView : MonoBehaviour
    {
        [Inject] private IMainAnimatorEventsPresenter mainAnimatorCustomEventsModel;
        
        void OnEnable()
        {
            var animator = GetComponent<Animator>();
            var customEvents = animator.GetBehaviours<MainAnimatorCustomMechanimEvent>();
            foreach (var customEvent in customEvents)
            {
                mainAnimatorCustomEventsModel.RegisterEvent(customEvent);
            }
            mainAnimatorCustomEventsModel.SetAnimator(animator);
        }
    }
}
