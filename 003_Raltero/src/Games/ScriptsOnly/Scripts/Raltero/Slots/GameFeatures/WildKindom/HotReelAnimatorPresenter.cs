/*
 * Passes start and stop requests for one reel index to HotReelAnimatorView, which sets itself as
 * View in its Init; calls made before then have no view.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class HotReelAnimatorPresenter : IHotReelAnimatorPresenter
    {
        public HotReelAnimatorView View { private get; set; } 

        public void Start(int hotReelIndex)
        {
            View.AnimateReel(hotReelIndex);
        }

        public void Stop(int hotReelIndex)
        {
            View.StopAnimation(hotReelIndex);
        }

        public void StopAll()
        {
        }
    }
}
