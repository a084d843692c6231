/*
 * Fills a row of auto-spin buttons from the injected config. Each button's label shows the
 * configured count at the same index, and a click forwards that count to the main auto-spin
 * control's RequestAutospins. Labels are refreshed on injection and on every enable. Click
 * listeners are wired once per object and skipped for any button whose inspector events already
 * call RequestAutospins.
 */
using Raltero.Slots.Keypad.BaseGame.AutoPlay;
using Rendering.Installers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.AutoSpinUpdate
{
    public class AutoSpinUpdater : MonoBehaviour
    {
        public GameObject[] _autoSpinButtons;
        public TMP_Text[] _autoSpinTexts;
        public AutoSpin _autoSpinMainButton;

        private AutoSpinConfigVO _autoSpinConfig;
        private bool _listenersAdded;

        [Inject]
        public void Init(AutoSpinConfigVO autoSpinConfig)
        {
            _autoSpinConfig = autoSpinConfig;
            UpdateAutoSpinCounts();
        }

        void OnEnable() {
            UpdateAutoSpinCounts();
        }

        /// <summary>
        /// Does nothing until Init has stored the config. The loop runs over the config counts, so
        /// both the button array and the text array must be at least that long or indexing throws.
        /// </summary>
        public void UpdateAutoSpinCounts() {
            if (_autoSpinConfig == null) return;
            for (int i = 0; i < _autoSpinConfig._autoSpinCounts.Length; i++) {

                // A per-iteration copy of i is needed because a C# for-loop variable is shared
                // across iterations. Without it, every lambda would read the final value of i when
                // clicked.
                var count = i;

                var button = _autoSpinButtons[i].GetComponent<Button>();
                var buttonDuplicate = false;

                // Only inspector-wired listeners are visible here. Runtime listeners added below
                // are tracked by a flag, so they are added only once per object.
                for (var eventIndex = 0; eventIndex < button.onClick.GetPersistentEventCount(); eventIndex++)
                {
                    buttonDuplicate = buttonDuplicate || (button.onClick.GetPersistentMethodName(eventIndex) == "RequestAutospins");
                }

                if (!buttonDuplicate && !_listenersAdded)
                {
                    button.onClick.AddListener(() => {
                        _autoSpinMainButton.RequestAutospins (_autoSpinConfig._autoSpinCounts [count]);
                    });
                }
                _autoSpinTexts [i].text = _autoSpinConfig._autoSpinCounts [i].ToString ();
            }
            // Set after the loop so every button gets its listener on the first pass. Later calls,
            // from OnEnable or re-injection, only refresh the labels.
            _listenersAdded = true;
        }
    }
}
