/*
 * Inverts one wrapped condition.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Sequences.Conditions
{
    [SPKCondition("Not", true)]
    public class Not : ICondition
    {
        private ICondition condition;
        public Not(ICondition condition)
        {
            this.condition = condition;
        }

        public bool isMet()
        {
            return !this.condition.isMet();
        }

        public override string ToString()
        {
            // Nested logic conditions show their own text, so a Not wrapping an And of A and B
            // prints (Not((A AND B))).
            var conditionName = this.condition.GetType().Name;

            if (condition is Not ||
                condition is Or ||
                condition is And)
                conditionName = condition.ToString();

            return $"(Not({conditionName}))";
        }
    }
}
