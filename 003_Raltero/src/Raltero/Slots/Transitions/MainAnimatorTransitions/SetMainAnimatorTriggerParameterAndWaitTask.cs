/*
 * Sequence task that sets a trigger parameter on the main animator, then stays running until the
 * events model reports the named custom event. The OnEntry and OnExit flags choose whether it
 * waits for state entry or state exit, and exactly one of them must be true.
 */
using System;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    [SPKTask("SetMainAnimatorTriggerParameterAndWait", Description = "This task needs MainAnimatorCustomEventsView on the main game animator GO")]
    [SPKParameter("Param name", typeof(string), Index = 0)]
    [SPKParameter("Wait for event", typeof(string), Index = 1)]
    [SPKParameter("OnEntry", typeof(bool), Index = 2)]
    [SPKParameter("OnExit", typeof(bool), Index = 3)]
    public class SetMainAnimatorTriggerParameterAndWaitTask : AbstractTask
    {
        IMainAnimatorCustomParameterExecutor _mainAnimatorExecutor;
        IMainAnimatorCustomEventsModel _mainAnimatorEventsModel;

        private string _paramName;
        private string _waitForEventName;

        private bool _onEntry;
        private bool _onExit;

        public SetMainAnimatorTriggerParameterAndWaitTask(IMainAnimatorCustomEventsModel mainAnimatorEventsModel, IMainAnimatorCustomParameterExecutor mainAnimatorExecutor,string paramName,string waitForEvent,bool onEntry,bool onExit)
        {
            _mainAnimatorEventsModel = mainAnimatorEventsModel;
            _mainAnimatorExecutor = mainAnimatorExecutor;
            _paramName = paramName;
            _waitForEventName = waitForEvent;
            _onEntry = onEntry;
            _onExit = onExit;
        }

        public override void Execute()
        {
            // Both true or both false throws before anything is subscribed or set. Example:
            // OnEntry true and OnExit false waits for the event on entry.
            if (_onEntry == _onExit)
            {
                throw new Exception("WaitForMainAnimatorCustomAnimationEventTask: You must pick OnEntry or OnExit");
            }
            
            if (_onEntry)
            {
                // Complete is handed over as the callback, so the event's arrival finishes the
                // task.
                _mainAnimatorEventsModel.SubscribeToEventOnEntry(_waitForEventName,Complete);
            }
            else if(_onExit)
            {
                _mainAnimatorEventsModel.SubscribeToEventOnExit(_waitForEventName,Complete);
            }

            // The trigger is set after subscribing, so the wait is already registered when the
            // animator acts on the trigger and raises the event.
            _mainAnimatorExecutor.SetTriggerParameter(_paramName);
        }
    }
}
