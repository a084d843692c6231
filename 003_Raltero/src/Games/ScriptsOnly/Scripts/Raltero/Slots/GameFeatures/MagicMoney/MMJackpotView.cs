/*
 * MonoBehaviour behind the jackpot popup that shows sample jackpot amounts and lets the player
 * raise the bet to one of two fixed levels. Injection registers it with MMJackpotExtraPresenter,
 * whose ShowJackpotPopUP opens the popup. Start finds the scene's MMJackPotController. Both the
 * bet buttons and the close button call that controller's OnBetChanged, so the tickers and
 * eligibility match the bet once the popup closes.
 */
using Raltero.Services.NetworkServices;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.Bets;
using Raltero.Slots.Utils;
using UnityEngine;
using TMPro;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMJackpotView:MonoBehaviour
    {
        public GameObject JackPotPopUpObject;
        public string gmeID="magic_money";
        
        
        private IProgressiveJackpotService _iProgressiveJackpotService;
        private IBetModel _betModel;
        private MMJackpotExtraPresenter _mMJackpotExtraPresenter;
        private IBalanceModel _model;
        
        [SerializeField] private int WinMultiplierMajor;
        [SerializeField] private int WinMultiplierMinor;
        [SerializeField] private int WinMultiplierMini;
        [SerializeField] private int WinMultiplierGrand;
        [SerializeField] private long MinimumBetForMajor;
        [SerializeField] private long MinimumBetForGrand;
        
        /// <summary>
        /// Target total bets for the two popup buttons, compared directly with CurrentTotalBet and
        /// the balance.
        /// </summary>
        private int MajorBet = 5000000;
        private int GrandBet = 10000000;
        
        private CoinFormat coinFormat;
        public TextMeshProUGUI garndText;
        public TextMeshProUGUI majorText;
        public TextMeshProUGUI minorText;
        public TextMeshProUGUI miniText;
        private MMJackPotController _MMJackPotController;
        
        private const int button_10m = 0;
        private const int button_5m = 1;

        [Zenject.Inject]
        public void Init(IProgressiveJackpotService iProgressiveJackpotService, IBetModel betModel,MMJackpotExtraPresenter mMJackpotExtraPresenter,IBalanceModel model)
        {
            _iProgressiveJackpotService = iProgressiveJackpotService;
            _betModel = betModel;
            _mMJackpotExtraPresenter = mMJackpotExtraPresenter;
            _mMJackpotExtraPresenter.View = this;
            _model = model;
        }

        private void Start()
        {
            _MMJackPotController = FindObjectOfType<Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney.MMJackPotController>();
            // Popup texts use minimum bets rather than the current bet. Major and Grand use their
            // own minimums, while Mini and Minor are shown at the Major minimum. Example:
            // MinimumBetForMajor 1,000 with WinMultiplierMini 20 shows 20,000.
            var amount = FormattingTools.FormatCoins(MinimumBetForMajor*WinMultiplierMajor, coinFormat);
            majorText.text = amount;
            amount = FormattingTools.FormatCoins(MinimumBetForGrand * WinMultiplierGrand, coinFormat);
            garndText.text = amount;
            amount = FormattingTools.FormatCoins(MinimumBetForMajor * WinMultiplierMini, coinFormat);
            miniText.text = amount;
            amount = FormattingTools.FormatCoins(MinimumBetForMajor * WinMultiplierMinor, coinFormat);
            minorText.text = amount;
        }
        

        public void ShowJackPotPopUp()
        {
            JackPotPopUpObject.SetActive(true);
            _iProgressiveJackpotService.IsJackpotAvailable(gmeID);
        }

        private void Update()
        {

        }

        /*
         * Note: on the buttons on jackpot screen
                                                0 is 10m
                                                1 is 5m
         */
        public void OnBetSelected(int buttonId)
        {
            
            // Any buttonId other than the two constants leaves JPBet at 0. The check below then
            // fails, and the popup just closes.
            int JPBet = 0;
            switch (buttonId)
            {
                case button_10m:
                    JPBet =GrandBet;
                    break;
                case button_5m:
                    JPBet = MajorBet;
                    break;
            }
            Debug.LogError(" _model.Balance = "+ _model.Balance);
            // Raises the bet only when the target is above the current bet and the balance is
            // strictly greater than the target; otherwise the bet is left as it is.
            if (JPBet > _betModel.CurrentTotalBet&&_model.Balance>JPBet)
            {
                // Steps IncreaseBet until the total bet reaches or passes the target, so the
                // result can exceed the target when the steps do not land on it exactly.
                while (_betModel.CurrentTotalBet<JPBet)
                {
                    _betModel.IncreaseBet();
                }
            }
            JackPotPopUpObject.SetActive(false);
            // Refreshes tickers and eligibility for the new bet. If the bet crossed a minimum,
            // this can also trigger the controller's eligibility screen.
            _MMJackPotController.OnBetChanged();
        }
        
        public void closeButtonClicked()
        {
            JackPotPopUpObject.SetActive(false);
            _MMJackPotController.OnBetChanged();
            
        }

    }
}
