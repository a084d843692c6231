using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GlobalValues.Tasks
{
    /// <summary>
    /// Writes a fixed string into the global store and completes at once; the description still
    /// says "float".
    /// </summary>
    [SPKTask("SetGlobalStringValue", Description = "Sets the value of the global float parameter"), SPKParameter("Value ID", typeof(string), Index = 0), SPKParameter("Value", typeof(string), Index = 1)]
	public class SetGlobalStringValueTask : AbstractTask
	{
		private string valueID;
		private string value;
		private IGlobalValuesWriter globalValuesWriter;

		/// <summary>
		/// Creates task that applies specified value to a target global value
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="value">Desired value</param>
		/// <param name="globalValuesWriter">Global value writer</param>
		public SetGlobalStringValueTask(string valueID, string value, IGlobalValuesWriter globalValuesWriter)
		{
			this.valueID = valueID;
			this.value = value;
			this.globalValuesWriter = globalValuesWriter;
		}

		public override void Execute()
		{
			this.globalValuesWriter.SetString(valueID, value);
			Complete();
		}
	}
}
