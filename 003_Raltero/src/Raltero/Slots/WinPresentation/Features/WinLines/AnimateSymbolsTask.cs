/*
 * Animates the winning tiles with a chosen animation and ends the task through the tile highlight
 * presenter. With no winning coordinates it completes straight away. Otherwise it builds a
 * highlight config with the configured animation, overlay and fire-and-forget flag, and passes
 * Complete as the presenter's callback.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles.Factories;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Plays the chosen tile animation on the winning tiles, without paylines; completes when the
    /// highlight ends, or at once when there is no winning tile or fire and forget is set.
    /// </summary>
    [SPKTask("AnimateSymbolsTask")]
    [SPKParameter("Tile animation", typeof(TileAnimation), Index = 0)]
    [SPKParameter("With dark overlay", typeof(bool), Index = 1)]
    [SPKParameter("Fire and forget", typeof(bool), Index = 2)]
    public class AnimateSymbolsTask : AbstractTask
    {
        private readonly TileAnimation _tileAnimation;
        private readonly bool _withDarkOverlay;
        private readonly bool _fireAndForget;
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IWinDataProvider _winDataProvider;

        /// <summary>
        /// The first three parameters follow the SPKParameter indexes 0, 1 and 2, and the two
        /// services come after them.
        /// </summary>
        public AnimateSymbolsTask(TileAnimation tileAnimation,
            bool withDarkOverlay,
            bool fireAndForget,
            ITileHighlightPresenter tileHighlightPresenter,
            IWinDataProvider winDataProvider)
        {
            _tileAnimation = tileAnimation;
            _withDarkOverlay = withDarkOverlay;
            _fireAndForget = fireAndForget;
            _tileHighlightPresenter = tileHighlightPresenter;
            _winDataProvider = winDataProvider;
        }

        public override void Execute()
        {
            var coords = _winDataProvider.GetWinningCoordinates();
            // A null array and an empty array both mean there is nothing to animate, so the
            // presenter is never started.
            if (coords == null || coords.Length == 0)
            {
                Complete();
                return;
            }

            // The fire-and-forget flag is set through an object initializer, because this
            // constructor call does not take it.
            var tileHighlightConfig = new TileHighlightConfigVO(coords, _tileAnimation, _withDarkOverlay)
            {
                fireAndForget = _fireAndForget
            };
            // The task ends when the presenter invokes Complete.
            _tileHighlightPresenter.Start(tileHighlightConfig, Complete);
        }
    }
}
