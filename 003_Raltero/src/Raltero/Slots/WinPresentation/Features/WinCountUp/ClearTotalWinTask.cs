/*
 * Sets the shared win count-up model's current amount back to zero and completes at once; the
 * model comes in through Zenject method injection before Execute runs.
 */
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    public class ClearTotalWinTask : AbstractTask
    {
        private IWinCountUpModel winCountupModel;

        public override void Execute()
        {
            winCountupModel.CurrentCountUpWinAmount = 0;
            Complete();
        }

        [Inject]
        public void Initialize(IWinCountUpModel winCountupModel)
        {
            this.winCountupModel = winCountupModel;
        }
    }
}
