using Frame.Orchestration.Serializable;

namespace Frame.Orchestration
{
    /// <summary>
    /// Inverts one condition; ToString nests composite conditions.
    /// </summary>
    [Condition(nameof(Not), "Frame", true)]
    public class Not : ICondition
    {
        private ICondition a;

        public Not(ICondition a)
        {
            this.a = a;
        }

        public bool isMet()
        {
            return !a.isMet();
        }

        public override string ToString()
        {
            string str = a.GetType().Name;
            if (a is Not || a is Or || a is And)
                str = a.ToString();
            return "(Not(" + str + "))";
        }
    }
}
