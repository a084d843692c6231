/*
 * Plays the buffalo stampede on this object's Animator when the presentation model requests it.
 * Each request subscribes OnComplete to every BuffaloEndedAnimEvent behaviour, then sets the
 * buffalo count and fires the trigger. The first state exit notifies the model and removes those
 * subscriptions, so one request yields one completion.
 */
using Raltero.Slots.Animation;
using UnityEngine;
using Zenject;

namespace Buffalo
{
	public class BuffaloStampedeView : MonoBehaviour
	{
        private static string NumberOfBuffalos = "NumberOfBuffalos";
        private static string TriggerBuffalo = "TriggerBuffalo";
		
        private IBuffaloStampedePM _pm;
		
		[Inject]
		public void Init(IBuffaloStampedePM pm)
		{
			_pm = pm;
			_pm.StampedeRequested += OnStampedeRequested;
		}

		private void OnComplete (Animator animator, AnimatorStateInfo stateinfo, int layerindex)
		{
			_pm.NotifyComplete();
			var animEvents = GetComponent<Animator>().GetBehaviours<BuffaloEndedAnimEvent>();
			foreach (var buffaloEndedAnimEvent in animEvents)
			{
				buffaloEndedAnimEvent.OnStateExited -= OnComplete;
			}
		}

		private void OnStampedeRequested(int count)
		{
			var animEvents = GetComponent<Animator>().GetBehaviours<BuffaloEndedAnimEvent>();
			foreach (var buffaloEndedAnimEvent in animEvents)
			{
				buffaloEndedAnimEvent.OnStateExited += OnComplete;
			}

			GetComponent<Animator>().SetFloat(NumberOfBuffalos, count);
			GetComponent<Animator>().SetTrigger(TriggerBuffalo);
		}

		private void OnDestroy()
		{
			_pm.StampedeRequested -= OnStampedeRequested;
		}

		public void NotifyStampedeFinished()
		{
			
		}
	}
}
