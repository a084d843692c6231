/*
 * Pauses the main game, locks main-game and wager-screen input, and keeps the command alive until
 * a mini game result arrives. GetMiniGameData copies the engine and type from the network session
 * state into the session state from miniGameRootObj.GetMesmoSessionState(). It then sets the
 * option to Click and requests data from the network service. OnMiniGameCallback defers the result
 * to the end of a frame through a named coroutine. There, on success the game state and screen
 * switch to the meta game; on an exception the game is resumed. Input is unlocked and the command
 * released in both cases.
 */
using UnityEngine;
using System;
using System.Collections;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ShowMetaGameCommand : VBCommand
    {
        [Inject]
        private IContainerManager containerManager;
        [Inject]
        private IVBNetworkService networkService;
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
        /// <summary>
        /// Name of the coroutine manager that runs DispatchResult. The same name is removed once
        /// the result has been handled.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.ShowMetaGameCommand";
        [Inject]
        public PauseGameSignal pauseGameSignal { get; set; }
        [Inject]
        public ResumeGameSignal resumeGameSignal { get; set; }
        [Inject]
        public VbSendAnalytics vbSendAnalytics { get; set; }
        [Inject]
        public meta.OnMetaSpinResult onMetaSpinResult { get; set; }
        [Inject]
        public ToggleInteraction toggleInteraction { get; set; }
        [Inject]
        public GameModel gameModel { get; set; }
        [Inject]
        public PlayerModel playerModel { get; set; }
        [Inject]
        public VBAnalyticsSignal vbAnalyticsSignal { get; set; }
       
        public override void Execute()
        {
            base.Execute();
            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.METAGAME);
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME | UIConstants.WAGER_SCREEN, false));
            // Retain stops the command from being released when Execute returns. The matching
            // Release is in DispatchResult.
            Retain();
        }
        protected void GetMiniGameData<T, U, V>(T miniGameRootObj, Action<U> callback)
            where T : IMiniGameRoot
            where U : class, meta.IMetaSpinResultVO
            where V : meta.VBMiniGameSpinParams
        {
            // Reads spin parameters of type V from the network session. Only engine and type are
            // carried over to the mini game root's state.
            IMiniGameSpinParams currState = networkService.GetSessionState().GetMiniGameSpinParams<V>();
            string engine = currState.GetMiniGameEngine();
            string type = currState.GetMiniGameType();
            IMiniGameSpinParams mesmoState = miniGameRootObj.GetMesmoSessionState().GetMiniGameSpinParams<V>();
            mesmoState.SetMiniGameEngine(engine);
            mesmoState.SetMiniGameType(type);
            mesmoState.SetOption(meta.E_MetaGameOptions.Click);
            networkService.GetMiniGameData<T, U>(miniGameRootObj, callback);
        }

        protected void OnMiniGameCallback(meta.IMetaSpinResultVO result, bool hasException)
        {
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME,DispatchResult(result, hasException));
        }

        private IEnumerator DispatchResult(meta.IMetaSpinResultVO result, bool hasException)
        {
            // Handling waits for the end of the current frame rather than running inside the
            // network callback.
            yield return new WaitForEndOfFrame();
            try
            {
                if(!hasException)
                {
                    VBLog.LeaveBreadcrumb("[ShowMetaGameCommand]: DispatchResult");
                    // Whether the meta game was opened automatically decides which of the two meta
                    // game states is set.
                    if (commonGameObjectRefs.GetScreenTransition().IsAutoOpenMetaGameActive())
                    {
                        gameModel.gameState = ENUM_GAME_STATE.AUTO_OPEN_META_GAME;
                    }
                    else
                    {
                        gameModel.gameState = ENUM_GAME_STATE.META_GAME;
                    }
                    commonGameObjectRefs.GetScreenTransition().SetMetaGameActive();
                    onMetaSpinResult.Dispatch(result);
                }
                else
                {
                    VBLog.LeaveBreadcrumb("[ShowMetaGameCommand]: DispatchResult: HasException");
                    VBLog.LeaveBreadcrumb("[ Mini Game Move - Failed ]");
                    resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.METAGAME);
                }

                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME | UIConstants.WAGER_SCREEN, true));

                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                Release();
            }

            catch(Exception e)
            {
                VBLog.LogHandledException(new LogException("[ShowMetaGameCommand]: DispatchResult: Error: ", e));
            }
        }
    }

}
