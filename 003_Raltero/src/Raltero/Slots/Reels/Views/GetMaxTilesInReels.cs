/*
 * Callback passed to a reel in Configure that returns the maximum tile count across reels.
 */
namespace Raltero.Slots.Reels.Views
{
    public delegate int GetMaxTilesInReels();
}
