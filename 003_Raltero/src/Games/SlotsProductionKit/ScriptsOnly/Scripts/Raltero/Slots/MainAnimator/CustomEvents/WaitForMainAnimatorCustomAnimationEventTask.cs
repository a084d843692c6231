/*
 * Sequence task that completes when a named custom animator event fires, either on entry or on
 * exit. Execute passes the task's Complete as the callback to the shared events model. The model
 * invokes it once, on the next matching transition.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents
{
    [SPKTask("WaitForMainAnimatorCustomAnimationEvent", Description="This task needs MainAnimatorCustomEventsView on the main game animator GO")]
    [SPKParameter("EventName", typeof(string), Index = 0)]
    [SPKParameter("OnEntry", typeof(bool), Index = 1)]
    [SPKParameter("OnExit", typeof(bool), Index = 2)]
    public class WaitForMainAnimatorCustomAnimationEventTask : AbstractTask
    {
        private IMainAnimatorCustomEventsModel _model;
        private string _eventName;
        private bool _onEntry;
        private bool _onExit;

        public WaitForMainAnimatorCustomAnimationEventTask(IMainAnimatorCustomEventsModel model, string eventName, 
                                                           bool onEntry, bool onExit)
        {
            _model = model;
            _eventName = eventName;
            _onEntry = onEntry;
            _onExit = onExit;
        }

        public override void Execute()
        {
            // Exactly one flag must be set. Both true or both false throws, so OnEntry=true with
            // OnExit=true fails instead of waiting on both.
            if (_onEntry == _onExit)
            {
                throw new Exception("WaitForMainAnimatorCustomAnimationEventTask: You must pick OnEntry or OnExit");
            }
            
            if (_onEntry)
            {
                _model.SubscribeToEventOnEntry(_eventName, Complete);
            }
            else if (_onExit)
            {
                _model.SubscribeToEventOnExit(_eventName, Complete);
            }
        }
    }
}
