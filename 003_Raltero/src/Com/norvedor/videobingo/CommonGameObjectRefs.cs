/*
 * Holds inspector-assigned references to objects shared across screens, such as the HUD, audio
 * controller, camera, screen containers and help dialog, and hands them out through getters. Two
 * getters choose by argument: the HUD token view by device type and the game container by screen
 * type. Of these references, only the audio controller has a setter for runtime replacement. On
 * destruction every reference is cleared, then a garbage collection and an unload of unused assets
 * are requested.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// This is a central point for looking up GameObjects across all scenes. 
    /// </summary>
    public class CommonGameObjectRefs : VBSceneMonoBehaviour
    {
        [SerializeField] GameObject commonHud;

        [SerializeField] GameObject _root;

        [SerializeField] GameObject _webglToolbar;

        [SerializeField] VBAudioController _audioController;

        [SerializeField] VBScreenLoadView _vbScreenLoad;

        [SerializeField] TimeManager _timeManager;

        [SerializeField] HUDTokenView _HUDTokenViewPhone;
        [SerializeField] HUDTokenView _HUDTokenViewTablet;

        [SerializeField] ScreenTransition _screenTransition;

        [SerializeField] LegacyAnimatorManager _legacyAnimatorManager;

        [SerializeField] GameObject bgCanvas;

        [SerializeField] GameObject _MainGameContainer;

        [SerializeField] GameObject _MetaGameContainer;

        private IBingoMetricsService _mobBingoMetricsService;

        [SerializeField] GameObject _audioAssetPrefab;

        [SerializeField] Camera vbCamera;

        [SerializeField] HelpScreenDialogView _helpScreen;

        public GameObject GetBgCanvas()
        {
            return bgCanvas;
        }

        public Camera GetVBCamera()
        {
            return vbCamera;
        }

        public HelpScreenDialogView GetHelpScreen()
        {
            return _helpScreen;
        }

        public GameObject GetAudioAsetPrefab()
        {
            return _audioAssetPrefab;
        }

        public LegacyAnimatorManager GetLegacyAnimManger()
        {
            return _legacyAnimatorManager;
        }

        public VBScreenLoadView GetVBScreenLoad()
        {
            return _vbScreenLoad;
        }

        /// <summary>
        /// Gets the common HUD.
        /// </summary>
        /// <param name="device">Device the game is running on.</param>
        /// <returns>The common HUD object.</returns>
        public GameObject GetCommonHud(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            // The device argument is not consulted, so every device gets the same HUD.
            return commonHud;
        }

        /// <summary>
        /// MAIN_GAME and META_GAME map to their containers; any other screen type yields null,
        /// which callers must handle.
        /// </summary>
        public GameObject GetGameContainer(ENUM_SCREEN_TYPE type)
        {
            if (type == ENUM_SCREEN_TYPE.MAIN_GAME)
                return _MainGameContainer;
            if (type == ENUM_SCREEN_TYPE.META_GAME)
                return _MetaGameContainer;
            return null;
        }


        public GameObject GetRoot()
        {
            return _root;
        }

        public VBAudioController GetAudioController()
        {
            return _audioController;
        }

        /// <summary>
        /// Replaces the inspector-assigned controller for all later GetAudioController calls.
        /// </summary>
        public void SetAudioController(VBAudioController controller)
        {
            _audioController = controller;
        }

        public TimeManager GetTimeManager()
        {
            return _timeManager;
        }

        public HUDTokenView GetHUDTokenView(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            // Only Phone gets the phone view; WEBGL, Tablet and any other device type get the
            // tablet view.
            switch (device)
            {
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return _HUDTokenViewTablet;
                case ConfigModel.ENUM_DEVICE_TYPE.Phone:
                    return _HUDTokenViewPhone;
                case ConfigModel.ENUM_DEVICE_TYPE.Tablet:
                default:
                    return _HUDTokenViewTablet;
            }
        }

        public ScreenTransition GetScreenTransition()
        {
            return _screenTransition;
        }

        public GameObject GetWebGLToolBar()
        {
            return _webglToolbar;
        }

        /// <summary>
        /// Clearing every field drops this component's hold on the referenced objects before the
        /// collection and unload run, so anything held only here can be reclaimed.
        /// </summary>
        void OnDestroy()
        {
            commonHud = null;
            _root = null;
            _audioController = null;
            _vbScreenLoad = null;
            _timeManager = null;

            _HUDTokenViewPhone = null;
            _HUDTokenViewTablet = null;

            _screenTransition = null;
            _legacyAnimatorManager = null;

            _webglToolbar = null;

            bgCanvas = null;

            vbCamera = null;

            _helpScreen = null;

            _MainGameContainer = null;
            _MetaGameContainer = null;

            _audioAssetPrefab = null;

            System.GC.Collect();
            // UnloadUnusedAssets runs asynchronously, and its result is not awaited.
            Resources.UnloadUnusedAssets();
        }
    }
}
