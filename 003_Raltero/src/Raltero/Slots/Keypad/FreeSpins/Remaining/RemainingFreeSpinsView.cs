/*
 * Shows the remaining free spins, or the spins already played when reverseOrder is false. It also
 * shows the total if a total text is assigned. If no remaining text is assigned, OnEnable falls
 * back to a Text on this GameObject. A value that arrives while there is no remaining text is
 * stored in initialText and written when that fallback happens. Disabling resets the text to "0".
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.Remaining
{
    public class RemainingFreeSpinsView : MonoBehaviour
    {
        #region PUBLIC FIELDS
        public bool reverseOrder = true;
        public Text remainingText;
        public Text totalText;
        #endregion 

        #region PRIVATE FIELDS
        private IRemainingFreeSpinsPM remaingFreespinsPM;
        private string initialText = "0";
        #endregion

        public void OnEnable()
        {
            if (remainingText == null)
            {
                remainingText = GetComponent<Text>();
                remainingText.text = initialText; 
            }

        }

        [Inject]
        public void Init(IRemainingFreeSpinsPM pm)
        {
            remaingFreespinsPM = pm;
            remaingFreespinsPM.ShowRemainingFS += OnShowRemainingFS;
        }

        public void OnShowRemainingFS(int value, int total)
        {
            // For example, value 3 with a total of 10 shows 3 when reverseOrder is true and 7 when
            // it is false.
            int showReaminingValue = reverseOrder ? value : total - value;
            if (remainingText != null)
                remainingText.text = showReaminingValue.ToString();
            else
                initialText = showReaminingValue.ToString();
            
            if (totalText != null)
                totalText.text = total.ToString();
        }

        public void OnDisable()
        {
            remainingText.text = "0";
            initialText = "0";
        }
    }
}
