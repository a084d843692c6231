/*
 * In-memory screen model mock that tracks modal state and raises ModalStateChanged only when the
 * value changes; the retina and tablet flags throw NotImplementedException.
 */
using System;
using Frame.ScreenManagement;

namespace Raltero.Services.ScreenManagerService.Mocks {
    public class ScreenModelMock : IScreenModel {
        private bool _modalState;
        
        public bool ModalState {
            get => _modalState;
            set {
                // Setting the same value twice raises nothing; for example, false followed by
                // false gives no event.
                if (_modalState != value) {
                    _modalState = value;
                    ModalStateChanged?.Invoke(_modalState);
                }
            }
        }
        
        public event Action<bool> ModalStateChanged;
        public bool IsRetina { get { throw new System.NotImplementedException(); } }
        public bool IsTablet { get { throw new System.NotImplementedException(); } }
    }
}
