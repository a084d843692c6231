/*
 * A game state for the enum-free machine, built from two conditional task sequences. Entering logs
 * the state's name and runs the entry sequence. When that sequence completes, the state raises
 * TriggerFired with the state object set by SetEventForOnEntryCompleteSequence. Exiting logs and
 * runs the exit sequence. The states can also be aborted and disposed.
 */
namespace Raltero.Slots.GameStates.States
{
    using System;
    using System.Collections.Generic;
    using Common.Logger;
    using Raltero.Slots.Logging;
    using Slots.Sequences;

    public class SequenceStateWithoutEnum : IGameStateWithoutEnum, IDisposable
    {
        public event Action<IGameStateWithoutEnum> TriggerFired;

        public ConditionalTaskSequence OnEntrySequence
        {
            get { return _onEntrySequence; }
        }

        public ConditionalTaskSequence OnExitSequence
        {
            get { return _onExitSequence; }
        }

        private bool isOnEntry;
        private ConditionalTaskSequence _onEntrySequence = new ConditionalTaskSequence();
        private ConditionalTaskSequence _onExitSequence = new ConditionalTaskSequence();
        /// <summary>
        /// Passed as the trigger when the entry sequence completes; it stays null unless it is set,
        /// and null is still passed then.
        /// </summary>
        private IGameStateWithoutEnum OnEntryCompleteEvent;

        public void OnEntry()
        {
            Log.DEBUG("<color=red>[STATE ENTER]</color>  <color=green>{0}</color>", Name);
            isOnEntry = true;
            // The handler is attached on every entry and detached when Completed fires, so
            // repeated entries don't stack handlers.
            _onEntrySequence.Completed += OnEntrySequenceCompleted;
            _onEntrySequence.Execute();
        }

        public void OnExit()
        {
            Log.DEBUG("<color=red>[STATE EXIT]</color>  <color=green>{0}</color>", Name);
            isOnEntry = false;
            _onExitSequence.Execute();
        }

        public void SetEventForOnEntryCompleteSequence(IGameStateWithoutEnum eventType)
        {
            OnEntryCompleteEvent = eventType;
        }

        public void OnEntrySequenceCompleted(ITask sender)
        {
            sender.Completed -= OnEntrySequenceCompleted;
            // Unlike SequenceState, this fires even when no trigger was set, passing null, and it
            // needs a subscriber attached.
            TriggerFired.Invoke(OnEntryCompleteEvent);
        }

        public string Name { get; set; }

        public HashSet<ITask> GetRunningTasks()
        {
            // The running and executed task lists follow the last phase entered; before any entry,
            // isOnEntry is false and the exit sequence is reported.
            if (isOnEntry)
            {
                return _onEntrySequence.GetRunningTasks();
            }
            else
            {
                return _onExitSequence.GetRunningTasks();
            }
        }

        public List<ITask> GetExecutedTasks()
        {
            if (isOnEntry)
            {
                return _onEntrySequence.GetExecutedTasks();
            }
            else
            {
                return _onExitSequence.GetExecutedTasks();
            }
        }

        public List<object> GetAllTaskSequences()
        {
            return new List<object> {_onEntrySequence, _onExitSequence};
        }

        /// <summary>
        /// Stops both sequences, whichever is running; WinPresentationSkipHandler calls this on the
        /// machine's current state when a skip arrives.
        /// </summary>
        public void Abort()
        {
            _onEntrySequence.Abort();
            _onExitSequence.Abort();
        }

        /// <summary>
        /// Subscribers are dropped and both sequences are disposed and nulled, so OnEntry, OnExit
        /// and the getters would throw afterwards.
        /// </summary>
        public void Dispose()
        {
            TriggerFired = null;

            _onEntrySequence.Dispose();
            _onEntrySequence = null;

            _onExitSequence.Dispose();
            _onExitSequence = null;

            OnEntryCompleteEvent = null;
        }
    }
}
