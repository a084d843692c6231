/*
 * Sequence task that works out the final free-spins win and spawns the outro popup configured with
 * a tier, a display time and the amount. The popup completes the task through its callback. The
 * win starts from the model's running total and is adjusted by the base game win. The tier comes
 * from the configured tiers, using the current total bet. Music is swapped unless audio comes from
 * the animation.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Configuration.BigWin;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Zenject;
using UnityEngine;
using Raltero.Slots.Bets;

namespace Raltero.Slots.GameFeatures.Freespins.OutroPopup
{
    [SPKTask("ShowFreeSpinsOutroPopup")]
    [SPKParameter("ShouldRemoveBaseGameWin", typeof(bool))]
    public class ShowUniversalFreeSpinsOutroPopupTask : AbstractTask
    {
        private IInstantiator _instantiator;
        private FreeSpinsTransitionsConfigVO _transitionsConfigVo;
        private IBetModel _betModel;
        private IFreeSpinsModel _freeSpinsModel;
        private IAudioSources _audioSources;
        private bool _audioOnlyFromAnimation;
        private bool _shouldRemoveBaseGameWin;

        [Inject]
        public void Init(
            IInstantiator instatiator,
            FreeSpinsTransitionsConfigVO transitionsConfigVo,
            IFreeSpinsModel freeSpinsModel,
            IBetModel betModel,
            IAudioSources audioSources,
            bool shouldRemoveBaseGameWin,
            [Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
        {
            _instantiator = instatiator;
            _transitionsConfigVo = transitionsConfigVo;
            _betModel = betModel;
            _freeSpinsModel = freeSpinsModel;
            _audioSources = audioSources;
            _audioOnlyFromAnimation = audioOnlyFromAnimation;
            _shouldRemoveBaseGameWin = shouldRemoveBaseGameWin;
        }

        public override void Execute()
        {
            long winAmount = _freeSpinsModel.GetRunningTotalWin();
            
            // Removal wins over inclusion. With a running total of 500 and a base win of 200, the
            // result is 300 when removal is set, 700 when only inclusion is on, and otherwise 500.
            if (_shouldRemoveBaseGameWin)
            {
                winAmount -= _freeSpinsModel.BaseGameTotalWin;
            }
            else if (_freeSpinsModel.RunningTotalShouldIncludeBaseGameWin)
            {
                winAmount += _freeSpinsModel.BaseGameTotalWin;
            }

            var outro = _instantiator
                .InstantiatePrefab(_transitionsConfigVo.FreeSpinsOutroPrefab)
                .GetComponent<UniversalFreeSpinsOutroPopup>();
            // Assigned rather than added, so it replaces any earlier callback on the popup;
            // Complete ends this task when the popup's outro finishes.
            outro.CompletedCallback = Complete;
            outro.TierIndex = _transitionsConfigVo.FreeSpinsOutroTiersConfig
                .GetTierBasedOnWinDividedByBet(_betModel.CurrentTotalBet, winAmount);
            outro.Seconds = _transitionsConfigVo.FreeSpinsOutroTime;
            outro.WinAmount = winAmount;
            // Tier, time and amount are all set before the popup's Start runs, which reads them.
            outro.gameObject.SetActive(true);
            
            if (_audioOnlyFromAnimation)
            {
                return;
            }
            _audioSources.Music.Stop();
            _audioSources.Music.PlayOneShot(_transitionsConfigVo.freeSpinsPopupOutroMusic);
        }
    }
}
