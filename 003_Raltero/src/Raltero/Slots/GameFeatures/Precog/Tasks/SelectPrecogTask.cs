/*
 * Sequence task that draws two random rolls and asks the precog model for a selection, passing the
 * overrider's value as an override. When the chosen precog has an animation entry, its parameter
 * value goes to the stepper reels. The task completes synchronously whether or not anything was
 * selected.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameFeatures.Precog.Installer;
using Raltero.Slots.GameFeatures.Precog.Model;
using Raltero.Slots.Reels.Stepper;
using Raltero.Slots.Sequences;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Raltero.Slots.GameFeatures.Precog.Tasks
{
	[SPKTask("SelectPrecog")]
	public class SelectPrecogTask : AbstractTask
	{
		private IPrecogModel _precogModel;
		private PrecogAnimationConfiguration _precogAnimationConfiguration;
		private IReelsContainerStepperExecutor _reelsContainerStepperExecutor;
		private PrecogOverrider _precogOverrider;

		public SelectPrecogTask(IPrecogModel precogModel, PrecogAnimationConfiguration precogAnimationConfiguration,
			IReelsContainerStepperExecutor reelsContainerStepperExecutor, PrecogOverrider precogOverrider)
		{
			_precogModel = precogModel;
			_precogAnimationConfiguration = precogAnimationConfiguration;
			_reelsContainerStepperExecutor = reelsContainerStepperExecutor;
			_precogOverrider = precogOverrider;
		}

		public override void Execute()
		{
			// Reseeds Unity's random generator from the current millisecond, a value from 0 to
			// 999, before drawing.
			Random.seed = DateTime.Now.Millisecond;
			// The first value is the win-type roll and the second is the precog roll; each lies
			// between 0 and 1 inclusive.
			var selectedPrecog = _precogModel.SelectPrecog(Random.value, Random.value, _precogOverrider.Invoke());
			if (selectedPrecog != null && _precogAnimationConfiguration.Map.ContainsKey(selectedPrecog))
			{
				var animationValues = _precogAnimationConfiguration.Map[selectedPrecog];
				_reelsContainerStepperExecutor.SetReelsPrecog(animationValues.parameterValue, false);
			}
			
			Complete();
		}
	}
}
