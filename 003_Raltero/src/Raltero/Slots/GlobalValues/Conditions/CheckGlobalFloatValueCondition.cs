using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using UnityEngine;

namespace Raltero.Slots.GlobalValues.Conditions
{
	/// <summary>
	/// Inclusive range check on a global float, with an unset ID read as 0.
	/// </summary>
	[SPKCondition("CheckGlobalFloatValue", false, Description = "Checks if the value of the global float is inside specified range (inclusive)")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
    [SPKParameter("Min value", typeof(float), Index = 1)]
    [SPKParameter("Max value", typeof(float), Index = 2)]
	public class CheckGlobalFloatValueCondition : ICondition
	{
		private string valueID;
		private float minValue;
		private float maxValue;

		private IGlobalValuesReader globalValuesReader;

		/// <summary>
		/// Creates condition that returns true when target global value is inside a defined range (inclusive)
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="minValue">Min value (inclusive)</param>
		/// <param name="maxValue">Max value (inclusive)</param>
		/// <param name="globalValuesReader">Global value reader</param>
		public CheckGlobalFloatValueCondition(
			string valueID,
			float minValue,
			float maxValue,
			IGlobalValuesReader globalValuesReader)
		{
			this.valueID = valueID;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.globalValuesReader = globalValuesReader;
		}

		public bool isMet()
		{
			var value = globalValuesReader.GetFloat(valueID);
			// Approximately also lets values within float rounding of a bound count as inside,
			// e.g. 0.1f+0.2f against a Max of 0.3f.
			return (value >= minValue || Mathf.Approximately(value, minValue)) && (value <= maxValue || Mathf.Approximately(value, maxValue));
		}
	}
}
