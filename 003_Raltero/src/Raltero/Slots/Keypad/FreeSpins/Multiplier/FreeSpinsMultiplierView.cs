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
            // The Text is also fetched at injection, so an update that arrives before Start
            // finds the text field already set.
            textComponent = GetComponent<Text>();
        }

        [Inject]
        public void Init(IFreeSpinsMultiplierPM pm)
        {
            textComponent = GetComponent<Text>();
            freespinsMultiplierPM = pm;
            freespinsMultiplierPM.ShowMultiplier += OnShowMultiplier ;
        }

        public void OnShowMultiplier(int value)
        {
            textComponent.text = value.ToString();
        }
    }
}
