/*
 * Shows the win border around a tile. The border's sprite renderers are hidden while the reels
 * spin and shown again when they stop. The border object is switched off once the animator is
 * disabled. Awake uses the injected reels container, so it relies on Init having run first.
 */
using UnityEngine;
using Raltero.Slots.Reels.Views;
using Zenject;

namespace WildSavanna
{
    public class TileHighlighter : MonoBehaviour
    {
        [SerializeField] private Transform _tileWinBorder;

        private IReelsContainerPM _reelsContainer;

        private SpriteRenderer[] _sprites;
        private Animator _animator;

        [Inject]
        public void Init (IReelsContainerPM reelsContainer)
        {
            _reelsContainer = reelsContainer;
        }

        private void Awake()
        {
            _animator = GetComponent<Animator>();

            // Passing true includes renderers on inactive children, so sprites under a disabled
            // border are still toggled.
            _sprites = _tileWinBorder.GetComponentsInChildren<SpriteRenderer>(true);

            _reelsContainer.Started += OnSpinStarted;
            _reelsContainer.Completed += OnSpinCompleted;
        }

        private void OnDestroy()
        {
            _reelsContainer.Started -= OnSpinStarted;
            _reelsContainer.Completed -= OnSpinCompleted;
        }
        /// <summary>
        /// Runs every frame and turns the border off once the animator is disabled; nothing in this
        /// class turns it back on.
        /// </summary>
        private void Update()
        {
            // NOTE: Can't set GameObject inactive, otherwise animations will be lost when re-enabled.
            if (!_animator.enabled && _tileWinBorder.gameObject.activeSelf)
                _tileWinBorder.gameObject.SetActive(false);

        }

        #region Reel State Change

        private void OnSpinStarted ()
        {
            SetSprites(false);
        }
        private void OnSpinCompleted ()
        {
            SetSprites(true);
        }
        
        #endregion

        /// <summary>
        /// Applies to every renderer found in Awake; if none were found, this does nothing.
        /// </summary>
        private void SetSprites (bool enabled)
        {
            for (int i = 0; i < _sprites.Length; i++)
                _sprites[i].enabled = enabled;
        }
    }
}
