/*
 * Base for a top-bar element with two independent flags: _active, set per screen, and _hidden,
 * toggled by Show and Hide. Show and Hide animate only when the item is active and its state
 * actually changes. SetActive resyncs _hidden from the HUD controller's visibility, and while the
 * HUD is visible it plays show or hide when the active flag flips.
 */
using Raltero.Modules.Hud;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.TopBar
{
    public class TopBarItem : MonoBehaviour, ITopBarItem
    {
        [SerializeField] private string hiddenState = "Hidden";
        [SerializeField] private string idleState = "Idle";
        [SerializeField] private string showState = "Show";
        [SerializeField] private string hideState = "Hide";
        [SerializeField] private Animator animator;

        private bool _active = true;
        /// <summary>
        /// Starts hidden, so the first Show on an active item plays the show animation.
        /// </summary>
        private bool _hidden = true;
        private IHudController _topBarController;

        [Inject]
        private void Init(IHudController controller)
        {
            _topBarController = controller;
        }

        public virtual void Show()
        {
            if (!_active || !_hidden)
            {
                return;
            }

            _hidden = false;
            animator.Play(showState);
        }

        public virtual void Hide()
        {
            if (!_active || _hidden)
            {
                return;
            }

            _hidden = true;
            animator.Play(hideState);
        }

        public void SetActive(bool active)
        {
            // Takes _hidden from HUD visibility rather than from the last animation, so later Show
            // and Hide calls act on the real state.
            _hidden = _topBarController.IsVisible == false;

            if (_topBarController.IsVisible)
            {
                if (!active && _active)
                {
                    animator.Play(hideState);
                }
                else if (active && !_active)
                {
                    animator.Play(showState);
                }
            }

            _active = active;
        }

        protected bool ShouldBeDisplayed => _active && !_hidden;
    }
}
