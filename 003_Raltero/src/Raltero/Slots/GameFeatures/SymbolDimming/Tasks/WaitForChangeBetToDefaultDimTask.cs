/*
 * Sequence task that stays pending until the next spin request. Meanwhile, each bet change resets
 * the Intensity float of every tile animator on reels 0 to NumberOfReels - 1 to the configured
 * value. The first spin request detaches both handlers and completes the task.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Zenject;

namespace Raltero.Slots.GameFeatures.SymbolDimming.Tasks
{
    [SPKTask("WaitForChangeBetToDefaultDim")]
    [SPKParameter("Intensity", typeof(float))]
    public class WaitForChangeBetToDefaultDimTask : AbstractTask
    {
        private const string INTENSITY_PARAMETER = "Intensity";

        private float _intensity;
        private int _numberOfReels;
        private SpinRequestedSignal _spinRequestedSignal;
        private IBetModel _betModel;
        private IReelTilesProvider _reelTilesProvider;

        public WaitForChangeBetToDefaultDimTask(float intensity, SpinRequestedSignal spinRequestedSignal, IBetModel betModel, IReelTilesProvider reelTilesProvider, [Inject(Id = "NumberOfReels")] int numberOfReels)
        {
            _intensity = intensity;
            _numberOfReels = numberOfReels;
            _spinRequestedSignal = spinRequestedSignal;
            _betModel = betModel;
            _reelTilesProvider = reelTilesProvider;
        }

        public override void Execute()
        {
            // Execute does not call Complete, so the sequence waits here; a bet change before the
            // spin request applies the intensity and keeps the task waiting.
            _spinRequestedSignal.Event += OnSpinRequested;
            _betModel.Updated += OnBetChanged;
        }

        private void OnSpinRequested()
        {
            // Both handlers are removed before completing, so later bet changes or spin requests
            // no longer reach this task.
            _spinRequestedSignal.Event -= OnSpinRequested;
            _betModel.Updated -= OnBetChanged;
            Complete();
        }

        private void OnBetChanged()
        {
            // Each bet change reapplies the same value; no tile is touched until the first change
            // arrives.
            for (int i = 0; i < _numberOfReels; i++)
            {
                ITileView[] tiles = _reelTilesProvider.GetTilesOnReel(i).ToArray();
                foreach (var tile in tiles)
                {
                    if (tile.TileAnimator != null)
                    {
                        tile.TileAnimator.Animator.SetFloat(INTENSITY_PARAMETER, _intensity);
                    }
                }
            }
        }
    }
}
