/*
 * Toggles whether the screen may sleep: enabling sets NeverSleep at once, while disabling restores
 * the system setting through a UniRx timer. Setting the same value twice does nothing.
 */
using System;
using UniRx;
using UnityEngine;

namespace Frame.Device
{
    public class KeepAliveService : IKeepAliveService
    {
        private bool _keepAlive = false;

        private IDisposable _delayedCall;

        public bool KeepAlive
        {
            get => _keepAlive;
            set
            {
                if (value != _keepAlive)
                {
                    _keepAlive = value;
                    if (_keepAlive)
                    {
                        StartKeepAlive();
                    }
                    else
                    {
                        StopKeepAlive();
                    }
                }
            }
        }

        private void StopKeepAlive()
        {
            // The timer handle is kept so that a later StartKeepAlive can dispose it and cancel a
            // restore that has not yet fired.
            _delayedCall = Observable.Timer(DateTimeOffset.Now.AddSeconds(-2)).Subscribe(_ =>
            {
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            });
        }

        private void StartKeepAlive()
        {
            _delayedCall?.Dispose();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }
}
