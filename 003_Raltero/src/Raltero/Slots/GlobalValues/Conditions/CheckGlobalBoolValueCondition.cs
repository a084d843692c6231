using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GlobalValues.Conditions
{
	/// <summary>
	/// True only when the bool is set and true; an unset ID reads as false.
	/// </summary>
	[SPKCondition("CheckGlobalBoolValue", false, Description = "Checks if the value of the global bool value is true")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	public class CheckGlobalBoolValueCondition : ICondition
	{
		private string valueID;
		private IGlobalValuesReader globalValuesReader;

		/// <summary>
		/// Creates condition that checks value of a target bool from IGlobalValuesReader
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="globalValuesReader">Global value reader</param>
		public CheckGlobalBoolValueCondition(string valueID, IGlobalValuesReader globalValuesReader)
		{
			this.valueID = valueID;
			this.globalValuesReader = globalValuesReader;
		}

		public bool isMet()
		{
			return globalValuesReader.GetBool(valueID);
		}
	}
}
