/*
 * A condition that holds when any wrapped condition holds. Any stops at the first true, and an
 * empty list gives false. ToString joins entries with " OR ", using type names for leaves and
 * recursing into nested And, Or and Not.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Sequences.Conditions
{
    [SPKCondition("Or", true)]
    public class Or : ICondition
    {
        private ICondition[] conditions;

        public Or(params ICondition[] args)
        {
            this.conditions = args;
        }

        public bool isMet()
        {
            return this.conditions.Any(condition => condition.isMet());
        }

        public override string ToString()
        {
            string allConditions = "";
            foreach (var condition in this.conditions)
            {
                var conditionName = condition.GetType().Name;
                if (condition is Not ||
                    condition is Or ||
                    condition is And)
                    conditionName = condition.ToString();

                allConditions += conditionName + " OR ";
            }

            // Cuts the trailing " OR " (4 characters); with no conditions the length goes negative
            // and Substring throws.
            return "(" + allConditions.Substring(0, allConditions.Length - 4) + ")";

        }
    }
}
