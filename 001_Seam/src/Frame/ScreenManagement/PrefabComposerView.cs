/*
 * Builds a view from the prefabs named in PrefabsList, which the asset loading service
 * instantiates under this transform. It reports ready as an IInitializableAsset only after Start
 * has run, instantiation has finished, and each child IInitializableAsset that was not yet ready
 * has raised Ready. Each of those paths calls CompleteIfReady, which moves State from Initializing
 * to Ready and raises Ready once. Along the way the screen manager assigns the world camera to the
 * instantiated prefabs, to child assets and to every child Canvas.
 */
using System;
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.AudioManager;
using Frame.Utils.Dependency;
using UnityEngine;
using Zenject;

namespace Frame.ScreenManagement
{
    public class PrefabComposerView : MonoBehaviour, IInitializableAsset
    {
        public string[] PrefabsList;
        private readonly HashSet<IInitializableAsset> _childPendingAssets = new HashSet<IInitializableAsset>();
        private IAssetLoadingService _assets;
        private IDisposable _loader;
        private IAudioManagerService _audioManagerService;
        private bool _instantiationCompleted;
        private bool _started;
        IScreenManager _screenManager;
        public event System.Action<IInitializableAsset> Ready;
        public InitializationState State { get; private set; }
        
        [Inject]
        public void Init(IAssetLoadingService assets, IScreenManager screenManager, IAudioManagerService audioManagerService)
        {
            _audioManagerService = audioManagerService;
            State = InitializationState.Initializing;
            this._screenManager = screenManager;
            
            // An empty list counts as already instantiated, so readiness then waits only on Start
            // and the children.
            if (PrefabsList.Length == 0)
            {
                _instantiationCompleted = true;
                return;
            }

            this._loader = assets.InstantiatePrefabs(PrefabsList, this.transform, OnElementsReady, screen =>
            {
                screenManager.AssignWorldCamera(screen, false);
            });
        }

        private void Start()
        {
            foreach (var child in this.GetComponentsInChildren<IInitializableAsset>(true))
            {
                // GetComponentsInChildren also returns this component, hence the ReferenceEquals
                // skip; children that are already Ready are not tracked.
                if (!ReferenceEquals(child, this))
                {
                    _screenManager.AssignWorldCamera((child as MonoBehaviour).gameObject, false);
                    if (child.State != InitializationState.Ready)
                    {
                        // A HashSet, so a child found twice is tracked once. With two pending
                        // children, the count goes 2, 1, 0, and Ready fires only after the second
                        // child reports.
                        _childPendingAssets.Add(child);
                        child.Ready += OnChildReady;
                    }
                }
            }   
            foreach (var child in this.GetComponentsInChildren<Canvas>(true))
            {
                _screenManager.AssignWorldCamera(child.gameObject, false);
            }
            
            _started = true;
            CompleteIfReady();
        }

        private void OnChildReady(IInitializableAsset asset)
        {
            asset.Ready -= OnChildReady;
            _childPendingAssets.Remove(asset);
            CompleteIfReady();
        }

        private void OnElementsReady(Dictionary<string, GameObject> obj)
        {
            // Nulling the loader after disposing it keeps OnDestroy from disposing it a second
            // time.
            _loader?.Dispose();
            _loader = null;
            _instantiationCompleted = true;
            CompleteIfReady();
        }

        private void CompleteIfReady()
        {
            // The State check makes Ready fire at most once, even if the loader or more children
            // report later.
            if (_started && _instantiationCompleted && _childPendingAssets.Count == 0 && State != InitializationState.Ready)
            {
                State = InitializationState.Ready;
                Ready?.Invoke(this);
            }
        }

        private void OnDestroy()
        {
            _loader?.Dispose();
            // Clearing Ready drops all subscribers so that none of them is called after
            // destruction.
            Ready = null;
        }
    }
}
