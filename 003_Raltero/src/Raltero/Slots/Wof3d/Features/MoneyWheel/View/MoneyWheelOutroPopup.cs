/*
 * Shows Message in the win text field on Start, unless Message is empty.
 */
using UnityEngine;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.View
{
    public class MoneyWheelOutroPopup : MonoBehaviour
    {
        public TextFieldWrapper winText;
        public string Message;
    
        public void Start()
        {
            // With an empty Message, the text already in the field stays as it is.
            if (Message != string.Empty)
            {
                winText.text = Message;
            }
        }
    }
}
