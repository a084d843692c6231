/*
 * Popup input holding the terms body text and an optional callback run when the popup is
 * destroyed.
 */
using System;

namespace Raltero.Modules.Legal
{
    public class TermsOfServicePopupParams
    {
        public readonly Action OnCloseCallback;
        public readonly string MainText;

        public TermsOfServicePopupParams(string mainText, Action onCloseCallback = null)
        {
            MainText = mainText;
            OnCloseCallback = onCloseCallback;
        }
    }
}
