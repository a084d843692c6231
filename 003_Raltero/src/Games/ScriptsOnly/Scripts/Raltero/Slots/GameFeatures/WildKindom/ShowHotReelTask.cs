/*
 * Sequence task that starts the hot reel effects for the coming spin, outside base game. It reads
 * the hot reel list from HotReelConfig, which HotReelsTask must fill first. In SpinSlowDown mode
 * it starts each reel's animation and subscribes to that reel's SpinCompleted and to the
 * clear-wild event. The task completes at once; the work that follows runs in the event handlers.
 * OnEventStopped ends each reel's animation as it stops. cleanUp, raised through
 * ClearWildSymbolsTask, restores upper-case symbols and clears the shared list.
 */
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    [SPKTask("WKShowHotReel")]
    [SPKParameter("Trigger", typeof(AnimationReelTriggerMode), Index = 1)]
    public class ShowHotReelTask : AbstractTask
    {
        private IReelsModel _reelsModel;
        private ISpinDataProvider _spinDataProvider;
        private AnimationReelTriggerMode _animationReelTriggerMode;
        /// <summary>
        /// Holds the same list object as HotReelConfig, so its cleanUp also empties this one.
        /// </summary>
        private List<int> _ids = new List<int>();
        private global::Raltero.Slots.Reels.Models.IReelsGridStateModel _reelsGridStateModel;
        HotReelAnimatorPresenter _hotReelAnimatorPresenter;
        private HotReelConfig _hotReelConfig;
        private ClearWildSymbols _clearWildSymbols;
        private ISpinScheduler _spinScheduler;

        [Inject]
        public void Init(
            IReelsModel reelsModel,
            ISpinDataProvider spinDataProvider,
            AnimationReelTriggerMode animationReelTriggerMode,
            IReelsGridStateModel reelsGridStateModel,
            HotReelConfig hotReelConfig,
            HotReelAnimatorPresenter hotReelAnimatorPresenter,
            ClearWildSymbols clearWildSymbols,
            ISpinScheduler spinScheduler)
        {
            _reelsModel = reelsModel;
            _spinDataProvider = spinDataProvider;
            _animationReelTriggerMode = animationReelTriggerMode;
            _reelsGridStateModel = reelsGridStateModel;
            _hotReelConfig = hotReelConfig;
            _hotReelAnimatorPresenter = hotReelAnimatorPresenter;
            _clearWildSymbols = clearWildSymbols;
            _spinScheduler = spinScheduler;
        }

        public override void Execute()
        {
            string currentFreeSpinType = _spinDataProvider.CurrentReelGridId;

            if (currentFreeSpinType != GameModeEnum.BASEGAME.ToString())
            {
                _ids = _hotReelConfig.getHotReelsIds();

                if (_animationReelTriggerMode == AnimationReelTriggerMode.SpinSlowDown)
                {
                    // Other trigger modes subscribe nothing and start no animation.
                    AddOnSpinSlowDownEventHandlers();
                }
            }
            Complete();
        }

        private void AddOnSpinSlowDownEventHandlers()
        {
            foreach (int id in _ids)
            {
                StartAnimation(id-1);
                // Attached once per hot reel, so with three reels cleanUp runs three times on one
                // event, each run removing one subscription.
                _clearWildSymbols.OnClearWild += cleanUp;
                // The config ids are one-based; SpinCompleted reports zero-based reel indices to
                // OnEventStopped.
                _reelsGridStateModel.GetReelSpinEvents(id-1).SpinCompleted += OnEventStopped;
            }
        }

        private void OnEventStopped(int reelIndex)
        {
            _hotReelAnimatorPresenter.Stop(reelIndex);
            // Each reel's handler is removed after its first stop, so later spins do not stop the
            // animation through an old subscription.
            _reelsGridStateModel.GetReelSpinEvents(reelIndex).SpinCompleted -= OnEventStopped;
        }

        void StartAnimation(int reelIndex)
        {
            _hotReelAnimatorPresenter.Start(reelIndex);
        }

        void cleanUp()
        {
            for (int i = 0; i < _reelsModel.GetNumberOfReels(); i++)
            {
                for (int j = 0; j < _reelsModel.GetNumberOfSymbolsOnReel(i); j++)
                {
                    // Upper-casing every position undoes the lower-case hot wild ids written by
                    // HotReelAnimatorView.
                    string tempSymbols = _reelsModel.GetSymbolOnReel(i, j).ToUpper();
                    _reelsModel.ReplaceSymbolInReel(i, j, tempSymbols);
                }
            }
            _clearWildSymbols.OnClearWild -= cleanUp;
            _hotReelConfig.cleanUp();
        }
    }
}
