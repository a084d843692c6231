/*
 * Tracks whether the current total bet qualifies for the jackpot and keeps the jackpot texts,
 * colours, animators and pop-up in step with it. Each bet-model update runs OnBetChanged, which
 * reads the RWB_SEVEN pay once from the pay table, computes the amount and switches between the
 * eligible and not-eligible displays. Start turns the configured animator state names into trigger
 * hashes and shows idle. JackpotAnimatorView later reads isJackpotEligible and amount, sets
 * hasJackpot, and drives the win text and its spawned animation through EnableActiveAnimation and
 * DestroyJackpotTextAnim.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;
using Zenject;
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Audio;

namespace Raltero.Slots.StarsAndSevens
{
    public class JackpotController : MonoBehaviour
    {
        [HideInInspector]
        public string amount = string.Empty;

        
        private string jackpotNotEligibleStr = "BET \u202a100,000\u202c FOR JACKPOT";
        private string jackpotEligibleStr = "ELIGIBLE FOR THE JACKPOT";
        private string rwbSeven = "RWB_SEVEN";

        private string jackpotEligibleSound = "SFX_Progressive_ON"; // Audio
        private string jackpotNotEligibleSound = "SFX_Progressive_OFF";// Audio

        private IBetModel _betModel;
        private long jackpotAmount;
        private long jackpotAmtNotEligible;
        private int winAmount;
        /// <summary>
        /// A total bet at or above this value makes the jackpot eligible.
        /// </summary>
        private int minimumBet = 100000;
        public TextMeshPro jackpotTextBase;
        public TextMeshPro jackpotTextPayTable;
        public TextMeshPro jackpotTextBaseHeader;
        public TextMeshPro jackpotTextPayTableHeader;
        public TextMeshProUGUI betAmount;
        public TextMeshPro jackpotWinTextHeader;
        public TextMeshPro jackpotWinTextPay;
        public TextMeshPro eligibleAmount;

        public GameObject jackpotEligible;
        public GameObject jackpotNotEligible;
        public GameObject jackpotTextAnimPrefab;
        private GameObject jackpotAnimInstantiated;
        private Animator jackpotTextAnimator;

        public List<Animator> animatorList = new List<Animator>();
        public string idleStr;
        public string activeStr;
        public string disableStr;

        public GameObject minimumBetPopup;
        public GameObject popUpCloseButtonObj;
        /// <summary>
        /// Trigger hashes of idleStr, activeStr and disableStr, filled in Start.
        /// </summary>
        private int idleId;
        private int activeId;
        private int disableId;

       
        [HideInInspector]
        public IsJackpotEligible isJackpotEligible;

        public enum HasJackpot
        {
            No,
            Yes
        }
        public enum IsJackpotEligible
        {
            No,
            Yes
        }
        enum IsPopUpToEnable
        {
            Yes,
            No
        }

        [SerializeField]
        private CoinFormat coinFormat;

        private WinningAnimationsController winningAnimationsController;
        private IPaytablePM pm;
        private Dictionary<string, List<PaytableSymbolVO>> payTableDict;
        public HasJackpot hasJackpot;

        /// <summary>
        /// Remembers which side of the minimum the last bet was on, so the sound and pop-up change
        /// only on a crossing. Its default is Yes, the first member, so the first eligible bet
        /// plays no sound while the first bet below the minimum plays the off sound and opens the
        /// pop-up.
        /// </summary>
        IsPopUpToEnable isPopUpToEnable;
        
        private IAnimationDrivenAudioPlayerController _audioPlayer; // Audio
        private AnimationDrivenAudioConfiguration _audioClips;// Audio


        private void Start()
        {
            idleId = Animator.StringToHash(idleStr);
            activeId = Animator.StringToHash(activeStr);
            disableId = Animator.StringToHash(disableStr);

            TriggerAnimation(idleId);
        }

        [Inject]
        public void Init(IBetModel betModel, WinningAnimationsController _winningAnimationsController, 
                                                            IPaytablePM _pm,
                                                            IAnimationDrivenAudioPlayerController audioPlayer,
                                                            AnimationDrivenAudioConfiguration audioClips)// Audio
        {
            winningAnimationsController = _winningAnimationsController;
            _betModel = betModel;
            // In this class eligibility and amount are recalculated only in OnBetChanged, driven
            // by this subscription.
            _betModel.Updated += OnBetChanged;
            pm = _pm;
            
            _audioPlayer = audioPlayer;//Audio
            _audioClips = audioClips;//Audio
        }

        private void ToggleMinimumBetPopUp(bool isEnable)
        {
            minimumBetPopup.SetActive(isEnable);
            popUpCloseButtonObj.SetActive(isEnable);
        }

        public void OnBetChanged()
        {
            winningAnimationsController.EnableIdleAnimation();
            // A zero total bet changes nothing further; the idle win animation has already been
            // requested above.
            if (_betModel.CurrentTotalBet == 0)
                return;
            // The pay table is fetched once; winAmount stays 0 if it has no RWB_SEVEN entry, which
            // makes every computed amount 0.
            if (payTableDict == null)
            {
                payTableDict = pm.GetPaytableInfo();
                if(payTableDict.ContainsKey(rwbSeven))
                    winAmount = payTableDict[rwbSeven][0].Pay;
            }
           
            if (_betModel.CurrentTotalBet >= minimumBet)
            {
                // Scales the RWB_SEVEN pay by the number of base bets in the total: total 200,000,
                // base 1,000 and pay 500 give 200 × 500 = 100,000.
                jackpotAmount = (long)(_betModel.CurrentTotalBet / _betModel.CurrentBaseBet) * winAmount;
                 
                amount = jackpotAmount.FormatCoins(coinFormat);
                AssignTextToJackpot(jackpotEligibleStr,amount);
                UpdateTextColor(Color.green);
                isJackpotEligible = IsJackpotEligible.Yes;
                jackpotNotEligible.SetActive(false);
                jackpotEligible.SetActive(true);
                TriggerAnimation(idleId);
                if (isPopUpToEnable == IsPopUpToEnable.No)
                {
                    _audioPlayer.PlayOneShotClip(jackpotEligibleSound);// Audio
                }
                ToggleMinimumBetPopUp(false);
                isPopUpToEnable = IsPopUpToEnable.Yes;

            }
            else
            {
                TriggerAnimation(disableId);
              
                if (isPopUpToEnable == IsPopUpToEnable.Yes)
                {
                    _audioPlayer.PlayOneShotClip(jackpotNotEligibleSound);// Audio
                    isPopUpToEnable = IsPopUpToEnable.No;
                     ToggleMinimumBetPopUp(true);
                }
                // The not-eligible figure is worked out from the minimum bet only while the field
                // is still 0, so later base-bet changes keep the first value.
                if (jackpotAmtNotEligible == 0)
                {
                    jackpotAmtNotEligible = (long)(minimumBet / _betModel.CurrentBaseBet) * winAmount;
                }
                amount = jackpotAmtNotEligible.FormatCoins(coinFormat);
                AssignTextToJackpot(jackpotNotEligibleStr, amount);
                UpdateTextColor(Color.red);
                isJackpotEligible = IsJackpotEligible.No;
                
                jackpotEligible.SetActive(false);
                jackpotNotEligible.SetActive(true);
            }
        }

        private void UpdateTextColor(Color col)
        {
            jackpotTextBase.faceColor = col;
            jackpotTextPayTable.faceColor = col;
            jackpotTextBaseHeader.faceColor = col;
            jackpotTextPayTableHeader.faceColor = col;

            // On the eligible colour the bet amount stays white; otherwise it takes the same
            // colour as the jackpot texts.
            if (col == Color.green)
                betAmount.faceColor = Color.white;
            else
                betAmount.faceColor = col;

        }

        /// <summary>
        /// Spawns the text animation prefab before triggering, so its animator receives the active
        /// trigger too.
        /// </summary>
        public void EnableActiveAnimation()
        {
            InstantiateJackpotAnim();

            TriggerAnimation(activeId);
        }

        /// <summary>
        /// Before setting the requested trigger on each listed animator, the other two triggers are
        /// reset so a pending one cannot fire afterwards. An id matching none of the three is still
        /// set, with nothing reset.
        /// </summary>
        private void TriggerAnimation(int animId)
        {
            for (int i = 0; i < animatorList.Count; i++)
            {
                if (idleId == animId)
                {
                    animatorList[i].ResetTrigger(disableId);
                    animatorList[i].ResetTrigger(activeId);
                }
                else if (disableId == animId)
                {
                    animatorList[i].ResetTrigger(idleId);
                    animatorList[i].ResetTrigger(activeId);
                }
                else if (activeId == animId)
                {
                    animatorList[i].ResetTrigger(disableId);
                    animatorList[i].ResetTrigger(idleId);
                    // The spawned text animator exists only after EnableActiveAnimation and is
                    // driven inside the loop, once per listed animator.
                    if (jackpotTextAnimator != null)
                    {
                        jackpotTextAnimator.ResetTrigger(idleId);
                        jackpotTextAnimator.SetTrigger(animId);
                    }
                }
                animatorList[i].SetTrigger(animId);
            }
        }

        /// <summary>
        /// Headers always change; the content texts change only when contentTxt is given, and
        /// eligibleAmount then shows the amount field rather than contentTxt.
        /// </summary>
        public void AssignTextToJackpot(string headerTxt, string contentTxt = null)
        {
            jackpotTextBaseHeader.text = headerTxt;
            jackpotTextPayTableHeader.text = headerTxt;
            jackpotWinTextHeader.text = headerTxt;
            if (contentTxt != null)
            {
                eligibleAmount.text = amount;
                jackpotTextBase.text = contentTxt;
                jackpotTextPayTable.text = contentTxt;
                jackpotWinTextPay.text = contentTxt;
                
            }
        }

        /// <summary>
        /// True only when JackpotAnimatorView flagged a jackpot win; ShowJackpotTask sets it back
        /// to No on spins without one.
        /// </summary>
        public bool GetHasJackpot()
        {
            if (hasJackpot == HasJackpot.Yes)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Keeps the new instance and its Animator so DestroyJackpotTextAnim and the active trigger
        /// can reach it.
        /// </summary>
        public void InstantiateJackpotAnim()
        {

            jackpotAnimInstantiated = Instantiate(jackpotTextAnimPrefab) as GameObject;
            jackpotTextAnimator = jackpotAnimInstantiated.GetComponent<Animator>();
        }

        public void DestroyJackpotTextAnim()
        {
            if (jackpotAnimInstantiated != null)
                Destroy(jackpotAnimInstantiated);
        }

    }
}
