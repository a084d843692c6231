using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.GlobalValues.Tasks
{
    /// <summary>
    /// Writes a random float between Min and Max into the global store.
    /// </summary>
    [SPKTask("RandomizeGlobalFloatValue", Description = "Sets global value with specified ID to a random value from defined range (inclusive).")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Min value", typeof(float), Index = 1)]
	[SPKParameter("Max value", typeof(float), Index = 2)]
	public class RandomizeGlobalFloatValueTask : AbstractTask
	{
		private string valueID;
		private float minValue;
		private float maxValue;
		private IGlobalValuesWriter globalValuesWriter;

		/// <summary>
		/// Creates task that applies random value to a target global value
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="minValue">Min value (inclusive)</param>
		/// <param name="maxValue">Max value (inclusive)</param>
		/// <param name="globalValuesWriter">Global value writer</param>
		public RandomizeGlobalFloatValueTask(
			string valueID,
			float minValue,
			float maxValue,
			IGlobalValuesWriter globalValuesWriter)
		{
			this.valueID = valueID;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.globalValuesWriter = globalValuesWriter;
		}

		public override void Execute()
		{
			// The float overload of Random.Range includes both ends, so no adjustment is needed
			// here.
			var val = Random.Range(minValue, maxValue);
			this.globalValuesWriter.SetFloat(valueID, val);

			Complete();
		}
	}
}
