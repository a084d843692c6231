/*
 * Takes a rocket-in-progress notice and a fade-completed notice, and raises FadeRocketRequested
 * with no arguments.
 */
namespace Raltero.Slots.GameFeatures.Rocket.View {
    using System;

    public interface IRocketPM {
        void NotifyRocketInProgress();
        event Action FadeRocketRequested;
        void NotifyFadeCompleted();

    }
}
