/*
 * Scene component that hands other code the references assigned to it in the inspector: the main
 * game context, per-device game roots and panel lists, popups, FTUE configs and views, the
 * animation manager and debug settings. The main game, FTUE config and panel getters map a
 * ConfigModel device type to a variant: only Phone gets its own, and Android, iOS, WEBGL and any
 * other value get the tablet one. Zenject calls Initialize, which does no work. OnDestroy drops
 * every serialized reference, then forces a garbage collection and an unload of unused assets.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.meta;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class GameObjectRefs : VBSceneMonoBehaviour , IInitializable
    {
        /// <summary>
        /// Set by Zenject field injection, not by the inspector.
        /// </summary>
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
        
        /// <summary>
        /// The serialized private fields are set in the Unity inspector; the getters return them as
        /// assigned, so an empty slot comes back null.
        /// </summary>
        [Header("Main references")]
        [SerializeField] private MainGameInitialiser _mainGameContext;

        /// <summary>
        /// Each list holds the views that play the game start and end animations for one screen
        /// side and one device family.
        /// </summary>
        [Header("List of game objects that play game start and end anim")]
        [SerializeField] private List<VBSceneView> _leftPanelObjectsTablet;
        [SerializeField] private List<VBSceneView> _rightPanelObjectsTablet;
        [SerializeField] private List<VBSceneView> _centerPanelObjectsTablet;
        [SerializeField] private List<VBSceneView> _leftPanelObjectsWebGl;
        [SerializeField] private List<VBSceneView> _rightPanelObjectsWebGl;
        [SerializeField] private List<VBSceneView> _centerPanelObjectsWebGl;
        [SerializeField] private List<VBSceneView> _leftPanelObjectsPhone;
        [SerializeField] private List<VBSceneView> _rightPanelObjectsPhone;
        [SerializeField] private List<VBSceneView> _centerPanelObjectsPhone;

        [SerializeField] private GameObject _mobileWagerScreen;
        [SerializeField] private GameObject _webglWagerScreen;
        [SerializeField] private GameObject _tabletMainGame;
        [SerializeField] private GameObject _phoneMainGame;
        [SerializeField] private GameObject _weblMainGame;

        
        [Header("Device Independent Skinnable Objects")]
        [SerializeField] private GameObject _diSkinnableObjects;
        
        [SerializeField] private AnimationManager _animationManager;

        [SerializeField] private BigWinDialogView _bigWinSharePopup;
        [SerializeField] private PlayAgainDialogView _playAgainPopup;
        [SerializeField] private GameOverOnMenuDialogView _gameOverOnMenuPopup;
        
        [SerializeField] private DebugSettings _debugSettings;
        
        [SerializeField] private FTUEConfig _mobileFtueConfig;
        [SerializeField] private FTUEConfig _tabletFtueConfig;
        [SerializeField] private FTUEConfig _webglFtueConfig;

        [SerializeField] private GameObject _webglToolbar;
        [SerializeField] private DialogManager _dialogManager;
        
        [SerializeField] private MetagameFTUEView ftueView;
        [SerializeField] private FreeRoundFTUEView freeRoundFTUEView;

        /// <summary>
        /// Zenject calls this after injection; it does no work here.
        /// </summary>
        public void Initialize()
        {
            
        }

        public MainGameInitialiser GetMainGameContext()
        {
            return _mainGameContext;
        }

        public DebugSettings GetDebugSettings()
        {
            return _debugSettings;
        }

        public PlayAgainDialogView GetGameOverPopup()
        {
            return _playAgainPopup;
        }

        public BigWinDialogView GetBigWinSharePopup()
        {
            return _bigWinSharePopup;
        }

        public GameOverOnMenuDialogView GetGameOverOnMenuPopup()
        {
            return _gameOverOnMenuPopup;
        }

        /// <summary>
        /// Example: Phone returns _phoneMainGame, while Android, iOS, WEBGL or any unlisted value
        /// return _tabletMainGame.
        /// </summary>
        public GameObject GetMainGame(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            switch (device)
            {
                case ConfigModel.ENUM_DEVICE_TYPE.Android:
                case ConfigModel.ENUM_DEVICE_TYPE.iOS:
                    return _tabletMainGame;
                case ConfigModel.ENUM_DEVICE_TYPE.Phone:
                    return _phoneMainGame;
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return _tabletMainGame;
            }
            return _tabletMainGame;
        }

        /// <summary>
        /// Reads configData from the chosen FTUEConfig, so that config must be assigned or this
        /// throws; Phone reads the mobile config, and every other value reads the tablet config.
        /// </summary>
        public TextAsset GetFtueConfig(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            switch (device)
            {
                case ConfigModel.ENUM_DEVICE_TYPE.Android:
                case ConfigModel.ENUM_DEVICE_TYPE.iOS:
                    return _tabletFtueConfig.configData;
                case ConfigModel.ENUM_DEVICE_TYPE.Phone:
                    return _mobileFtueConfig.configData;
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return _tabletFtueConfig.configData;
            }
            
            return _tabletFtueConfig.configData;
        }

        public GameObject GetWagerScreen(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            return _mobileWagerScreen;
        }

        public AnimationManager GetAnimationManager()
        {
            return _animationManager;
        }
        
        public GameObject GetDISkinnableObject()
        {
            return _diSkinnableObjects;
        }

        /// <summary>
        /// Uses the same device mapping as GetMainGame. It returns the stored list itself, so a
        /// caller that adds or removes entries changes the list for later callers.
        /// </summary>
        public List<VBSceneView> GetLeftPanelObjects(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            switch (device)
            {
                case ConfigModel.ENUM_DEVICE_TYPE.Android:
                case ConfigModel.ENUM_DEVICE_TYPE.iOS:
                    return _leftPanelObjectsTablet;
                case ConfigModel.ENUM_DEVICE_TYPE.Phone:
                    return _leftPanelObjectsPhone;
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return _leftPanelObjectsTablet;
            }

            return _leftPanelObjectsTablet;
        }

        /// <summary>
        /// Same device mapping and shared list as GetLeftPanelObjects, for the right-side views.
        /// </summary>
        public List<VBSceneView> GetRightPanelObjects(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            switch (device)
            {
                case ConfigModel.ENUM_DEVICE_TYPE.Android:
                case ConfigModel.ENUM_DEVICE_TYPE.iOS:
                    return _rightPanelObjectsTablet;
                case ConfigModel.ENUM_DEVICE_TYPE.Phone:
                    return _rightPanelObjectsPhone;
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return _rightPanelObjectsTablet;
            }

            return _rightPanelObjectsTablet;

        }

        /// <summary>
        /// Same device mapping and shared list as GetLeftPanelObjects, for the centre views.
        /// </summary>
        public List<VBSceneView> GetCenterPanelObjects(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            switch (device)
            {
                case ConfigModel.ENUM_DEVICE_TYPE.Android:
                case ConfigModel.ENUM_DEVICE_TYPE.iOS:
                    return _centerPanelObjectsTablet;
                case ConfigModel.ENUM_DEVICE_TYPE.Phone:
                    return _centerPanelObjectsPhone;
                case ConfigModel.ENUM_DEVICE_TYPE.WEBGL:
                    return _centerPanelObjectsTablet;
            }

            return _centerPanelObjectsTablet;

        }

        public GameObject GetWebGLToolBar()
        {
            return _webglToolbar;
        }

        public MetagameFTUEView GetFTUEView()
        {
            return ftueView;
        }

        public FreeRoundFTUEView GetFreeRoundFTUEView()
        {
            return freeRoundFTUEView;
        }

        #region UNITY_MONO_METHODS
        
        /// <summary>
        /// Runs when Unity destroys this component. Nulling the fields ends this object's hold on
        /// the views and assets, so the unload below can release any that nothing else references;
        /// every getter returns null afterwards.
        /// </summary>
        void OnDestroy()      
        {
            //Set reference to null for the main game context.
            _mainGameContext = null;
            
            //Set reference to null for all panel objects for start and stop animations.
            _leftPanelObjectsTablet = null;
            _rightPanelObjectsTablet = null;
            _centerPanelObjectsTablet = null;
            _leftPanelObjectsWebGl = null;
            _rightPanelObjectsWebGl = null;
            _centerPanelObjectsWebGl = null;
            _leftPanelObjectsPhone = null;
            _rightPanelObjectsPhone = null;
            _centerPanelObjectsPhone = null;
            
            //Set References to null for all game objects
            _mobileWagerScreen = null;
            _webglWagerScreen = null;
            _tabletMainGame = null;
            _phoneMainGame = null;
            _weblMainGame = null;

            //Set references to skinnable objects to null
            _diSkinnableObjects = null;
            
            //Set reference to null for the animation handler            
            _animationManager = null;
            
            //Set references to all the popups to null
            _bigWinSharePopup = null;
            _playAgainPopup = null;
            _gameOverOnMenuPopup = null;
            
            _debugSettings = null;
            
            _mobileFtueConfig = null;
            
            _tabletFtueConfig = null;

            _webglFtueConfig = null;

            _webglToolbar = null;
            
            _dialogManager = null;

            ftueView = null;
            
            freeRoundFTUEView = null;
            
            // Forces a managed collection, then asks Unity to unload assets that have no
            // references left; UnloadUnusedAssets returns an AsyncOperation that is not awaited,
            // so the unload may finish after this method returns.
            GC.Collect();
            Resources.UnloadUnusedAssets();
        }
        
        #endregion
    }
}
