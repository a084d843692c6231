using System;

namespace Raltero.Slots.GameFeatures.Autoplay {
  /// <summary>
  /// Auto spin count. SpinStarted uses up one spin from SpinsLeft.
  /// </summary>
  public interface IAutoSpinModel {
    bool IsAutoSpins { get; } // used to check if toys won or balance were not cleared after autospins were cancelled
    int SpinsLeft { get; }

    void SpinStarted();

    void CancelAutoSpins();
    /// <summary>
    /// Sets the number of auto spins to run. AutoSpinsUpdated then reports the change.
    /// </summary>
    void RequestAutoSpins(int spinsRequested);

    event Action AutoSpinsUpdated;
    event Action AutoSpinsCancelled;
  }
}
