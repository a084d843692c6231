/*
 * Declares parameterless events for idle, win, respin and respin-win moments.
 */
using System;

namespace Raltero.Slots.Background {
  public interface IBackgroundPM {
    event Action OnIdleEventTriggered;
    event Action OnWinEventTriggered;
    event Action OnRespinEventTriggered;
    event Action OnRespinWinEventTriggered;
  }
}
