/*
 * Sequence task that sets the Intensity float on the tiles at the current win's coordinates, found
 * among the visible stopped tiles, then completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.SymbolDimming.Tasks
{
    [SPKTask("DimWinningSymbols")]
    [SPKParameter("Intensity", typeof(float))]
    public class DimWinningSymbolsTask : AbstractTask
    {
        private const string INTENSITY_PARAMETER = "Intensity";

        private IWinDataProvider _winDataProvider;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private float _intensity;

        public DimWinningSymbolsTask(IWinDataProvider winDataProvider, IVisibleStoppedTilesModel visibleStoppedTilesModel, float intensity)
        {
            _winDataProvider = winDataProvider;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _intensity = intensity;
        }

        public override void Execute()
        {
            var winningCoordinates = _winDataProvider.GetWinningCoordinates();
            // Only coordinates reported by the win data provider are touched; tiles elsewhere keep
            // whatever intensity they already had.
            var tiles = _visibleStoppedTilesModel.GetTilesForCoords(winningCoordinates);

            foreach (var tile in tiles)
            {
                // Tiles without an animator are skipped.
                if (tile.TileAnimator != null)
                {
                    tile.TileAnimator.Animator.SetFloat(INTENSITY_PARAMETER, _intensity);
                }
            }

            Complete();
        }
    }
}
