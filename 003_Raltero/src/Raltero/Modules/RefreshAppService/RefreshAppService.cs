/*
 * Restarts the app by firing the orchestrator's RESTART trigger in three cases: the app stayed in
 * the background too long, a set run time has passed since the last restart, or a
 * UserFBUpgradeSignal arrives. Three UniRx subscriptions drive it: a periodic timer, application
 * pause events, and app quit, which disposes all three. Every case goes through ForceRestart,
 * which keeps at most one RestartApp coroutine pending. That coroutine waits until the
 * orchestrator state is in the allowed list. It then raises RestartAppTriggeredEvent, resets the
 * timestamps, closes modal screens, hides the HUD and fires the trigger.
 */
using System;
using Frame.Authentication;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.WelveTro;
using Raltero.Modules.Hud;
using Raltero.Modules.Windows;
using Stateless;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.RefreshAppService
{
    public class RefreshAppService : IRefreshAppService
    {
        private readonly AppOrchestrator _orchestrator;
        private readonly IPopupService _popupService;
        private readonly IHudController _hudController;
        private readonly CoroutineProxy _coroutineProxy;

        private IDisposable _restartChecker;
        private IDisposable _pauseChecker;
        private IDisposable _quitObserver;
        
        private int _restartFromBackgroundMinutes;
        private int _forcedRestartMinutes;
        private int _checkRestartMinutes;
        private string[] _allowedRestartStates;
        private Coroutine _restartCoroutine;
        public bool AppEnteredBackgroundMode { get; private set; }
        private DateTime _applicationRestarted = DateTime.Now;
        private DateTime _backgroundStarted = DateTime.Now;
        private DateTime _backgroundEnded = DateTime.Now;

        public event Action RestartAppTriggeredEvent;

        public RefreshAppService(AppOrchestrator orchestrator,
                IPopupService popupService,
                SignalBus bus,
                IHudController hudController,
                CoroutineProxy coroutineProxy,
                int restartFromBackgroundMinutes,
                int forcedRestartMinutes,
                int checkRestartMinutes,
                string[] allowedRestartStates)
        {
            _orchestrator = orchestrator;
            _popupService = popupService;
            _hudController = hudController;
            _restartFromBackgroundMinutes = restartFromBackgroundMinutes;
            _forcedRestartMinutes = forcedRestartMinutes;
            _checkRestartMinutes = checkRestartMinutes;
            _allowedRestartStates = allowedRestartStates;
            _coroutineProxy = coroutineProxy;

            // The timer only checks the run-time limit; the background limit is checked on resume.
            // With the installer default of 1, the check runs once a minute.
            _restartChecker = Observable.Interval(TimeSpan.FromMinutes(_checkRestartMinutes)).Subscribe(x =>
            {
                CheckIfRestartIsNeeded();
            });
            
            _pauseChecker = Observable.EveryApplicationPause().Subscribe(pause =>
            {
                if (pause)
                {
                    StartBackgroundMode();
                }
                else
                {
                    EndBackgroundMode();
                }
            });

            _quitObserver = Observable.OnceApplicationQuit().Subscribe(x =>
            {
                Dispose();
            });

            bus.Subscribe<UserFBUpgradeSignal>(ForceRestart);

        }

        public bool AppShouldRestart
        {
            get
            {
                // Example with the defaults 60 and 1440: a 75-minute pause gives 75 > 60 and
                // restarts. A 30-minute pause does not, unless 1440 minutes have passed since the
                // last restart. Before any pause both stamps hold the construction time, so their
                // difference is about zero.
                return ((_backgroundEnded - _backgroundStarted).TotalMinutes > _restartFromBackgroundMinutes || !HasAppBeenRestarted());
            }
        }

        public void ForceRestart()
        {
            // A non-null handle means a restart is already waiting, so repeated timer ticks,
            // signals or resumes start no second coroutine.
            if (_restartCoroutine == null)
            {
                _restartCoroutine = _coroutineProxy.StartCoroutine(RestartApp());
            }
        }

        public void Dispose()
        {
            _quitObserver.Dispose();
            _restartChecker.Dispose();
            _pauseChecker.Dispose();
        }
        
        private void CheckIfRestartIsNeeded()
        {
            if (!HasAppBeenRestarted())
            {
                ForceRestart();
            }
        }

        private bool HasAppBeenRestarted()
        {
            // True while fewer than _forcedRestartMinutes minutes have passed since construction
            // or since the last completed restart.
            return ((DateTime.Now - _applicationRestarted).TotalMinutes < _forcedRestartMinutes);
        }
        
        private void StartBackgroundMode()
        {
            AppEnteredBackgroundMode = true;
            _backgroundStarted = DateTime.Now;
        }
        private void EndBackgroundMode()
        {
            _backgroundEnded = DateTime.Now;
            if(AppShouldRestart) {
                ForceRestart ();
            }
        }

        private System.Collections.IEnumerator RestartApp()
        {
            yield return null; // not at once: ForceRestart stores the handle this clears below only after the first step
            // Polls once per frame. While the orchestrator is outside the allowed states the
            // coroutine keeps waiting and the handle stays set, so further ForceRestart calls do
            // nothing.
            while (_allowedRestartStates.IndexOf(_orchestrator.State) == -1)
            {
                yield return null;
            }
            
            RestartAppTriggeredEvent?.Invoke();

            // Resetting the stamps before firing makes AppShouldRestart false again and starts a
            // new run-time window from now.
            _applicationRestarted = DateTime.Now;
            _backgroundStarted = DateTime.Now;
            _backgroundEnded = DateTime.Now;
            AppEnteredBackgroundMode = false;

            _popupService.CloseAllModalScreens();
            _hudController.Hide();

            // Cleared before Fire, so a restart requested while the trigger runs or later can
            // start a fresh coroutine.
            _restartCoroutine = null;
            _orchestrator.Fire(GrandTrigger.RESTART);
        }
    }
}
