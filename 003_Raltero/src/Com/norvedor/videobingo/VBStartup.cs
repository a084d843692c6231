/*
 * Starts the video bingo scene in stages driven by network callbacks. Initialize logs device
 * details, hides the HUDs and the screen transition, and shows the VB loading screen. It then
 * starts the network service with two callbacks. The game-relation callback sets up the spin
 * service with the meta-game engine and client config. The config callback turns the HUDs back on,
 * places the active HUD and sets up audio. It also starts a coroutine that dispatches the
 * game-config load and shows the screen transition again. Dispose sends an exit analytic for the
 * current game state, then clears coroutines and logging.
 */
using System.Collections;
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBStartup : MonoBehaviour, IInitializable, IDisposable
    {
        [Inject]
        public VBAnalyticsSignal vbAnalyticsSignal { get; set; }

        [Inject]
        private IContainerManager containerManager;

        [Inject]
        private IVBNetworkService networkService;

        [Inject]
        private CommonGameObjectRefs commGoRefs;

        [Inject]
        private AssetManager assetManager;

        [Inject]
        private LoadGameConfigSignal loadGameConfigSignal;

        [Inject]
        private VbSendAnalytics vbSendAnalytics;

        [Inject]
        private GameModel gameModel;

        [Inject(Id = "VBMainCamera")]
        private Camera vbCamera;

        public void Initialize()
        {
            string logInfo = $"[User: {containerManager.UserId}]";
            logInfo += $"[Device: {containerManager.Device}], ";
            logInfo += $"[Model: {containerManager.Model}], ";
            logInfo += $"[Platform: {containerManager.Platform}: {containerManager.PlatformVersion}], ";
            logInfo += $"[Resolution: {containerManager.Resolution}]";

            VBLog.LeaveBreadcrumb(logInfo);
            LeanTween.init();

            // Every HUD stays hidden until the config arrives; InitializeGameContext turns them
            // back on.
            EnableAllPanels(false);
            InitiliseCommonGameContent();
            InitializeMesmoService();

            DisableAudioListenerIfMultiple();
        }

        private void InitiliseCommonGameContent()
        {
            // Shows the VB loading screen and asks the container to hide its own, so the two
            // loading screens hand over to each other.
            commGoRefs.GetVBScreenLoad().ToggleLoadingScreen(true);
            containerManager.HideLoadingScreen();
        }

        private void EnableAllPanels(bool val)
        {
            GameObject ph = commGoRefs.GetCommonHud(ConfigModel.ENUM_DEVICE_TYPE.Phone);
            if (ph != null)
            {
                ph.SetActive(val);
            }
            
            GameObject t = commGoRefs.GetCommonHud(ConfigModel.ENUM_DEVICE_TYPE.Tablet);
            if (t != null)
            {
                t.SetActive(val);
            }

            GameObject webGl = commGoRefs.GetCommonHud(ConfigModel.ENUM_DEVICE_TYPE.WEBGL);
            if (webGl != null)
            {
                webGl.SetActive(val);
            }

            // The screen transition is only hidden here; LoadGameData shows it again a frame after
            // the config load is dispatched.
            if (!val)
            {
                commGoRefs.GetScreenTransition().gameObject.SetActive(val);
            }
        }

        private void DisableAudioListenerIfMultiple()
        {
            // Unity expects a single AudioListener. When more than one is found, only the VB
            // camera's listener is disabled and the others are left alone. This check runs at
            // startup and again in InitAudio.
            AudioListener[] arrListeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            if (arrListeners.Length > 1)
            {
                VBLog.LeaveBreadcrumb("Found muliple audio listeners, So disabling VB's audio listener.");
                vbCamera.gameObject.GetComponent<AudioListener>().enabled = false;
            }
        }

        private void InitializeMesmoService()
        {
            VBLog.LeaveBreadcrumb("1.InitializeMesmoService");
            // The two callbacks are the next startup steps, labelled 2 and 3 in the breadcrumbs.
            networkService.Init(OnGameRelationReceived, OnConfigReceived);
        }

        private void OnGameRelationReceived()
        {
            // The meta-game flag is only logged here; the spin service is set up with the
            // meta-game engine either way.
            VBLog.LeaveBreadcrumb("2.InitializeMesmoService   ::  OnGameRelationReceived... isMetaGameactive = " + IsMetaGameActive());
            InitializeSpinService();
        }

        private bool IsMetaGameActive()
        {
            return containerManager.IsFeatureEnabled("videobingo.metagame.isEnabled", true);
        }

        private void InitializeSpinService()
        {
            try
            {
                networkService.InitSpinService<
                    VbEngineConfig<meta.VBMetaGameEngine, VBClientConfig>,
                    meta.VBMetaGameEngine, VBClientConfig>();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[VBStartup]: OnGameRelationReceived error", e));
            }
        }

        private void OnConfigReceived()
        {
            VBLog.LeaveBreadcrumb("3.InitializeMesmoService  ::  OnConfigReceived");
            InitializeGameContext();
        }
       
        void InitializeGameContext()
        {
            try
            {
                // Panels come back on before InitCommonViews, which reads activeSelf on the device
                // HUD and would otherwise always find it hidden.
                EnableAllPanels(true);
                InitCommonViews();
                StartCoroutine(LoadGameData());
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[VBStartup]: OnConfigReceived error", e));
            }
        }


        void InitCommonViews()
        {

            // Only an active HUD is recentred horizontally: x becomes 0 and y and z are kept, so
            // (120, 40, 0) becomes (0, 40, 0).
            GameObject hud = commGoRefs.GetCommonHud(ConfigModel.DeviceType);
            if (hud.activeSelf)
            {
                hud.transform.localPosition = new Vector3(0, hud.transform.localPosition.y, hud.transform.localPosition.z);
            }

            InitAudio();

        }

        private IEnumerator InitDeviceLayout()
        {
            yield return new WaitForEndOfFrame();
            DeviceDependentComponent[] deviceDependentComponents = FindObjectsOfType<DeviceDependentComponent>();

            foreach (var c in deviceDependentComponents)
            {
                c.gameObject.SetActive(c.deviceType == ConfigModel.DeviceType);
            }
        }

        void InitAudio()
        {
            DisableAudioListenerIfMultiple();
            var asset = commGoRefs.GetAudioController();

            commGoRefs.SetAudioController(asset);
            assetManager.CacheAudioAssets(commGoRefs.GetAudioAsetPrefab());

            commGoRefs.GetAudioController().Init();
        }

        private IEnumerator LoadGameData()
        {

            // Each WaitForEndOfFrame moves the next step to a later frame: the config load is
            // dispatched after one wait, and the transition is shown after the next.
            yield return new WaitForEndOfFrame();
            LoadMainGameConfig();
            yield return new WaitForEndOfFrame();

            commGoRefs.GetScreenTransition().gameObject.SetActive(true);

            yield return new WaitForEndOfFrame();
        }

        private void LoadMainGameConfig()
        {
            loadGameConfigSignal.Dispatch();
        }

        void DispatchVbExitAnalytics()
        {
            // Defaults to the wager-screen event, which is kept for any state the switch does not
            // list.
            VbAnalyticsVO analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenWager, false, Utility.TimeStamp());

            switch (gameModel.gameState)
            {
                case ENUM_GAME_STATE.MAIN_GAME:
                case ENUM_GAME_STATE.GAME_END:
                case ENUM_GAME_STATE.PLAY_AGAIN_DIALOG:
                    analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMainGame, false, Utility.TimeStamp());
                    break;

                case ENUM_GAME_STATE.META_GAME:
                case ENUM_GAME_STATE.AUTO_OPEN_META_GAME:
                case ENUM_GAME_STATE.PUZZLE_GAME:
                    
                    analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMetagame, false, Utility.TimeStamp(), false);
                    break;
                case ENUM_GAME_STATE.WAGER_SCREEN:
                    analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenWager, false, Utility.TimeStamp());
                    break;
            }

            // No analytic is sent while the game state is NONE, even though a default VO has been
            // built.
            if (gameModel.gameState != ENUM_GAME_STATE.NONE)
            {
                vbSendAnalytics.Dispatch(analyticsVO);
            }
        }

        public void Dispose()
        {
            try
            {
                // The finally block clears coroutines and the log whether or not the steps above
                // throw, so logging is torn down last.
                CoroutineManager.RemoveManager("Default-Coroutine");

                DispatchVbExitAnalytics();
                VBLog.LeaveBreadcrumb("[VBStartup]: OnDestroy");
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new Exception("[VBStartup]: OnDestroy: Error: " + e.Message));
            }
            finally
            {
                CoroutineManager.Cleanup();
                VBLog.Clean();
            }
        }
    }
}
