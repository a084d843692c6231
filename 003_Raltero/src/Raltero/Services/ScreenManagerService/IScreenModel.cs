using System;

namespace Raltero.Services.ScreenManagerService {
  public interface IScreenModel {
    
    /// <summary>
    /// True on high-density displays.
    /// </summary>
    bool IsRetina { get; }

    // Is the screen in its new tablet view? (changed via DynamicSafeArea.cs)
    bool IsTablet { get; }

    // Modal State
    // True = screen is in a modal state, so don't show won on the balance box, until Modal State is false
    bool ModalState { get; }

    /// <summary>
    /// Raised with the new ModalState. Held-back win displays should wait for false.
    /// </summary>
    event Action<bool> ModalStateChanged;
  }
}
