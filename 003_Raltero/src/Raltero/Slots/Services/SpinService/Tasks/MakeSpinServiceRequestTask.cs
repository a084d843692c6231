/*
 * Sequence task that asks the spin service for a spin at the current bet, then completes without
 * waiting for the result.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Services.SpinService.Tasks
{
    [SPKTask("MakeSpinServiceRequest")]
    public class MakeSpinServiceRequestTask : AbstractTask
    {
        private ISpinService spinService;
        private IBetModel betsModel;

        [Inject]
        public void Init(ISpinService spinService, IBetModel betModel)
        {
            this.spinService = spinService;
            this.betsModel = betModel;
        }

        public override void Execute()
        {
            // Coin value and base bet are read from the bet model when the task executes, not at
            // injection.
            spinService.RequestSpin(betsModel.CurrentCoinValue, betsModel.CurrentBaseBet, -1);
            Complete();
        }
    }
}
