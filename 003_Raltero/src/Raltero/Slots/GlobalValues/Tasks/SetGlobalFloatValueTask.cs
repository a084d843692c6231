using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GlobalValues.Tasks
{
    /// <summary>
    /// Writes a fixed float into the global store and completes at once.
    /// </summary>
    [SPKTask("SetGlobalFloatValue", Description = "Sets the value of the global float parameter")]
	[SPKParameter("Value ID", typeof(string), Index = 0)]
	[SPKParameter("Value", typeof(float), Index = 1)]
	public class SetGlobalFloatValueTask : AbstractTask
	{
		private string valueID;
		private float value;
		private IGlobalValuesWriter globalValuesWriter;

		/// <summary>
		/// Creates task that applies specified value to a target global value
		/// </summary>
		/// <param name="valueID">Target value ID</param>
		/// <param name="value">Desired value</param>
		/// <param name="globalValuesWriter">Global value writer</param>
		public SetGlobalFloatValueTask(string valueID, float value, IGlobalValuesWriter globalValuesWriter)
		{
			this.valueID = valueID;
			this.value = value;
			this.globalValuesWriter = globalValuesWriter;
		}

		public override void Execute()
		{
			this.globalValuesWriter.SetFloat(valueID, value);
			Complete();
		}
	}
}
