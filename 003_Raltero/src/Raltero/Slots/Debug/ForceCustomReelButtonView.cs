/*
 * Debug button paired with a text input for typing reel stops by hand. A click raises Clicked with
 * the input's current text and extraArgs. Selected swaps the button between its original colors
 * and a green copy of them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Raltero.Slots.Debug {
    public class ForceCustomReelButtonView : MonoBehaviour {
        [SerializeField] InputField inputField;
        [SerializeField] Button button;
        ColorBlock selectedColors;
        ColorBlock unselectedColors;
        bool _selected;

        /// <summary>
        /// Read at click time, so the event carries whatever the user has typed or what
        /// SetReelStops last wrote.
        /// </summary>
        public string value { get { return inputField.text; } }
        public string extraArgs { get; set; }

        public event Action<ForceCustomReelButtonView, string, string> Clicked;
        public RectTransform rectTransform { get; private set; }

        public void SetReelStops(string reelStops) {
            inputField.text = reelStops;
        }

        public bool Selected {
            get {
                return _selected;
            }
            set {
                _selected = value;
                if (_selected) {
                    button.colors = selectedColors;
                } else {
                    button.colors = unselectedColors;
                }
            }
        }

        void Awake() {
            extraArgs = "";
            rectTransform = GetComponent<RectTransform>();
            // The listener reads value and extraArgs when the button is clicked, not now. Both
            // color blocks are captured here, so Selected only shows the green highlight once
            // Awake has run.
            button.GetComponent<Button>().onClick.AddListener(() => Clicked(this, value, extraArgs));
            selectedColors = button.colors;
            unselectedColors = button.colors;
            selectedColors.normalColor = Color.green;
            selectedColors.highlightedColor = Color.green;
        }
    }
}
