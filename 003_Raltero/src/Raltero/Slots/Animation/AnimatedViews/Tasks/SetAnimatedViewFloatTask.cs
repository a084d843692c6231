/*
 * Sequence task that sets one float parameter on a registered animated view. The name is hashed in
 * the constructor. Execute forwards the view ID, hash and value to the executor and completes
 * immediately, so the sequence does not wait for the animation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Animation.AnimatedViews.Tasks
{
	[SPKTask("SetAnimatedViewFloat", Description = "Sets float parameter on a animated view with specified ID")]
	[SPKParameter("View ID", typeof(string), Index = 0)]
	[SPKParameter("Parameter", typeof(string), Index = 1)]
	[SPKParameter("Value", typeof(float), Index = 2)]
	public class SetAnimatedViewFloatTask : AbstractTask
	{
		private string viewID;
		private int parameterHash;
		private float value;
		private IAnimatedViewsExecutor animatedViewsExecutor;

		public SetAnimatedViewFloatTask(string viewID, string parameter, float value, IAnimatedViewsExecutor animatedViewsExecutor)
		{		
			this.viewID = viewID;
			// The hash is computed once here, so Execute needs no string lookup.
			this.parameterHash = Animator.StringToHash(parameter);
			this.value = value;
			this.animatedViewsExecutor = animatedViewsExecutor;
		}

		public override void Execute()
		{
			animatedViewsExecutor.SetFloat (viewID, parameterHash, value);
			Complete();
		}
	}
}
