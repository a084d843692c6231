/*
 * Raises requests for the intro, free-spin intro and outro, and hot-mode intro. It takes back
 * notices as each one completes or starts, plus the end of the splash screen and the reel hide in
 * the free-spin intro.
 */
using System;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public interface IGameTransitionsContainerPM {
        event Action IntroAnimationRequested;
        event Action FreespinsIntroRequested;
        event Action FreespinsOutroRequested;
        event Action HotmodeIntroRequested;

        void SplashScreenCompleted();
        void IntroCompleted();
        void FreespinsIntroCompleted();
        void FreespinsOutroCompleted();
        void HotModeIntroStarted();
        void NotifyFreespinsIntroReelHided();
    }
}
