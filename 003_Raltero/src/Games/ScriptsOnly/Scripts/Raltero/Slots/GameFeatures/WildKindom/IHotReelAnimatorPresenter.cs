/*
 * View is set-only; animations start or stop per hot reel index, or all stop at once.
 */
namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public interface IHotReelAnimatorPresenter
    {
        HotReelAnimatorView View { set; }

        void Start(int hotReelIndex);
        void Stop(int hotReelIndex);
        void StopAll();
    }
}
