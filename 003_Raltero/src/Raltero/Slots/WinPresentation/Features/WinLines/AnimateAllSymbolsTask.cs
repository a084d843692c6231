/*
 * Shows every winning line and tile highlight for a spin and completes through one cleanup path.
 * Execute returns at once if a skip is already under way. Otherwise it redraws the paylines,
 * listens for the skip event and starts the tile highlight with CleanUpEventsAndComplete as its
 * callback. A skip stops the highlight and hides the lines. Complete is called only from
 * CleanUpEventsAndComplete, which also unsubscribes and hides the lines.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Highlights every winning tile at once and shows all winning paylines; completes when the
    /// highlight ends. Game tasks that derive from it use the protected constructor and inject
    /// their own members.
    /// </summary>
    [SPKTask("AnimateAllSymbolsTask")]
    [SPKParameter("WithDarkOverlay", typeof(bool), Index = 0)]
    [SPKParameter("Coins Format", typeof(CoinFormat), Index = 1)]
    public class AnimateAllSymbolsTask : AbstractTask
    {
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IPaylinesHighlightPresenter _winlineHighlightPresenter;
        private readonly IWinDataProvider _winDataProvider;
        private readonly IWinSequenceModel _winSequenceModel;
        private readonly bool _withDarkOverlay;
        private readonly CoinFormat _coinFormat;

        /// <summary>
        /// Every readonly field keeps its default here: the services are null, the overlay is false
        /// and the coin format is the default value.
        /// </summary>
        protected AnimateAllSymbolsTask()
        {
        }

        /// <summary>
        /// The payline presenter is optional. Games without one get null, which is why every use of
        /// it below is guarded.
        /// </summary>
        [Inject]
        public AnimateAllSymbolsTask(bool withDarkOverlay,
            CoinFormat coinFormat,
            ITileHighlightPresenter tileHighlightPresenter,
            IWinDataProvider winDataProvider,
            IWinSequenceModel winSequenceModel,
            [InjectOptional] IPaylinesHighlightPresenter winlineHighlightPresenter = null)
        {
            _withDarkOverlay = withDarkOverlay;
            _coinFormat = coinFormat;
            _tileHighlightPresenter = tileHighlightPresenter;
            _winDataProvider = winDataProvider;
            _winSequenceModel = winSequenceModel;
            _winlineHighlightPresenter = winlineHighlightPresenter;
        }

        public override void Execute()
        {
            // During a skip nothing is shown. Removing the handler in the cleanup is harmless,
            // since C# ignores removing a handler that was never added.
            if (_winSequenceModel.IsSkipingNow)
            {
                CleanUpEventsAndComplete();
                return;
            }

            if (_winlineHighlightPresenter != null)
            {
                // Lines left over from an earlier step are cleared before the winning set is
                // drawn.
                _winlineHighlightPresenter.HideAll();
                _winlineHighlightPresenter.ShowWinlines(_winDataProvider.GetWinLines(), _coinFormat);
            }

            // The handler is subscribed before the highlight starts, so a skip during the
            // highlight is caught.
            _winSequenceModel.SkipEvent += OnSkipWinSequence;

            var tileHighlightConfig = new TileHighlightConfigVO(_winDataProvider.GetWinningCoordinates(), TileAnimation.WIN, _withDarkOverlay, true, null);
            _tileHighlightPresenter.Start(tileHighlightConfig, CleanUpEventsAndComplete);
        }

        private void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            // This does not complete the task itself. Completion happens only when the callback
            // passed to Start runs.
            _tileHighlightPresenter.Stop();
            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }
        }

        private void CleanUpEventsAndComplete()
        {
            // The handler is removed so a later skip cannot touch a task that has already
            // finished.
            _winSequenceModel.SkipEvent -= OnSkipWinSequence;

            if (_winlineHighlightPresenter != null)
            {
                _winlineHighlightPresenter.HideAll();
            }

            Complete();
        }
    }
}
