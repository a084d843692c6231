/*
 * Builds the decision for free-spin rounds with no win, whose only task expands all wilds.
 */
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Sequences.Decisions;
using Raltero.Slots.WinPresentation.Features.Conditions;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.WinPresentation
{
    public class FreespinsWithNoWinDecisionFactory
    {
        IInstantiator instantiator;

        [Inject]
        public void Initialize(IInstantiator instantiator)
        {
            this.instantiator = instantiator;
        }

        /// <summary>
        /// A single root task with no predecessor and no condition.
        /// </summary>
        TaskSequence CreateTasks()
        {
            var sequence = new ConditionalTaskSequence();
            var expandAllwildsTask = instantiator.Instantiate<ExpandAllWildsTask>();
            sequence.AddTask(expandAllwildsTask);
            return sequence;
        }

        /// <summary>
        /// No win (HasWin negated) together with being in free spins; the matching win case is
        /// handled by FreespinsHasWinDecisionFactory.
        /// </summary>
        ICondition[] CreateConditionList()
        {
            return new ICondition[]
            {
                new Not(instantiator.Instantiate<HasWinCondition>()), 
                instantiator.Instantiate<IsFreespinsCondition>()
            };
        }

        /// <summary>
        /// Creates new task and condition objects on each call.
        /// </summary>
        public IDecision Create()
        {
            return new Decision(CreateTasks(), CreateConditionList());
        }
    }
}
