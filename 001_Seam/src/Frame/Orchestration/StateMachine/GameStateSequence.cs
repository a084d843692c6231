/*
 * Runtime state that runs an entry sequence when entered and an exit sequence when left. Entry
 * completion raises TriggerFired and exit completion raises StateExited, which lets the owner
 * drive transitions. _isOnEntry records which phase is active and selects which sequence
 * GetRunningTasks and GetExecutedTasks report.
 */
using System;
using System.Collections.Generic;
using Frame.Logger;

namespace Frame.Orchestration.StateMachine
{
    /// <summary>
    /// A GameState is a helper class that executes a ConditionalTaskSequence.
    /// When executing, one can register to be notified when it's finished with the
    /// TriggerFired event.
    /// </summary>
    public class GameStateSequence : IGameState, IDisposable
    {
        public string Name { get; set; }
        public bool TransitionOnSequenceCompleted { get; set; }
        public StateMachineTriggerModel TriggerModel { get; set; }
        public ConditionalTaskSequence OnEntrySequence { get { return _onEntrySequence; } }
        public ConditionalTaskSequence OnExitSequence { get { return _onExitSequence; } }
        
        public event Action<IGameState> TriggerFired;
        public event Action<IGameState> StateExited;
        
        private ConditionalTaskSequence _onEntrySequence = new ConditionalTaskSequence();
        private ConditionalTaskSequence _onExitSequence = new ConditionalTaskSequence();
        /// <summary>
        /// Set by OnEntry and cleared by OnExit; before either call it is false, so the exit
        /// sequence is reported.
        /// </summary>
        private bool _isOnEntry;

        public void OnEntry()
        {
            RalteroLog.LogDebug("<color=red>[STATE ENTER]</color>  <color=green>{0}</color>", Name);
            _isOnEntry = true;
            // Clears any trigger or waiting state left from before, so the new state does not
            // react to a stale request.
            TriggerModel?.Clear();
            // The handler is attached before Execute, so a completion raised during Execute is
            // still caught.
            _onEntrySequence.Completed += OnEntrySequenceCompleted;
            _onEntrySequence.Execute();
        }

        public void OnExit()
        {
            RalteroLog.LogDebug("<color=red>[STATE EXIT]</color>  <color=green>{0}</color>", Name);
            _isOnEntry = false;
            _onExitSequence.Completed += OnExitSequenceCompleted;
            _onExitSequence.Execute();
        }

        private void OnExitSequenceCompleted(ITask obj)
        {
            // The handler removes itself, so entering and leaving again does not stack handlers
            // and raise StateExited more than once.
            _onExitSequence.Completed -= OnExitSequenceCompleted;
            StateExited?.Invoke(this);
        }

        public void OnEntrySequenceCompleted(ITask sender) {
            // Removing the handler each time keeps repeated OnEntry calls from raising
            // TriggerFired several times.
            sender.Completed -= OnEntrySequenceCompleted;
            TriggerFired?.Invoke(this);
        }

        public HashSet<ITask> GetRunningTasks()
        {
            return _isOnEntry ?
                _onEntrySequence.GetRunningTasks() :
                _onExitSequence.GetRunningTasks();
        }

        public List<ITask> GetExecutedTasks()
        {
            return _isOnEntry ? 
                _onEntrySequence.GetExecutedTasks() : 
                _onExitSequence.GetExecutedTasks();
        }

        /// <summary>
        /// Both sequences are aborted because the current phase is not checked.
        /// </summary>
        public void Abort()
        {
            _onEntrySequence.Abort();
            _onExitSequence.Abort();
        }

        /// <summary>
        /// The sequences are set to null, so calling OnEntry, OnExit or Abort afterwards throws;
        /// StateExited is left subscribed.
        /// </summary>
        public void Dispose()
        {
            TriggerFired = null;
            _onEntrySequence = null;
            _onExitSequence = null;
        }
    }
}
