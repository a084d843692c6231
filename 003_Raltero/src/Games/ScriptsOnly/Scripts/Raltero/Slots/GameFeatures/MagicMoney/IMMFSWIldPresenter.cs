/*
 * Turns a reel strip to wild by reel index, resets that change, and saves the free-spin reel set.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public interface IMMFSWIldPresenter
    {
        void ChangeReelStripTOWild(int reelIndex);

        void ResetReelStripTOWild();

        void SaveFreeSpinReelSet();
    }
}
