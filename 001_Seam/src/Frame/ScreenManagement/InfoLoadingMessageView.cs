/*
 * Mirrors the loading service's current message into the TMP_Text on the same GameObject,
 * listening for changes only while the component is enabled.
 */
using Frame.ScreenManagement;
using TMPro;
using UnityEngine;
using Zenject;
#pragma warning disable 649

namespace Frame.ScreenManagement
{
    [RequireComponent(typeof(TMP_Text))]
    public class InfoLoadingMessageView : MonoBehaviour
    {
        [Inject] private IInfoLoadingService _infoLoadingService;
        private TMP_Text _messageTextField;

        private void Awake()
        {
            _messageTextField = GetComponent<TMP_Text>();
        }
        
        private void OnEnable()
        {
            _infoLoadingService.LoadingStatusChanged += OnMessageUpdated;
            // Pushes the current message at once, because changes made while disabled were not
            // received.
            OnMessageUpdated(_infoLoadingService.Message, LoadingStatus.IN_PROGRESS);
        }

        private void OnDisable()
        {
            _infoLoadingService.LoadingStatusChanged -= OnMessageUpdated;
        }

        private void OnMessageUpdated(string message, LoadingStatus status)
        {
            // Reads the service's Message rather than the argument, and ignores the status.
            _messageTextField.text = _infoLoadingService.Message;
        }
    }
}
