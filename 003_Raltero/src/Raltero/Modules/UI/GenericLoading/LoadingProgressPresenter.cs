/*
 * Holds loading-bar state behind two interfaces. SetBar stores the progress, next target and
 * estimated seconds, and ProgressChanged fires only when the progress value actually changes.
 */
using System;

namespace Raltero.Modules.UI.GenericLoading
{
    public class LoadingProgressPresenter : ILoadingProgressPresenter, ILoadingProgressService
    {
        private float _progress;

        public float Progress
        {
            get => _progress;
            private set
            {
                // Exact comparison: setting the same value again raises no event. The
                // constructor's 0 raises none either, since the field already starts at 0.
                if (_progress == value)
                    return;
                _progress = value;
                ProgressChanged?.Invoke(_progress);
            }
        }

        public float NextProgress { get; private set; }
        public float EstimatedSeconds { get; private set; }

        public event Action<float> ProgressChanged;

        public LoadingProgressPresenter()
        {
            const int defaultEstimatedSeconds = 20;
            EstimatedSeconds = defaultEstimatedSeconds;
            Progress = 0;
        }

        public void SetBar(float progress, float nextProgress = -1, float estimatedSeconds = -1)
        {
            Progress = progress;
            NextProgress = nextProgress;
            // When the caller omits it, the default of -1 overwrites the constructor's 20 seconds.
            EstimatedSeconds = estimatedSeconds;
        }
    }
}
