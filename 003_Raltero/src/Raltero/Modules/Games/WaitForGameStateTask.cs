/*
 * Timed task that completes once an IGameActivationModel reaches a target state. Execute completes
 * at once when the model is already in that state. Otherwise it listens to StateChanged and
 * unsubscribes when the target arrives. Abort logs a handled WaitForGameStateTaskException,
 * unsubscribes and completes anyway.
 */
using Frame.Orchestration;
using Frame.Logger;

namespace Raltero.Modules.Games
{
    public class WaitForGameStateTask : TimedAbstractTask, IAbortable
    {
        private GameActivationState _state;
        private IGameActivationModel _model;

        public WaitForGameStateTask(GameActivationState state, IGameActivationModel model)
        {
            _state = state;
            _model = model;
        }

        public override void Execute()
        {
            base.Execute();

            RalteroLog.LeaveBreadcrumbTrail ();

            // This check is needed because the model raises StateChanged only on a change, so a
            // model already in the target state would never raise it.
            if (_model.State == _state)
            {
                Complete();
                return;
            }
            _model.StateChanged += OnStateChanged;
        }

        void OnStateChanged(GameActivationState newState)
        {
            if (newState == _state)
            {
                _model.StateChanged -= OnStateChanged;
                Complete();
            }
        }
        public void Abort()
        {
            RalteroLog.LogHandledException (new WaitForGameStateTaskException ());
            _model.StateChanged -= OnStateChanged;
            Complete ();
        }

    }

    public class WaitForGameStateTaskException : System.Exception
    {}
}
