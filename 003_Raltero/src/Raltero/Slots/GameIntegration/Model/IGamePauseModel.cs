/*
 * Exposes whether the game is paused and raises GamePaused and GameResumed events.
 */
namespace Raltero.Slots.GameIntegration.Model {
    using System;
    
    public interface IGamePauseModel
    {
        bool IsPaused { get; }

        event Action GamePaused;

        event Action GameResumed;
    }
}
