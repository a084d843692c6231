using System;
using Raltero.Services.Assets;
using Raltero.Services.Logger;
using Zenject;

namespace Raltero.Modules.UI.GenericLoading {
  /// <summary>Communicates with the <see cref="LoadingProgressController"/> and provides the <see cref="LoadingProgressView"/>.</summary>
  public interface ILoadingProgressPresenter {
    /// <summary>
    /// Current fill amount of the bar, as last reported through ProgressChanged.
    /// </summary>
    float Progress { get; }
    /// <summary>
    /// Target the bar is moving toward. It pairs with EstimatedSeconds to drive the interpolation.
    /// </summary>
    float NextProgress { get; }
    float EstimatedSeconds { get; }
    /// <summary>
    /// Raised with the new progress value, so the view can redraw without polling.
    /// </summary>
    event Action<float> ProgressChanged;
  }
}
