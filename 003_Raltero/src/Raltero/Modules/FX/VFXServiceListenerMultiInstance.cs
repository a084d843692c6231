/*
 * Queues effect requests for its VFXType as PendingFX entries. On each Play it instantiates a
 * fresh copy of the prefab and starts it from the oldest queued request towards fxTarget. Each
 * live copy is tracked in _activeFXs until its completion event, which notifies the service, fires
 * the inspector event, then unsubscribes and destroys the copy. The queue is first-in first-out
 * and one Play consumes at most one entry, so three requests need three Play calls. overrideZ
 * optionally moves request positions onto the target's depth.
 */
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Zenject;
using UnityEngine;
using UnityEngine.Events;

namespace Raltero.Modules.FX
{
    public class VFXServiceListenerMultiInstance : AbstractVFXServiceListener
    {
        [SerializeField]
        private Transform fxTarget;

        [SerializeField]
        private string fxPrefabName;

        [SerializeField]
        private VFXType fxType;

        [SerializeField]
        private bool overrideZ;

        private IVFXService _VFXService;
        private IAssetLoadingService _assetLoadingService;
        /// <summary>
        /// Copies that have started and not yet completed; a copy leaves the list on completion or
        /// when the component is destroyed.
        /// </summary>
        private readonly List<IVFX> _activeFXs = new List<IVFX>();

        /// <summary>
        /// Requests waiting for a Play, oldest first; only index 0 is ever consumed.
        /// </summary>
        private readonly List<PendingFX> _pendingFXs = new List<PendingFX>();

        public UnityEvent OnFxStartedEvent;
        public UnityEvent OnFxCompletedEvent;
        public UnityEvent OnFXFirstLoopCompletedEvent;

        [Inject]
        public void Init(IVFXService balanceFxService, IAssetLoadingService assetLoadingService)
        {
            _VFXService = balanceFxService;
            _assetLoadingService = assetLoadingService;
        }

       
        public override void Play(float duration)
        {
            // Without a queued request nothing is instantiated.
            if (_pendingFXs.Count == 0)
            {
                return;
            }
            IVFX instance = null;

           _assetLoadingService.InstantiatePrefab(fxPrefabName, (obj) =>
           {
                instance = obj.GetComponent<IVFX>();
                // The queue is checked again because instantiation is asynchronous. If two Play
                // calls race for one queued request, the later callback finds the queue empty and
                // destroys its copy.
                if (_pendingFXs.Count == 0)
                {
                    if (instance != null)
                    {
                        _assetLoadingService.DestroyInstance(instance.GameObject);
                    }
                    return;
                }
                PlayInstance(instance, duration);
           });
        }

        private void PlayInstance(IVFX instance, float duration)
        {
            // If the prefab lacks an IVFX component, the pending entry stays queued and nothing is
            // tracked.
            if (instance != null)
            {
                _activeFXs.Add(instance);

                // Plain requests carry no particle array, so overrides apply only to particle
                // requests.
                if (_pendingFXs[0].particles != null)
                {
                    for (int i = 0; i < _pendingFXs[0].particles.Length; i++)
                    {
                        instance.OverrideParticle(i, _pendingFXs[0].particles[i],
                            _pendingFXs[0].disableOnReplace);
                    }
                }
                instance.OnFXCompleted += OnFXCompleted;
                instance.OnFxFirstLoopCompleted += OnFirstLoopCompleted;
                instance.OnFXStarted += OnFXStarted;
                // The entry is read before it is removed, so play uses the same request whose
                // particles were applied.
                instance.Play(_pendingFXs[0].position, fxTarget.position, duration);
                // Removing only after Play keeps index 0 pointing at this request throughout
                // setup.
                _pendingFXs.RemoveAt(0);
            }
        }

        private void OnFXCompleted(IVFX fx)
        {
            // The service is told first, then listeners, and only then is the copy destroyed and
            // untracked.
            _VFXService.NotifyFxEnded(fxType);
            OnFxCompletedEvent?.Invoke();
            DestroyFX(fx);
            _activeFXs.Remove(fx);
        }

        private void OnFirstLoopCompleted(IVFX fx)
        {
           OnFXFirstLoopCompletedEvent?.Invoke();
        }

        private void OnFXStarted(IVFX fx)
        {
            OnFxStartedEvent?.Invoke();
        }
        
        private void OnEnable()
        {
            _VFXService.VFXRequested += VFXRequested;
            _VFXService.ParticleVFXRequested += ParticleVFXRequested;
        }

        private void OnDisable()
        {
            _VFXService.VFXRequested -= VFXRequested;
            _VFXService.ParticleVFXRequested -= ParticleVFXRequested;
        }

        private void DestroyFX(IVFX fx)
        {
            fx.OnFXCompleted -= OnFXCompleted;
            fx.OnFXStarted -= OnFXStarted;
            fx.OnFxFirstLoopCompleted -= OnFirstLoopCompleted;
            _assetLoadingService.DestroyInstance(fx.GameObject);
        }

        private void OnDestroy()
        {
            // Destroys the copies still playing; queued requests are simply dropped with the
            // component.
            foreach (var fx in _activeFXs)
            {
                DestroyFX(fx);
            }
            _activeFXs.Clear();
        }

        private void VFXRequested(Vector3 position, VFXType type)
        {
            if (type == fxType)
            {
                // Without overrideZ the requested z is kept as given.
                if (overrideZ)
                {
                    position.z = fxTarget.position.z;
                }
                // Particles stay null here, which PlayInstance treats as "no overrides".
                _pendingFXs.Add(new PendingFX
                {
                    position = position
                });
            }
        }

        private void ParticleVFXRequested(Vector3 position, Transform[] particles, bool disableOnReplace, VFXType type)
        {
            if (type != fxType)
            {
                return;
            }
            
            if (overrideZ)
            {
                position.z = fxTarget.position.z;
            }
            
            PendingFX newPendingFX = new PendingFX
            {
                position = position,
                particles = particles,
                disableOnReplace = disableOnReplace
            };
            _pendingFXs.Add(newPendingFX);
        }

        public override bool WillPlay
        {
            get
            {
                // True while any request is queued, even if the prefab for it is still loading.
                return _pendingFXs.Count >0;
            }
        }

        public override float ParticleLife
        {
            get
            {
                // Uses the oldest tracked copy; with nothing playing it reports zero.
                if (_activeFXs.Count > 0)
                {
                    return _activeFXs[0].ParticleLife;
                }

                return 0;
            }
        }

        public override bool IsPlaying
        {
            get
            {
                // Counts copies that have started and not yet completed, not queued requests.
                return _activeFXs.Count > 0;
            }
        }

       
        /// <summary>
        /// Affects only copies already playing; copies created later get the duration passed to
        /// Play.
        /// </summary>
        public override void SetFXDuration(float newDuration)
        {
            foreach (var instance in _activeFXs)
            {
                instance.SetDuration(newDuration);
            }
        }

        /// <summary>
        /// One queued request: start position, optional replacement particles by index, and whether
        /// replaced particles are disabled.
        /// </summary>
        private class PendingFX
        {
            public Vector3 position;
            public Transform[] particles;
            public bool disableOnReplace;
        }
    }
}
