/*
 * Condition that is true when at least one wrapped condition holds. ToString joins the parts with
 * OR.
 */
using System.Linq;
using Frame.Orchestration.Serializable;

namespace Frame.Orchestration
{
    [Condition(nameof(Or), "Frame", true)]
    public class Or : ICondition
    {
        private ICondition[] conditions;

        public Or(params ICondition[] args)
        {
            conditions = args;
        }

        public bool isMet()
        {
            // Any stops at the first true condition. An empty list gives false.
            return conditions.Any(condition => condition.isMet());
        }

        public override string ToString()
        {
            string str = "";
            foreach (var condition in conditions)
            {
                // Leaf conditions print as their type name, while Not, Or and And expand
                // recursively.
                string elemStr = condition.GetType().Name;
                if (condition is Not || condition is Or || condition is And)
                    elemStr = condition.ToString();
                str += elemStr + " OR ";
            }

            // Cuts the trailing " OR " (4 characters), so leaves A and B give (A OR B).
            return "(" + str.Substring(0, str.Length - 4) + ")";
        }
    }
}
