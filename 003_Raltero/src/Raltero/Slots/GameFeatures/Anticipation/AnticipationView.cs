/*
 * Draws the anticipation effect in response to the presentation model's events, which Init
 * subscribes to. A show request replaces any current effect with a fresh prefab instance, placed
 * under this object at the given world position, and fires its start trigger. A hide request fires
 * the fade trigger and waits for the instance's state behaviour to report a state exit before
 * destroying it. The animator and behaviour fields are set from the newest instance on each show,
 * so a hide expects a show to have run first.
 */
using Raltero.Slots.Animation;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    [RequireComponent(typeof(Animator))]
    public class AnticipationView : MonoBehaviour
    {
        private const string TRIGGER_ANTICIPATION_ID = "TriggerAnticipation";
        private const string TRIGGER_FADE_ID = "TriggerFade";

        [SerializeField]
        private GameObject anticipationPrefab;

        private IAnticipationPresentationModel presentationModel;
        private IInstantiator instantiator;
        private Animator animator;
        private GameObject anticipationInstance;
        private AnticipationCompletedMechanimEvent anticipacionAnimationEvent;

        [Inject]
        public void Init(IAnticipationPresentationModel presentationModel, IInstantiator instantiator)
        {
            this.presentationModel = presentationModel;
            this.instantiator = instantiator;

            this.presentationModel.OnShowRequested += ShowAnticipationAtReelIndex;
            this.presentationModel.OnHideRequested += HideAnticipation;
        }

        private void ShowAnticipationAtReelIndex(Vector2 position)
        {
            if (anticipationInstance != null)
            {
                // The old instance's exit handler is detached before it is destroyed, so its fade
                // can't later reach OnAnimationCompleted and destroy the new instance.
                anticipacionAnimationEvent.OnStateExited -= OnAnimationCompleted;
                Destroy(anticipationInstance);
            }

            anticipationInstance = instantiator.InstantiatePrefab(anticipationPrefab);
            anticipationInstance.transform.parent = transform;
            // Assigning a Vector2 to the position sets z to 0.
            anticipationInstance.transform.position = new Vector2(position.x, position.y);

            animator = anticipationInstance.GetComponent<Animator>();
            anticipacionAnimationEvent = animator.GetBehaviour<AnticipationCompletedMechanimEvent>();
            TriggerAnticipationAnimation();
        }

        private void TriggerAnticipationAnimation()
        {
            animator.SetTrigger(TRIGGER_ANTICIPATION_ID);
        }

        private void HideAnticipation()
        {
            // Completion is hooked only here, so destruction waits for the behaviour's next
            // OnStateExited after the fade is triggered rather than the end of the start
            // animation.
            anticipacionAnimationEvent.OnStateExited += OnAnimationCompleted;
            animator.SetTrigger(TRIGGER_FADE_ID);
        }

        public void OnAnimationCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if  (anticipacionAnimationEvent != null)
            {
                // The handler detaches itself first, so a further state exit does not run it
                // again.
                anticipacionAnimationEvent.OnStateExited -= OnAnimationCompleted;
            }

            if (anticipationInstance != null)
            {
                Destroy(anticipationInstance);
            }
        }

    }
}
