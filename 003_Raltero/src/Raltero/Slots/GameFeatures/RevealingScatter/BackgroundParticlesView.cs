/*
 * Drives a particle background through its Animator and reports two moments to listeners. Play
 * sets the start trigger and raises Idling once, when the idle state behaviour reports that its
 * state was entered. FadeOut sets the end trigger and, when the fade state behaviour reports that
 * its state was exited, destroys the GameObject and raises Destroyed. Each handler unsubscribes
 * itself, so each call fires its event at most once. The nested Factory builds instances through
 * Zenject.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.WinPresentation.Features.SpineFeatures;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class BackgroundParticlesView : MonoBehaviour
	{
		public event Action Idling;
		public event Action Destroyed;

		public void Play()
		{
			// The handler is attached before the trigger is set, so it is already in place when
			// the animator enters the idle state.
			GetComponent<Animator>().GetBehaviour<SpineAnimatorEventIdle>().OnStateEntered += OnIdleStarted;
			GetComponent<Animator>().SetTrigger("StartBonusScatter");
		}

		private void OnIdleStarted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			GetComponent<Animator>().GetBehaviour<SpineAnimatorEventIdle>().OnStateEntered -= OnIdleStarted;
			Idling?.Invoke();
		}

		public void FadeOut()
		{
			GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>().OnStateExited += OnFadeOutCompleted;
			GetComponent<Animator>().SetTrigger("EndBonusScatter");
		}

		private void OnFadeOutCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>().OnStateExited -= OnFadeOutCompleted;
			// Unity defers Destroy to the end of the frame, so Destroyed can still be raised to
			// subscribers on the next line.
			Destroy(this.gameObject);
			Destroyed?.Invoke();
		}

		private void OnDestroy()
		{
			// Clearing both events drops every subscriber reference once the object is gone.
			Idling = null;
			Destroyed = null;
		}
		
		public class Factory : IFactory<BackgroundParticlesView>
		{
			[Inject] IInstantiator instantiator;
			private GameObject prefab;

			public Factory(GameObject prefab)
			{
				this.prefab = prefab;
			}

			public BackgroundParticlesView Create()
			{
				// Zenject instantiates the prefab, then adds and injects a new
				// BackgroundParticlesView component on the created object.
				return instantiator.InstantiateComponent<BackgroundParticlesView>(instantiator.InstantiatePrefab(prefab));
			}
		}
	}

}
