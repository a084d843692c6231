/*
 * Carries what the GDPR popup opens with: the document text, the starting state of the optional
 * checkbox, and the close callback that receives that checkbox's final state.
 */
using System;

namespace Raltero.Modules.Legal
{
    public class GDPRPopupParams
    {
        public readonly Action<bool> OnCloseCallback;

        public readonly string MainText;
        public readonly bool OptionalCheckboxValue;

        public GDPRPopupParams(string mainText, bool optionalCheckboxValue, Action<bool> onCloseCallback = null)
        {
            OnCloseCallback = onCloseCallback;
            MainText = mainText;
            OptionalCheckboxValue = optionalCheckboxValue;
        }
    }
}
