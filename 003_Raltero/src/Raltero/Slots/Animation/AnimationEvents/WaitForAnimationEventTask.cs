/*
 * Sequence task that finishes when a named animation event arrives. Execute subscribes this task's
 * Complete to the shared model under its name, and the listener's notification then completes the
 * task.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Animation.AnimationEvents
{
	[SPKTask("WaitForAnimationEvent", Description = "Waits for an animation event. Animation event need to be defined in timeline animations by calling NotifyAnimationEvent. You need to add the MonoBehaviour GenericAnimationEventListener to the game object that contains the Animator")]
	[SPKParameter("Name", typeof(string))]
	public class WaitForAnimationEventTask : AbstractTask
	{
		private readonly string _name;
		private readonly IGenericAnimationEventModel _genericAnimationEventModel;

		public WaitForAnimationEventTask(IGenericAnimationEventModel genericAnimationEventModel, string name)
		{
			_name = name;
			_genericAnimationEventModel = genericAnimationEventModel;
		}

		public override void Execute()
		{
			// A later subscription under the same name replaces this one. If the event fires
			// before Execute subscribes, the model throws.
			_genericAnimationEventModel.SubscribeToAnimationEvent(_name, Complete);
		}
	}
}
