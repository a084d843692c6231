/*
 * Sequence task that fires one trigger on a registered animated view. The trigger name is hashed
 * at construction, and Execute passes it to the executor and completes immediately. Triggers are
 * not skipped for the Toaster view the way the other parameter types are.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Animation.AnimatedViews.Tasks
{
	[SPKTask("SetAnimatedViewTrigger", Description = "Sets specified trigger on the animated view with specified ID.")]
	[SPKParameter("View ID", typeof(string), Index = 0)]
	[SPKParameter("Trigger", typeof(string), Index = 1)]
	public class SetAnimatedViewTriggerTask : AbstractTask
	{
		private string viewID;
		private int triggerHash;
		private IAnimatedViewsExecutor animatedViewsExecutor;

		public SetAnimatedViewTriggerTask(string viewID, string trigger, IAnimatedViewsExecutor animatedViewsExecutor)
		{		
			this.viewID = viewID;
			this.triggerHash = Animator.StringToHash(trigger);
			this.animatedViewsExecutor = animatedViewsExecutor;
		}

		public override void Execute()
		{
			animatedViewsExecutor.SetTrigger (viewID, triggerHash);
			Complete();
		}
	}
}
