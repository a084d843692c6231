using System;
using UnityEngine;

namespace Raltero.Slots.Animation {
  /// <summary>
  /// Source of per-frame time steps for timers.
  /// </summary>
  public interface ITicker {
    event Action<float> SecondsTicked; // Float shows time since last Tick
  }
}
