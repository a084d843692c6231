/*
 * Sequence task that shows the configured win tier through WinTiersController. It completes when
 * the controller invokes the callback, whether the tier animation ends, is skipped, is replaced by
 * another tier, or has no prefab.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Diamond.WinTiers
{
    [SPKTask("DiamondRoyale.ShowWinTier")]
    [SPKParameter("WinTier", typeof(WinTier), Index = 0)]
    public class ShowWinTierTask : AbstractTask
    {
        private readonly WinTier winTier;
        private WinTiersController winTiersController;

        public ShowWinTierTask(WinTier winTier, WinTiersController winTiersController)
        {
            this.winTier = winTier;
            this.winTiersController = winTiersController;
        }

        public override void Execute()
        {
            winTiersController.ShowWinTier(winTier, Complete);
        }
    }
}
