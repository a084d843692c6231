/*
 * Debug button with a visible label and a separate value for one preset reel outcome. A click
 * raises Clicked with the button, value and extraArgs, and the subscribing view decides what the
 * value means. Selected toggles a green highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Raltero.Slots.Debug {
    public class ForceReelButtonView : MonoBehaviour {
        [SerializeField] Text textField;
        [SerializeField] Button button;
        bool _selected;
        ColorBlock selectedColors;
        ColorBlock unselectedColors;

        public string label { get { return textField.text; } set { textField.text = value; } }
        /// <summary>
        /// Set by the owning view: label is what the user sees, and this is the payload passed on
        /// click.
        /// </summary>
        public string value { get; set; }
        public string extraArgs { get; set; }

        public RectTransform rectTransform { get; private set; }

        public event Action<ForceReelButtonView, string, string> Clicked;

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
            // Starts empty, so buttons that never get extra arguments pass an empty string rather
            // than null.
            extraArgs = "";
            rectTransform = GetComponent<RectTransform>();
            button.GetComponent<Button>().onClick.AddListener(() => Clicked(this, value, extraArgs));
            selectedColors = button.colors;
            unselectedColors = button.colors;
            selectedColors.normalColor = Color.green;
            selectedColors.highlightedColor = Color.green;
        }
    }
}
