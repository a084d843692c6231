using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using System.Text.RegularExpressions;

namespace Raltero.Slots.GlobalValues.Conditions
{
	/// <summary>
	/// Compares a global string exactly or by regex; an unset ID is compared as the empty string.
	/// </summary>
	[SPKCondition("CheckGlobalStringValue", false, Description = "Checks if the value of the global string." +
		"'Compare with' value is used as regex pattern is 'Is Regex' is set to true." +
		"Otherwise it is compared against global value with simple '==' operator.")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Compare with", typeof(string), Index = 1)]
	[SPKParameter("Is regex", typeof(bool), Index = 2)]
	public class CheckGlobalStringValueCondition : ICondition
	{
		private string valueID;
		private string compareWith;
		private bool isRegex;

		private IGlobalValuesReader globalValuesReader;

		/// <summary>
		/// Creates condition that uses 'Compare with' value as regex string or compares it with
		/// a simple '==' operator is regex is not used
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="compareWith">Value to compare target value with</param>
		/// <param name="isRegex">Flag that determines if compareWith value should be used as a regex pattern or not</param>
		/// <param name="globalValuesReader">Global value reader</param>
		public CheckGlobalStringValueCondition(
			string valueID,
			string compareWith,
			bool isRegex,
			IGlobalValuesReader globalValuesReader)
		{
			this.valueID = valueID;
			this.compareWith = compareWith;
			this.isRegex = isRegex;
			this.globalValuesReader = globalValuesReader;
		}

		public bool isMet()
		{
			var value = globalValuesReader.GetString(valueID);
			// A new Regex is built on every check, and an invalid pattern throws here at check
			// time, not when the condition is created.
			return isRegex ? new Regex(compareWith).IsMatch(value) : value == compareWith;
		}
	}
}
