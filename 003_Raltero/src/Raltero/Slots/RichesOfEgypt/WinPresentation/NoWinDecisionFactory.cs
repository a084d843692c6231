/*
 * Builds the decision for rounds without a win: its condition negates HasWinCondition, and its one
 * task dispatches the game-session-completed notice.
 */
namespace Raltero.Slots.RichesOfEgypt.WinPresentation {
    using Raltero.Slots.WinPresentation.Features.Conditions;
    using Sequences;
    using Sequences.Conditions;
    using Sequences.Decisions;
    using GameIntegration.Tasks;
    using Zenject;

    public class NoWinDecisionFactory {
        private IInstantiator instantiator;

        [Inject]
        public void Initialize(IInstantiator instantiator) {
            this.instantiator = instantiator;
        }

        private TaskSequence CreateTasks() {
            // Built as a ConditionalTaskSequence but returned as a TaskSequence, holding just the
            // one task.
            ConditionalTaskSequence taskSequence = new ConditionalTaskSequence();

            ITask dispatchGameSessionCompletedTask = instantiator.Instantiate<DispatchGameSessionCompletedTask>();
            taskSequence.AddTask(dispatchGameSessionCompletedTask);

            return taskSequence;
        }

        private ICondition[] CreateConditionList() {
            // Not wraps a container-made HasWinCondition, so this decision applies exactly when
            // that condition is false.
            return new ICondition[] { new Not(instantiator.Instantiate<HasWinCondition>()) };
        }

        public IDecision Create() {
            return new Decision(CreateTasks(), CreateConditionList());
        }
    }
}
