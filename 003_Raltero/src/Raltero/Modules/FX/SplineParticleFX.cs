using Frame.AssetLoading;
using Frame.Logger;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Raltero.Modules.FX
{
    /// <summary>
    /// Converted class that turns a previously Slot-machine specific VFX implementation to a more generic Raltero component.
    /// </summary>
    public class SplineParticleFX : MonoBehaviour, IVFX
    {
        [SerializeField] private float minDuration = 1;

        /// <summary>
        /// Simple component that represents a single particle in the system.
        /// </summary>
        private class FXParticle
        {
            private Transform _transform;
            private float _maxLifeTime;
            private Animation _animation;
            private float _lifeTime;
            private int _particleIndex;

            /// <summary>
            /// Particles created with initialLifeTime equal to maxLifeTime start dead and inactive
            /// until Reset.
            /// </summary>
            public FXParticle(Transform target, float maxLifeTime, int particleIndex, float initialLifeTime = 0)
            {
                Override(target);

                _maxLifeTime = maxLifeTime;
                _lifeTime = initialLifeTime;
                _particleIndex = particleIndex;

                SetupAnimation();
            }

            public void Override(Transform target, bool disableOnReplace = true)
            {
                if (target != null)
                {
                    // A null target keeps the previous transform and animation.
                    _animation = target.GetComponent<Animation>();
                    _transform = target;
                    _transform.gameObject.SetActive(!disableOnReplace);
                }
            }

            private void SetupAnimation()
            {
                if (_animation != null)
                {
                    _animation.Stop();
                    // Sampling at the current lifetime lets a late-spawned particle start
                    // mid-animation instead of at frame zero.
                    _animation.clip.SampleAnimation(_transform.gameObject, _lifeTime);
                    _animation.Play();
                }
            }

            public int ParticleIndex => _particleIndex;
            public GameObject GameObject => _transform != null ? _transform.gameObject : null;
            public float LifeTime => _lifeTime;
            public float MaxLifeTime => _maxLifeTime;
            /// <summary>
            /// A particle counts as dead once its lifetime reaches the maximum, e.g. 1.2 of 1.2
            /// seconds.
            /// </summary>
            public bool IsDead => _lifeTime >= _maxLifeTime;

            public void Reset(float newLifeTime = 0)
            {
                _transform.gameObject.SetActive(true);
                _lifeTime = newLifeTime;

                SetupAnimation();
            }

            public void Update()
            {
                _lifeTime += Time.deltaTime;
                if (IsDead)
                {
                    _transform.gameObject.SetActive(false);
                }
            }

            public void SetPosition(Vector3 newPosition)
            {
                _transform.position = newPosition;
            }

            public void Kill()
            {
                // Setting lifetime to the maximum makes IsDead true at once without waiting for
                // Update.
                _lifeTime = _maxLifeTime;
                _transform.gameObject.SetActive(false);
            }
        }

        #region Public Members
        [SerializeField] private bool createParticlesOnAwake = true;
        /// <summary>
        /// Name of the prefab relative to a resource folder. (If available, it will not use any particles laid out in the scene)
        /// </summary>
        [SerializeField] private string _particleObjectName;

        /// <summary>
        /// Time in seconds a particle can live in-scene
        /// </summary>
        [SerializeField] private float particleLifeTime;

        /// <summary>
        /// How many vfx game object spawns per second
        /// </summary>
        [SerializeField] private float spawnRate;

        /// <summary>
        /// Maximum amount of particles that can exist at a time
        /// </summary>
        [SerializeField] private float maxParticles;

        public UnityEvent OnCompletedEvent;
        public UnityEvent OnStartedEvent;
        public UnityEvent OnFirstLoopCompletedEvent;

        #endregion

        #region Private Members

        private List<FXParticle> _spawnedItems = new List<FXParticle>();
        private List<FXParticle> _deadItems = new List<FXParticle>();

        private List<Transform> _replaceParticles = new List<Transform>();
        private Vector3 _pathStart;
        private float _timeSinceLastSpawn;
        private float _playingTime;
        private float _fxDuration;
        private AnimationCurve _path;
        private bool _isPlaying;
        private bool _started;
        private bool _completeTriggered;
        private bool _firstLoopCompleted = false;
        private Vector3 _pathOffset;

        private IAssetLoadingService _assetLoadingService;
        private IVFXService _vfxService;
        #endregion

        #region Implementation of IVFX

        public event Action<IVFX> OnFXCompleted; //this will trigger when whole VFX process completes - fealds ahouls to decide when to deactivate(reset) this component
        public event Action<IVFX> OnFXStarted; //this will trigger when whole VFX process starts - feilds ahouls to decide when to activate this component
        public event Action<IVFX> OnFxFirstLoopCompleted;//this will trigger when first loop completes (first all particles reach destination)
        #endregion

        [Inject]
        private void Init(IAssetLoadingService assetLoadingService, IVFXService vfxService)
        {
            _assetLoadingService = assetLoadingService;
            _vfxService = vfxService;
            _vfxService.OnAllVFXStopEvent += ForceStop;
        }

        private void Awake()
        {
            if (createParticlesOnAwake)
            {
                InitParticles();
            }
        }

        private void InitParticles()
        {
            //only do it once
            if (_deadItems.Count > 0 || _spawnedItems.Count > 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(_particleObjectName))
            {
                for (int i = 0; i < maxParticles; i++)
                {
                    Transform particleTransform;
                    int particleIndex = i;
                    if (_replaceParticles.Count == 0)
                    {
                        // Async load: particles appear in the dead pool only when each callback
                        // fires, so the count can lag behind maxParticles.
                        _assetLoadingService.InstantiatePrefab(_particleObjectName, obj =>
                        {
                            particleTransform = obj.GetComponent<Transform>();
                            particleTransform.SetParent(transform);

                            // The loop index is copied per iteration before being captured, so
                            // each callback sees its own index.
                            _deadItems.Add(new FXParticle(particleTransform, particleLifeTime, particleIndex, particleLifeTime));
                        });
                    }
                    else
                    {
                        particleTransform = _replaceParticles[0];
                        particleTransform.SetParent(transform);

                        _replaceParticles.Remove(particleTransform);

                        // Particles registered earlier through OverrideParticle are used in place
                        // of loading the prefab.
                        _deadItems.Add(new FXParticle(particleTransform, particleLifeTime, i, particleLifeTime));
                    }
                }
            }
            else
            {
                for (int i = 0; i < maxParticles; i++)
                {
                    // With no prefab name the particles have no transform; they rely on overrides
                    // before they can be shown.
                    _deadItems.Add(new FXParticle(null, particleLifeTime, i, particleLifeTime));
                }
            }
        }

        void OnDestroy()
        {
            _vfxService.OnAllVFXStopEvent -= ForceStop;
            CleanParticles();
        }

        private void CleanParticles()
        {
            foreach (FXParticle spawnedItem in _spawnedItems)
            {
                _assetLoadingService.DestroyInstance(spawnedItem.GameObject);
            }

            foreach (FXParticle spawnedItem in _deadItems)
            {
                _assetLoadingService.DestroyInstance(spawnedItem.GameObject);
            }

            _spawnedItems.Clear();
        }

        public float ParticleLife => particleLifeTime;

        private void SpawnParticle()
        {
            // Consumes one spawn interval; e.g. spawnRate 10 gives 0.1 s, so 0.13 s accumulated
            // leaves 0.03 s.
            if (_timeSinceLastSpawn >= 1 / spawnRate)
            {
                _timeSinceLastSpawn -= 1 / spawnRate;
            }

            if (_deadItems.Count > 0)
            {
                FXParticle item = _deadItems[0];
                _deadItems.RemoveAt(0);
                _spawnedItems.Add(item);

                // The leftover time seeds the particle's age so particles stay evenly spaced along
                // the path despite frame jitter.
                item.Reset(_timeSinceLastSpawn);
                UpdateParticle(item);
            }
        }

        private void Update()
        {
            if (!_started)
            {
                return;
            }

            _timeSinceLastSpawn += Time.deltaTime;
            _playingTime += Time.deltaTime;

            // Dead particles are collected first and moved afterwards because the list cannot
            // change while being enumerated.
            List<FXParticle> itemsToRemove = new List<FXParticle>();
            foreach (FXParticle spawnedItem in _spawnedItems)
            {
                spawnedItem.Update();

                if (spawnedItem.IsDead)
                {
                    // The first particle to die marks the first loop, i.e. the first particle
                    // reaching the end of the path.
                    if (!_firstLoopCompleted)
                    {
                        _firstLoopCompleted = true;
                        OnFxFirstLoopCompleted?.Invoke(this);
                        OnFirstLoopCompletedEvent?.Invoke();
                    }

                    itemsToRemove.Add(spawnedItem);
                }
            }

            foreach (FXParticle spawnedItem in itemsToRemove)
            {
                _spawnedItems.Remove(spawnedItem);
                _deadItems.Add(spawnedItem);
            }

            itemsToRemove.Clear();

            if (_isPlaying)
            {
                // Spawns as many particles as whole intervals have passed; when the pool is empty
                // the leftover time is still consumed.
                while (_timeSinceLastSpawn >= 1/spawnRate)
                {
                    SpawnParticle();
                }

                // Stopping only ends spawning; particles already in flight finish their path
                // before completion fires.
                if (_playingTime > _fxDuration)
                {
                    Stop();
                }
            }
            else if (_started && !_isPlaying && _spawnedItems.Count == 0 && !_completeTriggered)
            {
                _completeTriggered = true;
                _started = false;
                OnFXCompleted?.Invoke(this);
                OnCompletedEvent?.Invoke();
            }

            UpdateParticles();
        }

        /// <summary>
        /// Sets the VFX duration for already started particles. Only works while is playing (can be called on OnFXStarted event)
        /// </summary>
        /// <param name="duration"></param>
        public void SetDuration(float duration)
        {
            _fxDuration = duration;
        }

        /// <summary>Instruct a VFXService listener component to play the animation.</summary>
        /// <param name="pathStart">Initial path position</param>
        /// <param name="pathEnd">Path end position</param>
        /// <param name="duration">How long the animation should play for</param>
        public void Play(Vector3 pathStart, Vector3 pathEnd, float duration)
        {
            StartCoroutine
            (
                PlayCoroutine(pathStart, pathEnd, duration)
            );
        }

        /// <summary>Plays the animation after all particles are ready</summary>
        /// <param name="pathStart">Initial path position</param>
        /// <param name="pathEnd">Path end position</param>
        /// <param name="duration">How long the animation should play for</param>
        /// <returns>Necessary until particles are ready</returns>
        private IEnumerator PlayCoroutine(Vector3 pathStart, Vector3 pathEnd, float duration)
        {
            if (!createParticlesOnAwake)
            {
                InitParticles();
                // Waits until all async prefab loads have arrived before playing.
                while (_deadItems.Count + _spawnedItems.Count != maxParticles)
                {
                    yield return new WaitForEndOfFrame();
                }
            }

            if (_isPlaying)
            {
                // A second request while playing only extends the run to cover it; e.g. at 2 s of
                // a 3 s run, a 4 s request extends it to 6 s.
                float extraTime = _playingTime + duration - _fxDuration;
                if (extraTime > 0)
                {
                    _fxDuration += extraTime;
                }
                yield break;
            }

            OnFXStarted?.Invoke(this);
            OnStartedEvent?.Invoke();
            _completeTriggered = false;
            // The run never lasts shorter than minDuration.
            _fxDuration = Mathf.Max(minDuration, duration);
            _isPlaying = true;
            _started = true;
            _firstLoopCompleted = false;

            _pathStart = pathStart;
            _pathOffset = (pathEnd - pathStart);
            // The curve maps vertical travel to horizontal offset with ease in and out, bending
            // the path from start to end.
            _path = AnimationCurve.EaseInOut(0.0f, 0.0f, _pathOffset.y, _pathOffset.x);

            _timeSinceLastSpawn = 0;
            _playingTime = 0;
            // One particle is spawned at once so the effect is visible on the first frame.
            SpawnParticle();
            UpdateParticles();
        }

        /// <summary>Register a particle override</summary>
        /// <param name="particleIndex">index relative to the particle object count, otherwise use smaller index numbers</param>
        /// <param name="transform">new particle transform</param>
        /// <param name="disableOnReplace">whether the particle is disabled upon particle override registration</param>
        public void OverrideParticle(int particleIndex, Transform transform, bool disableOnReplace)
        {
            // The override is parented under this effect before deciding where it goes.
            transform.SetParent(base.transform); //this is currently a messy way to do it, but as a current quick fix for most cases, should suffice

            FXParticle particle = _deadItems.Find(t => t.ParticleIndex == particleIndex);
            if (particle != null)
            {
                OverrideParticle(particle, transform, disableOnReplace);
                return;
            }

            particle = _spawnedItems.Find(t => t.ParticleIndex == particleIndex);
            if (particle != null)
            {
                OverrideParticle(particle, transform, disableOnReplace);
            }
            else
            {
                // An unmatched index is queued and consumed by InitParticles if it has not run
                // yet.
                _replaceParticles.Add(transform);
            }
        }

        /// <summary>Executes the override for a particle</summary>
        /// <param name="particle">Particle to override</param>
        /// <param name="transform">new transform</param>
        /// <param name="disableOnReplace">whether the particle must be disabled at the moment of replacement</param>
        private void OverrideParticle(FXParticle particle, Transform transform, bool disableOnReplace)
        {
            // The old particle object is destroyed before the new transform takes its place.
            if (particle.GameObject != null)
            {
                _assetLoadingService.DestroyInstance(particle.GameObject);
            }
            particle.Override(transform, disableOnReplace);
        }

        /// <summary>The GameObject which the effect is attached to</summary>
        public GameObject GameObject => this == null ? null : gameObject;
        public bool IsPlaying => _isPlaying;

        private void Stop()
        {
            _isPlaying = false;
        }

        /// <summary>Stop the VFX process immediately. Resets FX_Particles.</summary>
        private void ForceStop()
        {
            // Ignored when nothing is running or completion has already fired, so completion
            // events are never raised twice.
            if (!_started || (!_isPlaying && _completeTriggered))
            {
                return;
            }
            
            _isPlaying = false;
            _completeTriggered = true;
            _started = false;
            
            // Every live particle is killed and returned to the pool at once rather than finishing
            // its path.
            while (_spawnedItems.Count > 0)
            {
                FXParticle particle = _spawnedItems[0];
                particle.Kill();
                _spawnedItems.Remove(particle);
                _deadItems.Add(particle);
            }

            OnFXCompleted?.Invoke(this);
            OnCompletedEvent?.Invoke();
        }
        
        private void UpdateParticles()
        {
            foreach (FXParticle spawnedItem in _spawnedItems)
            {
                if (!spawnedItem.IsDead)
                {
                    UpdateParticle(spawnedItem);
                }
            }
        }

        private void UpdateParticle(FXParticle p)
        {
            // Progress is lifetime over max lifetime; e.g. 0.6 of 1.2 s puts the particle halfway
            // along y and z.
            float yVal = _pathOffset.y * (p.LifeTime / p.MaxLifeTime);
            // x comes from the curve at the current y, not from progress directly.
            float xVal = _path.Evaluate(yVal);
            float zVal = _pathOffset.z * (p.LifeTime / p.MaxLifeTime);

            p.SetPosition(_pathStart + new Vector3(xVal, yVal, zVal));
        }

    }
}
