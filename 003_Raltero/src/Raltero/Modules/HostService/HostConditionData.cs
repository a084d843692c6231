/*
 * Condition names with a priority, set in the inspector. Sorting orders them by ascending
 * priority, and a null compares as lower than any instance.
 */
using System;

namespace Raltero.Modules.HostService
{
    [Serializable]
    public class HostConditionData : IComparable<HostConditionData>
    {
        public string Condition;
        public int Priority;

        public int CompareTo(HostConditionData otherData)
        {
            if (otherData != null)
            {
                // Ascending order: a higher Priority sorts later, and HostService picks the last
                // item after sorting.
                return Priority.CompareTo(otherData.Priority);
            }
            return 1;
        }
    }
}
