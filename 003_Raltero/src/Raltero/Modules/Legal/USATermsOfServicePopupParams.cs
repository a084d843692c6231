/*
 * Popup input holding the body text, the starting state of the optional checkbox, and an optional
 * callback that receives the checkbox's final state.
 */
using System;

namespace Raltero.Modules.Legal
{
    public class USATermsOfServicePopupParams
    {
        public readonly Action<bool> OnCloseCallback;
        public readonly string MainText;
        public readonly bool OptionalCheckboxValue;

        public USATermsOfServicePopupParams(string mainText, bool optionalCheckboxValue, Action<bool> onCloseCallback = null)
        {
            OnCloseCallback = onCloseCallback;
            MainText = mainText;
            OptionalCheckboxValue = optionalCheckboxValue;
        }
    }
}
