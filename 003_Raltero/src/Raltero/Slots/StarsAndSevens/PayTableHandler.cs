/*
 * Switches the machine camera between a default, a pay-table and a jackpot shot by firing Animator
 * triggers, and hides or restores the keypad and toaster around those shots. The pay button moves
 * between the default and pay-table shots according to camStates. On the first press it fills each
 * symbol's pay text from the injected paytable model. Start must run before any click or camera
 * call, because it hashes the trigger names and looks up the toaster animator and the paytable
 * view. SSJackpotTickerView drives the jackpot shot and the return from it through the public
 * methods here.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Audio;

namespace Raltero.Slots.StarsAndSevens
{
    /// <summary>
    /// Links a paytable symbol id from the model to the text field that shows its pay.
    /// </summary>
    [System.Serializable]
    public class PaytableViewSymbol
    {
        public string Id;
        public TextFieldWrapper textField;
    }
    public class PayTableHandler : MonoBehaviour
    {
        public Button payTableButton;
        public Button payTableCloseButton;
        public List<PaytableViewSymbol> paytableViewSymbols;
        public Animator animator;
        public string defaultCamPos;
        public string payTableCamPos;
        public string jackpotCamPos;
        public string showStr;

        public GameObject keypadObject;
        public GameObject toasterObject;
        Animator toasterAnimator;
        
        private int defaultCamId;
        private int payTableCamId;
        private int jackpotCamId;      
        private int showId;
        private IPaytablePM pm;
        private Dictionary<string, List<PaytableSymbolVO>> payTableDict;
        private SSPaytableView _paytableView;

        private enum CameraStates
        {
            Default,
            PayTable,
            Jackpot
        }

        /// <summary>
        /// Starts as Default, the enum's zero value; while it is Jackpot, the pay button changes no
        /// camera.
        /// </summary>
        private CameraStates camStates;
        public GameObject payTableCloseObject;

        private string AudioID = "SFX_Paytable_Enter";
        IAnimationDrivenAudioPlayerController _audioPlayer;

        [Inject]
        void Init(IPaytablePM pm, IAnimationDrivenAudioPlayerController audioPlayer)
        {
            this.pm = pm;
            _audioPlayer = audioPlayer;
        }

        void Start()
        {
            payTableButton.onClick.AddListener(OnClickPayTableButton);
            payTableCloseButton.onClick.AddListener(OnClickCloseButton);
            defaultCamId = Animator.StringToHash(defaultCamPos);
            payTableCamId = Animator.StringToHash(payTableCamPos);
            jackpotCamId = Animator.StringToHash(jackpotCamPos);
            toasterAnimator = toasterObject.GetComponent<Animator>();
            showId = Animator.StringToHash(showStr);
            _paytableView = GameObject.Find("Paytable").GetComponent<SSPaytableView>();
        }

        void OnClickPayTableButton()
        {
            //First time, get the pay table info
            if(payTableDict == null)
            {
                // Fetched only on the first press and kept, so later presses reuse the same
                // values.
                payTableDict = pm.GetPaytableInfo();
                
                //Updates pay table items with the pay table values
                for(int i = 0; i < paytableViewSymbols.Count; i ++)
                {
                    // Symbols missing from the dictionary keep their text. A found symbol shows
                    // the Pay of the first entry in its list, so pays of 5, 20 and 100 display
                    // "5".
                    if (payTableDict.ContainsKey(paytableViewSymbols[i].Id))
                        paytableViewSymbols[i].textField.text =  payTableDict[paytableViewSymbols[i].Id][0].Pay.ToString();
                }
            }

            // Default goes to the pay-table shot and PayTable goes back; Jackpot falls through
            // both branches.
            if(camStates == CameraStates.Default)
            {
                EnablePayTableCamAnimation();
            }
            else if(camStates == CameraStates.PayTable)
            {
                EnableDefaultCamAnimation();
            }
        }

        public void OnClickCloseButton()
        {
        }

        public void EnableDefaultCamAnimation()
        {
            camStates = CameraStates.Default;
            EnbaleAnimation(defaultCamId);
            ToggleKeypadToasterPayTable(true);
        }


        public void EnableDefaultCamAnimationFromJackpot()
        {
            camStates = CameraStates.Default;
            EnbaleAnimation(defaultCamId);
        }

        public void EnablePayTableCamAnimation()
        {
            //Play pay table enter sound
            _audioPlayer.PlayOneShotClip(AudioID);

            // With no close object assigned, the close button's parent is used and cached in the
            // field for later calls.
            if (payTableCloseObject != null)
            {
                payTableCloseObject.SetActive(true);
            }
            else
            {
                payTableCloseObject = payTableCloseButton.transform.parent.gameObject;
                payTableCloseObject.SetActive(true);
            }
        camStates = CameraStates.PayTable;
        
        EnbaleAnimation(payTableCamId);
        ToggleKeypadToaster(false);
        }

        public void EnableJackpotCamAnimation()
        {
            camStates = CameraStates.Jackpot;
            EnbaleAnimation(jackpotCamId);
            ToggleKeypadToaster(false);
        }

        public void ToggleKeypadToaster(bool isEnabled)
        {
            keypadObject.SetActive(isEnabled);
        }
        public void ToggleKeypadToasterPayTable(bool isEnabled)
        {
            Invoke("EnableKeyPad", 1f);
            toasterObject.SetActive(isEnabled);
            toasterAnimator.SetBool(showId, isEnabled);
        }

        void EnableKeyPad()
        {
            keypadObject.SetActive(true);
            _paytableView.ResetPaytBlePagePage();
        }

        private void EnbaleAnimation(int animId)
        {
            if(animId == defaultCamId)
            {
                animator.ResetTrigger(payTableCamId);
                animator.ResetTrigger(jackpotCamId);
            }
            else if(animId == payTableCamId)
            {
                animator.ResetTrigger(defaultCamId);
                animator.ResetTrigger(jackpotCamId); 
            }
            else if(animId == jackpotCamId)
            {
                animator.ResetTrigger(payTableCamId);
                animator.ResetTrigger(defaultCamId);
            }

            animator.SetTrigger(animId);
        }
    }
}
