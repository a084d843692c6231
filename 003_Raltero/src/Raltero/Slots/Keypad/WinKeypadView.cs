/*
 * Shows the current win amount as formatted coin text, updated by count-up model events and, when
 * showBigWinAmountCounter is set, by big-win value updates too. Both handlers write to the same
 * text, so whichever event fires last decides what is shown.
 */
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.BigWin;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad
{
    public class WinKeypadView : MonoBehaviour
    {
        [Inject]
        private IWinCountUpModel winCountUpModel;
        [Inject]
        private IBigWinPresentationModel bigWinPresentationModel;
        
        [SerializeField]
        private CoinFormat coinFormat;

        [SerializeField]
        private bool showBigWinAmountCounter;
        
        private TextFieldWrapper textComponent;

        /// <summary>
        /// Subscriptions happen at injection, which can come before Start, so any update that
        /// arrives before the text wrapper exists is dropped by the null checks below.
        /// </summary>
        [Inject]
        public void Initialize()
        {
            winCountUpModel.CurrentCountUpWinAmountUpdated += OnCurrentCountUpWinAmountUpdated;
            if (showBigWinAmountCounter)
            {
                bigWinPresentationModel.ValueUpdated += OnCurrentCountUpBigWinAmountUpdated;
            }
        }

        private void Start()
        {
            textComponent = new TextFieldWrapper(gameObject);
        }

        public void OnCurrentCountUpWinAmountUpdated()
        {
            if (textComponent != null)
                textComponent.text = winCountUpModel.CurrentCountUpWinAmount.FormatCoins(coinFormat);
        }
        
        public void OnCurrentCountUpBigWinAmountUpdated(long count)
        {
            if (textComponent != null)
                textComponent.text = count.FormatCoins(coinFormat);
        }

        private void OnDestroy()
        {
            winCountUpModel.CurrentCountUpWinAmountUpdated -= OnCurrentCountUpWinAmountUpdated;
            // This unsubscribes under the same flag test as Initialize, so the flag should not
            // change between the two.
            if (showBigWinAmountCounter)
            {
                bigWinPresentationModel.ValueUpdated -= OnCurrentCountUpBigWinAmountUpdated;
            }
        }
    }
}
