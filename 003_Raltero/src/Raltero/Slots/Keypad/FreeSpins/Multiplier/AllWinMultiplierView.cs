/*
 * Shows the all win multiplier as text such as "x3" when the model raises a value. On hide it
 * turns off the whole object and clears the text, and the text also starts empty at injection.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.Multiplier
{
    public class AllWinMultiplierView : MonoBehaviour
    {
        [SerializeField]
        private TextMesh multiplierText;

        private IAllWinMultiplierPM pm;

        [Inject]
        public void Init(IAllWinMultiplierPM pm)
        {
            this.pm = pm;
            this.pm.HideMultiplier += OnHide;
            this.pm.ShowMultiplier += OnShow;
            multiplierText.text = "";
        }

        private void OnHide()
        {
            gameObject.SetActive(false);
            multiplierText.text = "";
        }

        private void OnShow(int value)
        {
            gameObject.SetActive(true);
            multiplierText.text = string.Format("x{0}", value);
        }
    }
}
