/*
 * Starts the main game when the container initialises it: reads the client config from the network
 * service, sets the game model's main game type, then activates its GameObject and runs a
 * coroutine. At the end of the frame the coroutine dispatches the device layout signal, then
 * either starts a new game or, for an existing session, pushes the container's token balance, and
 * finally disables the debug settings.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Used for processing any main game related intialisation that need to be done passively
    /// </summary>
    public class MainGameInitialiser : VBMonoBehaviour, IInitializable, IDisposable
    {
        [Inject] private GameModel gameModel;
        [Inject] private PlayerModel playerModel;
        [Inject] private InitDeviceLayoutSignal initDeviceLayoutSignal;
        [Inject] public InitGameSignal initGameSignal { get; set; }

        [Inject] private IVBNetworkService networkService;
        [Inject] private IContainerManager containerManager;
        [Inject] private DebugSettings debugSettings;

        [Inject] public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }

        public void Initialize()
        {
            var vbEngineConfig = networkService.GetVBConfig<IVbEngineConfig>();

            VBLog.LeaveBreadcrumb($"InitializeMainGame   :  ClientConfig = \n{JsonConvert.SerializeObject(vbEngineConfig.GetClientConfig())}");

            InitializeGameType(vbEngineConfig.GetClientConfig());

            // The GameObject must be active before StartCoroutine, since Unity cannot start a
            // coroutine on an inactive object.
            gameObject.SetActive(true);

            StartCoroutine(DispathInitDeviceLayoutSignal(0.2f));
        }

        private void InitializeGameType(IVBClientConfig clientConfig)
        {
            // Falls back to the name of DEFAULT when the config gives a null or empty game type.
            string gameType = E_MAIN_GAME_TYPE.DEFAULT.ToString();

            if (!string.IsNullOrEmpty(clientConfig.GetGameType()))
            {
                gameType = clientConfig.GetGameType();
            }
            VBLog.LeaveBreadcrumb($"InitializeMainGame ....  gameType = {gameType}");

            if (!string.IsNullOrEmpty(gameType))
            {
                // Case-insensitive parse; a name not in E_MAIN_GAME_TYPE leaves the game type
                // unset.
                E_MAIN_GAME_TYPE _gameType;
                if (Enum.TryParse(gameType, true, out _gameType))
                {
                    gameModel.mainGameType = _gameType;
                }
            }
        }

        private System.Collections.IEnumerator DispathInitDeviceLayoutSignal(float delay)
        {
            // Waiting for the end of the frame lets the rest of the initialise pass finish before
            // the layout and game-start signals go out.
            yield return new WaitForEndOfFrame();
            VBLog.LeaveBreadcrumb("InitGameScreenCommand  :  dispatch [InitDeviceLayout]");
            initDeviceLayoutSignal.Dispatch();

            // A new session dispatches InitGameSignal, which the installer binds to
            // InitGameCommand; an existing one only refreshes the token balance, with false as the
            // second argument.
            if (!playerModel.IsSessionInited)
            {
                initGameSignal.Dispatch();
            }
            else
            {
                setTokenBalanceSignal.Dispatch(containerManager.GetTokenBalance(), false);
            }

            InitializeDebugSettings();
        }

        private void InitializeDebugSettings()
        {
            debugSettings.DisableSettings();
        }

        public void Dispose()
        {
        }
    }
}
