/*
 * Shows the free spins win amount in a keypad text field. The injected win box PM raises show and
 * clear events, and the handlers write either the amount formatted with the serialized coin format
 * or an empty string.
 */
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.FreeSpins
{
    public class FreeSpinsWinBox : BaseKeypadElement
    {
        [Inject] private IWinBoxPM _winBoxPM;

        [SerializeField]
        private CoinFormat _coinFormat;

        [SerializeField] private TextFieldWrapper _textComponent;

        [Inject]
        public void Initialize()
        {
            // Both handlers are subscribed once, on injection, and OnDestroy removes them so the
            // PM stops writing into a destroyed element.
            _winBoxPM.OnShowWinAmount += OnShowWinAmount;
            _winBoxPM.OnClearWinAmount += OnClearWinAmount;
        }

        private void OnShowWinAmount(long winAmount)
        {
            _textComponent.text = FormattingTools.FormatCoins(winAmount, _coinFormat);
        }

        private void OnClearWinAmount()
        {
            _textComponent.text = string.Empty;
        }

        public override KeypadElementID ID
        {
            get { return KeypadElementID.FREESPINS_WIN_BOX; }
        }

        private void OnDestroy()
        {
            _winBoxPM.OnShowWinAmount -= OnShowWinAmount;
            _winBoxPM.OnClearWinAmount -= OnClearWinAmount;
        }
    }
}
