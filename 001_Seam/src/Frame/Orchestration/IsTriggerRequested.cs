/*
 * Condition that is true only while the trigger model reports a pending trigger whose id equals
 * the one given at construction.
 */
using System;
using Frame.Orchestration.Serializable;
using Frame.Orchestration.StateMachine;

namespace Frame.Orchestration
{
    /// <summary>
    /// Registered under the name TriggerRequested, not the class name.
    /// </summary>
    [Condition("TriggerRequested", "Frame", false)]
    [Parameter("TriggerID", typeof(String), Index = 1)]
    public class IsTriggerRequested : ICondition
    {
        private readonly IStateMachineTriggerModel _provider;

        private readonly String _triggerId;

        public IsTriggerRequested(IStateMachineTriggerModel provider, String triggerId)
        {
            _provider = provider;

            _triggerId = triggerId;
        }

        public bool isMet()
        {
            // The flag is checked first, so RequestedTrigger only counts while a request is
            // pending.
            if (!_provider.IsTriggerRequested)
            {
                return false;
            }

            return _provider.RequestedTrigger == _triggerId;
        }
    }
}
