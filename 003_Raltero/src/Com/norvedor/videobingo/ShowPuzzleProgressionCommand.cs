/*
 * Switches to the puzzle progression screen, pauses music and pauses the game with the meta game
 * pause type, then sets the game state to meta game. It neither retains nor releases itself.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class ShowPuzzleProgressionCommand : VBCommand
    {
        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public PauseGameSignal pauseGameSignal { get; set; }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        public override void Execute()
        {
            base.Execute();

            commonGameObjectRefs.GetScreenTransition().SetPuzzleProgressionActive();

            commonGameObjectRefs.GetAudioController().PauseMusic(true);

            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.METAGAME);

            gameModel.gameState = ENUM_GAME_STATE.META_GAME;
        }
    }
}
