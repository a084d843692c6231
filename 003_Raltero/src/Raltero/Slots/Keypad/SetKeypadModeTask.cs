/*
 * Sequence task that passes its Mode string to the global keypad executor and completes right
 * away, inside the same Execute call.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Keypad
{
    [SPKTask("SetKeypadMode")]
    [SPKParameter("Mode", typeof(string))]
    public class SetKeypadModeTask : AbstractTask
    {
        public string Mode { get; private set; }
        
        private IGlobalKeypadExecutor _globalKeypadExecutor;

        /// <summary>
        /// This is injected after construction, so Init has to run before Execute.
        /// </summary>
        [Inject]
        public void Init(IGlobalKeypadExecutor globalKeypadExecutor)
        {
            _globalKeypadExecutor = globalKeypadExecutor;
        }

        public SetKeypadModeTask(string mode)
        {
            Mode = mode;
        }
        

        public override void Execute()
        {
            _globalKeypadExecutor.SetMode(Mode);
            Complete();
        }
    }
}
