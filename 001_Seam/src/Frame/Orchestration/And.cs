/*
 * Condition that holds when every wrapped condition holds. ToString renders the whole tree as a
 * readable expression.
 */
using Frame.Orchestration.Serializable;

namespace Frame.Orchestration
{
    [Condition(nameof(And), "Frame", true)]
    public class And : ICondition
    {
        private ICondition[] conditions;

        public And(params ICondition[] args)
        {
            conditions = args;
        }

        /// <summary>
        /// Checks the conditions in order and stops at the first false one. With no conditions it
        /// returns true.
        /// </summary>
        public bool isMet()
        {
            foreach (ICondition condition in conditions)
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
            string str = "";
            foreach (var condition in conditions)
            {
                string elemStr = condition.GetType().Name;
                // Leaf conditions print as their type name. Not, Or and And print recursively, so
                // nested groups show in the output.
                if (condition is Not || condition is Or || condition is And)
                    elemStr = condition.ToString();
                str += elemStr + " AND ";
            }

            // Cuts the trailing " AND " (5 characters). For example, IsPreviousState and
            // IsTriggerRequested give "(IsPreviousState AND IsTriggerRequested)".
            return "(" + str.Substring(0, str.Length - 5) + ")";
        }
    }
}
