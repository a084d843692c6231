/*
 * Plays the jackpot win sequence for a finished spin and reports back through a callback.
 * Injection registers this view on the shared presenter and picks up the JackpotController on the
 * same GameObject, and ShowJackpotTask then calls StartJackpotAnimation. The timed steps run
 * through Unity's Invoke by method name, so renaming CompleteTask, StopJackpotAnimation or
 * EnableKeypadToaster stops them without a compile error.
 */
using System;
using Raltero.Slots.WinPresentation.Features.WinLines;
using UnityEngine;
using Zenject;
using Raltero.Slots.Audio;

namespace Raltero.Slots.StarsAndSevens
{
    public class JackpotAnimatorView:MonoBehaviour
    {
        [HideInInspector]
        public JackpotController jackpotController;


        private PayTableHandler payTableHandler;

        /// <summary>
        /// Callback from the caller, stored so the delayed CompleteTask can run it.
        /// </summary>
        private Action action;
        private IAnimationDrivenAudioPlayerController _audioPlayer;// Audio

        [Inject]
        public void Init(IJackpotAnimatorPresenter jackpotPresenter, PayTableHandler _payTableHandler, 
                                                                    IAnimationDrivenAudioPlayerController audioPlayer )// Audio
        {
            
            payTableHandler = _payTableHandler;
            jackpotPresenter.view = this;
            jackpotController = GetComponent<JackpotController>();
            _audioPlayer = audioPlayer; // Audio
            
        }
        
        
        
        string jackpotWinSound = "SFX_WinSound_Jackpot"; // Audio
        
        /// <summary>
        /// Eligible: sound, active animation and win text, camera move, then the callback after 4
        /// s. Not eligible: the callback runs at once. Either way the camera is restored and the
        /// text animation destroyed at 5 s, and the keypad toaster returns 0.5 s after that.
        /// </summary>
        public void StartJackpotAnimation(Action _action)
        {
            action = _action;
            if (jackpotController.isJackpotEligible == JackpotController.IsJackpotEligible.Yes)
            {
                _audioPlayer.PlayOneShotClip(jackpotWinSound); // Audio
                jackpotController.hasJackpot = JackpotController.HasJackpot.Yes;
                jackpotController.EnableActiveAnimation();

                jackpotController.AssignTextToJackpot("You won " + jackpotController.amount+" Tokens", "WINNER");

                payTableHandler.EnableJackpotCamAnimation();

                Invoke("CompleteTask",4.0f);
            }
            else
            {
                jackpotController.hasJackpot = JackpotController.HasJackpot.No;
                UnityEngine.Debug.Log("Not eligible");
                action();
            }

            Invoke("StopJackpotAnimation",5.0f);
            
            
            
        }

        private void CompleteTask()
        {
            action();
        }
        private void StopJackpotAnimation()
        {
            payTableHandler.EnableDefaultCamAnimationFromJackpot();
            jackpotController.DestroyJackpotTextAnim();
            Invoke("EnableKeypadToaster", 0.5f);
        }
        
        void EnableKeypadToaster()
        {
            payTableHandler.ToggleKeypadToaster(true);
        }
    }
}
