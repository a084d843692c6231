/*
 * Relays animation events to the shared model. An animation event on this object's clips calls
 * NotifyAnimationEvent with a name, and that name is forwarded unchanged.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Animation.AnimationEvents
{
	public class GenericAnimationEventListener : MonoBehaviour
	{
		private IGenericAnimationEventModel _genericAnimationEventModel;

		[Inject]
		public void Init(IGenericAnimationEventModel genericAnimationEventModel)
		{
			_genericAnimationEventModel = genericAnimationEventModel;
		}

		public void NotifyAnimationEvent(string name)
		{
			_genericAnimationEventModel.NotifyAnimationEvent(name);
		}
	}
}
