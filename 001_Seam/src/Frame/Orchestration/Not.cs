/*
 * Condition that inverts one wrapped condition. ToString prints it as (Not(X)) and expands nested
 * composites.
 */
using Frame.Orchestration.Serializable;

namespace Frame.Orchestration
{
    [Condition(nameof(Not), "Frame", true)]
    public class Not : ICondition
    {
        private ICondition condition;

        public Not(ICondition condition)
        {
            this.condition = condition;
        }

        public bool isMet()
        {
            return !condition.isMet();
        }

        public override string ToString()
        {
            string str = condition.GetType().Name;
            // For example, Not wrapping an And of A and B prints (Not((A AND B))).
            if (condition is Not || condition is Or || condition is And)
                str = condition.ToString();
            return "(Not(" + str + "))";
        }
    }
}
