/*
 * Two calls to pause and resume the game from inside the game itself.
 */
namespace Raltero.Slots.GameIntegration.Model {
    public interface IGamePauseService {
        void InternalGamePause();
        void InternalGameResume();
    }
}
