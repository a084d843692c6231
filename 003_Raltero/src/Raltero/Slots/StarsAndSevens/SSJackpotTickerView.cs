/*
 * Acts as the presenter's jackpot view: display calls go to every SSJackpotTicker, while light
 * Animators switch among idle, active and disabled triggers. Bet-model updates decide eligibility
 * and set ticker triggers and colours. A local win runs as a timed chain: StartJackpotCelebration,
 * then StartJackpotAnimation two seconds later (prefab, sound, jackpot camera via
 * PayTableHandler), then StopJackpotAnimation twelve seconds later, then keypad restore half a
 * second after. While isJackPotWon is set, text updates are dropped and ReturnToIdle alternates
 * the header between "You Won!" and the amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Raltero.Slots.ProgressiveJackpot;
using Zenject;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Common.Utils;
using TMPro;
using UnityEngine.Serialization;
using Raltero.Slots.Audio;
using Raltero.Slots.Bets;
using System.Collections;
using Raltero.Slots.Machine;

namespace Raltero.Slots.StarsAndSevens
{
    public class SSJackpotTickerView : MonoBehaviour, IJackpotTickerView
    {     
        [Header("Display Texts")] 
        [SerializeField] private string _onServiceDownMessage;
        [SerializeField] private string _initialAnimatorState;
        [SerializeField] private string _jackpotWonTrigger;
        [SerializeField] private string _jackpotStartCelebrationTrigger;
        [SerializeField] private string _jackpotEndCelebrationTrigger;

        /// <summary>
        /// Passed with the game id to the jackpot service when looking up the minimum bet.
        /// </summary>
        [SerializeField] private string _tier = "default";
        [SerializeField] private List<SSJackpotTicker> jackpotTickers;
        private PayTableHandler _payTableHandler;        
        private Animator jackpotTextAnimator;
        private string GameID = "stars_and_sevens";
        [SerializeField] private string _winnerAlertMessage = "Winner!";
        [SerializeField] private string _localWinnAlertMessage = "You Won!";
        [SerializeField] private string _notQualifyingMessage = "Not Elegible. Min bet {0} to qualify {1}";
        /// <summary>
        /// Set when a local celebration starts; it blocks SetJackpotText and makes ReturnToIdle
        /// start the header toggler. Only the bet-change paths here clear it.
        /// </summary>
        public bool isJackPotWon;
        IAnimationDrivenAudioPlayerController _audioPlayer;
		AnimationDrivenAudioConfiguration _audioClips;

        private WinningAnimationsController winningAnimationsController;
        private IProgressiveJackpotService _jackpotService;
        private IBetModel _betModel;

        private string jackpotEligibleSound = "SFX_Progressive_ON";
        private string jackpotNotEligibleSound = "SFX_Progressive_OFF";
        private string jackpotWinSound = "SFX_WinSound_Jackpot";

        private string EligibleTrigger = "TriggerEligible";
        private string NotEligibleTrigger = "TriggerNotEligible";
        public string idleStr;
        public string activeStr;
        public string disableStr;

        public string Tier
        {
            get => _tier;
        }
        
        private int idleId;
        private int activeId;
        private int disableId;

        private bool isJackpotEnabled;
        private bool isToggeling;
        private Coroutine toggleRoutine;
        /// <summary>
        /// Formatted amount from PublishWinAmount, used by the header toggler and the win headers.
        /// </summary>
        private string amount = string.Empty;
        public TextMeshPro jackpotWinTextHeader;
        public TextMeshPro MainTextHeader;

        public GameObject jackpotTextAnimPrefab;
        private GameObject jackpotAnimInstantiated;
        /// <summary>
        /// Toggler state: 0 writes "You Won!" next and 1 writes the stored amount; StopToggle
        /// resets it to 0.
        /// </summary>
        private int test;

        public List<Animator> animatorList = new List<Animator>();

        public event Action RequestUpdate;
        public event Action OnWinnerScrollingComplete;

        [Inject]
        void Init(IProgressiveJackpotService jackpotService, IJackpotTickerPresenter presenter,
            PayTableHandler payTableHandler, WinningAnimationsController _winningAnimationsController,
            IAnimationDrivenAudioPlayerController audioPlayer, AnimationDrivenAudioConfiguration audioClips, IBetModel betModel)
        {
            // Registers with the presenter at injection. Only the first ticker's scrolling event
            // is relayed, so OnWinnerScrollingComplete follows that ticker alone.
            presenter.RegisterView(this);
            _jackpotService = jackpotService;
            _betModel = betModel;
            _payTableHandler = payTableHandler;
            winningAnimationsController = _winningAnimationsController;
            _audioPlayer = audioPlayer;
			_audioClips = audioClips;
            if (jackpotTickers.Count > 0)
            {
                jackpotTickers[0].OnWinnerScrollingComplete += WinnerScrollingComplete;
            }
        }

        void Start()
        {  
            // The hashes must exist before TriggerAnimation, which compares against them; the bet
            // subscription is removed again in OnDestroy.
            idleId = Animator.StringToHash(idleStr);
            activeId = Animator.StringToHash(activeStr);
            disableId = Animator.StringToHash(disableStr);
            TriggerAnimation(idleId);
            ReturnToIdle();
            _betModel.Updated += OnBetChanged;
        }

        public void PublishWinAmount(long winAmount)
        {
            // Unity's equality treats a destroyed component as null, so these guards make late
            // calls from the presenter return without touching destroyed objects.
            if(this == null) return;
            amount = FormattingTools.FormatCoins(winAmount);
        }

        public void SetJackpotIneligibilityMessage(string minimumBet, string baseJackpotValue)
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.SetJackpotIneligibilityMessage(minimumBet, baseJackpotValue, _notQualifyingMessage);
            }
        }
        public void SetJackpotIneligibilityPanelVisible(bool show)
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.SetJackpotIneligibilityPanelVisible(show);
            }
        }

        public void HideDisplay()
        {
            if(this == null) return;
            enabled = false;
            foreach (var ticker in jackpotTickers)
            {
                ticker.HideDisplay();
            }
        }

        public bool IsDisplayingJackpotValue
        {
            get
            {
                if(this == null) return false;
                // Reports only the first ticker, and false when the list is empty.
                return jackpotTickers.Count > 0 && jackpotTickers[0].IsDisplayingJackpotValue;
            }
        }

        public void SetJackpotText(string text)
        {
            if(this == null) return;
            if (!isJackPotWon)
            {
                foreach (var ticker in jackpotTickers)
                {
                    ticker.SetJackpotText(text);
                }
            }
        }

        public void OnBetChanged()
        {
            if(this == null) return;
            // Clears both eligibility triggers first so only the one set below can fire. A total
            // bet under 100000 is not eligible without asking the service. Otherwise the bet is
            // compared with the service minimum: 200000 against a minimum of 150000 turns lights
            // idle and tickers green, while 120000 turns them disabled and red.
            ResetTriggers();
            if(_betModel.CurrentTotalBet < 100000)
            {
                // A running toggler is cancelled. isJackPotWon is cleared first so ReturnToIdle
                // takes its normal path, and the trigger reset afterwards removes the
                // EligibleTrigger that path set before NotEligibleTrigger is fired.
                if (isToggeling)
                {
                    isJackPotWon = false;
                    ReturnToIdle();
                    StopToggle();
                    ResetTriggers();
                }
                TriggerAnimation(disableId);
                foreach (var ticker in jackpotTickers)
                {
                    ticker.SetTrigger(NotEligibleTrigger);
                    ticker.ChangeColor(Color.red);
                }
                return;
            }
            
            if(_betModel.CurrentTotalBet >= _jackpotService.GetMinimumBet(GameID, _tier ))
            {
                TriggerAnimation(idleId);
                foreach(var ticker in jackpotTickers)
                {
                    ticker.SetTrigger(EligibleTrigger);
                    ticker.ChangeColor(Color.green);
                }
                
            }
            else
            {
                // Same cancellation as in the low-bet path above.
                if (isToggeling)
                {
                    isJackPotWon = false;
                    ReturnToIdle();
                    StopToggle();
                    ResetTriggers();
                }
                TriggerAnimation(disableId);
                foreach (var ticker in jackpotTickers)
                {
                    ticker.SetTrigger(NotEligibleTrigger);
                    ticker.ChangeColor(Color.red);
                }                         
            }
        }

        public void ResetTriggers()
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.ResetTrigger(EligibleTrigger);
                ticker.ResetTrigger(NotEligibleTrigger);
            }
        }

        public IEnumerator WinMassageToggler()
        {
            // Waits 1.9 seconds before each switch; the do-while makes one switch happen even if
            // isJackPotWon is already false, and the loop ends when it is false at a check.
            do
            {
                yield return new WaitForSeconds(1.9f);

                Toggler();
            } while (isJackPotWon);
        }

        public void StopToggle()
        {
            if(this == null) return;
            // Stops the coroutine and resets test, so the next toggler begins with "You Won!".
            isToggeling = false;
            if (toggleRoutine != null)
            {
                StopCoroutine(toggleRoutine);
                toggleRoutine = null;
            }

            test = 0;
        }


        void Toggler()
        {
            // One step per call: starting from test 0 the header reads "You Won!", then the
            // amount, then "You Won!" again.
            switch(test)
            {
                case 0:
                    test = 1;
                    MainTextHeader.text = "You Won!";
                    break;

                case 1:
                    test = 0;
                    MainTextHeader.text = amount;
                    break;
            }
        }

        public void DisplayOnServiceDownText()
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.DisplayOnServiceDownText(_onServiceDownMessage);
            }
        }

        public void ShowConnectionWarning(bool show)
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.ShowConnectionWarning(show);
            }
        }

        public void StartJackpotCelebration()
        {
            if(this == null) return;

            TriggerAnimation(activeId);
            foreach (var ticker in jackpotTickers)
            {
                ticker.StartJackpotCelebration(_localWinnAlertMessage, _jackpotStartCelebrationTrigger);
            }
            // StartJackpotAnimation is invoked by name two seconds later, but isJackPotWon is set
            // at once, so text updates stop from this call on.
            Invoke("StartJackpotAnimation", 2);
            isJackPotWon = true;
        }

        public void EndJackpotCelebration()
        {
            if(this == null) return;

            foreach (var ticker in jackpotTickers)
            {
                ticker.EndJackpotCelebration(_jackpotEndCelebrationTrigger);
            }
            // Clears the header the toggler writes to; isJackPotWon and any running toggler are
            // left as they are.
            MainTextHeader.text = string.Empty;
        }

        public void ReturnToIdle()
        {
            if(this == null) return;
            // Not won: clears the eligibility triggers, returns each ticker to its initial state
            // and marks it eligible. Won: restarts tickers without clearing their StopUpdate and
            // starts the header toggler. Any earlier toggler is stopped first so two never
            // alternate the same header.
            if(!isJackPotWon)
            {
                ResetTriggers();

                foreach (var ticker in jackpotTickers)
                {
                    ticker.ReturnToIdle(_jackpotWonTrigger, _jackpotStartCelebrationTrigger, _jackpotEndCelebrationTrigger, _initialAnimatorState);
                    ticker.SetTrigger(EligibleTrigger);
                }
            }
            else
            {
                foreach(var ticker in jackpotTickers)
                {
                    ticker.ToggleWinH(_initialAnimatorState);
                    ticker.SetTrigger(EligibleTrigger);
                }

                isToggeling = true;
                if (toggleRoutine != null)
                    StopCoroutine(toggleRoutine);
                toggleRoutine = StartCoroutine(WinMassageToggler());
            }
        }
        public void ResetLightAnimation()
        {
            TriggerAnimation(idleId);
        }

        public void DisplayLocalWinner(string winnerName, long amount)
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.DisplayLocalWinner(winnerName, FormattingTools.FormatCoins(amount));
            }
            // Tickers get the amount argument, but the header uses the stored amount from
            // PublishWinAmount.
            jackpotWinTextHeader.text = "You won " + this.amount + " Tokens!";
        }
        
        public void DisplayWinner(string winnerName, long amount)
        {
            if(this == null) return;
            foreach (var ticker in jackpotTickers)
            {
                ticker.DisplayWinner(winnerName, FormattingTools.FormatCoins(amount),_winnerAlertMessage, _jackpotWonTrigger);
            }
        }

        public void StartJackpotAnimation()
        {
            if(this == null) return;
            // The prefab is spawned before TriggerAnimation so its Animator exists and also
            // receives the active trigger; StopJackpotAnimation is invoked by name twelve seconds
            // later.
            jackpotWinTextHeader.text = "You won " + amount + " Tokens!";
            _audioPlayer.PlayOneShotClip(jackpotWinSound);

            InstantiateJackpotAnim();
            _payTableHandler.EnableJackpotCamAnimation();

            TriggerAnimation(activeId);
            Invoke("StopJackpotAnimation", 12);
        }

        private void TriggerAnimation(int animId)
        {
            if(this == null) return;
            // For each light animator, the other two triggers are cleared before the requested one
            // is set; for the active trigger the spawned text animator, if any, is switched too.
            // With an empty animatorList nothing is triggered, not even the text animator.
            for (int i = 0; i < animatorList.Count; i++)
            {
                if (animId == idleId)
                {
                    animatorList[i].ResetTrigger(disableId);
                    animatorList[i].ResetTrigger(activeId);
                }
                else if (animId == disableId)
                {
                    animatorList[i].ResetTrigger(idleId);
                    animatorList[i].ResetTrigger(activeId);
                }
                else if(animId == activeId)
                {
                    animatorList[i].ResetTrigger(disableId);
                    animatorList[i].ResetTrigger(idleId);

                    if(jackpotTextAnimator != null)
                    {
                        jackpotTextAnimator.ResetTrigger(idleId);
                        jackpotTextAnimator.SetTrigger(animId);
                    }
                }
                animatorList[i].SetTrigger(animId);           
            }
        }
        
        private void StopJackpotAnimation()
        {
            // Returns the camera without restoring the keypad, removes the text prefab, then
            // restores the keypad half a second later.
            _payTableHandler.EnableDefaultCamAnimationFromJackpot();
            DestroyJackpotTextAnim();
            Invoke("EnableKeypadToaster", 0.5f);
        }

        private void EnableKeypadToaster()
        {
            if(this == null) return;
            _payTableHandler.ToggleKeypadToaster(true);
        }

        public void InstantiateJackpotAnim()
        {
            if(this == null) return;
            // Keeps the instance and its Animator for TriggerAnimation and DestroyJackpotTextAnim.
            jackpotAnimInstantiated = Instantiate(jackpotTextAnimPrefab);
            jackpotTextAnimator = jackpotAnimInstantiated.GetComponent<Animator>();
            return;
        }

        public void DestroyJackpotTextAnim()
        {
            if(this == null) return;
            if (jackpotAnimInstantiated != null)
                Destroy(jackpotAnimInstantiated);
            return;
        } 

        private void WinnerScrollingComplete()
        {
            OnWinnerScrollingComplete?.Invoke();
        }

        private void Update()
        {
            // Raises RequestUpdate every frame while this component is enabled; HideDisplay
            // disables the component and so stops these requests.
            RequestUpdate?.Invoke();
        }
    
        private void OnDestroy()
        {
            // Removes the handlers added in Init and Start.
            if (jackpotTickers.Count > 0)
            {
                jackpotTickers[0].OnWinnerScrollingComplete -= WinnerScrollingComplete;
            }
            
            _betModel.Updated -= OnBetChanged;
        }
    }
}
