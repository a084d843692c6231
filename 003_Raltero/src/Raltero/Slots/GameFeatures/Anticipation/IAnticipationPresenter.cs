/*
 * Declares start and skip requests carrying a Vector2, a stop request, and NotifyComplete for
 * reporting back.
 */
using System;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation {
  public interface IAnticipationPresenter {
    event Action<Vector2> StartRequested;
    event Action<Vector2> SkipRequested;
    event Action StopRequested;
    void NotifyComplete();
  }
}
