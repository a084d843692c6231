/*
 * Holds debug-panel toggles and actions, injected through Zenject, and exposes their values to the
 * rest of the game. Every getter checks isAvailable first. While settings are disabled, the game
 * therefore sees cheats and free daubs as off and a caller speed of 1, whatever the UI controls
 * show. EnableSettings and DisableSettings flip that flag and show or hide the panel, and
 * Initialize hides the outer holder.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo {
    public class DebugSettings : MonoBehaviour, IInitializable {

        [Inject] DebugDaubAll debugDaubAll;

        [Inject] public GameModel gameModel { get; set; }
        [Inject] IVBNetworkService networkService;

        public GameObject debugPanel;
        public GameObject debugPanelHolder;
        public InputField collectibleId;
        public InputField collectibleCount;
        public bool dynamicTlc = false;

        public bool isAvailable {
            get { return _isAvailable; }
        }

        /// <summary>
        /// Only EnableSettings and DisableSettings set this, and it stays false until
        /// EnableSettings runs.
        /// </summary>
        private bool _isAvailable = false;

        public bool loadLocalAssets = false;

        public Toggle cheatToggle;

        public bool useCheat
        {
            get {
                if(!isAvailable) return false;
                return cheatToggle.isOn;
            }
        }

        public Toggle freeDaubsToggle;
        
        private bool _freeDaubs = false;

        public bool freeDaubs
        {
            get
            {
                if (!isAvailable)
                {
                    return false;
                }
                return freeDaubsToggle.isOn;
            }
        }

        public Slider callerSpeedSlider;
        private float _callerSpeed;

        public float callerSpeed
        {
            get
            {
                if (!isAvailable)
                {
                    return 1f;
                }
                // The slider is inverted: a slider value of 0.25 gives 0.75, and a slider at 0
                // gives the same 1 as disabled settings.
                return 1 - callerSpeedSlider.value;
            }
        }


        public void Initialize() {
            ToggleDebugHolder(false);
        }

        public void DisableSettings()
        {
            _isAvailable = false;
            loadLocalAssets = false;
            dynamicTlc = false;
            ToggleDebug(false);
        }

        public void EnableSettings()
        {
            _isAvailable = true;
            loadLocalAssets = false;
            ToggleDebug(true);
        }

        public void ToggleDebug(bool val) {
            debugPanel.SetActive(val);
        }

        public void ToggleDebugHolder(bool val)
        {
            debugPanelHolder.SetActive(val);
        }

        public void AddCollectible() {
            int intCollectibleId = 0;
            // A non-numeric id parses to 0 and is still sent; only the count guards the call.
            int.TryParse(collectibleId.text, out intCollectibleId);
            int intCollectibleCount = 0;
            int.TryParse(collectibleCount.text, out intCollectibleCount);
            // Zero, negative or unparsable counts send nothing.
            if (intCollectibleCount > 0) {
                networkService.DebugCollectibleDaub(intCollectibleId, intCollectibleCount, gameModel.gameVersion);
            }
        }

        public void DaubAll()
        {
            var mainGameContext = ReferenceCache.instance.gameObjectRefs.GetMainGameContext();
            // Daubing is dispatched only when the reference cache returns a main game context.
            if (mainGameContext != null) {
                debugDaubAll.Dispatch();
            }
        }

        public void CompleteMetaGameLevel()
        {
        }
        
        public void ClearAllDataTest() {
           
            // The response is only recorded as a log breadcrumb.
            networkService.ClearGameState(response =>
            {
                VBLog.LeaveBreadcrumb("ClearGameState: " + response);
            });
        }
        

        public void ClearDataResponse(object result)
        {
            Debug.LogWarning($"ClearDataResponse...... hasException = {result}");
            // The first warning fires even for null; the second fires only for a non-null result.
            if (result != null)
            {
                Debug.LogWarning($"ClearDataResponse...... response  = {result}");
            }
        }

        public static void LogLog( string log ) { }
        public static void LogWarning( string warning ) { }
        public static void LogError( string error ) { }


    }
}
