/*
 * Shows toaster messages on a single UI text driven by the ways toaster PM's events. Each handler
 * builds its text from a format string in the injected toaster configuration, with coin amounts
 * formatted by the serialized coin format. Some handlers also set the text color, either a hue
 * from the given offset or plain white. Most handlers then uppercase the text when forceCapital is
 * set. Separate events toggle the toaster's GameObject to hide or show it.
 */
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.Toasters
{
    public class WaysToasterView : MonoBehaviour
    {
        [SerializeField]
        private Text toasterText;

        [SerializeField]
        private CoinFormat coinFormat;

        /// <summary>
        /// When set, non-empty messages are converted to upper case after each change made through
        /// CapitalizeTextIfNeeded.
        /// </summary>
        [SerializeField]
        private bool forceCapital;

        private ToastersConfigVO toastersConfigVo;

        [Inject]
        public void Init(IWaysToasterPM waysToasterPM, ToastersConfigVO toastersConfigVo)
        {
            this.toastersConfigVo = toastersConfigVo;

            waysToasterPM.OnDisplayGameWays += OnShowGameWays;
            waysToasterPM.OnDisplayWinWays += OnShowWinWays;
            waysToasterPM.OnDisplayWinLineCount += OnShowWinLineCount;
            waysToasterPM.OnDisplayWinline += OnShowWinLine;
            waysToasterPM.OnDisplayBonusSelect += OnShowBonusSelect;
            waysToasterPM.OnDisplayBonusRetrigger += OnShowBonusRetrigger;
            waysToasterPM.OnDisplayBonusRound += OnShowBonusRound;
            waysToasterPM.OnDisplayBonusRoundEnded += OnDisplayBonusRoundEnded;
            waysToasterPM.HideToasterRequested += OnSetInvisibleRequested;
            waysToasterPM.ShowToasterRequested += OnSetVisibleRequested; 
            waysToasterPM.OnShowPayline += OnShowPayline;
            waysToasterPM.OnShowWayWinPays += OnShowWayWinPays;
            waysToasterPM.OnShowScatterBucks += OnShowScatterBucks;
            waysToasterPM.OnClear += OnClear;
            waysToasterPM.OnDisplayFreeGamesWin += OnShowFreeGamesWin;
        }

        private void OnShowScatterBucks(long win, float colorOffset)
        {
            var winText = FormattingTools.FormatCoins(win, coinFormat);
            toasterText.text = string.Format(toastersConfigVo.ScatterBucksMessage, winText);
            // The offset is used as the hue at full saturation and brightness. For example, 0
            // gives red and about 0.33 gives green.
            toasterText.color = Color.HSVToRGB(colorOffset, 1, 1);
            CapitalizeTextIfNeeded();
        }

        private void OnShowPayline(int paylineId, float colorOffset, long win)
        {
            // A payline id of -1 leaves the current text and color untouched.
            if (paylineId != -1)
            {
                var winText = FormattingTools.FormatCoins(win, coinFormat);
                toasterText.text = string.Format(toastersConfigVo.PaylineMessage, paylineId + 1, winText);
                toasterText.color = Color.HSVToRGB(colorOffset, 1, 1);
                CapitalizeTextIfNeeded();
            }
        }

        private void OnShowWayWinPays(long value, int multiplier)
        {
            // A non-positive value or a multiplier below 1 leaves the toaster unchanged.
            if (value <= 0 || multiplier < 1)
            {
                return;
            }

            var valueText = FormattingTools.FormatCoins(value, coinFormat);
            var totalText = FormattingTools.FormatCoins(value * multiplier, coinFormat);
            // For example, a value of 50 with multiplier 3 shows 50, 3 and a total of 150. With
            // multiplier 1 only the total is shown, using the single message.
            var message = multiplier == 1 ?
                        string.Format(toastersConfigVo.WayWinPaysSingleMessage, totalText) :
                        string.Format(toastersConfigVo.WayWinPaysMessage, valueText, multiplier, totalText);
            toasterText.text = message;
            // White overrides any hue left by a payline or scatter message.
            toasterText.color = Color.white;
            CapitalizeTextIfNeeded();
        }

        private void OnDisplayBonusRoundEnded()
        {
            toasterText.text = toastersConfigVo.BonusRoundEndedMessage;
            toasterText.color = Color.white;
            CapitalizeTextIfNeeded();
        }

        private void OnClear()
        {
            toasterText.text = "";
            toasterText.color = Color.white;
            // Running the capitalize step on the empty text has no effect, because empty text is
            // skipped.
            CapitalizeTextIfNeeded();
        }

        private void OnShowGameWays(int ways, int bet)
        {
            var betTxt = FormattingTools.FormatCoins(bet, coinFormat);
            toasterText.text = string.Format(toastersConfigVo.GameWaysMessage, ways, betTxt);
            CapitalizeTextIfNeeded();
        }

        private void OnShowWinWays(int ways)
        {
            // A ways count of 1 or less shows the single-way message without formatting.
            toasterText.text = ways > 1 ?
                string.Format(toastersConfigVo.WinWaysMessage, ways) :
                toastersConfigVo.WinSingleWayMessage;
            CapitalizeTextIfNeeded();
        }

        private void OnShowWinLineCount(int ways)
        {
            // For one way or fewer, the only-one-way message is shown as it stands, with no amount
            // inserted.
            toasterText.text = ways > 1 ? 
                string.Format(toastersConfigVo.WinWaysMessage, ways) :
                toastersConfigVo.WinlineMessageOnlyOneWay;
            CapitalizeTextIfNeeded();
        }

        private void OnShowWinLine(long win, int ways)
        {
            var winText = FormattingTools.FormatCoins(win, coinFormat);
            // A zero or negative win leaves the text unchanged, although the formatted amount is
            // still computed.
            if (win > 0)
            {
                // The per-way amount uses integer division, so a win of 100 over 3 ways shows 33
                // per way, next to the full 100.
                toasterText.text = ways > 1 ? 
                    string.Format(toastersConfigVo.WinlineMessage, FormattingTools.FormatCoins(win / ways, coinFormat), ways, winText) :
                    string.Format(toastersConfigVo.WinlineMessageOnlyOneWay, winText);
                CapitalizeTextIfNeeded();
            }
        }

        private void OnShowBonusSelect()
        {
            toasterText.text = toastersConfigVo.BonusSelectMessage;
            CapitalizeTextIfNeeded();
        }

        private void OnShowBonusRetrigger()
        {
            toasterText.text = toastersConfigVo.BonusRetriggerMessage;
        }

        private void OnShowBonusRound()
        {
            toasterText.text = toastersConfigVo.BonusRoundMessage;
            CapitalizeTextIfNeeded();
        }

        private void OnShowFreeGamesWin(long win)
        {
            var winText = FormattingTools.FormatCoins(win, coinFormat);
            // A win of 0 or less shows the no-win message instead of a formatted amount.
            toasterText.text = win > 0 ? 
                string.Format(toastersConfigVo.FreeGamesWinMessage, winText) :
                toastersConfigVo.FreeGamesNoWinMessage;
            CapitalizeTextIfNeeded();
        }

        private void OnSetInvisibleRequested()
        {
            // Deactivating the GameObject also hides the toaster text. Later event handlers still
            // update the text while the toaster is hidden.
            gameObject.SetActive(false);
        }

        private void OnSetVisibleRequested()
        {
            gameObject.SetActive(true);
        }

        private void CapitalizeTextIfNeeded()
        {
            if (forceCapital && !string.IsNullOrEmpty(toasterText.text))
            {
                // ToUpper uses the current culture's casing rules.
                toasterText.text = toasterText.text.ToUpper();
            }
        }
    }
}
