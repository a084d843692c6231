/*
 * Switches a symbol between a blurred and a default look by toggling two child objects. It
 * registers itself with the injected provider so that tasks can reach it, and takes the provider's
 * current blur flag when it is injected.
 */
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    public class BlurredSymbol : MonoBehaviour
    {
        [SerializeField] private Transform _blurState;
        [SerializeField] private Transform _defaultState;
        private SymbolsProvider _symbolsProvider;

        [Inject]
        private void Init(SymbolsProvider symbolsProvider)
        {
            _symbolsProvider = symbolsProvider;
            symbolsProvider.symbolsList.Add(this);

            // A symbol created in the middle of a spin starts in the provider's current blur
            // state.
            SetBlurEnabled(symbolsProvider.BlurOn);
        }

        private void OnDestroy()
        {
            // This is null if the object is destroyed before injection ran, and then there is
            // nothing to remove.
            if (_symbolsProvider != null)
                _symbolsProvider.symbolsList.Remove(this);
        }

        public void SetBlurEnabled(bool enabled)
        {
            if (enabled)
            {
                _blurState.gameObject.SetActive(true);
                _defaultState.gameObject.SetActive(false);
            }
            else
            {
                _blurState.gameObject.SetActive(false);
                _defaultState.gameObject.SetActive(true);
            }
        }
    }
}
