/*
 * A condition that holds only when every wrapped condition holds. Checking stops at the first
 * false, and an empty list gives true. ToString renders a readable infix expression such as (A AND
 * (Not(B))).
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Sequences.Conditions
{
    [SPKCondition("And", true)]
    public class And : ICondition
    {
        private ICondition[] conditions;

        public And(params ICondition[] args)
        {
            this.conditions = args;
        }

        public bool isMet()
        {
            foreach (var condition in this.conditions)
            {
                if (!condition.isMet())
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            // Leaf conditions show their type name, while nested And, Or and Not show their own
            // string. The trailing " AND " (5 characters) is cut off. With no conditions the
            // length goes negative and Substring throws.
            string allConditions = "";
            foreach (var condition in this.conditions)
            {
                var conditionName = condition.GetType().Name;
                if (condition is Not || 
                    condition is Or ||
                    condition is And)
                   conditionName = condition.ToString();

                allConditions += conditionName + " AND ";
            }

            return "(" + allConditions.Substring(0, allConditions.Length - 5) + ")";
        }
    }
}
