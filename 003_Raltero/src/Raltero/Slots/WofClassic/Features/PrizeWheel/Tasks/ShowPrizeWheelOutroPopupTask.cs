/*
 * Sequence task that spawns the outro popup prefab and fills it with the prize wheel's total win
 * and a tier picked from that win against the total bet. It finishes only when the popup invokes
 * its completion callback.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Freespins.OutroPopup;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Zenject;
using UnityEngine;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks
{
    [SPKTask("ShowPrizeWheelOutroPopup")]
    public class ShowPrizeWheelOutroPopupTask : AbstractTask
    {
        private IInstantiator _instantiator;
        private FreeSpinsTransitionsConfigVO _transitionsConfigVo;
        private IBetModel _betModel;
        private IPrizeWheelModel _prizeWheelModel;
        private IAudioSources _audioSources;
        private bool _audioOnlyFromAnimation;

        public ShowPrizeWheelOutroPopupTask(IInstantiator instatiator, FreeSpinsTransitionsConfigVO transitionsConfigVo, IBetModel betModel, IPrizeWheelModel prizeWheelModel,  IAudioSources audioSources, [Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
        {
            _instantiator = instatiator;
            _transitionsConfigVo = transitionsConfigVo;
            _betModel = betModel;
            _prizeWheelModel = prizeWheelModel;
            _audioSources = audioSources;
            _audioOnlyFromAnimation = audioOnlyFromAnimation;
        }

        public override void Execute()
        {
            var popup = _instantiator.InstantiatePrefab(_transitionsConfigVo.FreeSpinsOutroPrefab).GetComponent<UniversalFreeSpinsOutroPopup>();
            // Completion is handed to the popup, so Execute returns without completing and the
            // sequence waits for the popup.
            popup.CompletedCallback = Complete;
            popup.TierIndex = _transitionsConfigVo.FreeSpinsOutroTiersConfig.GetTierBasedOnWinDividedByBet(_betModel.CurrentTotalBet, _prizeWheelModel.TotalWin);
            popup.Seconds = _transitionsConfigVo.FreeSpinsOutroTime;
            popup.WinAmount = _prizeWheelModel.TotalWin;
            // Values are set before the object is activated, so they are in place when it becomes
            // active.
            popup.gameObject.SetActive(true);

            // When audio is driven by the animation, the music is left untouched; otherwise the
            // current music stops and the outro clip plays once.
            if (_audioOnlyFromAnimation) { return; }
            _audioSources.Music.Stop();
            _audioSources.Music.PlayOneShot(_transitionsConfigVo.freeSpinsPopupOutroMusic);
        }
    }
}
