/*
 * Keypad element that displays the win amount and an optional good-luck image and label, reacting
 * to four events from IWinBoxPM. Zenject injects the model field and then calls Initialize, which
 * subscribes; OnDestroy unsubscribes. Showing a win reveals the optional description label and
 * formats the amount. Clearing hides the label and empties the text.
 */
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.Win
{
    public class WinBox : BaseKeypadElement
    {
        [Inject]
        private IWinBoxPM _winBoxPM;

        [SerializeField]
        private CoinFormat _coinFormat;

        [SerializeField]
        private TextFieldWrapper _textComponent;

        [SerializeField]
        private GameObject _descriptionLabel;

        [SerializeField]
        private GameObject _goodLuckLabel;

        [SerializeField]
        private Image _goodLuckImage;

        /// <summary>
        /// The last amount written to the text. It is null before the first show and after a clear.
        /// It lets OnShowWinAmount skip reformatting when the same amount arrives again.
        /// </summary>
        private long? _winAmount;

        [Inject]
        public void Initialize()
        {
            _winBoxPM.OnShowWinAmount += OnShowWinAmount;
            _winBoxPM.OnClearWinAmount += OnClearWinAmount;
            _winBoxPM.OnShowGoodLuckImage += OnShowGoodLuckImage;
            _winBoxPM.OnHideGoodLuckImage += OnHideGoodLuckImage;
        }

        private void OnShowWinAmount(long winAmount)
        {
            if (_descriptionLabel != null)
            {
                _descriptionLabel.SetActive(true);
            }

            // A second ShowWinAmount(1500) after 1500 leaves the text untouched. After a clear,
            // even an amount of 0 is formatted and written because _winAmount is null.
            if (!_winAmount.HasValue || _winAmount.Value != winAmount)
            {
                _winAmount = winAmount;
                _textComponent.text = winAmount.FormatCoins(_coinFormat);
            }
        }

        private void OnClearWinAmount()
        {
            if (_descriptionLabel != null)
            {
                _descriptionLabel.SetActive(false);
            }

            _winAmount = null;
            // Resetting _winAmount together with the text means the next show always rewrites the
            // display.
            _textComponent.text = string.Empty;
        }

        private void OnShowGoodLuckImage()
        {
            if (_goodLuckImage != null)
            {
                _goodLuckImage.gameObject.SetActive(true);
            }

            if (_goodLuckLabel != null)
            {
                _goodLuckLabel.SetActive(true);
            }
        }

        private void OnHideGoodLuckImage()
        {
            if (_goodLuckImage != null)
            {
                _goodLuckImage.gameObject.SetActive(false);
            }

            if (_goodLuckLabel != null)
            {
                // _goodLuckLabel is already a GameObject, so .gameObject returns the object
                // itself.
                _goodLuckLabel.gameObject.SetActive(false);
            }
        }

        public override KeypadElementID ID => KeypadElementID.WIN_BOX;

        private void OnDestroy()
        {
            _winBoxPM.OnShowWinAmount -= OnShowWinAmount;
            _winBoxPM.OnClearWinAmount -= OnClearWinAmount;
            _winBoxPM.OnShowGoodLuckImage -= OnShowGoodLuckImage;
            _winBoxPM.OnHideGoodLuckImage -= OnHideGoodLuckImage;
        }
    }
}
