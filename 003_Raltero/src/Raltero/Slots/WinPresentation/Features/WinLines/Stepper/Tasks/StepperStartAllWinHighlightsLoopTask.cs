/*
 * Starts the win highlight looper with a single entry that covers every winning tile at once, then
 * completes without waiting for the looper. Coordinates from all win lines are merged and made
 * unique. They are then converted into one binary winline under "NO_SYMBOL", and the entry is
 * built with the WIN tile animation and blinking. The loop keeps running until it is stopped
 * elsewhere, for example by StepperStopAllWinHighlightsLoopTask.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperStartAllWinHighlightsLoop")]
    public class StepperStartAllWinHighlightsLoopTask : AbstractTask
    {
        private readonly IWinHighlightStepperLooper _looper;
        private readonly IWinDataProvider _winDataProvider;
        private readonly List<int> _numberOfTilesPerReel;
        private readonly int _numberOfReels;

        public StepperStartAllWinHighlightsLoopTask(IWinHighlightStepperLooper looper, IWinDataProvider winDataProvider,
            [Inject(Id = "NumberOfTilesPerReel")] List<int> numberOfTilesPerReel,
            [Inject(Id = "NumberOfReels")] int numberOfReels)
        {
            _looper = looper;
            _winDataProvider = winDataProvider;
            _numberOfTilesPerReel = numberOfTilesPerReel;
            _numberOfReels = numberOfReels;
        }

        public override void Execute()
        {
            var winHighlightStepperLooperVoBuilder = new WinHighlightStepperLooperVOBuilder();
            var winHighlightStepperLooperVos = new List<WinHighlightStepperLooperVO>();
            // Distinct keeps one copy of a coordinate shared by several lines, so each tile is
            // animated and highlighted once.
            var combinedCoords = _winDataProvider.GetWinLines().SelectMany((winLine) => winLine.WinCoordinates).Distinct()
                .ToArray();
            var binaryWinLines = WinLinesStepperHelper.ConvertCoordsToBinaryWinLine(combinedCoords,
                _numberOfTilesPerReel,
                "NO_SYMBOL", _numberOfReels);

            var currentWinHighlight = winHighlightStepperLooperVoBuilder.withWinCoords(combinedCoords)
                .withTileAnimation(TileAnimation.WIN).withBinaryWinLines(binaryWinLines).withBlink().Build();
            // The list holds exactly one entry, so every pass of the looper shows the same
            // all-wins highlight.
            winHighlightStepperLooperVos.Add(currentWinHighlight);

            _looper.Start(winHighlightStepperLooperVos);

            Complete();
        }
    }
}
