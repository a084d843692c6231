using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Anticipation {
  /// <summary>
  /// Requests anticipation on a reel. The view reacts through the events.
  /// </summary>
  public interface IAnticipationPresentationModel {
    /// <summary>
    /// Carries the position at which to show the anticipation.
    /// </summary>
    event Action<Vector2> OnShowRequested; // This is not on the executor since it is needed by the resolver.
    event Action OnHideRequested;
    /// <param name="reelIndex">Zero based index of the reel.</param>
    void ShowOnReel(uint reelIndex);
    void Hide();
  }
}
