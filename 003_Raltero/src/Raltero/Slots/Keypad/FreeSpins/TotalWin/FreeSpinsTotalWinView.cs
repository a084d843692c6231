/*
 * Shows the free spins total win as formatted coins in a text field wrapper on this GameObject,
 * using the serialized coin format. A value of 0 and a reset request both leave the field empty
 * instead of showing zero.
 */
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.TotalWin
{
    public class FreeSpinsTotalWinView : MonoBehaviour
    {
        [SerializeField]
        private CoinFormat format;
        private IFreeSpinsTotalWinPM freespinsTotalWinPM;
        private TextFieldWrapper textComponent;

        [Inject]
        public void Init(IFreeSpinsTotalWinPM pm)
        {
            freespinsTotalWinPM = pm;
            freespinsTotalWinPM.ShowTotalWin += OnShowTotalWin;
            freespinsTotalWinPM.ResetRequested += OnResetRequested;
            textComponent = new TextFieldWrapper(gameObject);
        }

        public void OnShowTotalWin(long value)
        {
            textComponent.text = value == 0 ? string.Empty : FormattingTools.FormatCoins(value, format);
        }

        public void OnResetRequested()
        {
            textComponent.text = string.Empty;
        }
    }
}
