using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GlobalValues.Tasks
{
    /// <summary>
    /// Writes a fixed int into the global store and completes at once, overwriting any earlier
    /// value with that ID.
    /// </summary>
    [SPKTask( "SetGlobalIntValue", Description = "Sets the value of the global integer parameter" )]
    [SPKParameter( "Value ID", typeof( string ), Index = 0 )]
    [SPKParameter( "Value", typeof( int ), Index = 1 )]
    public class SetGlobalIntValueTask : AbstractTask
    {
        private string valueID;
        private int value;
        private IGlobalValuesWriter globalValuesWriter;

        /// <summary>
        /// Creates task that applies specified value to a target global value
        /// </summary>
        /// <param name="valueID">Target value ID</param>
        /// <param name="value">Desired value</param>
        /// <param name="globalValuesWriter">Global value writer</param>
        public SetGlobalIntValueTask( string valueID, int value, IGlobalValuesWriter globalValuesWriter )
        {
            this.valueID = valueID;
            this.value = value;
            this.globalValuesWriter = globalValuesWriter;
        }

        public override void Execute()
        {
            this.globalValuesWriter.SetInt( valueID, value );
            Complete();
        }
    }
}
