/*
 * Moves the game into the main-game screen along the path set by gameModel.gameLoadState. A
 * default load starts a new round only from the wager screen, the auto-opened meta game or the
 * play-again dialog; it initialises the main-game view if needed, clears the jackpot win flag and
 * dispatches the start and start-animation signals. A saved reload reinitialises the view and
 * dispatches the reload signal. Afterwards any pause flag triggers a metagame resume, and the
 * state becomes MAIN_GAME.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class ShowMainGameCommand : VBCommand
    {

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }
        
        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public VBJackpotConfigModel vbJackpotConfig { get; set; }

        [Inject]
        public StartGameSignal StartGameSignal {get; set;}

        [Inject]
        public PlayGameStartAnimSignal PlayGameStartAnimSignal { get; set; }

        [Inject]
        public ResumeGameSignal resumeGameSignal { get; set; }

        [Inject]
        public ReloadLastGameStatesSignal reloadLastGameStatesSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            
            switch (gameModel.gameLoadState) 
            {
                case GameLoadState.GameDefaultLoad:
                    // From any other state a default load dispatches nothing, yet the state below
                    // still becomes MAIN_GAME.
                    if (gameModel.gameState == ENUM_GAME_STATE.WAGER_SCREEN 
                        || gameModel.gameState == ENUM_GAME_STATE.AUTO_OPEN_META_GAME 
                        || gameModel.gameState == ENUM_GAME_STATE.PLAY_AGAIN_DIALOG)
                    {
                        VBLog.LeaveBreadcrumb("[ShowMainGameCommand]: StartGameSignal");
                        // The view is initialised only while the game is not yet marked
                        // initialised; later rounds reuse it.
                        if (!gameModel.isGameInitialized)
                        {
                            ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType).GetComponent<MainGameView>().Init();
                        }
                        vbJackpotConfig.hasWon = false;
                        StartGameSignal.Dispatch(); 
                        // Start data for a new round carries a one-second delay, while the reload
                        // path below passes zero.
                        PlayGameStartAnimSignal.Dispatch(new GameStartDataVO(configModel.isPhone, gameModel.cardsSelected, delayInSeconds: 1f, gameModel.gameLoadState));
                    }
                    break;
                case GameLoadState.GameSavedReload:
                    VBLog.LeaveBreadcrumb("[ReloadLatsGameCommand]: reloadLastGameStatesSignal");
                    // Unlike the default path, Init runs here without checking isGameInitialized.
                    ReferenceCache.instance.gameObjectRefs.GetMainGame(ConfigModel.DeviceType).GetComponent<MainGameView>().Init();
                    reloadLastGameStatesSignal.Dispatch(new GameStartDataVO(configModel.isPhone, gameModel.cardsSelected, delayInSeconds: 0f, gameModel.gameLoadState));
                    break;
            }

            VBLog.LeaveBreadcrumb("ShowMainCommand.. : Gamestate - " + gameModel.gameState);
            // Any set bit, whatever its type, leads to a resume request for the METAGAME type
            // only.
            if (gameModel.pauseFlags.value != 0) 
            {
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.METAGAME);
            }
            gameModel.gameState = ENUM_GAME_STATE.MAIN_GAME; //  starts the main loop
        }

    }

}
