/*
 * Sequence task that sets one bool parameter on a registered animated view. The parameter name is
 * hashed once at construction. Execute hands the view ID, hash and value to the executor, then
 * completes at once without waiting for any animation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Animation.AnimatedViews.Tasks
{
	[SPKTask("SetAnimatedViewBool", Description = "Sets boolean parameter on a animated view with specified ID")]
	[SPKParameter("View ID", typeof(string), Index = 0)]
	[SPKParameter("Parameter", typeof(string), Index = 1)]
	[SPKParameter("Value", typeof(bool), Index = 2)]
	public class SetAnimatedViewBoolTask : AbstractTask
	{
		private string viewID;
		private int parameterHash;
		private bool value;
		private IAnimatedViewsExecutor animatedViewsExecutor;

		public SetAnimatedViewBoolTask(string viewID, string parameter,  bool value, IAnimatedViewsExecutor animatedViewsExecutor)
		{		
			this.viewID = viewID;
			// Hashing here spares each Execute a string lookup.
			this.parameterHash = Animator.StringToHash(parameter);
			this.value = value;
			this.animatedViewsExecutor = animatedViewsExecutor;
		}

		public override void Execute()
		{
			animatedViewsExecutor.SetBool (viewID, parameterHash, value);
			Complete();
		}
	}
}
