/*
 * Sets a text mesh's font size from the length of the string assigned. It picks the size of the
 * highest character-count threshold reached, or the mesh's original size when none is reached.
 */
using System.Collections.Generic;
using UnityEngine;
using FrameLib;

namespace JackpotBoogie {
    public class DynamicSizedText : MonoBehaviour {
        [System.Serializable]
        public class SizeSelection {
            public int minChars;
            public float textSize;
        }

        public List<SizeSelection> sizes;

        private EasyFontTextMesh _text;
        private float _baseSize = -1f;

        public string Text {
            get {
                return _text.Text;
            }
            set {
                AdjustSize(value.Length);
                _text.Text = value;
            }
        }

        private void Awake() {
            _text = GetComponent<EasyFontTextMesh>();
            sizes.Sort((SizeSelection item1, SizeSelection item2) => {
                return item1.minChars - item2.minChars;
            });
        }

        private void AdjustSize(int length) {
            if (_baseSize < 0.0f) {
                _baseSize = _text.Size;
            }
            float size = _baseSize;

            // Thresholds are sorted ascending, so the last match wins: with {10: 0.8, 20: 0.6}, 15
            // characters give 0.8, 25 give 0.6 and 5 keep the base size.
            for (int i = 0; i < sizes.Count; i++) {
                if (length >= sizes[i].minChars) {
                    size = sizes[i].textSize;
                }
            }

            if (_text.Size != size) {
                _text.Size = size;
            }
        }
    }
}
