/*
 * Plays the intro, free-spin intro and outro, and hot-mode intro, with a matching completion event
 * for each Play method.
 */
using System;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public interface IGameTransitionsExecutor {
        event Action IntroAnimationCompleted;
        event Action FreespinsIntroAnimationCompleted;
        event Action FreespinsOutroAnimationCompleted;
        event Action HotmodeIntroCompleted;
        void PlayIntro();
        void PlayFreespinsIntro();
        void PlayFreespinsOutro();
        void PlayHotmodeIntro();
    }
}
