/*
 * Links the fastplay model to the fast play button view. ToggleFastPlay forwards to the model,
 * each model Updated notification is raised again as FastPlayUpdated, and Enable or Disable raise
 * EnabledUpdated with true or false. Init must run before any toggle, since it stores the model.
 */
using System;
using Raltero.Slots.GameFeatures.Fastplay;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.FastPlay
{
    public class FastPlayButtonPM : IFastPlayButtonPM, IFastPlayButtonExecutor, IDisposable
    {
        public event Action<bool> FastPlayUpdated;
        public event Action<bool> EnabledUpdated;

        private IFastplayModel fastplayModel;

        [Inject]
        public void Init(IFastplayModel fastplayModel)
        {
            this.fastplayModel = fastplayModel;
            fastplayModel.Updated += OnFastPlayUpdated;
        }

        public void ToggleFastPlay()
        {
            fastplayModel.ToggleFastPlay();
        }

        public void Enable()
        {
            EnabledUpdated?.Invoke(true);
        }

        public void Disable()
        {
            EnabledUpdated?.Invoke(false);
        }

        public void OnFastPlayUpdated(bool fastPlayState)
        {
            FastPlayUpdated?.Invoke(fastPlayState);
        }

        public void Dispose()
        {
            // Unsubscribes from the model before dropping all listeners, so later model changes
            // reach no view.
            fastplayModel.Updated -= OnFastPlayUpdated;
            FastPlayUpdated = null;
            EnabledUpdated = null;
        }
    }
}
