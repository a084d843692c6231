/*
 * Message display view that registers itself with the message presenter under a serialized id. It
 * shows messages in one of two modes: plain text, or text with a row of icons built from an
 * IconsSetup asset. Showing a message fills that mode's text, turning literal backslash-n
 * sequences into line breaks, then hides the previously active mode and activates the new one.
 * Clear empties only the current mode and leaves it visible.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay.Views;
using Raltero.Slots.Messages;
using TMPro;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    public class WildSavannaMessageDisplayView : MonoBehaviour, IMessageDisplayView
    {
        public const string DEFAULT = "Default";

        [SerializeField]
        private string _id = DEFAULT;
        [SerializeField]
        private TextMessageMode _onlyTextMode;
        [SerializeField]
        private IconsMessageMode _textWithIconsMode;

        /// <summary>
        /// Mode shown last; it is null until the first Show, so Clear before then does nothing.
        /// </summary>
        private Mode _currentMode;

        public void Clear()
        {
            if (_currentMode != null)
            {
                _currentMode.Clear();
            }
        }

        public void Show(string message)
        {
            // The text is set before the switch; the mode being replaced is hidden but not
            // cleared.
            _onlyTextMode.MessageText.text = message.Replace("\\n", "\n");
            EnableNextMode(_onlyTextMode);
        }

        public void ShowWithIcons(string message, List<string> iconsIds)
        {
            _textWithIconsMode.MessageText.text = message.Replace("\\n", "\n");
            // New icons are appended to any made earlier, and they are removed only by Clear on
            // this mode.
            _textWithIconsMode.MakeIcons(iconsIds);
            EnableNextMode(_textWithIconsMode);
        }

        [Inject]
        private void Init(IMessageDisplayPresenter messageDisplayPresenter)
        {
            // Both modes start hidden, so nothing shows until the first message.
            _onlyTextMode.SetActive(false);
            _textWithIconsMode.SetActive(false);
            messageDisplayPresenter.RegisterView(this, _id);
        }

        private void EnableNextMode(Mode mode)
        {
            DisableLastMode();
            _currentMode = mode;
            _currentMode.SetActive(true);
        }

        private void DisableLastMode()
        {
            if (_currentMode != null)
            {
                _currentMode.SetActive(false);
            }
        }

        [Serializable]
        sealed class TextMessageMode : Mode
        {
            public override void Clear()
            {
                _messageText.text = string.Empty;
            }
        }

        [Serializable]
        sealed class IconsMessageMode : Mode
        {
            public void MakeIcons(List<string> iconsIds)
            {
                foreach (var iconId in iconsIds)
                {
                    // Each icon gets its own container instance under _iconsRoot, with the icon
                    // prefab nested inside it; an unknown id throws from the IconsSetup indexer.
                    var iconContainer = Instantiate(_iconsSetup.IconContainer, _iconsRoot);
                    Instantiate(_iconsSetup[iconId], iconContainer);
                    _icons.Add(iconContainer);
                }
                // Moves the text to the end of its parent's child order, after any icons added
                // under the same parent.
                _messageText.rectTransform.SetAsLastSibling();
            }

            public override void Clear()
            {
                _messageText.text = string.Empty;
                if (_icons.Count > 0)
                {
                    foreach (var icon in _icons)
                    {
                        Destroy(icon.gameObject);
                    }
                    _icons.Clear();
                }
            }
            [SerializeField]
            private Transform _iconsRoot;
            [SerializeField]
            private IconsSetup _iconsSetup;

            private List<Transform> _icons = new List<Transform>();
        }

        private abstract class Mode
        {
            public TMP_Text MessageText
            {
                get { return _messageText; }
            }

            public void SetActive(bool enabled)
            {
                _root.gameObject.SetActive(enabled);
            }

            public abstract void Clear();

            [SerializeField]
            protected Transform _root;
            [SerializeField]
            protected TMP_Text _messageText;
        }
    }
}
