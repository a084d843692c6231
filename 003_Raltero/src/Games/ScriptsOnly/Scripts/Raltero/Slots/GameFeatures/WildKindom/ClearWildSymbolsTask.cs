/*
 * Sequence task that fires the clear-wild event and completes at once. HotReelInstaller binds
 * ClearWildSymbols as a single instance, so ShowHotReelTask's cleanUp handlers hear this event.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    [SPKTask("WKClearWildSymbols")]
    public class ClearWildSymbolsTask : AbstractTask
    {
        [Inject]
        private IClearWildSymbols _clearWildSymbols;

        private IReelsModel _reelsModel;

        [Inject]
        public void Init(IReelsModel reelsModel)
        {
            _reelsModel = reelsModel;
        }

        public override void Execute()
        {
            _clearWildSymbols.ClearWildSigns();
            Complete();
        }
    }
}
