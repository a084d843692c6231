/*
 * Asks for the free-spins outro and completes when FreespinsOutroAnimationCompleted fires.
 */
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public class PlayFreespinsOutroTask : AbstractTask {
        private IGameTransitionsExecutor gameTransitionsBridge;

        [Inject]
        public void Initialize(IGameTransitionsExecutor gameTransitionsBridge) {
            this.gameTransitionsBridge = gameTransitionsBridge;
            // The handler is attached at injection and never removed, so every outro completion
            // raised afterwards calls Complete.
            this.gameTransitionsBridge.FreespinsOutroAnimationCompleted += OnFreespinsOutroCompleted;
        }

        public override void Execute() {
            gameTransitionsBridge.PlayFreespinsOutro();
        }

        public void OnFreespinsOutroCompleted() {
            Complete();
        }
    }
}
