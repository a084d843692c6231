/*
 * Shows or hides a TextMeshPro label displaying a multiplier as "<value>x", driven by two events
 * from the injected presentation model. A value of 3 renders "3x", and hiding deactivates the
 * object and clears the text.
 */
using Raltero.Slots.Keypad.Freespins.Multiplier;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.ChristmasMagic
{
    public class AllWinMultiplierViewTMP : MonoBehaviour
    {
        [SerializeField] private TMP_Text multiplierText;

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
            multiplierText.text = $"{value}x";
        }
    }
}
