/*
 * Reads the respins total win from the current spin result and starts the win presenter with it.
 * The task finishes only when the presenter invokes the Complete callback.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMShowWinTask")]
    public class MMShowWinTask : AbstractTask
    {
        private IMMWinPresneter _iMMWinPresneter;
        private ISpinDataProvider _spinDataProvider;
      
        [Inject]
        public void Init(IMMWinPresneter iMMWinPresneter, ISpinDataProvider spinDataProvider)
        {
            _iMMWinPresneter = iMMWinPresneter;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            long totalWin;
            
            // Throws if "respinsTotalWin" is missing or its text is not an integer, which leaves
            // the task uncompleted.
            totalWin = long.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respinsTotalWin"].ToString());


            // Complete is passed as the callback, so the sequence stays on this task until the
            // view fires it.
            _iMMWinPresneter.Start(totalWin,Complete);
        }
    }
}
