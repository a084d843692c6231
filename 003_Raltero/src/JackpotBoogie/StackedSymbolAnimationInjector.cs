/*
 * Configures every StackedSymbolsState on an animator with the injected effect executor, a
 * character group tag and a viewport rectangle spanning two marker transforms. Setup runs after
 * injection and again on each enable. On disable it asks the animator's first such state to
 * release its effect.
 */
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    public class StackedSymbolAnimationInjector : MonoBehaviour
    {
        public Transform lowerLeft;
        public Transform topRight;
        public StackedCamerasGroup StackedCamerasGroupTag;

        [SerializeField]
        Animator _animator;

        private ICharacterItemEffectExecutor _characterItemEffectExecutor;

        #region Injected
        [Inject]
        void Init(ICharacterItemEffectExecutor characterItemEffectExecutor)
        {
            _characterItemEffectExecutor = characterItemEffectExecutor;

            InitStackedSymbolAnimation();
        }

        #endregion

        private void OnEnable()
        {
            // Repeats the setup on every enable so the rectangle follows the markers' current
            // screen positions.
            InitStackedSymbolAnimation();
        }

        void InitStackedSymbolAnimation()
        {
            ActuallyShow();
        }

        private void ActuallyShow()
        {
            var states = _animator.GetBehaviours<StackedSymbolsState>();

            foreach (var state in states)
            {
                state.CharacterItemEffectExecutor = _characterItemEffectExecutor;
                state.StackedCamerasGroupTag = StackedCamerasGroupTag;

                // Get the world space position of the upper Left and lower right of the reel view
                Vector3 pos1 = Camera.main.WorldToViewportPoint(lowerLeft.transform.position);
                // Example: markers at viewport (0.2, 0.3) and (0.4, 0.7) give a Rect with x 0.2, y
                // 0.3, width 0.2 and height 0.4.
                Vector3 pos2 = Camera.main.WorldToViewportPoint(topRight.transform.position);

                // create a camera view strip over the size of the reel, offset by the camera size
                state.CameraViewRect = new Rect(pos1.x, pos1.y, (pos2.x - pos1.x), (pos2.y - pos1.y));
            }
        }

        void OnDisable()
        {
            _animator.GetBehaviour<StackedSymbolsState>().RemoveEffect();
        }
    }
}
