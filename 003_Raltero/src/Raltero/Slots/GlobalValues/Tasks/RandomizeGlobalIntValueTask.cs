using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.GlobalValues.Tasks
{
    /// <summary>
    /// Writes a random int between Min and Max, both included, into the global store.
    /// </summary>
    [SPKTask("RandomizeGlobalIntValue", Description = "Sets global value with specified ID to a random value from defined range (inclusive).")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Min value", typeof(int), Index = 1)]
	[SPKParameter("Max value", typeof(int), Index = 2)]
	public class RandomizeGlobalIntValueTask : AbstractTask
	{
		private string valueID;
		private int minValue;
		private int maxValue;
		private IGlobalValuesWriter globalValuesWriter;

		/// <summary>
		/// Creates task that applies random value to a target global value
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="minValue">Min value (inclusive)</param>
		/// <param name="maxValue">Max value (inclusive)</param>
		/// <param name="globalValuesWriter">Global value writer</param>
		public RandomizeGlobalIntValueTask(
			string valueID,
			int minValue,
			int maxValue,
			IGlobalValuesWriter globalValuesWriter)
		{
			this.valueID = valueID;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.globalValuesWriter = globalValuesWriter;
		}

		public override void Execute()
		{
			// The int overload of Random.Range excludes the upper bound, so 1 is added: Min 1 and
			// Max 3 yields 1, 2 or 3.
			var val = Random.Range(minValue, maxValue + 1);
			this.globalValuesWriter.SetInt(valueID, val);

			Complete();
		}
	}
}
