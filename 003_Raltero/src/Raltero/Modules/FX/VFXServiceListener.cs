/*
 * Listens on an IVFXService for effect requests of its configured VFXType, records a world start
 * position and arms a flag. A later Play fires the one preloaded effect instance from that
 * position towards fxTarget. The prefab is instantiated once in Awake through the asset loading
 * service, and its start, first-loop and completion events are relayed to inspector UnityEvents.
 * Completion also tells the service that this type has ended. Requests that arrive before the
 * asynchronous load finishes still record a position, while Play and the property getters fall
 * back to no-ops or defaults without an instance.
 */
using Frame.AssetLoading;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Modules.FX;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Raltero.Modules.FX
{
    public class VFXServiceListener : AbstractVFXServiceListener
    {
        [SerializeField]
        private Transform fxTarget;

        [SerializeField]
        private string fxPrefabName;

        [SerializeField]
        private VFXType fxType;

        private IVFXService _VFXService;
        private IAssetLoadingService _assetLoadingService;
        private IScreenModel _screenModel;
        /// <summary>
        /// Stays null until the instantiation callback runs, or for good when fxPrefabName is
        /// empty.
        /// </summary>
        private IVFX _fxInstance;
        /// <summary>
        /// Start point of the next play, with z always taken from fxTarget so the effect starts in
        /// the target's plane.
        /// </summary>
        private Vector3 _fxPosition;
        /// <summary>
        /// Armed by any matching request and cleared by Play; WillPlay exposes it.
        /// </summary>
        private bool _triggerFX;

        public UnityEvent OnFxStartedEvent;
        public UnityEvent OnFxCompletedEvent;
        public UnityEvent OnFXFirstLoopCompletedEvent;
        
        [Inject]
        public void Init(IVFXService balanceFxService, IAssetLoadingService assetLoadingService, IScreenModel screenModel)
        {
            _VFXService = balanceFxService;
            _assetLoadingService = assetLoadingService;
            _screenModel = screenModel;
        }

        private void Awake()
        {
            // With an empty name no instance is ever created, so Play, SetFXDuration and particle
            // overrides do nothing.
            if(!string.IsNullOrEmpty(fxPrefabName))
            {
                _assetLoadingService.InstantiatePrefab(fxPrefabName, (obj) =>
                {
                    _fxInstance = obj.GetComponent<IVFX>();
                    _fxInstance.OnFXCompleted += FXCompleted;
                    _fxInstance.OnFXStarted += FXStarted;
                    _fxInstance.OnFxFirstLoopCompleted += FXFirstLoopCompleted;
                });
            }
        }

        private void FXCompleted(IVFX fx)
        {
            OnFxCompletedEvent?.Invoke();
            // We are calling this here so we can detect the end of the "sequence" for these specific events
            _VFXService.NotifyFxEnded(fxType);
        }

        private void FXStarted(IVFX fx)
        {
            OnFxStartedEvent?.Invoke();
        }

        private void FXFirstLoopCompleted(IVFX fx)
        {
            OnFXFirstLoopCompletedEvent?.Invoke();
        }

        public override void Play(float duration)
        {
            // The flag is cleared even when the instance has not loaded, so that request is
            // dropped rather than replayed later.
            _triggerFX = false;
            _fxInstance?.Play(_fxPosition, fxTarget.position, duration);
        }

        /// <summary>
        /// Requests are only recorded while the component is enabled; any sent while it is disabled
        /// are lost.
        /// </summary>
        private void OnEnable()
        {
            _VFXService.VFXRequested += VFXRequested;
            _VFXService.ViewportRelativeVFXRequested += ViewportRelativeVFXRequested;
            _VFXService.ParticleVFXRequested += ParticleVFXRequested;
        }

        private void OnDisable()
        {
            _VFXService.VFXRequested -= VFXRequested;
            _VFXService.ViewportRelativeVFXRequested -= ViewportRelativeVFXRequested;
            _VFXService.ParticleVFXRequested -= ParticleVFXRequested;
        }

        private void OnDestroy()
        {
            // If loading never finished there are no handlers to remove and no instance to
            // destroy.
            if (_fxInstance == null)
            {
                return;
            }

            _fxInstance.OnFXCompleted -= FXCompleted;
            _fxInstance.OnFXStarted -= FXStarted;
            _fxInstance.OnFxFirstLoopCompleted -= FXFirstLoopCompleted;
            _assetLoadingService.DestroyInstance(_fxInstance.GameObject);
        }

        private void VFXRequested(Vector3 position, VFXType type)
        {
            if (type == fxType)
            {
                _fxPosition = position;
                // Only z is replaced: a request at (3, 4, 0) with fxTarget at z = 10 stores (3, 4,
                // 10).
                _fxPosition.z = fxTarget.position.z;
                _triggerFX = true;
            }
        }

        private void ViewportRelativeVFXRequested(Vector2 viewportRelativePosition, VFXType type)
        {
            if (type == fxType)
            {
                // Viewport coordinates run from 0 to 1, so (0.5, 0.5) is the centre of the render
                // camera's view, converted with fxTarget's z as the depth argument.
                Camera uiCamera = _screenModel.RenderCamera;
                _fxPosition = uiCamera.ViewportToWorldPoint(new Vector3(viewportRelativePosition.x,
                    viewportRelativePosition.y,
                    fxTarget.position.z));
                _triggerFX = true;
            }
        }

        private void ParticleVFXRequested(Vector3 position, Transform[] particles, bool disableOnReplace, VFXType type)
        {
            if (type != fxType)
            {
                return;
            }

            // Particle i of the request replaces particle slot i of the effect; without a loaded
            // instance the overrides are skipped but the position is still recorded.
            for (int i = 0; i < particles.Length; i++)
            {
                _fxInstance?.OverrideParticle(i, particles[i], disableOnReplace);
            }

            _fxPosition = position;
            _fxPosition.z = fxTarget.position.z;
            _triggerFX = true;
        }
        
        public override bool WillPlay
        {
            get { return _triggerFX; }
        }

        public override float ParticleLife
        {
            get
            {
                // Reports zero life until the instance exists.
                if (_fxInstance == null)
                {
                    return 0;
                }

                return _fxInstance.ParticleLife;
            }
        }

        public override bool IsPlaying
        {
            get
            {
                if (_fxInstance == null)
                {
                    return false;
                }

                return _fxInstance.IsPlaying;
            }
        }
        
        public override void SetFXDuration(float newDuration)
        {
            // Changes the duration of the loaded instance only; Play still passes its own duration
            // argument.
            _fxInstance?.SetDuration(newDuration);
        }
    }
}
