/*
 * Exposes RequestFade and a RocketFadeCompleted event that carries no arguments.
 */
namespace Raltero.Slots.GameFeatures.Rocket.View {
    using System;

    public interface IRocketExecutor {
        event Action RocketFadeCompleted;
        void RequestFade();
    }
}
