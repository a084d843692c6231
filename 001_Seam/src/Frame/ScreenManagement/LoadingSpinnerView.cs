/*
 * Popup view for the loading spinner with an optional text label; Hide stores a callback and
 * starts the close, and ClosePopup runs that callback before deactivating the GameObject.
 */
using System;
using TMPro;
using UnityEngine;

namespace Frame.ScreenManagement
{
    public class LoadingSpinnerView : PopupScreenView
    {
        [SerializeField] private TextMeshProUGUI spinnerText;

        private Action _onHideAction;

        private void Awake()
        {
            SetText(string.Empty);
        }

        public void SetText(string text)
        {
            // The label is optional; without it SetText does nothing.
            if (spinnerText == null)
            {
                return;
            }

            spinnerText.text = text;
        }

        public void Hide(Action callback)
        {
            // A second Hide before closing replaces the earlier callback.
            _onHideAction = callback;
            StartClosePopup();
        }

        public override void ClosePopup()
        {
            _onHideAction?.Invoke();
            gameObject.SetActive(false);
        }
    }
}
