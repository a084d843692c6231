/*
 * Drives the magic scatter feature through its view. It covers start and cleanup, coin collection,
 * prize updates for the whole set or for one reel index, respin decrement and hiding an extra
 * reel.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public interface IMMMagicScatterPresenter
    {
        MMMagicScatterView View { get; }

        void Start();
        void Cleanup();
        void CollectCoins();
        void UpdatePrize();

        void DoReelSetCalculation();
        void UpdateCoinPrize(int reelIndex);
        void UpdateMSCoinPrize(int reelIndex);
        void DecrementRespin();
        void HideExtraReel();
    }
}
