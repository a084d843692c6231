/*
 * Pairs a task with the conditions that select it. AreConditionsMet stops at the first unmet
 * condition and returns true for an empty array, so a decision with no conditions always matches.
 * The array is stored by reference, not copied.
 */
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Sequences.Decisions
{
    public class Decision : IDecision
    {
        private ICondition[] conditions;
        private ITask sequence;
        private string _name = "";

        public string Name {
            get {
                return _name;
            }
        }

        public ITask Sequence
        {
            get
            {
                return this.sequence;
            }
        }

        public Decision(ITask sequence, ICondition[] conditions, string name = "")
        {
            this.sequence = sequence;
            this.conditions = conditions;
            _name = name;
        }

        public bool AreConditionsMet()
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
    }
}
