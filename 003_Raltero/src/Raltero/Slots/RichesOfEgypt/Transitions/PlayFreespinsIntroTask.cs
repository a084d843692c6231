/*
 * Plays either the hot-mode or the normal free-spins intro, chosen from the free-spins
 * game-specific values, and completes when FreespinsIntroAnimationCompleted fires, which ends both
 * kinds.
 */
namespace Raltero.Slots.RichesOfEgypt.Transitions {
    using Freespins;
    using Raltero.Slots.Sequences;
    using Raltero.Slots.Services.Providers;
    using System;
    using Zenject;

    public class PlayFreespinsIntroTask : AbstractTask {
        private IGameTransitionsExecutor gameTransitionsExecutor;
        private IFreeSpinsModel freespinsData;

        [Inject]
        public void Initialize(IGameTransitionsExecutor gameTransitionsExecutor, IFreeSpinsModel freespinsData) {
            this.freespinsData = freespinsData;
            this.gameTransitionsExecutor = gameTransitionsExecutor;
        }

        public override void Execute() {
            // Subscribing before the Play call means a completion raised during that call is not
            // missed; the handler removes itself before completing.
            gameTransitionsExecutor.FreespinsIntroAnimationCompleted += OnFreespinsIntroCompleted;

            if (IsHotmode()) {
                gameTransitionsExecutor.PlayHotmodeIntro();
            }
            else {
                gameTransitionsExecutor.PlayFreespinsIntro();
            }
        }

        public void OnFreespinsIntroCompleted() {
            gameTransitionsExecutor.FreespinsIntroAnimationCompleted -= OnFreespinsIntroCompleted;
            Complete();
        }

        private bool IsHotmode() {
            if (freespinsData.GameSpecificValues.TryGetValue(EgyptFreespinsValues.HotMode.ToString(), out object hotmode)) {
                // A missing key means the normal intro; Convert.ToBoolean turns a stored true,
                // "True" or nonzero number into hot mode.
                return Convert.ToBoolean(hotmode);
            }

            return false;
        }
    }
}
