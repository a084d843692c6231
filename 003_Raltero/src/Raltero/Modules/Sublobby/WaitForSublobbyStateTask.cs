/*
 * Orchestration task that completes once a sublobby activation model reaches a given state.
 * Execute completes at once if the model already holds that state. Otherwise it subscribes to
 * StateChanged, and OnStateChanged unsubscribes and completes when the awaited state arrives.
 * Abort logs a handled exception, unsubscribes and completes anyway, so whatever waits on the task
 * moves on even if the state never came.
 */
using Frame.Logger;
using Frame.Orchestration;
using System;

namespace Raltero.Modules.Sublobby
{
    public class WaitForSublobbyStateTask : TimedAbstractTask, IAbortable
    {
        private SublobbyActivationState _state;
        private ISublobbyActivationModel _model;
        public WaitForSublobbyStateTask(SublobbyActivationState state, ISublobbyActivationModel model)
        {
            _state = state;
            _model = model;
        }

        public override void Execute()
        {
            base.Execute();
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "C:\\buildagent\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Assets\\Modules\\Sublobby\\Scripts\\App\\WaitForSublobbyStateTask.cs", methodname: "Execute");
            if (_model.State == _state)
            {
                Complete();
            }
            else
            {
                _model.StateChanged += OnStateChanged;
            }
        }

        /// <summary>
        /// Any other state is ignored and the handler stays subscribed. It unsubscribes before
        /// Complete, so a state change raised during completion cannot reach this handler a second
        /// time.
        /// </summary>
        private void OnStateChanged(SublobbyActivationState newState)
        {
            if (newState == _state)
            {
                _model.StateChanged -= OnStateChanged;
                Complete();
            }
        }

        /// <summary>
        /// Removing a handler that was never added has no effect on a C# event, so this also works
        /// when Execute completed at once without subscribing.
        /// </summary>
        public void Abort()
        {
            var ex = new WaitForSublobbyStateTaskException();
            RalteroLog.LogHandledException(ex);
            _model.StateChanged -= OnStateChanged;
            Complete();
        }
    }

    public class WaitForSublobbyStateTaskException : Exception
    {
        public WaitForSublobbyStateTaskException() { }
    }
}
