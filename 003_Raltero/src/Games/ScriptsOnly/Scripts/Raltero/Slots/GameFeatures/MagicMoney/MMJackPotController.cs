/*
 * MonoBehaviour that shows four jackpot amounts derived from the current total bet and gates Major
 * and Grand behind minimum bets. OnBetChanged runs at Start, on every bet-model update, and when
 * the jackpot popup closes. Each run multiplies the bet by each tier's multiplier, updates tickers
 * and animators, and stores the values that GetJackPotAmount returns. When Major or Grand becomes
 * eligible, a short screen is shown. The eligibility flags reset when the bet drops below the
 * minimum, so the screen can appear again.
 */
using System.Collections;
using System.Collections.Generic;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.Bets;
using Raltero.Slots.ProgressiveJackpot;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMJackPotController:MonoBehaviour
    {
        public JackpotTicker _GrandJackpotTicker;
        public JackpotTicker _MiniJackpotTicker;
        public JackpotTicker _MajoriJackpotTicker;
        public JackpotTicker _MinorJackpotTicker;
        public Animator GrandAnimator;
        public Animator MajorAnimator;
        public Animator MinorAnimator;
        public Animator MiniAnimator;
        /// <summary>
        /// Must be true, together with ActivateScareen being assigned, for the eligibility screen
        /// to appear.
        /// </summary>
        public bool doActivatePopUp;
        public GameObject ActivateScareen;
        /// <summary>
        /// True while the screen is up, so another eligibility change during DeactivationTime does
        /// not start a second coroutine.
        /// </summary>
        private bool isMsgActivated;
        /// <summary>
        /// These two flags record whether Major and Grand were eligible at the last bet change, so
        /// the screen appears only on the step from ineligible to eligible.
        /// </summary>
        private bool isMajorActivated;
        private bool isGarndActivated;
        private long CurrentMiniJackpotAmount;
        private long CurrentMajorJackpotAmount;
        private long CurrentMinorJackpotAmount;
        private long CurrentGrandJackpotAmount;
        
        /// <summary>
        /// Each jackpot is total bet times its multiplier. Example: a bet of 200 with a multiplier
        /// of 500 gives 100,000.
        /// </summary>
        [SerializeField] private int WinMultiplierGrand;
        [SerializeField] private int WinMultiplierMajor;
        [SerializeField] private int WinMultiplierMinor;
        [SerializeField] private int WinMultiplierMini;
        /// <summary>
        /// Compared with CurrentTotalBet using &gt;=, so a bet equal to the minimum is eligible.
        /// </summary>
        [SerializeField] private long MinimumBetForGrand;
        [SerializeField] private long MinimumBetForMajor;
        public float DeactivationTime = 0.3f;
        public IProgressiveJackpotService _iProgressiveJackpotService;
        public IBetModel _betModel;

        private const string TriggerTicker = "TriggerTicker";
        private const string TriggerIdle = "TriggerIdle";
        private const string TriggerEligble = "TriggerEligible";
        private const string TriggerNotEligible = "TriggerNotEligible";
        private const string TriggerLocalWinner = "TriggerLocalWinner";
        
        private long jackpotAmount;
        private string amount = string.Empty;
        private CoinFormat coinFormat;
        
        
        [Inject]
        public void Init(IBetModel betModel)
        {
            _betModel = betModel;
            // The handler is subscribed here and removed when this object is destroyed.
            _betModel.Updated += OnBetChanged;
        }

        private void OnDestroy()
        {
            if (_betModel != null)
            {
                _betModel.Updated -= OnBetChanged;
            }
        }

        private void Start()
        {
            // Runs once so tickers and animators match the bet already set when the scene starts,
            // before any Updated event.
            OnBetChanged();
        }
        private void ActivateJackpotMsg()
        {
            
            if (ActivateScareen != null && !isMsgActivated && doActivatePopUp)
            {
                isMsgActivated = true;
                ActivateScareen.SetActive(true);
                // Hides the screen again after DeactivationTime seconds and then clears
                // isMsgActivated.
                StartCoroutine("DeactivateScreen");
            }
        }
        
        private IEnumerator DeactivateScreen()
        {
            yield return new WaitForSeconds(DeactivationTime);
            ActivateScareen.SetActive(false);
            isMsgActivated = false;
        }

        public void OnBetChanged()
        {
            // The cast makes the product a long, so large bets times multipliers are computed in
            // 64 bits. The Major text is set here and again when eligible; when ineligible, the
            // ineligibility message replaces it.
            jackpotAmount = (long)_betModel.CurrentTotalBet* WinMultiplierMajor;
            amount = FormattingTools.FormatCoins(jackpotAmount, coinFormat);
            _MajoriJackpotTicker.SetJackpotText(amount);
            // Clears any NotEligible trigger still pending from the previous change, so it is not
            // consumed after an Eligible trigger set now. Only Major and Grand are reset, since
            // only they use it.
            MajorAnimator.ResetTrigger(TriggerNotEligible);
            GrandAnimator.ResetTrigger(TriggerNotEligible);
            
            if (_betModel.CurrentTotalBet >= MinimumBetForMajor)
            {
                MajorAnimator.SetTrigger(TriggerEligble);
                _MajoriJackpotTicker.SetJackpotText(amount);
                CurrentMajorJackpotAmount = jackpotAmount;
                
                // Shows the screen only on the change into eligibility, not on every bet change
                // while eligible.
                if (!isMajorActivated)
                {
                    ActivateJackpotMsg();
                    isMajorActivated = true;
                }
            }
            else
            {
                MajorAnimator.SetTrigger(TriggerNotEligible);
                var ineligibilityMessage = "BET " + FormattingTools.FormatCoins(MinimumBetForMajor, coinFormat) + " FOR JACKPOT";
                _MajoriJackpotTicker.SetJackpotIneligibilityMessage(string.Empty, string.Empty, ineligibilityMessage);
                // Zero is stored so GetJackPotAmount reports nothing for Major while the bet is
                // below the minimum.
                CurrentMajorJackpotAmount = 0;
                isMajorActivated = false;
            }
            
            jackpotAmount = (long)_betModel.CurrentTotalBet* WinMultiplierGrand;
            amount = FormattingTools.FormatCoins(jackpotAmount, coinFormat);
            // Stored before the check and overwritten with 0 below if the bet is under the Grand
            // minimum.
            CurrentGrandJackpotAmount = jackpotAmount;
            if (_betModel.CurrentTotalBet >=MinimumBetForGrand)
            {
                GrandAnimator.SetTrigger(TriggerEligble);
                _GrandJackpotTicker.SetJackpotText(amount);
                CurrentGrandJackpotAmount = jackpotAmount;
                if (!isGarndActivated)
                {
                    // If Major and Grand become eligible in the same change, this second call
                    // finds isMsgActivated already true, so only one screen is shown.
                    ActivateJackpotMsg();
                    isGarndActivated = true;
                }
            }
            else
            {
                GrandAnimator.SetTrigger(TriggerNotEligible);
                var ineligibilityMessage = "BET " + FormattingTools.FormatCoins(MinimumBetForGrand, coinFormat) + " FOR JACKPOT";
                _GrandJackpotTicker.SetJackpotIneligibilityMessage(string.Empty, string.Empty, ineligibilityMessage);
                CurrentGrandJackpotAmount = 0;
                isGarndActivated = false;
            }
            
            // Mini and Minor have no minimum bet, so their amounts are always shown and stored.
            jackpotAmount = (long)_betModel.CurrentTotalBet* WinMultiplierMini;
            amount = FormattingTools.FormatCoins(jackpotAmount, coinFormat);
            CurrentMiniJackpotAmount = jackpotAmount;
            _MiniJackpotTicker.SetJackpotText(amount);
            
            jackpotAmount = (long)_betModel.CurrentTotalBet* WinMultiplierMinor;
            amount = FormattingTools.FormatCoins(jackpotAmount, coinFormat);
            CurrentMinorJackpotAmount = jackpotAmount;
            _MinorJackpotTicker.SetJackpotText(amount);
        }

        public bool isMajorJackpotActive()
        {
            return isMajorActivated;
        }
        public  bool isGrandJackpotActive()
        {
            return isGarndActivated;
        }
        
        /// <summary>
        /// IDs are matched case-sensitively. Any other ID returns 0, as do Major and Grand while
        /// ineligible.
        /// </summary>
        public long GetJackPotAmount(string JpID)
        {
            switch (JpID)
            {
                case "MINI":
                    return CurrentMiniJackpotAmount;
                case "MINOR":
                    return CurrentMinorJackpotAmount;
                case "MAJOR":
                    return CurrentMajorJackpotAmount;
                case "GRAND":
                    return CurrentGrandJackpotAmount;
                default:
                    return 0;
            }
        }
    }
}
