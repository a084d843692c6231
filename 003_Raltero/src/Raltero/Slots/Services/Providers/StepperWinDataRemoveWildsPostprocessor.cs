/*
 * Post-processes win lines by handing them to WinLinesStepperHelper together with the configured
 * wild symbol names and the spin data provider. RemoveWildsPostProcess takes and returns a
 * WinLineVO array, the same shape as WinDataProvider's default postprocess, so it fits that slot.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;

namespace Raltero.Slots.Services.Providers
{
    public class StepperWinDataRemoveWildsPostprocessor
    {
        private readonly StepperWildsConfiguration _config;
        private readonly ISpinDataProvider _spinDataProvider;

        public StepperWinDataRemoveWildsPostprocessor(StepperWildsConfiguration config, ISpinDataProvider spinData)
        {
            _config = config;
            _spinDataProvider = spinData;
        }

        public WinLineVO[] RemoveWildsPostProcess(WinLineVO[] winLineVos)
        {
            var wildSymbolNames = _config.WildSymbols;
            return WinLinesStepperHelper.RemoveCoordsThatAreNotWildIfWildWinline(winLineVos, wildSymbolNames, _spinDataProvider);
        }
    }
}
