/*
 * Requests the game intro and completes when IntroAnimationCompleted fires.
 */
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public class PlayIntroAnimationTask : AbstractTask {
        private IGameTransitionsExecutor gameTransitionsBridge;

        [Inject]
        public void Initialise(IGameTransitionsExecutor gameTransitionsBridge) {
            this.gameTransitionsBridge = gameTransitionsBridge;
            // Subscribed at injection, before Execute; the handler detaches itself on the first
            // completion, so Complete runs only once.
            gameTransitionsBridge.IntroAnimationCompleted += OnIntroCompleted;
        }

        public override void Execute() {
            gameTransitionsBridge.PlayIntro();
        }

        private void OnIntroCompleted() {
            gameTransitionsBridge.IntroAnimationCompleted -= OnIntroCompleted;
            Complete();
        }
    }
}
