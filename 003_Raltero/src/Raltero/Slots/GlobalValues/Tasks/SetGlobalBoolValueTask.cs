using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GlobalValues.Tasks
{
    /// <summary>
    /// Writes a fixed bool into the global store and completes at once.
    /// </summary>
    [SPKTask("SetGlobalBoolValue", Description = "Sets the value of the global boolean parameter")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Value", typeof(bool), Index = 1)]
	public class SetGlobalBoolValueTask : AbstractTask
	{
		private string valueID;
		private bool value;

		private IGlobalValuesWriter globalValuesWriter;

		/// <summary>
		/// Creates task that applies specified value to a target global value
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="value">Desired value</param>
		/// <param name="globalValuesWriter">Global value writer</param>
		public SetGlobalBoolValueTask(string valueID, bool value, IGlobalValuesWriter globalValuesWriter)
		{
			this.valueID = valueID;
			this.value = value;
			this.globalValuesWriter = globalValuesWriter;
		}

		public override void Execute()
		{
			this.globalValuesWriter.SetBool(valueID, value);
			Complete();
		}
	}
}
