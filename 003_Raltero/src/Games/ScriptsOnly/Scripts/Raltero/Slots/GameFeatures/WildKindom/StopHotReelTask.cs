/*
 * Sequence task that calls StopAll on the hot reel presenter and completes at once.
 * WildKingdomModuleInstaller binds that presenter as a single instance, so this is the same
 * presenter ShowHotReelTask uses.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    [SPKTask("WKStopHotReelTask")]
    public class StopHotReelTask : AbstractTask
    {
        private HotReelAnimatorPresenter _hotReelAnimatorPresenter;

        public StopHotReelTask(HotReelAnimatorPresenter hotReelAnimatorPresenter)
        {
            _hotReelAnimatorPresenter = hotReelAnimatorPresenter;
        }

        public override void Execute()
        {
            _hotReelAnimatorPresenter.StopAll();
            Complete();
        }
    }
}
