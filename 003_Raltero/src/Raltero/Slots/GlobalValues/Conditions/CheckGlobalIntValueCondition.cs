using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using UnityEngine;

namespace Raltero.Slots.GlobalValues.Conditions
{
	/// <summary>
	/// Inclusive integer range check; an unset ID reads as 0, so it passes whenever the range
	/// includes 0.
	/// </summary>
	[SPKCondition("CheckGlobalIntValue", false, Description = "Checks if the value of the global int is inside specified range (inclusive)")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
    [SPKParameter("Min value", typeof(int), Index = 1)]
    [SPKParameter("Max value", typeof(int), Index = 2)]
	public class CheckGlobalIntValueCondition : ICondition
	{
		private string valueID;
		private int minValue;
		private int maxValue;

		private IGlobalValuesReader globalValuesReader;

		/// <summary>
		/// Creates condition that returns true when target global value is inside a defined range (inclusive)
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="minValue">Min value (inclusive)</param>
		/// <param name="maxValue">Max value (inclusive)</param>
		/// <param name="globalValuesReader">Global value reader</param>
		public CheckGlobalIntValueCondition(
			string valueID,
			int minValue,
			int maxValue,
			IGlobalValuesReader globalValuesReader)
		{
			this.valueID = valueID;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.globalValuesReader = globalValuesReader;
		}

		public bool isMet()
		{
			var value = globalValuesReader.GetInt(valueID);
			// If Min is greater than Max, no value can satisfy both tests.
			return value >= minValue && value <= maxValue;
		}
	}
}
