/*
 * Sequence task that plays the win animation on every winning tile, adding scatter buck positions
 * when a Scatter Bucks model is bound, and completes when the tile highlight presenter calls back.
 * If a skip is already in progress, it completes at once; otherwise it listens to SkipEvent while
 * the highlight runs. Every completion path unsubscribes from SkipEvent and hides the payline
 * highlights before calling Complete.
 */
using System;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Zenject;


namespace Raltero.Slots.WinPresentation.Features.ScatterBucks.Tasks
{
    [SPKTask("AnimateAllSymbolsWithScatterBucksTask")]
    [SPKParameter("WithDarkOverlay", typeof(bool), Index = 0)]
    [SPKParameter("Coins Format", typeof(CoinFormat), Index = 1)]
    public class AnimateAllSymbolsWithScatterBucksTask : AbstractTask
    {
        private ITileHighlightPresenter _tileHighlightPresenter;
        private IPaylinesHighlightPresenter _winlineHighlightPresenter;
        private WinDataProvider _winDataProvider;
        private bool _withDarkOverlay;
        private CoinFormat _coinFormat;
        private WinSequence.IWinSequenceModel _winSequenceModel;
        private IScatterBucksModel _scatterBucksModel;
        /// <summary>
        /// Zenject method injection; the payline presenter is optional and may stay null, which is
        /// why each HideAll call is guarded.
        /// </summary>
        [Inject]
        public void Init(bool withDarkOverlay, CoinFormat coinFormat,
            
            ITileHighlightPresenter tileHighlightPresenter,
            WinDataProvider winDataProvider,
            WinSequence.IWinSequenceModel winSequenceModel,
            [InjectOptional] IScatterBucksModel scatterBucksModel,
            // ReSharper disable once InconsistentNaming
            [InjectOptional] IPaylinesHighlightPresenter winlineHighlightPresenter = null)

        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _winlineHighlightPresenter = winlineHighlightPresenter;
            _winDataProvider = winDataProvider;
            _withDarkOverlay = withDarkOverlay;
            _coinFormat = coinFormat;
            _winSequenceModel = winSequenceModel;
            _scatterBucksModel = scatterBucksModel;
        }

        public override void Execute()
        {
            if (_winSequenceModel.IsSkipingNow)
            {
                CleanUpEventsAndComplete();
                return;
            }

            _winSequenceModel.SkipEvent += OnSkipWinSequence;

            var winningCoordinates = _winDataProvider.GetWinningCoordinates();
            if (_scatterBucksModel != null)
            {
                var scatterBucksCoordinates = _scatterBucksModel.GetScatterBucksCoordinates();
                // Union drops duplicates, so a scatter buck that is also on a win line is
                // highlighted once; e.g. (0,1),(2,0) with (2,0),(4,2) gives three positions.
                winningCoordinates = winningCoordinates.Union(scatterBucksCoordinates).ToArray();
            }

            var tileHighlightConfig = new TileHighlightConfigVO(winningCoordinates, TileAnimation.WIN, _withDarkOverlay, true, null);
            // The task finishes through this callback, so completion waits for the presenter.
            _tileHighlightPresenter.Start(tileHighlightConfig, CleanUpEventsAndComplete);
        }

        /// <summary>
        /// Stops the tile highlight and hides paylines without calling Complete itself; completion
        /// still runs through CleanUpEventsAndComplete.
        /// </summary>
        public void OnSkipWinSequence(WinSequence.Skip.SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            _tileHighlightPresenter.Stop();
            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }
        }

        private void CleanUpEventsAndComplete()
        {
            // On the early-exit path the handler was never added, and removing it then has no
            // effect.
            _winSequenceModel.SkipEvent -= OnSkipWinSequence;
            
            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }

            Complete();
        }
    }
}
