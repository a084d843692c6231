/*
 * An enum-driven game state built from two conditional task sequences. OnEntry runs the entry
 * sequence, and when that sequence completes, the state raises TriggerFired with the configured
 * event, if one was set. OnExit runs the exit sequence. The running and executed task getters
 * report on whichever phase the state is currently in.
 */
namespace Raltero.Slots.GameStates.States
{
    using System;
    using System.Collections.Generic;
    using Common.Logger;
    using Slots.Logging;
    using Slots.Sequences;

    public class SequenceState : IGameState
    {
        private bool isOnEntry;
        private ConditionalTaskSequence _onEntrySequence = new ConditionalTaskSequence();
        private ConditionalTaskSequence _onExitSequence = new ConditionalTaskSequence();
        private GameFlowFSM.EventType? OnEntryCompleteEvent;
        public event Action<GameFlowFSM.EventType> TriggerFired;

        public ConditionalTaskSequence OnEntrySequence
        {
            get { return _onEntrySequence; }
        }

        public ConditionalTaskSequence OnExitSequence
        {
            get { return _onExitSequence; }
        }

        public void OnEntry()
        {
            isOnEntry = true;
            // The handler is attached on each entry and detached in OnEntrySequenceCompleted, so
            // repeated entries keep a single subscription.
            _onEntrySequence.Completed += OnEntrySequenceCompleted;
            _onEntrySequence.Execute();
        }

        public void OnExit()
        {
            isOnEntry = false;
            _onExitSequence.Execute();
        }

        public void SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType eventType)
        {
            OnEntryCompleteEvent = eventType;
        }

        public void OnEntrySequenceCompleted(ITask sender)
        {
            // Detaching from the sender relies on it being the entry sequence that raised
            // Completed.
            sender.Completed -= OnEntrySequenceCompleted;
            if (OnEntryCompleteEvent != null)
            {
                // Invoke is called directly, so something must be subscribed to TriggerFired
                // whenever an event is set.
                TriggerFired.Invoke((GameFlowFSM.EventType) OnEntryCompleteEvent);
            }
        }

        public string Name { get; set; }

        public HashSet<ITask> GetRunningTasks()
        {
            // isOnEntry starts false, so before the first entry the exit sequence's tasks are
            // reported.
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
    }
}
