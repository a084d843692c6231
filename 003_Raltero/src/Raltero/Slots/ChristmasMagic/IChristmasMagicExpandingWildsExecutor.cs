/*
 * Runs an animation trigger with a completion callback.
 */
using System;

namespace Raltero.Slots.ChristmasMagic {
  public interface IChristmasMagicExpandingWildsExecutor {
    void Animate(string trigger, Action callback);
  }
}
