/*
 * Toggles fast play, reports its state and raises Updated with a bool.
 */
using System;

namespace Raltero.Slots.GameFeatures.Fastplay {
  public interface IFastplayModel {
    event Action<bool> Updated;
    void ToggleFastPlay();
    bool IsEnabled();
  }
}
