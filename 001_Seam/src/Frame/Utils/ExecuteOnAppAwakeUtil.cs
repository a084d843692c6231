/*
 * Queues callbacks to run once the app returns to the foreground. Each added callback also
 * subscribes to the UniRx application focus and pause streams. The first focus gain or unpause
 * while a run is pending disposes every subscription, then runs and clears all queued callbacks.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace Frame.Utils
{
    public class ExecuteOnAppAwakeUtil
    {
        private List<Action> _executeCallbacks = new List<Action>();
        private bool _pendingAwake = false;
        private List<IDisposable> _disposables = new List<IDisposable>();

        public void AddOnAppAwakeExecution(Action executeCallback)
        {
            _executeCallbacks.Add(executeCallback);
            _disposables.Add(Observable.EveryApplicationFocus().Subscribe(OnFocus));
            _disposables.Add(Observable.EveryApplicationPause().Subscribe(OnPause));
            _pendingAwake = true;
        }

        private void OnPause(bool pauseStatus)
        {
            if (!pauseStatus && _pendingAwake)
            {
                Execute();
            }
        }

        private void OnFocus(bool hasFocus)
        {
            if (hasFocus && _pendingAwake)
            {
                Execute();
            }
        }

        private void Execute()
        {
            // Cleared first so that another focus or pause event arriving during this run does not
            // start it again.
            _pendingAwake = false;

            foreach (IDisposable disposable in _disposables)
            {
                disposable.Dispose();
            }
            _disposables.Clear();

            foreach (Action callback in _executeCallbacks)
            {
                callback?.Invoke();
            }
            _executeCallbacks.Clear();
        }
    }
}
