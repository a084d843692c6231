/*
 * A fixed, in-memory IScreenModel: retina, tablet and waiting-modal flags are always false, and
 * the rest are plain settable properties.
 */
using System;
using UnityEngine;

namespace Frame.ScreenManagement.Mocks
{
    public class ScreenModelMock : IScreenModel
    {
        private bool _modalState;
        public bool IsRetina => false;
        public bool IsTablet => false;

        public event Action<bool> ModalStateChanged;
        
        public bool ModalState
        {
            get => _modalState;
            set
            {
                // Raises ModalStateChanged only on a real change, so assigning the same value
                // twice notifies once.
                if (_modalState != value)
                {
                    _modalState = value;
                    ModalStateChanged?.Invoke(_modalState);
                }
            }
        }

        public bool SpinnerActive { get; set; }
        public Camera RenderCamera { get; set; }
        public Transform CurrentScreenTransform { get; set; }
        public string CurrentScreenId { get; set; }
        public string CurrentQueuedPopupId { get; set; }
        public bool IsShowingLoadingScreen { get; set; }
        public Transform CurrentQueuedPopupTransform { get; set; }
        public Transform CurrentPopupOnTopTransform { get; set; }
        public bool AreModalScreensWaiting => false;
    }
}
