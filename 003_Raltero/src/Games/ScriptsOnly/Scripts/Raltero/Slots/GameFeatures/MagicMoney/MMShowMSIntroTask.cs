/*
 * Sequence task that activates the Magic Money win panel through the win presenter and completes
 * at once, without waiting for any panel animation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMShowMSIntroTask")]
    public class MMShowMSIntroTask : AbstractTask
    {
        private IMMWinPresneter _iMMWinPresneter;

        [Inject]
        public void Init(IMMWinPresneter iMMWinPresneter)
        {
            _iMMWinPresneter = iMMWinPresneter;
        }
        
        public override void Execute()
        {
            _iMMWinPresneter.ActivatePanel();
            Complete();
        }
    }
}
