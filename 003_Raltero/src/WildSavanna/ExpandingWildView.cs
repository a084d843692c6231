/*
 * Places wild tiles on the grid when the expanding-wild container raises ExpandWildAtPosition, and
 * reports back through AllWildsHaveExpanded. Each position instantiates the next prefab from
 * _wildSymbolList, in order, at that tile's world position. The first tile plays a scratch trigger
 * and two sounds. Once there are as many tiles as prefabs, a coroutine waits for the first tile's
 * Done animator flag and then signals completion. ClearExpandedWilds destroys all tiles and resets
 * the prefab index, and each WildAnimationSignal sets an animator trigger on the chosen tiles or
 * on all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using Zenject;
using Raltero.Slots.Audio;

namespace WildSavanna
{
    public class ExpandingWildView : MonoBehaviour
    {
        #region Serialize fields

        /// <summary>
        /// Z coordinate given to every spawned tile, since the grid model supplies only x and y.
        /// </summary>
        [SerializeField]
        private float _wildTileZPos;
        /// <summary>
        /// Prefabs used in order, one per expanded position; the array length is also the tile
        /// count at which the completion wait starts.
        /// </summary>
        [SerializeField]
        private Transform[] _wildSymbolList;
        #endregion

        #region Methods
        /// <summary>
        /// Zenject calls this after injection; the container and signal subscriptions made here are
        /// removed in OnDestroy.
        /// </summary>
        [Inject]
        private void Init(IExpandingWildContainerPM expandingWildContainer, ITilesGridInfoModel tilesGridInfoModel, IAnimationDrivenAudioPlayerController audioPlayerController, SignalBus signalBus)
        {
            _expandingWildContainer = expandingWildContainer;
            _tilesGridInfoModel = tilesGridInfoModel;
            _audioPlayerController = audioPlayerController;
            _signalBus = signalBus;

            _expandingWildContainer.ExpandWildAtPosition += OnExpandWildAtPosition;
            _expandingWildContainer.ClearExpandedWilds += OnClearExpandedWilds;

            _signalBus.Subscribe<WildAnimationSignal>(OnAnimationSignal);
        }

        private void OnDestroy()
        {
            if (_expandingWildContainer != null)
            {
                _expandingWildContainer.ExpandWildAtPosition -= OnExpandWildAtPosition;
                _expandingWildContainer.ClearExpandedWilds -= OnClearExpandedWilds;
            }
            _signalBus.Unsubscribe<WildAnimationSignal>(OnAnimationSignal);
        }

        private void OnAnimationSignal(WildAnimationSignal animationSignal)
        {
            if (string.IsNullOrEmpty(animationSignal.Trigger))
            {
                throw new ArgumentException();
            }

            // Null coordinates send the trigger to every tile; listed coordinates that have no
            // tile are skipped silently.
            if (animationSignal.Coordinates != null)
            {
                WildTileView tileView;

                foreach (var coord in animationSignal.Coordinates)
                {
                    if (_wildTilesList.TryGetValue(coord, out tileView))
                    {
                        tileView.Animator.SetTrigger(animationSignal.Trigger);
                    }
                }
            }
            else
            {
                foreach (var tileView in _wildTilesList)
                {
                    tileView.Value.Animator.SetTrigger(animationSignal.Trigger);
                }
            }
        }

        private void OnClearExpandedWilds()
        {
            if(_wildTilesList.Count > 0)
            {
                foreach (var wild in _wildTilesList)
                {
                    UnityEngine.Object.Destroy(wild.Value.WildView.gameObject);
                }
                _wildTilesList.Clear();
                _firstWildTile = null;
            }
            // The index resets even when there were no tiles, so the next expansion starts again
            // from the first prefab.
            index = 0;
        }

        private void OnExpandWildAtPosition(Vector2 position)
        {
			Vector2 vecpos = _tilesGridInfoModel.GetTileWorldPosition(position);

            WildTileView newWild = new WildTileView(MakeWildSymbol(new Vector3(vecpos.x,  vecpos.y, _wildTileZPos), Quaternion.identity));

            // Dictionary.Add throws if the same position is expanded twice before a clear.
            _wildTilesList.Add(position, newWild);
            
            // With three prefabs, the first call plays the scratch animation, the second adds only
            // a tile, and the third starts the completion wait.
            if (_wildTilesList.Count == 1)
            {
                _firstWildTile = newWild;
                PlayScratchAnimation();
            }
            else if (_wildTilesList.Count == _wildSymbolList.Length)
            {
                StartCoroutine(AwaitScratchAnimation());
            }
        }

        private void PlayScratchAnimation()
        {
            _firstWildTile.Animator.SetTrigger("Scratch");
            _audioPlayerController.PlayOneShotClip(_scratchSoundId);
            _audioPlayerController.PlayOneShotClip(_lionSoundId);
        }

        private IEnumerator AwaitScratchAnimation()
        {
            if (_firstWildTile != null)
            {
                // Polls the first tile's Done flag at the end of each frame; if that tile or its
                // animator is destroyed meanwhile, the loop stops and completion still fires.
                var wait = _firstWildTile.Animator.GetBool("Done");
                WaitForEndOfFrame wof = new WaitForEndOfFrame();
                while (!wait)
                {
                    yield return wof;
                    if (_firstWildTile != null && _firstWildTile.Animator)
                    {
                        wait = _firstWildTile.Animator.GetBool("Done");
                    }
                    else
                    {
                        wait = true; // Just cancel it
                    }
                }
            }
            FireAllWildsExpanded();
        }

        private void FireAllWildsExpanded()
        {
            _expandingWildContainer.AllWildsHaveExpanded();
        }

        private UnityEngine.Transform MakeWildSymbol(Vector3 position, Quaternion rotation)
        {
            // Precondition: positions expanded between clears must not exceed
            // _wildSymbolList.Length, because index advances once per tile and only a clear resets
            // it.
            var wildSymbol = _wildSymbolList[index];
            index++;
            // Spawned tiles are parented under this view's transform.
            return UnityEngine.Object.Instantiate(wildSymbol, position, rotation, this.transform);
        }

        #endregion


        #region Fields

        [SerializeField]
        private string _lionSoundId = "snd_lion";
        [SerializeField]
        private string _scratchSoundId = "scratch";

        /// <summary>
        /// Keyed by grid coordinate (reel, row); holds each spawned tile until the next clear.
        /// </summary>
        private Dictionary<Vector2, WildTileView> _wildTilesList = new Dictionary<Vector2, WildTileView>();
        private IExpandingWildContainerPM _expandingWildContainer;
        private ITilesGridInfoModel _tilesGridInfoModel;
        private IAnimationDrivenAudioPlayerController _audioPlayerController;
        private SignalBus _signalBus;
        /// <summary>
        /// First tile spawned since the last clear; its animator drives both the scratch animation
        /// and the completion wait.
        /// </summary>
        private WildTileView _firstWildTile;

        private int index;
        #endregion

        private class WildTileView
        {
            public Transform WildView { get; private set; }
            public Animator Animator
            {
                get
                {
                    // Unity's bool conversion treats destroyed objects as false, so the Animator
                    // is fetched lazily and fetched again if the cached one was destroyed.
                    if (_animator == false && WildView != false)
                    {
                        _animator = WildView.GetComponent<Animator>();
                    }
                    return _animator;
                }
            }
            private Animator _animator = null;


            public WildTileView(Transform wildView)
            {
                WildView = wildView;
            }
        }
    }
}
