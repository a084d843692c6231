/*
 * Writes the model's free-spins multiplier into the TextMeshPro component on the same GameObject
 * each time the object is enabled. OnEnable uses the component that Init fetches, so injection has
 * to happen first.
 */
using Raltero.Slots.Services.SpinService;
using TMPro;
using UnityEngine;
using Zenject;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.GameFeatures.Freespins.Multiplier
{
    public class FreeSpinsMultiplierValueView : MonoBehaviour
    {
        private IFreeSpinsModel _freeSpinsModel;
        private TextMeshPro _text;
        
        [Inject]
        public void Init(
            IFreeSpinsModel freeSpinsModel
            )
        {
            _freeSpinsModel = freeSpinsModel;
            _text = gameObject.GetComponent<TextMeshPro>();
        }

        void OnEnable()
        {
            _text.text = _freeSpinsModel.FreeSpinsMultiplier.ToString();
        }
    }
}
