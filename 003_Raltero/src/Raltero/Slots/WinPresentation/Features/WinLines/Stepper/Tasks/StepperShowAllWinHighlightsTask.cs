/*
 * Highlights every winning tile at once. The coordinates of all win lines are merged without
 * duplicates and shown both as a tile animation and as one blinking background highlight. Execute
 * starts the tile presenter and the background stepper together. The task calls Complete only
 * after both report completion, which it tracks with two flags that CheckIfCompleted reads. A skip
 * from the win sequence model stops both presenters early, but completion still arrives only
 * through the same two callbacks, which then remove the event subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using FrameLib;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("StepperShowAllWinHighlights")]
    public class StepperShowAllWinHighlightsTask : AbstractTask
    {
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IBackgroundHighlightStepperExecutor _backgroundHighlightStepperExecutor;
        private readonly IWinDataProvider _winDataProvider;
        private readonly IWinSequenceModel _winSequenceModel;
        /// <summary>
        /// Tile count for each reel, indexed by reel. It is used to turn row positions into bit
        /// positions in the background highlight.
        /// </summary>
        private readonly List<int> _numberOfTilesPerReel;
        private readonly int _numberOfReels;

        public StepperShowAllWinHighlightsTask(
            ITileHighlightPresenter tileHighlightPresenter,
            IBackgroundHighlightStepperExecutor backgroundHighlightStepperExecutor,
            IWinDataProvider winDataProvider, 
            IWinSequenceModel winSequenceModel,
            [Inject(Id = "NumberOfTilesPerReel")] List<int> numberOfTilesPerReel,
            [Inject(Id = "NumberOfReels")] int NumberOfReels)
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _backgroundHighlightStepperExecutor = backgroundHighlightStepperExecutor;
            _winDataProvider = winDataProvider;
            _winSequenceModel = winSequenceModel;
            _numberOfTilesPerReel = numberOfTilesPerReel;
            _numberOfReels = NumberOfReels;

        }
        
        private bool _isTileHighlightCompleted;
        private bool _isBackgroundHighlightCompleted;

        public override void Execute()
        {
            // Distinct removes coordinates shared by several win lines, so a tile that lies on two
            // lines appears once in the array and is animated once.
            var coords = _winDataProvider.GetWinLines().SelectMany((WinLineVO winLine) => winLine.WinCoordinates).Distinct().ToArray();
            // All merged coordinates become a single binary win line, passed with the fixed symbol
            // id shown rather than the symbol of any one win line.
            var winlines = WinLinesStepperHelper.ConvertCoordsToBinaryWinLine(coords,
                _numberOfTilesPerReel, "NO_SYMBOL", _numberOfReels);
            TileHighlightConfigVO winTileHighlightVO = new TileHighlightConfigVO(coords, TileAnimation.WIN);
            BackgroundHighlightStepperVO winBackgroundHighlight = new BackgroundHighlightStepperVOBuilder()
                .withWinLines(winlines)
                .withBlink()
                .Build();

            // The flags are reset before either Start call because a presenter may report
            // completion synchronously inside Start. The tile presenter does so for an empty
            // coordinate list, and a reset placed afterwards would wipe out that report.
            _isTileHighlightCompleted = false;
            _isBackgroundHighlightCompleted = false;

            _tileHighlightPresenter.Start(winTileHighlightVO, OnCompleteTileHighlight);
            // Stop runs before the Completed subscription, so a completion raised while stopping
            // an earlier highlight does not reach this task's handler.
            _backgroundHighlightStepperExecutor.Stop();
            _backgroundHighlightStepperExecutor.Completed += OnCompleteBackgroundHighlight;
            _backgroundHighlightStepperExecutor.HighlightWinLine(winBackgroundHighlight);
            _winSequenceModel.SkipEvent += OnSkipWinSequence;
        }

        /// <summary>
        /// Only stops the presenters. The task finishes when their completion callbacks set both
        /// flags.
        /// </summary>
        private void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            _tileHighlightPresenter.Stop();
            _backgroundHighlightStepperExecutor.Stop();
        }

        private void OnCompleteTileHighlight()
        {
            _isTileHighlightCompleted = true;
            CheckIfCompleted();
        }

        private void OnCompleteBackgroundHighlight()
        {
            _isBackgroundHighlightCompleted = true;
            CheckIfCompleted();
        }

        private void CheckIfCompleted()
        {
            // Both parts must finish. Whichever callback arrives second removes the event handlers
            // and completes the task.
            if (_isTileHighlightCompleted && _isBackgroundHighlightCompleted)
            {
                _backgroundHighlightStepperExecutor.Completed -= OnCompleteBackgroundHighlight;
                _winSequenceModel.SkipEvent -= OnSkipWinSequence;
                Complete();
            }
        }
    }
}
