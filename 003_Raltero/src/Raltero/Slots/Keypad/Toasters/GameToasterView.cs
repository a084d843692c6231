/*
 * Shows game toaster messages in a Unity Text: Init subscribes handlers to the presentation
 * model's events, and each handler fills the text from the matching template in the injected
 * config, formatting win amounts as coins with the serialized coin format. Show and hide requests
 * toggle the whole game object, and forceCapital upper-cases any non-empty result after each text
 * update.
 */
using System;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
namespace Raltero.Slots.Keypad.Toasters
{
    public class GameToasterView : MonoBehaviour
    {
        [SerializeField] public Text toasterText;

        [SerializeField] private CoinFormat coinFormat;
        [SerializeField] private bool forceCapital;

        private ToastersConfigVO toastersConfigVo;

        [Inject]
        public void Init(IGameToasterPM pm, ToastersConfigVO toastersConfigVo)
        {
            this.toastersConfigVo = toastersConfigVo;
            pm.OnDisplayBonusRound += OnDisplayBonusRound;
            pm.OnDisplayGameOver += OnDisplayGameOver;
            pm.OnDisplayGameTotalWin += OnDisplayGameTotalWin;
            pm.OnDisplayFreeGamesWin += OnShowFreeGamesWin;
            pm.OnDisplayBonusRoundEnded += OnDisplayBonusRoundEnded;
            pm.OnClear += OnClear;
            pm.ShowRequested += OnShowRequested;
            pm.HideRequested += OnHideRequested;
        }

        void OnDisplayGameTotalWin(long totalWin)
        {
            // The template is formatted with one argument, so it may reference only {0}; any
            // higher index makes string.Format throw a FormatException.
            toasterText.text = string.Format(toastersConfigVo.GameTotalWinMessage, FormattingTools.FormatCoins(totalWin, coinFormat));
            CapitalizeTextIfNeeded();
        }

        void OnDisplayBonusRoundEnded()
        {
            toasterText.text = toastersConfigVo.BonusRoundEndedMessage;
            CapitalizeTextIfNeeded();
        }

        void OnDisplayGameOver()
        {
            toasterText.text = toastersConfigVo.GameOverMessage;
            CapitalizeTextIfNeeded();
        }

        void OnDisplayBonusRound()
        {
            toasterText.text = toastersConfigVo.BonusRoundMessage;
            CapitalizeTextIfNeeded();
        }

        void OnClear()
        {
            toasterText.text = String.Empty;
            CapitalizeTextIfNeeded();
        }

        /// <summary>
        /// A positive win fills the free-games template with the formatted amount; zero or a
        /// negative win shows the no-win message instead, e.g. 0 gives FreeGamesNoWinMessage.
        /// </summary>
        void OnShowFreeGamesWin(long win)
        {
            var amountFormated = FormattingTools.FormatCoins(win, coinFormat);
            toasterText.text = win > 0 ? string.Format(toastersConfigVo.FreeGamesWinMessage, amountFormated) : toastersConfigVo.FreeGamesNoWinMessage;
            CapitalizeTextIfNeeded();
        }

        private void OnShowRequested()
        {
            gameObject.SetActive(true);
        }

        private void OnHideRequested()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs after every text change so the capital rule also covers formatted amounts; an empty
        /// text, as after a clear, is left as it is.
        /// </summary>
        private void CapitalizeTextIfNeeded()
        {
            if (forceCapital && !(string.IsNullOrEmpty(toasterText.text)))
            {
                toasterText.text = toasterText.text.ToUpper();
            }
        }
    }
}
