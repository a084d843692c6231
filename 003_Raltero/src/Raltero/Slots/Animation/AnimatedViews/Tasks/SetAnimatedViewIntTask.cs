/*
 * Sequence task that sets one int parameter on a registered animated view. The parameter name is
 * turned into an Animator hash at construction. Execute passes the view ID, hash and value to the
 * executor and completes straight away, without waiting for any animation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Animation.AnimatedViews.Tasks
{
	[SPKTask("SetAnimatedViewInt", Description = "Sets int parameter on a animated view with specified ID")]
	[SPKParameter("View ID", typeof(string), Index = 0)]
	[SPKParameter("Parameter", typeof(string), Index = 1)]
	[SPKParameter("Value", typeof(int), Index = 2)]
	public class SetAnimatedViewIntTask : AbstractTask
	{
		private string viewID;
		private int parameterHash;
		private int value;
		private IAnimatedViewsExecutor animatedViewsExecutor;

		public SetAnimatedViewIntTask(string viewID, string parameter, int value, IAnimatedViewsExecutor animatedViewsExecutor)
		{		
			this.viewID = viewID;
			// Hashing once here keeps the string lookup out of Execute.
			this.parameterHash = Animator.StringToHash(parameter);
			this.value = value;
			this.animatedViewsExecutor = animatedViewsExecutor;
		}

		public override void Execute()
		{
			animatedViewsExecutor.SetInt (viewID, parameterHash, value);
			Complete();
		}
	}
}
