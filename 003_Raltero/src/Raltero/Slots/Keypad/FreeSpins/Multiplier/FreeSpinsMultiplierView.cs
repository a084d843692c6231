using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Keypad.Freespins.Multiplier
{
    /// <summary>
    /// Writes the raw multiplier number into the Text component on this GameObject.
    /// </summary>
    public class FreeSpinsMultiplierView : MonoBehaviour
    {
        private IFreeSpinsMultiplierPM freespinsMultiplierPM;
        private Text textComponent;

        public void Start()
        {
            // The Text is fetched in Start, so an update that arrives between injection and Start
            // would hit a null text field.
            textComponent = GetComponent<Text>();
        }

        [Inject]
        public void Init(IFreeSpinsMultiplierPM pm)
        {
            freespinsMultiplierPM = pm;
            freespinsMultiplierPM.ShowMultiplier += OnShowMultiplier ;
        }

        public void OnShowMultiplier(int value)
        {
            textComponent.text = value.ToString();
        }
    }
}
