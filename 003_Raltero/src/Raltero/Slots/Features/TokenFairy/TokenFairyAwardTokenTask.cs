/*
 * Sequence task that plays the token fairy award round and holds the sequence until the round
 * ends. Execute locks the spin button, hides the good luck image, pauses the music and fires a
 * TokenFairyAwardTokenSignal with the model's award list. The controller, which subscribes to that
 * signal, drives the presenter through the animations and then raises OnTokenAwardComplete. At
 * that point the task restores the music and the button and completes.
 */
using Raltero.Services.Assets;
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Keypad.Freespins;
using Raltero.Slots.Sequences;
using UnityEngine;
using Zenject;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Features.TokenFairy
{
    [SPKTask("TokenFairyAwardTokenTask")]   
    public class TokenFairyAwardTokenTask : AbstractTask
    {
        SignalBus _signalBus;
        ITokenFairyTokenAwardPresenter _presenter;
        TokenFairyTokenAwardController _controller;
        ITokenFairyAwardModel _mtfModel;
        IFreeSpinsKeypadExecutor _freeSpinsKeypadExecutor;
        IWinBoxExecutor _winBoxPM;
        IAudioSources _audioSources;
       
        public TokenFairyAwardTokenTask(SignalBus signalBus,IFreeSpinsKeypadExecutor freeSpinsKeypadExecutor
                                        ,ITokenFairyTokenAwardPresenter presenter,TokenFairyTokenAwardController controller
                                        ,ITokenFairyAwardModel mtfModel,IWinBoxExecutor winBoxPM
                                        ,IAudioSources audioSources)
        {
            _signalBus = signalBus;
            _freeSpinsKeypadExecutor = freeSpinsKeypadExecutor;
            _presenter = presenter;
            _controller = controller;
            _mtfModel = mtfModel;
            _winBoxPM = winBoxPM;
            _audioSources = audioSources;
        }
        public override void Execute()
        {
            _freeSpinsKeypadExecutor.DisableSpinButton();
            _winBoxPM.HideGoodLuckImage();
            // Subscribed before the signal is fired, so the completion event is not missed if the
            // controller finishes early.
            _controller.OnTokenAwardComplete += OnTokenAwardComplete;
            _audioSources.Music.Pause();
            var awardArray =  new TokenFairyAwardTokenSignal(_mtfModel.TokenAwardList());
            _signalBus.Fire(awardArray);
        }

        void OnTokenAwardComplete(){
            // Unsubscribes first, so a later award round on the same controller does not call back
            // into this finished task.
            _controller.OnTokenAwardComplete -= OnTokenAwardComplete;
            _audioSources.Music.UnPause();
            _freeSpinsKeypadExecutor.EnableSpinButton();
            Complete();
        }
    }
}
