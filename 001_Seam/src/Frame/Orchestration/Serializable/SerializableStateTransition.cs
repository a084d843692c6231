/*
 * Serialized transition that fires on an event name, targets a state by name and may carry a
 * condition.
 */
using System;
using UnityEngine;

#pragma warning disable 0649
namespace Frame.Orchestration.Serializable
{
    [Serializable]
    public class SerializableStateTransition
    {
        [SerializeField] public string Event;
        [SerializeField] public string TargetStateName;
        public SerializableCondition Condition;

        public SerializableStateTransition(
            string Event,
            string targetStateName,
            string conditionId,
            string conditionGroup)
        {
            this.Event = Event;
            this.TargetStateName = targetStateName;
            // The constructor always creates a new condition and fills only its Id and Group from
            // the arguments.
            this.Condition = new SerializableCondition();
            this.Condition.Id = conditionId;
            this.Condition.Group = conditionGroup;
        }
    }
}
