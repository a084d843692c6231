/*
 * Shows the free-spins outro popup to present a money wheel win and completes when the popup
 * reports that it has finished. Execute instantiates the outro prefab and picks its tier from the
 * wheel payout relative to the total bet. It then sets the display time and a message built from
 * the configured format, and activates the popup. Unless audio is driven by animation, the music
 * is stopped and the outro music plays once. OnComplete clears the message before completing.
 */
#region

using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Freespins.FreeCredits;
using Raltero.Slots.GameFeatures.Freespins.OutroPopup;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Utils;
using Raltero.Slots.Wof3d.Features.FreeSpins.Tasks;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Raltero.Slots.Wof3d.Features.MoneyWheel.View;
using Raltero.Slots.Wof3d.InformationPhase.FreeSpins.WinModification;
using UnityEngine;
using Zenject;

#endregion

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Tasks
{
    //Example of "MessageFormat": "You won {0}!"
    [SPKTask("Wof3dShowMoneyWheelOutroPopup")]
    [SPKParameter("Message format", typeof(string), Index = 0)]
    [SPKParameter("Coin format", typeof(CoinFormat), Index = 1)]
    public class ShowMoneyWheelOutroPopupTask : AbstractTask
    {
        private IInstantiator _instantiator;
        private FreeSpinsTransitionsConfigVO _transitionsConfigVo;
        private IBetModel _betModel;
        private IMoneyWheelModel _moneyWheelModel;
        private IAudioSources _audioSources;
        private bool _audioOnlyFromAnimation;
        private string _messageFormat;
        private CoinFormat _coinFormat;

        public ShowMoneyWheelOutroPopupTask(string messageFormat, CoinFormat coinFormat, IInstantiator instatiator,
            FreeSpinsTransitionsConfigVO transitionsConfigVo, IBetModel betModel, IMoneyWheelModel moneyWheelModel,
            IAudioSources audioSources,[Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
        {
            _messageFormat = messageFormat;
            _coinFormat = coinFormat;
            _instantiator = instatiator;
            _transitionsConfigVo = transitionsConfigVo;
            _betModel = betModel;
            _moneyWheelModel = moneyWheelModel;
            _audioSources = audioSources;
            _audioOnlyFromAnimation = audioOnlyFromAnimation;
        }

        /// <summary>
        /// Kept so that OnComplete can clear the message on the popup instance that Execute
        /// created.
        /// </summary>
        private GameObject _prefab;

        public override void Execute()
        {
            _prefab = _instantiator.InstantiatePrefab(_transitionsConfigVo.FreeSpinsOutroPrefab);

            var outroPopup = _prefab.GetComponent<UniversalFreeSpinsOutroPopup>();
            outroPopup.CompletedCallback = OnComplete;
            outroPopup.TierIndex =
                _transitionsConfigVo.FreeSpinsOutroTiersConfig.GetTierBasedOnWinDividedByBet(_betModel.CurrentTotalBet,
                    _moneyWheelModel.Payout);
            outroPopup.Seconds = _transitionsConfigVo.FreeSpinsOutroTime;
            _prefab.GetComponent<MoneyWheelOutroPopup>().Message = BuildMessage(_messageFormat);
            outroPopup.gameObject.SetActive(true);

            if (_audioOnlyFromAnimation)
            {
                return;
            }

            _audioSources.Music.Stop();
            _audioSources.Music.PlayOneShot(_transitionsConfigVo.freeSpinsPopupOutroMusic);
        }

        private void OnComplete()
        {
            _prefab.GetComponent<MoneyWheelOutroPopup>().Message = string.Empty;
            Complete();
        }

        private string BuildMessage(string format)
        {
            var msg = format;
            // Total bet divided by base bet; for example, a total bet of 50 and a base bet of 10
            // give 5.
            var currentBetFreeSpins = _betModel.CurrentTotalBet / _betModel.CurrentBaseBet;
            // {0} receives the payout, {1} the bet ratio and {2} the payout divided by the ratio.
            // With a payout of 1000 and a ratio of 5, these read 1000, 5 and 200 before coin
            // formatting. A placeholder missing from the format is simply not used.
            msg = ReplaceArgument(msg, 0, _moneyWheelModel.Payout.FormatCoins(_coinFormat));
            msg = ReplaceArgument(msg, 1, ((long)currentBetFreeSpins).FormatCoins(_coinFormat));
            msg = ReplaceArgument(msg, 2, (_moneyWheelModel.Payout / currentBetFreeSpins).FormatCoins(_coinFormat));

            return msg;
        }

        private string ReplaceArgument(string message, int index, string value)
        {
            // Plain text replacement of every occurrence, so other braces in the format need no
            // escaping and only these exact placeholders are replaced.
            return message.Replace("{" + index + "}", value);
        }
    }
}
