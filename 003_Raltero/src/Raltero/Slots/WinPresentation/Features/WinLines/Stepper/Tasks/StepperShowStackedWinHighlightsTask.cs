/*
 * Shows one steady, non-blinking background highlight that covers all win lines together, then
 * completes without waiting. The coordinates of every win line are flattened into one array and
 * converted into a single binary winline under the placeholder symbol "NO_SYMBOL". The executor is
 * the presenter, which passes the request on to BackgroundHighlightStepperView. The highlight
 * stays on until StepperStopStackedWinHighlightsTask calls the executor's Stop.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperShowStackedWinHighlights")]
    public class StepperShowStackedWinHighlightsTask : AbstractTask
    {
        private readonly IWinDataProvider _winDataProvider;
        private readonly List<int> _numberOfTilesPerReel;
        private readonly IBackgroundHighlightStepperExecutor _executor;
        private readonly int _numberOfReels;

        /// <summary>
        /// The reel layout comes from Zenject bindings with the ids "NumberOfTilesPerReel" and
        /// "NumberOfReels", and it is passed unchanged to the conversion helper.
        /// </summary>
        public StepperShowStackedWinHighlightsTask(
            IBackgroundHighlightStepperExecutor executor,
            IWinDataProvider winDataProvider,
            [Inject(Id = "NumberOfTilesPerReel")] List<int> numberOfTilesPerReel,
            [Inject(Id = "NumberOfReels")] int NumberOfReels)
        {
            _winDataProvider = winDataProvider;
            _numberOfTilesPerReel = numberOfTilesPerReel;
            _executor = executor;
            _numberOfReels = NumberOfReels;
        }

        public override void Execute()
        {
            // No Distinct here, so a coordinate shared by several lines appears once for each of
            // those lines in the array.
            var combinedCoords = _winDataProvider.GetWinLines().SelectMany((winLine) => winLine.WinCoordinates).ToArray();

            var binaryWinLines = WinLinesStepperHelper.ConvertCoordsToBinaryWinLine(combinedCoords,
                _numberOfTilesPerReel, "NO_SYMBOL", _numberOfReels);

            // withBlink is not called, so ShouldBlink is false and the view fires its steady "on"
            // trigger rather than the blink trigger.
            var backgroundHighlightStepperVoBuilder = new BackgroundHighlightStepperVOBuilder();
            var backgroundHighlightStepperVo =
                backgroundHighlightStepperVoBuilder.withWinLines(binaryWinLines).Build();
            
            _executor.HighlightWinLine(backgroundHighlightStepperVo);
            
            Complete();
        }
    }
}
