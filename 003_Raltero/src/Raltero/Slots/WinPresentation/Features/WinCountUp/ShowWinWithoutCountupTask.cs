/*
 * Puts the full total win from the win data provider straight into the count-up model and
 * completes at once, so the shown amount jumps to the final value with no count-up.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    public class ShowWinWithoutCountupTask : AbstractTask
    {
        private IWinCountUpModel winCountupModel;
        private IWinDataProvider winData;

        [Inject]
        public void Init(IWinCountUpModel winCountupModel,
            IWinDataProvider winData)
        {
            this.winCountupModel = winCountupModel;
            this.winData = winData;
        }

        public override void Execute()
        {
            // Whatever TotalWin holds at this moment is copied into the model; later changes to
            // the provider are not followed.
            winCountupModel.CurrentCountUpWinAmount = winData.TotalWin;
            Complete();
        }
    }
}
