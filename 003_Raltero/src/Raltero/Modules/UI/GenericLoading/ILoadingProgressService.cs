using Raltero.Services.Assets.Settings;
using Raltero.Services.Assets;
using Raltero.Services.Logger;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.UI.GenericLoading {
  /// <summary>Main service that listens for events and other means to inform the <see cref="LoadingProgressView"/>.</summary>
  public interface ILoadingProgressService {
    /// <summary>Triggers an animation on the progress bar from the current fill-amount to <paramref name="progress"/> in
    /// time <paramref name="estimatedSeconds"/>.</summary>
    /// <remarks>Calling this function repeatedly is the way to set progress on the bar. The service performs the necessary calculations and
    /// interpolations to estimate when the next set would be made.</remarks>
    void SetBar(float progress, float nextProgress = -1, float estimatedSeconds = -1);
  }
}
