/*
 * Serializable link from an event name to a target state, guarded by a condition. The constructor
 * always builds a fresh SerializableCondition holding only the given id, which may be null.
 */
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [System.Serializable]
    public class SerializableStateTransition
    {
        [SerializeField] public string Event;
        [SerializeField] public string TargetStateName;

        public SerializableCondition Condition;

        public SerializableStateTransition(string Event, string targetStateName, string conditionId)
        {
            this.Event = Event;
            this.TargetStateName = targetStateName;
            this.Condition = new SerializableCondition();
            this.Condition.Id = conditionId;
        }
    }
}
