/*
 * Shows a five-of-a-kind prefab when the presentation model requests it, then reports completion
 * back to the model. It listens for requests only while it is both injected and enabled; two flags
 * track this because Init and OnEnable can arrive in either order. On a request it can show the
 * dark overlay, then instantiates the prefab under this object and fires its trigger. The exit of
 * the MechanimAnimationEvent state tears the instance down, hides the overlay and notifies the
 * model. A missing prefab, animator or behaviour makes it report completion straight away.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
	public class FiveOAKView : MonoBehaviour
	{
		[SerializeField] private GameObject fiveOfAKindPrefab;
		[SerializeField] private bool shouldShowDarkOverlay;
		[SerializeField] private MaskableDarkOverlayView darkOverlay;

		private IInstantiator instantiator;
		private IFiveOakPresentationModel presentationModel;
		private GameObject fiveOfAKindGameObject;
		private bool initialised;
		private bool active;

		[Inject]
		public void Init(IInstantiator instantiator, IFiveOakPresentationModel fiveOakPresentationModel)
		{
			presentationModel = fiveOakPresentationModel;
			this.instantiator = instantiator;
			initialised = true;
			SetUpEventHandlersIfReady();
		}
		
		private void OnEnable()
		{
			active = true;
			SetUpEventHandlersIfReady();
		}

		/// <summary>
		/// Disabling unsubscribes and destroys any running instance; NotifyAnimationCompleted is
		/// not called in that case.
		/// </summary>
		private void OnDisable()
		{
			active = false;
			if (initialised)
			{
				presentationModel.AnimationRequested -= OnAnimationRequested;
			}

			if (fiveOfAKindGameObject != null)
			{
				DestroyFiveOfAKind();
			}
		}
		
		private void SetUpEventHandlersIfReady()
		{
			if (initialised && active)
			{
				presentationModel.AnimationRequested += OnAnimationRequested;
			}
		}
		
		/// <summary>
		/// Hides the overlay only under the same condition that showed it.
		/// </summary>
		public void OnAnimationCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			DestroyFiveOfAKind();
			if (darkOverlay != null && shouldShowDarkOverlay)
			{
				darkOverlay.Hide();
			}
			presentationModel.NotifyAnimationCompleted();
		}

		public void OnAnimationRequested()
		{
			if (darkOverlay != null && shouldShowDarkOverlay)
			{
				darkOverlay.Show();
			}
			StartFiveOfAKind();
		}

		private void StartFiveOfAKind()
		{
			// With no prefab the model is notified at once, so the request still ends.
			if (fiveOfAKindPrefab == null)
			{
				presentationModel.NotifyAnimationCompleted();
				return;
			}
			
			fiveOfAKindGameObject = instantiator.InstantiatePrefab(fiveOfAKindPrefab);
			fiveOfAKindGameObject.transform.parent = transform;
			var animator = fiveOfAKindGameObject.GetComponent<Animator>();
			MechanimAnimationEvent event5oakAnimationEvent = null;
			if (animator != null)
			{
				event5oakAnimationEvent = animator.GetBehaviour<MechanimAnimationEvent>();
			}

			// Completion depends on the state exit, so both the animator and its
			// MechanimAnimationEvent are needed. Otherwise the instance is discarded and
			// completion is reported immediately.
			if (animator != null && event5oakAnimationEvent != null)
			{
				animator.SetTrigger("Trigger5oak");
				event5oakAnimationEvent.OnStateExited += OnAnimationCompleted;
			}
			else
			{
				Destroy(fiveOfAKindGameObject);
				fiveOfAKindGameObject = null;
				presentationModel.NotifyAnimationCompleted();
			}
		}

		/// <summary>
		/// Requires fiveOfAKindGameObject to be non-null. It unsubscribes from the behaviour before
		/// destroying, so the removed instance cannot call back.
		/// </summary>
		private void DestroyFiveOfAKind()
		{
			var animator = fiveOfAKindGameObject.GetComponent<Animator>();
			if (animator != null)
			{
				MechanimAnimationEvent event5oakAnimationEvent = animator.GetBehaviour<MechanimAnimationEvent>();
				if (event5oakAnimationEvent != null)
				{
					event5oakAnimationEvent.OnStateExited -= OnAnimationCompleted;
				}
			}

			Destroy(fiveOfAKindGameObject);
			fiveOfAKindGameObject = null;
		}
	}
}
