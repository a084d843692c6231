/*
 * Lets callers subscribe an action to a named animation event and notify that name.
 */
using System;
using Raltero.Slots.Animation.AnimatedViews;

namespace Raltero.Slots.Animation.AnimationEvents {

  public interface IGenericAnimationEventModel {
    void NotifyAnimationEvent(string name);
    void SubscribeToAnimationEvent(string name, Action action);
  }
}
